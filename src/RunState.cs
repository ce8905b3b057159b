using UnityEngine;

/// <summary>
/// Base run state whose hooks are all empty, so subclasses override only what they need.
/// ContextState returns the GameState given at construction.
/// </summary>
public class RunState
{
    private GameState _state;

    public RunState(GameState state)
    {
        _state = state;
    }

    public GameState ContextState
    {
        get
        {
            return _state;
        }
    }

    // Run At Start.
    public virtual void OnEnterRunState(bool bshowloading = true)
    {
        
    }

    // Update At Getting Game Frame.
    public virtual void OnUpdateRunState()
    {
        
    }

    // Late Update At Getting Game Frame.
    public virtual void OnLateUpdateRunState()
    {
        
    }

    // For Something Should Do Before Into Safe Game State
    public virtual void OnLeaveRunState()
    {
    }
    
}
