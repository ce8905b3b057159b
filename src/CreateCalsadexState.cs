/// <summary>
/// The creation of a cat: the SelectWindow picks its skin and nickname; once made, the game goes
/// on to the main screen.
/// </summary>
public class CreateCalsadexState : GameState
{
    private SelectWindow mSelectWindow;

    public CreateCalsadexState(Game game)
        : base(game)
    {
    }

    public override void OnEnterState()
    {
        Singleton<WindowStack>.instance.CreateWindow("SelectWindow", null, delegate(WindowBase win)
        {
            mSelectWindow = win as SelectWindow;
            mSelectWindow.gameState = this;
            mSelectWindow.Open();
        });
    }

    // SelectWindow's create button.
    public void OnCreateCalsaDex(uint miaoid, string nickname)
    {
        mGame.playerInfo.CreateCalsaDex(miaoid, nickname);

        if (mSelectWindow != null)
        {
            mSelectWindow.Destroy();
            mSelectWindow = null;
        }

        mGame.changeGameState(new GameTestState(mGame));
    }
}
