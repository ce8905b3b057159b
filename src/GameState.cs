/// <summary>
/// A state of the game (logo, cat creation, main screen). Game.changeGameState leaves the current
/// state and enters the next; the current state is updated every frame.
/// </summary>
public class GameState
{
    protected Game mGame;

    public GameState(Game game)
    {
        mGame = game;
    }

    // Run when the state becomes the current one.
    public virtual void OnEnterState()
    {
    }

    // Run every frame while the state is current.
    public virtual void OnUpdateState(float deltaTime)
    {
    }

    // Run when the game goes on to another state.
    public virtual void OnLeaveState()
    {
    }
}
