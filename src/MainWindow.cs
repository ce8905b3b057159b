/*
 * Runs the main pet screen of a Unity window built from NGUI widgets. OnInit looks up the labels,
 * bars, panels and nodes once. AfterOpen and BeforeClose add and remove the global listeners that
 * keep them in step with Game.inst.playerInfo. OnClick routes button presses to the function
 * panel, the play panel or other windows. Nested helper classes each wrap one area of the screen
 * and use the window to resolve their components: SelectFuncPanel reuses a pool of list entries
 * for the food, medicine and work lists, and the guide node moves to whichever BianNode still has
 * a count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DorsaVan;

/// <summary>
/// Window for the main screen; its helper objects exist only after OnInit, so InitInfo and every
/// event handler need OnInit to have run first.
/// </summary>
public class MainWindow : WindowBase
{
    public GameTestState testState;
    private NLLabel nickNameLabel;
    private NLLabel ageLabel;
    private NLLabel goldLabel;
    private NLSprite iconSprite;
    private NLLabel stateLabel;

    private SelectFuncPanel selectPanel;
    private MainUIPanel mainPanel;
    private PlayUIPanel playPanel;
    private BianNode dabianNode;
    private BianNode xiaobianNode;
    private ZhiyinNode zhiyinNode;
    private GameObject workProgress;

    /// <summary>
    /// Sized by CALSADEX_PROP_MAX and indexed by the property constants; OnInit fills only the
    /// energy, hygiene, mood and HP slots, so any other slot stays null and OnPropertyChange needs
    /// propType to be one of those four.
    /// </summary>
    private PropProgressBar[] propBar = new PropProgressBar[Common.CALSADEX_PROP.CALSADEX_PROP_MAX] ;

    /// <summary>
    /// Set only by OnPlayState; it decides what the playBtn and GoBack clicks do.
    /// </summary>
    private bool isPlayState;

    // 点击事件 属性面板
    private int selectType = -1;

    // 导航事件触发
    public override void OnInit()
    {
        base.OnInit();

        // 属性
        nickNameLabel = NLUICommonFactory.instance.CreateLabel(GetComponent("NickName"));
        ageLabel = NLUICommonFactory.instance.CreateLabel(GetComponent("AgeLabel"));
        goldLabel = NLUICommonFactory.instance.CreateLabel(GetComponent("goldLabel"));
        iconSprite = NLUICommonFactory.instance.CreateSprite(GetComponent("MiaoIcon"));
        stateLabel = NLUICommonFactory.instance.CreateLabel(GetComponent("StateLabel"));

        // 面板
        selectPanel = new SelectFuncPanel(this, GetComponent("ShowSelectPanel"));
        // Both panels find their own parts through this window by name; PlayUIPanel hides itself
        // at the end of its constructor, so only the main layout shows at first.
        mainPanel = new MainUIPanel(this);
        playPanel = new PlayUIPanel(this);

        // The component names do not match the constants one to one: hygiene drives
        // "Health_progressbar" and mood drives "Happy_progressbar".
        propBar[Common.CALSADEX_PROP.CALSADEX_PROP_ENERGY] = new PropProgressBar(this, "Energy_progressbar");
        propBar[Common.CALSADEX_PROP.CALSADEX_PROP_HYGIENE] = new PropProgressBar(this, "Health_progressbar");
        propBar[Common.CALSADEX_PROP.CALSADEX_PROP_MOOD] = new PropProgressBar(this, "Happy_progressbar");
        propBar[Common.CALSADEX_PROP.CALSADEX_PROP_HP] = new PropProgressBar(this, "HP_progressbar");

        // Each bar starts with a stored value of 0 out of 100, so this first update tweens from
        // empty, e.g. energy 80 animates the fill from 0 to 0.8 and shows "80/100".
        propBar[Common.CALSADEX_PROP.CALSADEX_PROP_ENERGY].UpdateValue(Game.inst.playerInfo.property[Common.CALSADEX_PROP.CALSADEX_PROP_ENERGY], 0, 100);
        propBar[Common.CALSADEX_PROP.CALSADEX_PROP_HYGIENE].UpdateValue(Game.inst.playerInfo.property[Common.CALSADEX_PROP.CALSADEX_PROP_HYGIENE], 0, 100);
        propBar[Common.CALSADEX_PROP.CALSADEX_PROP_MOOD].UpdateValue(Game.inst.playerInfo.property[Common.CALSADEX_PROP.CALSADEX_PROP_MOOD], 0, 100);
        propBar[Common.CALSADEX_PROP.CALSADEX_PROP_HP].UpdateValue(Game.inst.playerInfo.property[Common.CALSADEX_PROP.CALSADEX_PROP_HP], 0, 100);

        // The type numbers matter: 2 and 1 are sent to ReqCleanBian on click, and OnBianUpdate
        // treats type 1 as xiaobianNode and any other type as dabianNode.
        dabianNode = new BianNode(this, 2 ,"DaBianNode");
        xiaobianNode = new BianNode(this, 1, "XiaoBianNode");
        zhiyinNode = new ZhiyinNode(this, "zhiyin");

        // The work bar stays hidden until OnWorking(true).
        workProgress = GetComponent("WorkProgressBar");
        workProgress.SetActive(false);
    }

    // 打开后的事件
    public override void AfterOpen()
    {
        base.AfterOpen();
        // Listeners are added on every open and removed in BeforeClose, so this list and
        // UnRegisterUIEvent must keep the same event names, type arguments and handlers.
        RegisterUIEvent();

        // A non-null miaowork counts as a job in progress, so the work state is applied again each
        // time the window opens.
        OnWorking(Game.inst.playerInfo.miaowork != null);

        // Gold events sent while the window was closed were not heard, so the label is read fresh
        // here.
        goldLabel.SetText(""+Game.inst.Gold);
    }

    // 关闭前的事件
    public override void BeforeClose()
    {
        base.BeforeClose();
        UnRegisterUIEvent();
        // The function panel is closed with the window, which also takes off its bag listeners.
        selectPanel.Reset();
        // Uses 0 rather than the starting -1; either value differs from the button types 1 to 3,
        // so the next button press opens its list again.
        selectType = 0;
    }

    // 注册界面事件
    private void RegisterUIEvent()
    {
        // Both event arguments are ignored by OnGoldChange, which reads Game.inst.Gold directly.
        EventDispatcher.AddEventListener<int,int>("OnUIGoldChange", OnGoldChange);
        EventDispatcher.AddEventListener<bool>("OnUIPlayState", OnPlayState);
        EventDispatcher.AddEventListener<CalsaDexProto>("OnUIChangeOutLook", OnChangeOutLook);
        EventDispatcher.AddEventListener<int, int, int>("OnUIChangeProp",OnPropertyChange);
        // This event carries no payload; OnAgeChange reads iAge from playerInfo.
        EventDispatcher.AddEventListener("OnUIChangeAge", OnAgeChange);
        EventDispatcher.AddEventListener<int>("OnUIChangeState", OnChangeState);

        EventDispatcher.AddEventListener<int, int>("OnUIBianCount", OnBianUpdate);
        EventDispatcher.AddEventListener<int>("OnUIZhiyin", OnUIZhiyin);
        EventDispatcher.AddEventListener<bool>("OnUIWorking", OnWorking);

    }

    // 取消注册界面事件
    private void UnRegisterUIEvent()
    {
        EventDispatcher.RemoveEventListener<int, int>("OnUIGoldChange", OnGoldChange);
        EventDispatcher.RemoveEventListener<bool>("OnUIPlayState", OnPlayState);
        EventDispatcher.RemoveEventListener<CalsaDexProto>("OnUIChangeOutLook", OnChangeOutLook);
        EventDispatcher.RemoveEventListener<int, int, int>("OnUIChangeProp",OnPropertyChange);
        EventDispatcher.RemoveEventListener("OnUIChangeAge", OnAgeChange);
        EventDispatcher.RemoveEventListener<int>("OnUIChangeState", OnChangeState);

        EventDispatcher.RemoveEventListener<int, int>("OnUIBianCount", OnBianUpdate);
        EventDispatcher.RemoveEventListener<int>("OnUIZhiyin", OnUIZhiyin);
        EventDispatcher.RemoveEventListener<bool>("OnUIWorking", OnWorking);
    }

    // 选择工作
    public void OnWorking(bool start)
    {
        // While working, only the Bottom area (the action buttons) is hidden; the other main areas
        // stay visible.
        mainPanel.ShowOpertor(!start);
        workProgress.SetActive(start);
        // The countdown restarts from the job's param2 and maxTime only when a job exists; with
        // start false the bar is simply hidden.
        if(start && Game.inst.playerInfo.miaowork != null)
            workProgress.GetComponent<LeftTimeProgress>().Reset(Game.inst.playerInfo.miaowork.param2, Game.inst.playerInfo.miaowork.maxTime);
    }

    // 引导
    public void OnUIZhiyin(int type)
    {
        // 选择餐具
        UpdateSelectItemPanel(2);
        // The call above toggles: if the clean list of type 2 is already open, it closes instead.
        // Type 2 points the guide at dabianNode, and any other type points it at xiaobianNode.
        if (type == 2)
        {
            zhiyinNode.AttachNode(dabianNode);
        }
        else
        {
            zhiyinNode.AttachNode(xiaobianNode);
        }
    }

    // 同步便便数量
    public void OnBianUpdate(int type, int count)
    {
        // The event's count updates just the matching node. The guide target below is taken from
        // the counts in playerInfo, not from this event.
        BianNode curNode = (type == 1) ? xiaobianNode : dabianNode;
        curNode.UpdateCont(count);

        // The guide is moved only while it is showing. dabianNode has priority, e.g. after
        // dabianCount drops to 0 with xiaobianCount 3, the guide moves to xiaobianNode; with both
        // at 0 it is hidden.
        if(zhiyinNode.IsEnable())
        {
            // 智引可收缩
            if(Game.inst.playerInfo.dabianCount > 0)
            {
                zhiyinNode.AttachNode(dabianNode);
            }
            else if(Game.inst.playerInfo.xiaobianCount > 0)
            {
                zhiyinNode.AttachNode(xiaobianNode);
            }
            else
            {
                zhiyinNode.Reset();
            }
        }
    }

    // 切换到某个状态
    public void OnChangeState(int stateid)
    {
        // The state name is shown first, and then every state change that arrives while the pet is
        // weak opens the relive confirmation again.
        SetCalsaDexStateLabel(stateid);
        if (Game.inst.playerInfo.IsWeak)
        {
            OpenReliveWindow();
        }
    }

    // 同步年龄
    private void OnAgeChange()
    {
        ageLabel.SetText(Utility.GetAgeSring(Game.inst.playerInfo.iAge));
    }

    //设置显露在外面的喵喵
    private void OnChangeOutLook(CalsaDexProto miaoProto)
    {
        // The icon sprite name comes straight from the prototype's miaoIcon field.
        iconSprite.SetSprite(miaoProto.miaoIcon);
    }

    // 同步金币变化  现在是金币变化的统一修改的地方
    private void OnGoldChange(int curGold, int change)
    {
        goldLabel.SetText("" + Game.inst.Gold);
    }

    // 属性改变
    private void OnPropertyChange(int propType, int curValue, int iChange)
    {
        // UpdateValue does not use the change amount; the tween runs from the bar's last stored
        // value to curValue out of a fixed 100.
        propBar[propType].UpdateValue(curValue,iChange,100);
    }

    // 进入玩法
    private void OnPlayState(bool bPlay)
    {
        // On entering play, the function list is closed first so it is not left open and
        // registered under the play panel.
        isPlayState = bPlay;
        if(isPlayState)
        {
            selectPanel.Reset();
            selectType = 0;
        }

        // The main panel shows all four of its areas exactly when the play panel is hidden;
        // PlayUIPanel.Show(true) also clears its chosen action.
        mainPanel.Show(!isPlayState);
        playPanel.Show(isPlayState);
    }

    // 点击添加
    private void UpdateSelectItemPanel(int inputType)
    {
        // Works as a toggle: pressing the same type again closes the list, while another type
        // switches to it. For example, eat opens the food list (1), clear then shows medicines
        // (2), and clear again closes the list.
        if (selectType == inputType)
        {
            selectPanel.Reset();
            selectType = 0;
        }
        else
        {
            selectType = inputType;
            selectPanel.Init((byte)inputType);
        }
    }

    // 点击导航
    public override void OnClick(GameObject gameObj)
    {
        // Clicks are routed by the ComponentBinding path string; objects without a binding are
        // ignored.
        ComponentBinding cb = gameObj.GetComponent<ComponentBinding>();
        if(null == cb)
        {
            return;
        }
        string path = cb.GetPath();
        if(path == "eatBtn")
        {
            Logger.Warning("OnClick  ----  eatBtn");
            // Eat, clear, work and play are all blocked while the pet is weak, and the relive
            // confirmation opens instead.
            if (Game.inst.playerInfo.IsWeak)
            {
                OpenReliveWindow();
                return;
            }
            UpdateSelectItemPanel(1);
        }
        else if(path == "clearBtn")
        {
            Logger.Warning("OnClick  ----  2Btn");
            if (Game.inst.playerInfo.IsWeak)
            {
                OpenReliveWindow();
                return;
            }
            UpdateSelectItemPanel(2);
        }
        else if(path == "workBtn")
        {
            Logger.Warning("OnClick  ----  3Btn");
            if (Game.inst.playerInfo.IsWeak)
            {
                OpenReliveWindow();
                return;
            }
            UpdateSelectItemPanel(3);
        }
        else if(path == "playBtn")
        {
            Logger.Warning("OnClick  ----  playBtn");
            if (Game.inst.playerInfo.IsWeak)
            {
                OpenReliveWindow();
                return;
            }
            // Outside play state this only shows a "coming soon" prompt; inside play state the
            // button does nothing here.
            if(!isPlayState)
            {
                PromptShow.Show("敬请期待！");
            }
        }
        else if(path == "GoBack")
        {
            // This only sends the exit request; the panels swap back later when the OnUIPlayState
            // event arrives.
            if(isPlayState)
            {
                Singleton<LocalLogicMgr>.instance.ReqExitPlayWithMyCalsaDex();
            }
        }
        else if(path == "Shopbtn")
        {
            // Windows are created through the WindowStack singleton and opened in its creation
            // callback.
            Singleton<WindowStack>.instance.CreateWindow("ShopWindow", null, winbase =>
            {
                winbase.Open();
            });
        }
        else if(path == "BagItembtn")
        {
            Singleton<WindowStack>.instance.CreateWindow("ItemBagWindow", null, winbase =>
            {
                winbase.Open();
            });
        }
        else if (path == "Settingbtn")
        {
            Singleton<WindowStack>.instance.CreateWindow("SettingWindow", null, winbase =>
            {
                winbase.Open();
            });
        }
        else if (path == "MiaoIcon")
        {
            // The pet icon opens the same window as Settingbtn.
            Singleton<WindowStack>.instance.CreateWindow("SettingWindow", null, winbase =>
            {
                winbase.Open();
            });
        }
        else if (path == "AddMoneyBtn")
        {
            Logger.Debug("AddMoneyBtn");

            OpenGoldWindow();
        }
    }

    // 打开购买金币窗口
    private void OpenGoldWindow()
    {
        // No window is opened here; the SDK manager's ShowMovieAd is called with index 0.
        YomobSdkMgr.instance.ShowMovieAd(0);
    }

    // 打开虚弱界面
    private void OpenReliveWindow()
    {
        // Each call creates a new confirmation window. In its callback, a result of 1 asks for the
        // pet to be recreated and then destroys this window; any other result leaves everything as
        // it was.
        Singleton<WindowStack>.instance.CreateWindow("ConfirmWindow", null, winbase =>
            {
                winbase.Open();

                // 获取当前角色
                ConfirmWindow confirmWindow = winbase as ConfirmWindow;
                // string.Format has no arguments here, so it returns the text unchanged.
                string stringContent = string.Format("喵喵很虚弱了，是否重新选择喵喵？");

                confirmWindow.Init(1, stringContent, result =>
                {
                    if (result == 1)
                    {
                        // 重开
                        Singleton<LocalLogicMgr>.instance.ReCreateCalsaDex();
                        Destroy();
                    }
                }
                );
            });
    }

    public override void OnDestory()
    {
        base.OnDestory();
    }

    // 最开始的时候进行初始化
    public void InitInfo(MaoMiUnitInfo maoMiUnitInfo, Vector3 pos1, Vector3 pos2)
    {
        // Meant to run after OnInit with the unit's data. pos1 places dabianNode and pos2 places
        // xiaobianNode, and the counts then decide whether each node is shown.
        nickNameLabel.SetText(maoMiUnitInfo.szNickName);
        ageLabel.SetText(Utility.GetAgeSring(maoMiUnitInfo.iAge));
        iconSprite.SetSprite(maoMiUnitInfo.miaoProto.miaoIcon);
        SetCalsaDexStateLabel(maoMiUnitInfo.unitState);

        dabianNode.SetPos(pos1);
        xiaobianNode.SetPos(pos2);
        dabianNode.UpdateCont(maoMiUnitInfo.dabianCount);
        xiaobianNode.UpdateCont(maoMiUnitInfo.xiaobianCount);

        // This repeats the weak check from OnChangeState so that a pet that is already weak at
        // start gets the relive prompt right away.
        if (Game.inst.playerInfo.IsWeak)
        {
            OpenReliveWindow();
        }
    }

    // 用于setLable
    private void SetCalsaDexStateLabel(int stateid)
    {
        // The int state id is cast to uint for the table lookup, and the result is used without a
        // null check, so the id has to exist in the state table.
        CalsaDexStateProto stateProto = CalsaDexStateProtoManager.instance.Find((uint)stateid);
        stateLabel.SetText(stateProto.stateName);
    }

    // 属性条
    public class PropProgressBar
    {
        /// <summary>
        /// Wraps one property bar: a progress widget, its child "Label" text and the TweenProgress
        /// on the same object.
        /// </summary>
        private NLProgressBar progressBar;
        private NLLabel propLabel;
        private TweenProgress tweenProgress;
        /// <summary>
        /// The last values shown are kept so that the next update can tween from them; they start
        /// at 0 and 100.
        /// </summary>
        private int curValue;
        private int maxValue = 100;

        public PropProgressBar(MainWindow _parent, string compPath)
        {
            progressBar = NLUICommonFactory.instance.CreateProgressBar(_parent.GetComponent(compPath));
            propLabel = NLUICommonFactory.instance.CreateLabel(Utility.FindNode(progressBar.GetObject(), "Label"));
            tweenProgress = progressBar.GetObject().GetComponent<TweenProgress>();
        }

        // 更换数值 : _curValue : 临时
        public void UpdateValue(int _curValue, int _changeValue, int _maxValue)
        {
            // Tweens between the old and new fractions. For example, a stored value of 40/100
            // followed by an update to 65/100 sets from to 0.4 and to to 0.65, and the label reads
            // "65/100".
            tweenProgress.from = (float)curValue / (float)maxValue;
            tweenProgress.to = (float)_curValue / (float)_maxValue;
            tweenProgress.PlayForward();
            tweenProgress.ResetToBeginning();

            tweenProgress.enabled = true;
            // The stored values are replaced only after from has been computed, so the tween
            // starts from the previous value.
            curValue = _curValue;
            maxValue = _maxValue;

            propLabel.SetText(string.Format("{0}/{1}", _curValue, _maxValue));
        }
    }

    //主界面面板
    public class MainUIPanel
    {
        /// <summary>
        /// Four anchored areas of the main layout, found by name under the window.
        /// </summary>
        private GameObject nlLeftTop;
        private GameObject nlRightTop;
        private GameObject nlBottom;
        private GameObject nlCenter;
        private MainWindow parent;


        public MainUIPanel(MainWindow _parent)
        {
            parent = _parent;
            nlLeftTop = parent.GetComponent("LeftTop");
            nlRightTop = parent.GetComponent("RightTop");
            nlBottom = parent.GetComponent("Bottom");
            nlCenter = parent.GetComponent("Center");
        }

        // 显示
        public void Show(bool show)
        {
            nlLeftTop.SetActive(show);
            nlRightTop.SetActive(show);
            nlBottom.SetActive(show);
            nlCenter.SetActive(show);
        }

        /// <summary>
        /// Toggles only the Bottom area; OnWorking uses this to hide the action buttons during
        /// work.
        /// </summary>
        public void ShowOpertor(bool show)
        {
            nlBottom.SetActive(show);
        }
    }

    // 玩法界面面板
    public class PlayUIPanel
    {
        /// <summary>
        /// Panel shown during play: buttons A to F each start one action, and a grid below lists
        /// that action's sub-actions.
        /// </summary>
        private GameObject self;

        private NLButton btnA;
        private NLButton btnB;
        private NLButton btnC;
        private NLButton btnD;
        private NLButton btnE;
        private NLButton btnF;

        private UIGrid subGrid;
        private NLButton btnBack;
        private MainWindow parent;

        /// <summary>
        /// Maps each visible grid slot to its sub-action index; it is rebuilt on every FreshUI.
        /// </summary>
        private Dictionary<GameObject, int> subOjects = new Dictionary<GameObject, int>();
        /// <summary>
        /// This map is static and so shared by every instance; the first constructor fills it,
        /// mapping the paths "A" to "F" to 0 to 5.
        /// </summary>
        private static Dictionary<string, int> actionDic = new Dictionary<string, int>();
        /// <summary>
        /// A fixed set of ten grid slots; FreshUI never shows more than ten sub-actions.
        /// </summary>
        private List<GameObject> objects = new List<GameObject>();

        /// <summary>
        /// -1 means no action is chosen and the sub-action grid is hidden.
        /// </summary>
        private int curShowIndex = -1;

        public PlayUIPanel(MainWindow _parent)
        {
            // The Count check keeps later instances from adding the keys again, which
            // Dictionary.Add would reject.
            if (actionDic.Count <= 0)
            {
                actionDic.Add("A", 0);
                actionDic.Add("B", 1);
                actionDic.Add("C", 2);
                actionDic.Add("D", 3);
                actionDic.Add("E", 4);
                actionDic.Add("F", 5);
            }

            parent = _parent;
            self = parent.GetComponent("PlayPanel");

            // 属性
            btnA = NLUICommonFactory.instance.CreateButton(parent.GetComponent("A"));
            btnB = NLUICommonFactory.instance.CreateButton(parent.GetComponent("B"));
            btnC = NLUICommonFactory.instance.CreateButton(parent.GetComponent("C"));
            btnD = NLUICommonFactory.instance.CreateButton(parent.GetComponent("D"));
            btnE = NLUICommonFactory.instance.CreateButton(parent.GetComponent("E"));
            btnF = NLUICommonFactory.instance.CreateButton(parent.GetComponent("F"));

            btnBack = NLUICommonFactory.instance.CreateButton(parent.GetComponent("GoBack"));

            subGrid = parent.GetComponent("GridAction").GetComponent<UIGrid>();
            // Slot 0 is the template object itself and slots 1 to 9 are clones of it, ten slots in
            // all.
            bool useTemplate = true;
            GameObject slotTemplate = Utility.FindNode(subGrid.gameObject, "Sprite");
            for (int i = 0; i < 10; ++i)
            {
                GameObject go = null;
                if (useTemplate)
                {
                    useTemplate = false;
                    go = slotTemplate;
                }
                else
                {
                    go = Utility.Clone(slotTemplate);
                }
                objects.Add(go);
            }

            // Only A to F get this handler; btnBack is created without a click binding here.
            btnA.BindClickEvent(OnClick);
            btnB.BindClickEvent(OnClick);
            btnC.BindClickEvent(OnClick);
            btnD.BindClickEvent(OnClick);
            btnE.BindClickEvent(OnClick);
            btnF.BindClickEvent(OnClick);

            self.SetActive(false);
        }

        // 点击事件
        public void OnClick(GameObject go)
        {
            ComponentBinding cb = go.GetComponent<ComponentBinding>();
            if (null == cb)
            {
                return;
            }

            string path = cb.GetPath();
            // The path must be one of "A" to "F", or the dictionary lookup throws. The request is
            // sent first, and then the chosen action's sub-actions are listed.
            Singleton<LocalLogicMgr>.instance.ReqPlay(actionDic[path]);

            SetCurIndex(actionDic[path]);
        }

        public void OnSubClick(GameObject go)
        {
            // Clicks on slots that are not in the current map are ignored.
            int index = 0;
            if(subOjects.TryGetValue(go, out index))
            {
                Singleton<LocalLogicMgr>.instance.ReqPlaySub(index);
            }
        }

        // 显示
        public void Show(bool show)
        {
            self.SetActive(show);
            if(show)
            {
                // 重置为-1
                curShowIndex = -1;
                // Showing the panel always starts with no action chosen, so the grid stays hidden
                // until A to F is pressed.
                FreshUI();
            }
        }

        // 刷新动作选择区
        private void FreshUI()
        {
            // With no action chosen, the grid is hidden and the slot mapping is left as it was.
            if(curShowIndex < 0)
            {
                subGrid.gameObject.SetActive(false);
                return;
            }
            subGrid.gameObject.SetActive(true);
            // The map is cleared before it is refilled, because Add throws on a key that is
            // already present.
            subOjects.Clear();
            // The action list comes from PlayeState.allsubacitons at curShowIndex. For example, 3
            // action items show slots 0 to 2 mapped to 0 to 2 and hide slots 3 to 9; items past
            // the tenth are never shown.
            var actionItems = PlayeState.allsubacitons[curShowIndex].actionItems;
            int count = actionItems.Count;
            for(int i = 0; i < 10; i++)
            {
                if(i < count)
                {
                    subOjects.Add(objects[i], i);
                    objects[i].gameObject.SetActive(true);
                    // Assigning onClick replaces any earlier handler, so repeated refreshes do not
                    // stack clicks.
                    UIEventListener.Get(objects[i].gameObject).onClick = OnSubClick;
                }
                else
                {
                    objects[i].gameObject.SetActive(false);
                }
            }
        }

        // 设置当前选择的玩法index 自动刷新界面 -1表示不展示
        public void SetCurIndex(int index)
        {
            curShowIndex = index;
            FreshUI();
        }
    }

    // 功能面板 这个面板包含子类面板“物品”
    public class SelectFuncPanel
    {
        /// <summary>
        /// Shared list panel for food, medicine and work. Entries come from a reused pool, and bag
        /// listeners are active only while the food list is showing.
        /// </summary>
        public MainWindow parent;
        private GameObject gameObject;
        /// <summary>
        /// True only while the food list is showing; it decides whether OnOpenPanel and
        /// OnClosePanel touch the bag listeners.
        /// </summary>
        private bool isItem;

        private GameObject shopitemClone;
        /// <summary>
        /// Starts false so that the first pooled entry wraps the template itself, and every later
        /// entry clones it.
        /// </summary>
        private bool cloneUse = false;

        private UIScrollView scrollView;
        private UIDragScrollView dragView;

        private UIGrid grid;
        private NLSprite functionSprite;

        private ItemTipsInfo infoTips;

        /// <summary>
        /// Pool of entries; it grows by cloning when a list needs more, and it never shrinks.
        /// </summary>
        private List<SelectFuncItem> cachaeItems;     // 缓存
        /// <summary>
        /// Maps each listed item or function id to the pooled entry that shows it; an entry missing
        /// from this map counts as free.
        /// </summary>
        private Dictionary<uint, SelectFuncItem> allBagItems = new Dictionary<uint, SelectFuncItem>() ;

        private NLLabel showNofoodTips;

        public SelectFuncPanel(MainWindow _parent, GameObject panelObject)
        {
            parent = _parent;
            gameObject = panelObject;
            // The panel stays hidden until Init is called.
            gameObject.SetActive(false);

            scrollView = Utility.FindNode<UIScrollView>(gameObject, "Scroll View");
            // A missing view is only logged here; ShowFoods and ShowFunctions use both views later
            // without checking.
            if(scrollView == null)
            {
                Logger.Error("UIScrollView not found");
            }

            dragView = Utility.FindNode<UIDragScrollView>(gameObject, "Container");
            if (dragView == null)
            {
                Logger.Error("UIDragScrollView not found");
            }
            
            functionSprite = NLUICommonFactory.instance.CreateSprite(_parent.GetComponent("FunctionIcon"));
            grid = parent.GetComponent<UIGrid>("SelectGrid");
            shopitemClone = Utility.FindNode(grid.gameObject, "SelectItem");
            infoTips = new ItemTipsInfo(this, parent.GetComponent("InfoTips"));

            // 无食物时的提示
            showNofoodTips = NLUICommonFactory.instance.CreateLabel(parent.GetComponent("NoFoodLabel"));

            // Pre-builds ten hidden entries: the first wraps the template, and the other nine are
            // clones.
            if(cachaeItems == null)
            {
                cachaeItems = new List<SelectFuncItem>();
                for (int i = 0; i < 10; i++)
                {
                    GameObject go = cloneUse ? Utility.Clone(shopitemClone) : shopitemClone;
                    cloneUse = true;
                    SelectFuncItem item = new SelectFuncItem(this, go);
                    cachaeItems.Add(item);
                    item.Reset();
                }
            }

        }

        // 初始化功能面板
        public void Init(byte showType)
        {
            // Switching lists while the panel is open runs Reset first, which unregisters the food
            // listeners if the food list was showing, so they are never added twice.
            if(gameObject.activeSelf)
            {
                Reset();
            }
            gameObject.SetActive(true);
            showNofoodTips.GetObject().SetActive(false);

            // Type 1 lists food from the bag, type 2 lists functions of type 2, and any other
            // value lists functions of type 3; the work button sends 3.
            if(showType == 1)
            {
                // 吃食物展示
                isItem = true;
                functionSprite.SetSprite("eat_icon");
                ShowFoods();
            }
            else if(showType == 2)
            {
                // 去便便 药品展示
                isItem = false;
                functionSprite.SetSprite("clear_icon");
                ShowMedicines();
            }
            else
            {
                // 工作展示
                isItem = false;
                functionSprite.SetSprite("work_icon");
                ShowWorks();
            }

            // Runs after isItem is set, so only the food list registers the bag listeners.
            OnOpenPanel();
        }

        // 重置这个面板   ---> 关闭即重置
        public void Reset()
        {
            // OnClosePanel must run while isItem still holds its value; clearing isItem first
            // would skip the unregistering.
            OnClosePanel();
            gameObject.SetActive(false);
            isItem = false;
        }

        // 展示食物  选择食物进行使用
        private void ShowFoods()
        {
            // 从物品背包中读取食物数据
            List<ItemInfo> idlist = null;
            // A bag with no food entry is treated as an empty list, which shows the no-food tip.
            if (!Singleton<ItemBagMgr>.instance.typeitems.TryGetValue((byte)ItemType.ItemType_food, out idlist))
            {
                idlist = new List<ItemInfo>();
            }
            int count = idlist.Count;
            // More than five entries turns on dragging for both the container and each entry, e.g.
            // six foods can be dragged and five cannot.
            bool bDrag = count > 5;
            if (count > 0)
            {
                showNofoodTips.GetObject().SetActive(false);
            }
            else
            {
                showNofoodTips.GetObject().SetActive(true);
            }
            if (bDrag)
            {
                dragView.gameObject.SetActive(true);
            }
            else
            {
                dragView.gameObject.SetActive(false);
            }
            allBagItems.Clear();
            int index = 0;
            foreach (ItemInfo p in idlist)
            {
                SelectFuncItem item = null;
                // The pool grows by one clone for each item beyond its current size.
                if (index >= cachaeItems.Count)
                {
                    GameObject go = Utility.Clone(shopitemClone);
                    item = new SelectFuncItem(this, go);
                    cachaeItems.Add(item);
                }
                else
                {
                    item = cachaeItems[index];
                }
                item.Init(p.itemId, OnUseItem, OnTipsFoodItem, p);
				item.CanDragScroll(bDrag);
                // Add throws if the bag list holds the same itemId twice.
                allBagItems.Add(p.itemId, item);
                ++index;
            }
            // Pooled entries that were not used are hidden and their callbacks cleared.
            for (int i = index; i < cachaeItems.Count; ++i)
            {
                cachaeItems[i].Reset();
            }
            scrollView.ResetPosition();
            // NGUI lays out the grid again on its next update, after entries were shown or hidden.
            grid.repositionNow = true;
        }

        // 使用物品
        public void OnUseItem(uint itemId)
        {
            Logger.Warning("on choose food id:" + itemId);
            Singleton<LocalLogicMgr>.instance.ReqUseItem(itemId);
        }

        // 为物品进行信息提示
        public void OnTipsFoodItem(uint itemId, bool bPress)
        {
            // The proto is looked up on both press and release; pressing shows the tip and
            // releasing hides it.
            ItemProto proto = ItemProtoManager.instance.Find(itemId);
            // 鼠标按下才应该有相关提示
            if (bPress)
            {
                infoTips.Init(proto);
            }
            else
            {
                infoTips.Reset();
            }
        }

        // 点击功能 喂药 工作
        public void OnChooseFunction(uint functionId)
        {
            Logger.Warning("on OnChooseFunction id:" + functionId);
            Singleton<LocalLogicMgr>.instance.ReqDoFunction(functionId);
        }

        // 为功能进行信息提示
        public void OnTipsFunction(uint itemId, bool bPress)
        {
            FunctionProto proto = FunctionProtoManager.instance.Find(itemId);
            // 鼠标按下才应该显示
            if(bPress)
            {
                infoTips.Init(proto);
            }
            else
            {
                infoTips.Reset();
            }
        }
        // 进行上面的工作
        private void ShowMedicines()
        {
            // 喂药
            ShowFunctions(2);
        }
        private void ShowWorks()
        {
            // 打工
            ShowFunctions(3);
        }

        private void ShowFunctions(byte functionType)
        {
            // The drag threshold is based on the size of the whole function table, not on how many
            // entries pass the type filter below.
            int count = FunctionProtoManager.instance.Size;
            bool bDrag = count > 5;
            if(bDrag)
            {
                dragView.gameObject.SetActive(true);
            }
            else
            {
                dragView.gameObject.SetActive(false);
            }
            allBagItems.Clear();
            int index = 0;
            for(int i = 0; i < count; i++)
            {
                FunctionProto proto = FunctionProtoManager.instance.Get(i);
                // Only functions whose itemType equals the requested type are listed, so index
                // counts just the shown entries.
                if (proto.itemType != functionType)
                {
                    continue;
                }
                SelectFuncItem item = null;
                if(index >= cachaeItems.Count)
                {
                    GameObject go = Utility.Clone(shopitemClone);
                    item = new SelectFuncItem(this, go);
                    cachaeItems.Add(item);
                }
                else
                {
                    item = cachaeItems[index];
                }

                // The function id is the entry's parameter, so a click sends it to ReqDoFunction
                // through OnChooseFunction.
                item.Init(proto.functionid, OnChooseFunction,OnTipsFunction, proto);
				item.CanDragScroll(bDrag);
                allBagItems.Add (proto.functionid, item);
                ++index;
            }
            for(int i = index; i < cachaeItems.Count; i++)
            {
                cachaeItems[i].Reset();
            }
            scrollView.ResetPosition();
            grid.repositionNow = true;
        }

        // 外部调佣
        public void OnOpenPanel()
        {
            // Called by Init after the list is filled; nothing is registered for the function
            // lists.
            if(isItem)
            {
                RegisterUIEvent();
            }
        }
        public void OnClosePanel()
        {
            if(isItem)
            {
                UnRegisterUIEvent();
            }
        }
        private void RegisterUIEvent()
        {
            // Bag changes arrive as ItemInfo for add and update but only as an id for remove.
            EventDispatcher.AddEventListener<ItemInfo>("OnUIItemAdd", OnItemAdd);
            EventDispatcher.AddEventListener<ItemInfo>("OnUIItemUpdate", OnItemUpdate);
            EventDispatcher.AddEventListener<uint>("OnUIItemRemove", OnItemRemove);
        }

        private void UnRegisterUIEvent()
        {
            EventDispatcher.RemoveEventListener<ItemInfo>("OnUIItemAdd", OnItemAdd);
            EventDispatcher.RemoveEventListener<ItemInfo>("OnUIItemUpdate", OnItemUpdate);
            EventDispatcher.RemoveEventListener<uint>("OnUIItemRemove", OnItemRemove);
        }

        // UI操作 ：物品添加、物品更新、物品移除
        private void OnItemAdd(ItemInfo itemInfo)
        {
            // 不是食物不处理
            if(itemInfo.protoData.itemType != (byte)ItemType.ItemType_food)
            {
                return;
            }
            SelectFuncItem item = null;
            // A pooled entry that no listed item holds is reused, else a new one is cloned.
            if (allBagItems.Count >= cachaeItems.Count)
            {
                GameObject go = Utility.Clone(shopitemClone);
                item = new SelectFuncItem(this, go);
                cachaeItems.Add(item);
            }
            else
            {
                // Takes the first pooled entry that is not a value in allBagItems; the count check
                // above means a free entry is there whenever each listed id holds its own entry.
                item = cachaeItems.Find(c => !allBagItems.ContainsValue(c));
            }
            item.Init(itemInfo.itemId, OnUseItem, OnTipsFoodItem, itemInfo);

            // Add throws if the id is already listed. Above six entries only the new entry gets
            // dragging, at five or fewer only the new entry loses it, and reaching exactly six
            // turns dragging on for all of them.
            allBagItems.Add(itemInfo.itemId, item);
            // 刷新时候判断是否需要拖拽
            if (allBagItems.Count > 6)
            {
                // 显示拖拽
                item.CanDragScroll(true);
            }
            else if (allBagItems.Count <= 5)
            {
                // 缩减拖拽
                item.CanDragScroll(false);
            }
            else
            {
                
                foreach(KeyValuePair<uint, SelectFuncItem> pair in allBagItems)
                {
                    pair.Value.CanDragScroll(true);
                }
                
            }
            // There is now at least one food, so the no-food tip is hidden.
            showNofoodTips.GetObject().SetActive(false);
            grid.repositionNow = true;
        }
        private void OnItemUpdate(ItemInfo itemInfo)
        {
            // 不是食物不处理
            if (itemInfo.protoData.itemType != (byte)ItemType.ItemType_food)
            {
                return;
            }
            SelectFuncItem item = null;
            // Updates for ids that are not listed are ignored; an item that is listed has its
            // count label refreshed.
            if (!allBagItems.TryGetValue(itemInfo.itemId, out item))
            {
                return;
            }
            item.Init(itemInfo.itemId, OnUseItem, OnTipsFoodItem, itemInfo);
        }
        private void OnItemRemove(uint itemId)
        {
            // The remove event carries only an id, so the food check has to use the prototype
            // table; an unknown id is logged and ignored.
            ItemProto proto = ItemProtoManager.instance.Find(itemId);
            if (proto == null)
            {
                Logger.Error("AddItems error itemProto not found !" + itemId);
                return;
            }
            // 移除物品需要判断类型是否是食物 ， 如果不是食物则返回
            if (proto.itemType != (byte)ItemType.ItemType_food)
            {
                return;
            }

            SelectFuncItem item = null;
            // 如果没有找到直接返回
            if (!allBagItems.TryGetValue(itemId, out item))
            {
                return;
            }
            // The hidden entry is no longer a value in allBagItems, which makes it free for
            // OnItemAdd to reuse.
            item.Reset();
            allBagItems.Remove(itemId);
            if(allBagItems.Count == 0)
            {
                showNofoodTips.GetObject().SetActive(true);
            }
            grid.repositionNow = true;
        }

        // 选择条
        public class SelectFuncItem
        {
            /// <summary>
            /// One pooled list entry; its icon takes the clicks and presses and hands them to the
            /// callbacks set in Init.
            /// </summary>
            private SelectFuncPanel parent;
            private GameObject gameObject;

            // 数据部分
            private NLSprite icon;
            private NLLabel name;
            private NLLabel cost;
            private UIDragScrollView dragView;
            private System.Action<uint> callback;
            private System.Action<uint, bool> tipscallback;
            /// <summary>
            /// Id passed to both callbacks: an item id for food or a function id otherwise; 0 after
            /// Reset.
            /// </summary>
            private uint param = 0;
            public SelectFuncItem(SelectFuncPanel _parent, GameObject go)
            {
                parent = _parent;
                gameObject = go;
                param = 0;

                icon = NLUICommonFactory.instance.CreateSprite(Utility.FindNode(gameObject, "IconSprite"));
                name = NLUICommonFactory.instance.CreateLabel(Utility.FindNode(gameObject, "NameLabel"));
                cost = NLUICommonFactory.instance.CreateLabel(Utility.FindNode(gameObject, "PriceLabel"));
                // Dragging is controlled by the UIDragScrollView on the icon object, not on the
                // entry's root.
                dragView = icon.GetObject().GetComponent<UIDragScrollView>();
                if (dragView == null)
                {
                    Logger.Error("UIDragScrollView not found 2 ");
                }

                icon.BindClickEvent(OnClick);
                icon.BindPressEvent(OnPress);
            }

            // 使用逻辑id进行商店商品的初始化
            public void Init(uint _param, System.Action<uint> _callback, System.Action<uint, bool> _tipscallback, ItemInfo iteminfo)
            {
                // The bag variant shows the count after an "X", e.g. 3 items read "X3".
                param = _param;
                callback = _callback;
                tipscallback = _tipscallback;

                icon.SetSprite(iteminfo.protoData.itemIcon);
                name.SetText(iteminfo.protoData.itemName);
                cost.SetText("X"+iteminfo.itemNum);
                gameObject.SetActive(true);
            }

            // 功能初始化
            public void Init(uint _param, System.Action<uint> _callback, System.Action<uint, bool> _tipscallback, FunctionProto proto)
            {
                param = _param;
                callback = _callback;
                tipscallback = _tipscallback;

                icon.SetSprite(proto.itemIcon);
                name.SetText(proto.itemName);
                // The function variant leaves the price label empty.
                cost.SetText("");
                gameObject.SetActive(true);
            }
            public void Reset()
            {
                // Clearing the callbacks makes clicks and presses on a hidden pooled entry do
                // nothing.
                callback = null;
                tipscallback = null;
                param = 0;
                gameObject.SetActive(false);
            }

            public void CanDragScroll(bool canDrag)
            {
                if(canDrag)
                {
                    dragView.enabled = true;
                }
                else
                {
                    dragView.enabled = false;
                }
            }
            // 点击 购买 或者 收起列表
            void OnClick(GameObject go)
            {
                // A click calls the use or choose callback with the stored id.
                if (callback == null)
                    return;
                callback(param);
            }
            void OnPress(GameObject go, bool bPress)
            {
                if (tipscallback == null)
                    return;
                tipscallback(param, bPress);
            }
        }

        /// <summary>
        /// Tooltip shown while an entry is pressed; it fades in on each Init.
        /// </summary>
        public class ItemTipsInfo
        {
            private GameObject gameObject;
            private SelectFuncPanel parent;

            // 数据部分
            private NLSprite iconSprite;
            private NLLabel nameLabel;
            private NLLabel contentLabel;

            private UIWidget widget;
            private TweenAlpha tweenAlpha;

            public ItemTipsInfo(SelectFuncPanel _parent, GameObject _gameObject)
            {
                parent = _parent;
                gameObject = _gameObject;

                iconSprite = NLUICommonFactory.instance.CreateSprite(Utility.FindNode(gameObject, "IconSprite"));
                nameLabel = NLUICommonFactory.instance.CreateLabel(Utility.FindNode(gameObject, "NameLabel"));
                contentLabel = NLUICommonFactory.instance.CreateLabel(Utility.FindNode(gameObject, "ContentLabel"));

                // The root UISprite is the widget whose alpha is set to 0 before each fade-in
                // starts.
                widget = gameObject.GetComponent<UISprite>();
                tweenAlpha = gameObject.GetComponent<TweenAlpha>();
                gameObject.SetActive(false);
            }

            // 初始化提示信息
            public void Init(ItemProto itemProto)
            {
                iconSprite.SetSprite(itemProto.itemIcon);
                nameLabel.SetText(itemProto.itemName);
                contentLabel.SetText(itemProto.itemDesc);
                gameObject.SetActive(true);

                // Starting at alpha 0 makes the tooltip fade in instead of appearing at once.
                widget.alpha = 0;
                tweenAlpha.PlayForward();
                tweenAlpha.ResetToBeginning();
                tweenAlpha.enabled = true;
            }
            public void Init(FunctionProto proto)
            {
                iconSprite.SetSprite(proto.itemIcon);
                nameLabel.SetText(proto.itemName);
                contentLabel.SetText(proto.itemDesc);
                gameObject.SetActive(true);

                widget.alpha = 0;
                tweenAlpha.PlayForward();
                tweenAlpha.ResetToBeginning();
                tweenAlpha.enabled = true;
            }
            public void Reset()
            {
                gameObject.SetActive(false);
                // Hiding also disables the fade tween, so a release stops a fade that is still
                // running.
                tweenAlpha.enabled = false;
            }
        }
    }

    // 便便操作
    public class BianNode
    {
        /// <summary>
        /// A tappable node for one count type; it is hidden whenever the count is 0 or less.
        /// </summary>
        public GameObject gameObject;   // 便便
        private NLLabel countLabel;     // 数量
        public int type;                 // 类型

        public BianNode(MainWindow _parent, int _type, string compPath)
        {
            gameObject = _parent.GetComponent(compPath);
            countLabel = NLUICommonFactory.instance.CreateLabel(Utility.FindNode(gameObject,"Label"));
            gameObject.SetActive(false);
            type = _type;

            // Assigning onClick replaces any earlier handler; a tap asks the logic manager to
            // clean this node's type.
            UIEventListener.Get(gameObject).onClick = OnClean;
        }

        // 点击便便
        public void OnClean(GameObject g)
        {
            Singleton<LocalLogicMgr>.instance.ReqCleanBian(type);
        }

        // 设置显示坐标
        public void SetPos(Vector3 pos)
        {
            // Only x and y come from the given position, and the node's own z is kept, e.g. pos
            // (3,4,9) with the node at z 0 gives (3,4,0).
            gameObject.transform.position = new Vector3(pos.x, pos.y, gameObject.transform.position.z);
        }

        // 更新数量 设置显示状态
        public void UpdateCont(int count)
        {
            // The label shows the plain number, e.g. 2 reads "2"; a count of 0 or a negative count
            // hides the node.
            if(count > 0)
            {
                gameObject.SetActive(true);
                countLabel.SetText(string.Format("{0}",count));
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }

    // 引导节点
    public class ZhiyinNode
    {
        /// <summary>
        /// Guide marker that jumps next to a BianNode, with a ring placed over that node.
        /// </summary>
        public GameObject gameObject;
        private GameObject quanquan;
        private int type;
        private DelayMoveAway delayScript;

        public ZhiyinNode(MainWindow _parent, string compPath)
        {
            gameObject = _parent.GetComponent(compPath);
            quanquan = Utility.FindNode(gameObject, "Quanquan");
            gameObject.SetActive(false);
            delayScript = gameObject.GetComponent<DelayMoveAway>();
        }

        // 根据外部添加动画效果
        public void AttachNode(BianNode target)
        {
            gameObject.SetActive(true);
            type = target.type;
            // The marker sits 100 local units to the right of the target's local position, while
            // the ring is placed at the target's world position.
            gameObject.transform.localPosition = target.gameObject.transform.localPosition + new Vector3(100,0,0);
            quanquan.transform.position = target.gameObject.transform.position;
            delayScript.Reset();
        }

        // 重置
        public void Reset()
        {
            // Resets the DelayMoveAway component and then hides the marker.
            delayScript.Reset();
            gameObject.SetActive(false);
        }

        // 是否正在播放动画
        public bool IsEnable()
        {
            // The guide counts as active while it is shown and its DelayMoveAway component is enabled.
            return gameObject.activeSelf && delayScript.enabled;
        }
    }
}
