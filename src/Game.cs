using UnityEngine;

/// <summary>
/// The start component of the game's first scene: it sets up the resources, tables, saves, sound,
/// windows and the player's cat, then runs the managers and the current GameState every frame.
/// </summary>
public class Game : MonoBehaviour
{
    public static Game inst;

    // Runs ResourceCenter's loading coroutines.
    public static MonoBehaviour context;

    // The folder given to the table managers; ResourceCenter.LoadFile reads each table by its
    // file name from the Resources.
    private const string TablePath = "Table";

    // The player's cat.
    public MaoMiUnitInfo playerInfo;

    private GameState mCurState;

    public GameState CurState
    {
        get
        {
            return mCurState;
        }
    }

    // Saved with the cat, so it comes back on the next start.
    public int Gold
    {
        get
        {
            return Singleton<PlayerPrefsMgr>.instance.GetGold();
        }
        set
        {
            Singleton<PlayerPrefsMgr>.instance.SetGold(value);
        }
    }

    void Awake()
    {
        inst = this;
        context = this;
    }

    void Start()
    {
        Singleton<ResourceCenter>.instance.Initialize();
        LoadTables();
        Singleton<ShopMgr>.instance.Init();
        Singleton<PlayerPrefsMgr>.instance.LoadUserData();
        Singleton<AudioManager>.instance.Initialize();
        Singleton<WindowStack>.instance.Init();

        // A saved cat has a skin id; a new data folder has none.
        playerInfo = new MaoMiUnitInfo();
        if (Singleton<PlayerPrefsMgr>.instance.GetMiaoId() != 0)
        {
            playerInfo.LoadFromPrefs();
        }

        Singleton<ItemBagMgr>.instance.Initialize();
        Singleton<LocalLogicMgr>.instance.Init();
        Singleton<YomobSdkMgr>.instance.Init(false);
        Singleton<YomobSdkMgr>.instance.PreloadAd();

        changeGameState(new GameLogoState(this));
    }

    /// <summary>
    /// Each manager registers its record types just before it reads, so the tables load one after
    /// another.
    /// </summary>
    void LoadTables()
    {
        ItemProtoManager.instance.Load(TablePath);
        ShopItemProtoManager.instance.Load(TablePath);
        FunctionProtoManager.instance.Load(TablePath);
        CalsaDexProtoManager.instance.Load(TablePath);
        CalsaDexStateProtoManager.instance.Load(TablePath);
        RandomNameProtoManager.instance.Load(TablePath);
        IdleStateProtoManager.instance.Load(TablePath);
        StandRandomListProtoManager.instance.Load(TablePath);
        MainActionProtoManager.instance.Load(TablePath);
        SubActionProtoManager.instance.Load(TablePath);
        InputActionProtoManager.instance.Load(TablePath);
        MappingProtoManager.instance.Load(TablePath);
    }

    void Update()
    {
        Singleton<ResourceCenter>.instance.Update();
        Singleton<AudioManager>.instance.Update();
        Singleton<ItemBagMgr>.instance.Update(Time.deltaTime);

        if (mCurState != null)
        {
            mCurState.OnUpdateState(Time.deltaTime);
        }
    }

    /// <summary>
    /// Leaves the current state, then enters the new one.
    /// </summary>
    public void changeGameState(GameState state)
    {
        if (mCurState != null)
        {
            mCurState.OnLeaveState();
        }

        mCurState = state;

        if (mCurState != null)
        {
            mCurState.OnEnterState();
        }
    }
}
