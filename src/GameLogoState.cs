/// <summary>
/// Shows the logo; when it has faded, goes on to the creation of a cat, or to the main screen when
/// a cat is saved.
/// </summary>
public class GameLogoState : GameState
{
    private LogoWindow mLogoWindow;

    public GameLogoState(Game game)
        : base(game)
    {
    }

    public override void OnEnterState()
    {
        Singleton<WindowStack>.instance.CreateWindow("LogoWindow", null, delegate(WindowBase win)
        {
            mLogoWindow = win as LogoWindow;
            mLogoWindow.logoState = this;
            mLogoWindow.Open();
        });
    }

    // LogoWindow calls it when the logo has faded.
    public void onLogoFinished()
    {
        if (mLogoWindow != null)
        {
            mLogoWindow.Close();
        }

        if (Singleton<PlayerPrefsMgr>.instance.GetMiaoId() == 0)
        {
            mGame.changeGameState(new CreateCalsadexState(mGame));
        }
        else
        {
            mGame.changeGameState(new GameTestState(mGame));
        }
    }
}
