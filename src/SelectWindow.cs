/*
 * Character creation screen: OnInit builds one list entry per prototype from a template, AfterOpen
 * finds the model, starts its animation controller, selects the first entry and fills a random
 * nickname, and clicks then cycle stand poses, roll names or submit the chosen prototype id with
 * the nickname. Selecting an entry highlights it and loads its material onto the model. OnUpdate
 * relies on the animation controller created in AfterOpen.
 */
using UnityEngine;
using DorsaVan;

//选择界面
public class SelectWindow : WindowBase
{
    public CreateCalsadexState gameState;

    GameObject calsadexObj;
    SkinnedMeshRenderer render;
    UIAnimationController animatorControl;

    NLButton miaoSelectItem;
    NLInput nickNameInput;

    GameObject createItemClone;
    bool cloneUse = false;
    UIScrollView scrollView;
    UIDragScrollView dragView;
    UIGrid grid;
    //记录当前选择的喵喵
    CreateItemWidget curSelect;

    /// <summary>
    /// List entry bound to one prototype; its click is forwarded to the owning window, which tracks
    /// the single selected entry.
    /// </summary>
    public class CreateItemWidget
    {
        SelectWindow parent;

        GameObject gameObject;
        NLSprite icon;
        NLLabel name;
        UISprite selectedSprite;

        CalsaDexProto proto;

        public CreateItemWidget(SelectWindow _parent, GameObject go, CalsaDexProto _proto)
        {
            parent = _parent;
            gameObject = go;
            proto = _proto;
            icon = NLUICommonFactory.instance.CreateSprite(Utility.FindNode(gameObject, "IconSprite"));
            name = NLUICommonFactory.instance.CreateLabel(Utility.FindNode(gameObject, "NameLabel"));
            selectedSprite = Utility.FindNode(gameObject, "SelectSprite").GetComponent<UISprite>();

            UIEventListener.Get(go).onClick = OnClick;

            // Every entry starts unhighlighted; highlighting happens only through OnSelected.
            selectedSprite.enabled = false;
            icon.SetSprite(proto.miaoIcon);

        }
        public CalsaDexProto GetCalsaDexProto()
        {
            return proto;
        }
        public void OnClick(GameObject go)
        {
            // The clicked object is unused, so AfterOpen can call this with null.
            if (proto == null)
                return;
            parent.OnShooseCalsaDex(this);
        }
        public void Reset()
        {
            selectedSprite.enabled = false;
        }
        public void OnSelected()
        {
            selectedSprite.enabled = true;
        }
    }

    public void OnShooseCalsaDex(CreateItemWidget chooseWiget)
    {
        // Clearing the previous entry first keeps at most one highlight on.
        if (curSelect != null)
        {
            curSelect.Reset();
            curSelect = null;
        }

        curSelect = chooseWiget;
        curSelect.OnSelected();

        CalsaDexProto proto = curSelect.GetCalsaDexProto();

        // The material arrives in a callback and replaces the model's material only if the loaded
        // object is a Material.
        ResourceCenter.instance.Load(proto.texRes, ResourceCenter.AssetType.Metial, false, (obj) =>
         {
             Material mat = obj as Material;
             if (mat != null)
             {
                 render.material = mat;
             }
         });
    }

    int curStandId = 1;

    static Utility.ObjectDelegate ds;

    public override void OnInit()
    {
        base.OnInit();

        curSelect = null;
        curStandId = 1;
        miaoSelectItem = null;

        nickNameInput = NLUICommonFactory.instance.CreateInput(GetComponent("InputName"));

        createItemClone = GetComponent("SelectGrid").FindNode("SelectItem");

        for (int i = 0; i < CalsaDexProtoManager.instance.Size; i++)
        {
            GameObject go = null;

            // The first prototype reuses the template object itself and later ones get clones, so
            // the template becomes the first entry.
            if (cloneUse)
            {
                go = Utility.Clone(createItemClone);
            }
            else
            {
                go = createItemClone;
            }

            CreateItemWidget widget = new CreateItemWidget(this, go, CalsaDexProtoManager.instance.Get(i));

            if (cloneUse)
            {
                widget.Reset();
            }
            else
            {
                // The first entry is kept as the default selection; its highlight was already
                // turned off in the constructor.
                cloneUse = true;
                curSelect = widget;
            }
        }
    }

    public override void OnDestory()
    {
        base.OnDestory();
    }

    public override void OnClick(GameObject gameObj)
    {
        ComponentBinding comp = gameObj.GetComponent<ComponentBinding>();
        if (null == comp)
        {
            return;
        }
        string path = comp.GetPath();

        if (path == "ActorPre")
        {
            Logger.Warning("OnClick  ----  ActorPre");

            // Stand ids wrap through 1 to 6: previous from 1 gives 6, from 4 gives 3.
            curStandId = curStandId > 1 ? curStandId - 1 : 6;
            animatorControl.DealCalsaDexAction(curStandId);
        }
        else if (path == "ActorNext")
        {
            Logger.Warning("OnClick  ----  ActorNext");

            // Next from 6 wraps to 1, otherwise it adds one.
            curStandId = curStandId == 6 ? 1 : curStandId + 1;
            animatorControl.DealCalsaDexAction(curStandId);
        }
        else if (path == "CreatCalsaDexBtn")
        {
            // An empty nickname shows a prompt and stops before creation.
            if (nickNameInput.GetValue() == string.Empty)
            {
                PromptShow.Show("请输入昵称！");
                return;
            }
            gameState.OnCreateCalsaDex(curSelect.GetCalsaDexProto().miaoid, nickNameInput.GetValue());
        }
        else if (path == "RandomBtn")
        {
            nickNameInput.SetValue(Utility.RandomName());
        }
    }

    public override void OnUpdate(float DeltaTime)
    {
        // Seconds become whole milliseconds, so 0.016 gives 16.
        animatorControl.TickAction((int)(DeltaTime * 1000));
    }

    public override void AfterOpen()
    {
        calsadexObj = GetWindowObject().FindNode("cat_1_black");
        if (calsadexObj == null)
            Logger.Error("calsadexObj  not found");

        render = calsadexObj.FindNode<SkinnedMeshRenderer>("cu_cat2_mesh");
        if (render == null)
            Logger.Error("render  not found");

        // The controller is built here, after the model is found, and replays the current stand
        // id.
        animatorControl = new UIAnimationController(calsadexObj);
        animatorControl.DealCalsaDexAction(curStandId);

        if (curSelect != null)
        {
            // Selecting the default entry here, after render is set, lets its material load reach
            // the model.
            curSelect.OnClick(null);
        }

        nickNameInput.SetValue(Utility.RandomName());

        ResourceCenter.instance.LoadAudio("Nhac menu", (obj) =>
        {
            AudioManager.instance.PlayBGM(obj as AudioClip);
        });
    }
}
