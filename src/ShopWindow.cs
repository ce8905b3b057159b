/*
 * Shop window that lists the items of one class at a time: a static map turns class button paths
 * into class ids, ShopMgr supplies the items per class, and a growing cache of row widgets built
 * from one template is filled in order while unused rows are hidden. Opening shows the food class,
 * any click is tried as a class switch, and clicking a row asks for confirmation before a purchase
 * request is sent.
 */
using System.Collections.Generic;
using UnityEngine;
using DorsaVan;

//商店
public class ShopWindow : WindowBase {

    Dictionary<uint, ShopItemWidget> allShopItems = new Dictionary<uint, ShopItemWidget>();
    //比如选中的是 foodClassBtn
    string curSelect;

    GameObject shopitemClone;
    bool cloneUse = false;

    UIScrollView scrollView;
    UIDragScrollView dragView;

    /// <summary>
    /// Static, so it is built once on the first OnInit and shared by every ShopWindow.
    /// </summary>
    static Dictionary<string, byte> btnClassDic = null;

    //cache 好几个备用
    List<ShopItemWidget> cachaeItems;

    public override void OnInit()
    {
        base.OnInit();
        if (btnClassDic == null)
        {
            btnClassDic = new Dictionary<string, byte>();

            btnClassDic.Add("foodClassBtn", 1);
            btnClassDic.Add("illClassBtn", 2);
            btnClassDic.Add("clothClassBtn", 3);
            btnClassDic.Add("otherClassBtn", 4);
        }
        scrollView = GetWindowObject().FindNode<UIScrollView>("Scroll View");
        if (scrollView == null)
            Logger.Error("UIScrollView not found");

        dragView = GetWindowObject().FindNode<UIDragScrollView>("Container");
        if (dragView == null)
            Logger.Error("UIDragScrollView not found");

        shopitemClone = GetComponent("SelectGrid").FindNode("SelectItem");

        if (cachaeItems == null)
        {
            cachaeItems = new List<ShopItemWidget>();
            // Ten rows are prepared up front; the first reuses the template itself, the others are
            // clones, and all start hidden.
            for (int i = 0; i < 10; i++)
            {
                GameObject go = null;
                if (cloneUse == false)
                {
                    go = shopitemClone;
                }
                else
                {
                    go = Utility.Clone(shopitemClone);
                }
                cloneUse = true;

                ShopItemWidget widget = new ShopItemWidget(this, go);
                cachaeItems.Add(widget);

                widget.Reset();
            }
        }
    }

    public override void OnClick(GameObject gameObj)
    {
        ComponentBinding comp = gameObj.GetComponent<ComponentBinding>();
        if (null == comp)
        {
            return;
        }

        // Any path goes through here; paths that are not class buttons are ignored inside
        // OnSelectShopClass.
        OnSelectShopClass(comp.GetPath());
    }

    public override void OnDestory()
    {
        base.OnDestory();
    }

    public override void AfterOpen()
    {
        base.AfterOpen();
        OnSelectShopClass("foodClassBtn");
    }

    public void OnSelectShopClass(string classType)
    {
        if (btnClassDic.ContainsKey(classType) == false)
            return;

        List<ShopItemProto> items = null;
        // A class with no entry in ShopMgr returns early and leaves the previous rows shown.
        if (ShopMgr.instance.sells.TryGetValue(btnClassDic[classType], out items) == false)
            return;

        // Dragging is enabled only above 16 items: 16 keeps it off, 17 turns it on.
        bool canDragScroll = items.Count > 16;
        if (canDragScroll == true)
        {
            dragView.gameObject.SetActive(true);
        }
        else
        {
            dragView.gameObject.SetActive(false);
        }

        curSelect = classType;

        allShopItems.Clear();

        int index = 0;
        foreach (ShopItemProto item in items)
        {
            ItemProto proto = ItemProtoManager.instance.Find(item.itemId);

            // Items without an ItemProto are skipped and do not use a row.
            if (proto == null)
            {
                Logger.Error("ItemProto not found " + item.itemId);
                continue;
            }
            ShopItemWidget widget = null;

            // The cache grows but never shrinks: 12 items with 10 cached rows adds 2 clones.
            if (index >= cachaeItems.Count)
            {
                GameObject go = Utility.Clone(shopitemClone);

                widget = new ShopItemWidget(this, go);
                cachaeItems.Add(widget);
            }
            else
            {
                widget = cachaeItems[index];
            }

            widget.Init(item, proto);

            widget.CanDragScroll(canDragScroll);

            // Item ids must be unique within a class, since Dictionary.Add throws on a repeated
            // key.
            allShopItems.Add(item.itemId, widget);

            index++;
        }

        //reset
        for (int i = index; i < cachaeItems.Count; i++)
        {
            cachaeItems[i].Reset();
        }
        scrollView.ResetPosition();
    }

    /// <summary>
    /// One row in the shop list; a null protoData marks it as unused, and clicks on it then do
    /// nothing.
    /// </summary>
    public class ShopItemWidget
    {
        ShopWindow parent;

        GameObject gameObject;
        NLSprite icon;
        NLLabel name;
        NLLabel cost;
        UIDragScrollView dragView;

        ShopItemProto protoData;
        ItemProto itemProto;        

        public ShopItemWidget(ShopWindow _parent, GameObject go)
        {
            parent = _parent;

            gameObject = go;
            icon = NLUICommonFactory.instance.CreateSprite(Utility.FindNode(gameObject, "IconSprite"));

            name = NLUICommonFactory.instance.CreateLabel(Utility.FindNode(gameObject, "NameLabel"));

            cost = NLUICommonFactory.instance.CreateLabel(Utility.FindNode(gameObject, "PriceLabel"));

            // The drag component is taken from the icon's object, and CanDragScroll toggles it.
            dragView = icon.GetObject().GetComponent<UIDragScrollView>();

            if (dragView == null)
                Logger.Error("UIDragScrollView not found 2 ");

            icon.BindClickEvent(OnClick);
        }

        public void Init(ShopItemProto proto, ItemProto _itemproto)
        {
            protoData = proto;
            itemProto = _itemproto;

            icon.SetSprite(itemProto.itemIcon);
            name.SetText(itemProto.itemName);
            // The price is shown with the gold-coin unit appended.
            cost.SetText(protoData.itemPrice + "金币");

            gameObject.SetActive(true);
        }

        public void Reset()
        {
            protoData = null;

            gameObject.SetActive(false);
        }

        public void CanDragScroll(bool canDrag)
        {
            if (canDrag == true)
            {
                dragView.enabled = true;
            }
            else
            {
                dragView.enabled = false;
            }
        }
        // 买东西 ，根据protoData
        void OnClick(GameObject go)
        {
            if (protoData == null)
                return;

            Logger.Warning("shop item click itemid:" + protoData.itemId);

            // The confirmation window is created through WindowStack, and its answer comes back
            // through OnConfirmBuy.
            Singleton<WindowStack>.instance.CreateWindow("ConfirmWindow", null, (win) =>
            {
                win.Open();
                ConfirmWindow confirm = win as ConfirmWindow;
                string txt = string.Format("是否购买{0}， 花费 :{1}金币", itemProto.itemName, protoData.itemPrice);
                confirm.Init(1, txt, OnConfirmBuy);
            });           
        }
        // 到底 界面上买不买
        void OnConfirmBuy(byte result)
        {
            // protoData is checked again because the row may have been reset between the click and
            // the answer.
            if (protoData == null)
                return;

            if (result == 1) //通过
            {
                Singleton<LocalLogicMgr>.instance.ReqBuy(protoData);
            }
        }
    }


}
