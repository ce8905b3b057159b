/*
 * A RunState for the main state whose enter, update, late-update and leave hooks all have empty
 * bodies, so entering or leaving it does nothing.
 */
using UnityEngine;

public class OnMainState : RunState
{
    public OnMainState(GameState state)
        : base(state)
    {
    }

    public override void OnEnterRunState(bool bshowloading = true)
    {
        

    }

    public override void OnUpdateRunState()
    {
        
    }

    public override void OnLateUpdateRunState()
    {
        
    }

    public override void OnLeaveRunState()
    {
        
    }
}
