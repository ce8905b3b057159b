using UnityEngine;

/// <summary>
/// The main screen: the scene with the player's cat and the MainWindow. rolemgr runs the cat's
/// timers; mainScene moves the cat and routes a tap on it to its EntityBehaviour.
/// </summary>
public class GameTestState : GameState
{
    public RoleMgr rolemgr;
    public MainStateScene mainScene;

    private bool mSceneLoaded = false;
    private bool mSceneReset = false;

    public GameTestState(Game game)
        : base(game)
    {
        rolemgr = new RoleMgr(this);
        mainScene = new MainStateScene(this);
    }

    public override void OnEnterState()
    {
        // The scene creates the cat from rolemgr's unit, so rolemgr is set up first.
        rolemgr.InitInfo();

        // ResetScene's MainWindow needs the scene's camera, so the scene must be loaded before the
        // window: it is loaded first, and the scene is reset on a later frame, once ResourceCenter
        // holds it and hands it over at once.
        Singleton<ResourceCenter>.instance.Load("GameScenePrefab", false, delegate(UnityEngine.Object obj)
        {
            mSceneLoaded = true;
        });
    }

    public override void OnUpdateState(float deltaTime)
    {
        if (mSceneLoaded && !mSceneReset)
        {
            mSceneReset = true;
            mainScene.ResetScene();
        }

        rolemgr.Update(deltaTime);

        // The cat exists once its model has loaded.
        MaoMiObjectInfo cat = mainScene.maomiOjectInfo;
        if (cat != null && cat.gameObject != null)
        {
            mainScene.Update(deltaTime);
        }

        mainScene.UpdateCamera();
    }

    /// <summary>
    /// Takes down what this state set up: the scene's and the cat's event handlers, the cat and
    /// the scene, and the main window's handlers.
    /// </summary>
    public override void OnLeaveState()
    {
        mainScene.DegisterEvent();

        // Closing the main window takes its handlers off (MainWindow.BeforeClose); the window
        // that asked for the new cat destroys itself afterwards.
        WindowBase mainWindow;
        if (Singleton<WindowStack>.instance.mWindows.TryGetValue("MainWindow", out mainWindow))
        {
            mainWindow.Close();
        }

        MaoMiObjectInfo cat = mainScene.maomiOjectInfo;
        if (cat != null)
        {
            cat.mFSM.Destroy();
            if (cat.gameObject != null)
            {
                Utility.Destroy(cat.gameObject);
            }
        }

        // The scene prefab is instantiated as a root object holding the main camera.
        if (mainScene.GameMainCamera != null)
        {
            Utility.Destroy(mainScene.GameMainCamera.transform.root.gameObject);
        }
    }
}
