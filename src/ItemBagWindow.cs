/*
 * Inventory window that shows the player's items as a grid of reusable cells, filtered by a
 * category button. A category click maps the button's binding path to an item type and collects
 * matching items from ItemBagMgr. It then fills cached BagItemWidget cells in order, cloning the
 * template when more are needed, hides the rest, and keeps an itemId-to-cell map. While open, the
 * window listens for item add, update and remove events and patches only the affected cell when
 * the item belongs to the shown category. Clicking a cell opens ItemInfoWindow, and confirming
 * there requests use of the item.
 */
using System.Collections.Generic;
using UnityEngine;
using DorsaVan;

public class ItemBagWindow : WindowBase
{
    //背包类型枚举 和 LuaBase.itemType 对应
    static Dictionary<string, byte> btnClassDic = null; 

    /// <summary>
    /// Binding path of the shown category button. It is null until the first successful selection,
    /// and the event handlers ignore events while it is null.
    /// </summary>
    string curSelect;

    /// <summary>
    /// One grid cell: an icon and a count label on a node, plus the ItemInfo it currently shows,
    /// which is null while the cell is hidden.
    /// </summary>
    public class BagItemWidget
    {
        ItemBagWindow parent;
        GameObject gameObject;
        NLSprite icon;
        NLLabel count;
        UIDragScrollView dragView;

        ItemInfo itemInfo;

        public BagItemWidget(ItemBagWindow _parent, GameObject go)
        {
            parent = _parent;
            gameObject = go;
            icon = NLUICommonFactory.instance.CreateSprite(Utility.FindNode(gameObject, "IconSprite"));
            count = NLUICommonFactory.instance.CreateLabel(Utility.FindNode(gameObject, "PriceLabel"));
            // The drag component sits on the icon's object, and CanDragScroll toggles it.
            dragView = icon.GetObject().GetComponent<UIDragScrollView>();
            if (dragView == null)
            {
                Logger.Error("UIDragScrollView not found 3 ");
            }
            icon.BindClickEvent(OnClick);
        }

        public void Init(ItemInfo _iteminfo)
        {
            itemInfo = _iteminfo;
            icon.SetSprite(itemInfo.protoData.itemIcon);

            // Count text appears only above one: 5 items shows 'X5', while a single item shows
            // nothing.
            if (itemInfo.itemNum > 1)
            {
                count.SetText("X" + itemInfo.itemNum);
            }
            else
            {
                count.SetText(string.Empty);
            }

            gameObject.SetActive(true);
        }

        public void Reset()
        {
            // Clearing itemInfo makes clicks on a hidden cell return early.
            itemInfo = null;
            gameObject.SetActive(false);
        }

        public void CanDragScroll(bool canDrag)
        {
            if (canDrag)
            {
                dragView.enabled = true;
            }
            else
            {
                dragView.enabled = false;
            }
        }

        void OnClick(GameObject go)
        {
            if (itemInfo == null)
            {
                return;
            }
            Logger.Warning("bag item click itemid:" + itemInfo.itemId);
            // Init comes after Open because ItemInfoWindow resets its callback in AfterOpen, so
            // the callback has to be set later than that.
            WindowStack.instance.CreateWindow("ItemInfoWindow", null, delegate (WindowBase winbase)
            {
                winbase.Open();
                ItemInfoWindow wind = winbase as ItemInfoWindow;
                wind.Init(itemInfo, OnConfirmUse);
            });
        }

        void OnConfirmUse(byte result)
        {
            // 1 is what ItemInfoWindow records for its OK button; its cancel buttons give 0.
            if (result == 1)
            {
                LocalLogicMgr.instance.ReqUseItem(itemInfo.itemId);
            }
        }
    }

    /// <summary>
    /// Every cell built so far, in grid order. The list only grows, and cells beyond the shown
    /// items are hidden.
    /// </summary>
    List<BagItemWidget> cachaeItems;
    /// <summary>
    /// Maps itemId to the cell showing that item in the current category. It is rebuilt on each
    /// category switch.
    /// </summary>
    Dictionary<uint, BagItemWidget> allBagItems = new Dictionary<uint, BagItemWidget>(); //gridtable 包 标签

    UnityEngine.GameObject shopitemClone;
    /// <summary>
    /// False until the first cell is built, so the template node itself becomes cell 0 and later
    /// cells are clones of it.
    /// </summary>
    bool cloneUse = false;  //是不是拷贝的对象

    private UIScrollView scrollView;
    private UIDragScrollView dragView;
    private UIGrid grid;

    public override void OnInit ()
    {
        base.OnInit();

        // The map is static, so it is built once and shared by every instance.
        if (btnClassDic == null)
        {
            btnClassDic = new Dictionary<string, byte>();
            btnClassDic.Add("allClassBtn", (byte)ItemType.ItemType_all);
            btnClassDic.Add("foodClassBtn", (byte)ItemType.ItemType_food);
            btnClassDic.Add("illClassBtn", (byte)ItemType.ItemType_ill);
            btnClassDic.Add("clothClassBtn", (byte)ItemType.ItemType_cloth);
            btnClassDic.Add("otherClassBtn", (byte)ItemType.ItemType_other);
        }
        //和滚动列表有关系
        scrollView = Utility.FindNode<UIScrollView>(GetWindowObject(), "Scroll View");
        if (scrollView == null)
        {
            Logger.Error("UIScrollView not found");
        }
        dragView = Utility.FindNode<UIDragScrollView>(GetWindowObject(), "Container");
        if (dragView == null)
        {
            Logger.Error("UIDragScrollView not found");
        }

        //取数据
        grid = GetComponent<UIGrid>("SelectGrid");
        shopitemClone = Utility.FindNode( GetComponent("SelectGrid"), "SelectItem");

        if (cachaeItems == null)
        {
            cachaeItems = new List<BagItemWidget>();
            // Ten cells are prepared up front and hidden right away; more are cloned on demand.
            for (int i = 0; i < 10; ++i)
            {
                UnityEngine.GameObject go = null;
                if (cloneUse)
                {
                    go = Utility.Clone(shopitemClone);
                }
                else
                {
                    go = shopitemClone;
                }
                cloneUse = true;
                var widget = new BagItemWidget(this, go);
                cachaeItems.Add(widget);
                widget.Reset();
            }
        }
    }

    public override void OnClick(GameObject gameObj)
    {
        ComponentBinding comp = gameObj.GetComponent<ComponentBinding>();

        if(null == comp)
            return;

        // Every bound click goes here. Paths that are not category buttons are dropped by the key
        // check.
        OnSelectBagClass(comp.GetPath());
    }

    public void OnSelectBagClass(string classType)
    {
        // Unknown paths return before curSelect changes, so the shown category stays as it was.
        if (!btnClassDic.ContainsKey(classType))
        {
            return;
        }
        var type = btnClassDic[classType];
        List<ItemInfo> li = null;
        //背包分类
        if (type > 0)
        {
            // A type with no entry in typeitems shows an empty grid rather than failing.
            if (!ItemBagMgr.instance.typeitems.TryGetValue(type, out li))
            {
                li = new List<ItemInfo>();
            }
        }
        else
        {
            // Type 0 gathers every bag item, in the dictionary's enumeration order.
            li = new List<ItemInfo>();
            //        all_type 0 
            foreach (var c in ItemBagMgr.instance.items)
            {
                li.Add(c.Value);
            }
        }
        // More than 16 items turns on the drag container and per-cell dragging. For example, 17
        // items enables both, while 16 leaves both off.
        bool needCanDrag = li.Count > 16;
        if (needCanDrag)
        {
            dragView.gameObject.SetActive(true);
        }
        else
        {
            dragView.gameObject.SetActive(false);
        }

        curSelect = classType;

        //item add
        allBagItems.Clear();
        // Cells are reused from index 0 in list order. The dictionary Add throws if two entries
        // share an itemId.
        int resetIdx = 0;
        foreach (var it in li)
        {
            BagItemWidget cacheItem = null;
            if (resetIdx >= cachaeItems.Count)
            {
                GameObject go = Utility.Clone(shopitemClone);
                cacheItem = new BagItemWidget(this, go);
                cachaeItems.Add(cacheItem);
            }
            else
            {
                cacheItem = cachaeItems[resetIdx];
            }
            cacheItem.Init(it);
            cacheItem.CanDragScroll(needCanDrag);
            allBagItems.Add(it.itemId, cacheItem);
            ++resetIdx;
        }
        // Cells left over from a longer previous list are hidden.
        for (int idx = resetIdx; idx < cachaeItems.Count; idx++)
        {
            cachaeItems[idx].Reset();
        }
        scrollView.ResetPosition();
        // Setting repositionNow makes NGUI's UIGrid lay the cells out again after some were shown
        // or hidden.
        grid.repositionNow = true;
    }

    /// <summary>
    /// 当窗口附加时
    /// </summary>
    public override void AfterOpen()
    {
        base.AfterOpen();
        // Listeners are added before the first fill, and BeforeClose removes them, so event
        // handlers only touch the cells while the window is open.
        RegisterUIEvent();
        OnSelectBagClass("allClassBtn");
    }

    public override void BeforeClose()
    {
        base.BeforeClose();
        UnRegisterUIEvent();
    }

    private void RegisterUIEvent()
    {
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

    /// <summary>
    /// Ignores items outside the shown category. With the all-items button every item passes;
    /// otherwise only items whose itemType equals the button's type pass. Indexing btnClassDic
    /// cannot throw here, because curSelect only ever holds a key that passed the check in
    /// OnSelectBagClass.
    /// </summary>
    private void OnItemAdd(ItemInfo itemInfo)
    {
        //当不再当前标签下

        if (curSelect == null || (btnClassDic[curSelect] != (byte)ItemType.ItemType_all && btnClassDic[curSelect] != itemInfo.protoData.itemType))
        {
            return;
        }

        BagItemWidget cacheItem = null;

        // An item used up while the window is open keeps its hidden widget in allBagItems, so
        // adding it again shows that widget once more.
        if (allBagItems.TryGetValue(itemInfo.itemId, out cacheItem))
        {
            cacheItem.Init(itemInfo);
            grid.repositionNow = true;
            return;
        }

        // A new item takes the first cell past those already mapped, and a new clone is built when
        // every cell is mapped. Example: with 12 cells mapped out of 12 built, a 13th is cloned.
        if (allBagItems.Count >= cachaeItems.Count)
        {
            GameObject go = Utility.Clone(shopitemClone);
            cacheItem = new BagItemWidget(this, go);
            cachaeItems.Add(cacheItem);
        }
        else
        {
            cacheItem = cachaeItems[allBagItems.Count];
        }

        cacheItem.Init(itemInfo);
        allBagItems.Add(itemInfo.itemId, cacheItem);

        // Counts are taken after the add. At 17, every mapped cell gets dragging on; above 17,
        // only the new cell does; at 16 or fewer, the new cell has it off. The drag container's
        // active state is not changed here.
        if (allBagItems.Count > 17)
        {
            cacheItem.CanDragScroll(true);
        }
        else if (allBagItems.Count <= 16)
        {
            cacheItem.CanDragScroll(false);
        }
        else
        {
            foreach (var pair in allBagItems)
            {
                pair.Value.CanDragScroll(true);
            }
        }
    }
    /// <summary>
    /// Refreshes only a cell already mapped for the shown category; unknown ids are ignored.
    /// </summary>
    void OnItemUpdate(ItemInfo itemInfo)
    {
        //当不再当前标签下
        if (curSelect == null || (btnClassDic[curSelect] != (byte)ItemType.ItemType_all && btnClassDic[curSelect] != itemInfo.protoData.itemType))
        {
            return;
        }
        BagItemWidget cacheItem = null;
        if (!allBagItems.TryGetValue(itemInfo.itemId, out cacheItem))
        {
            return;
        }
        cacheItem.Init(itemInfo);
    }
    void OnItemRemove(uint itemId)
    {
        // Only an id arrives, so the item's type for the category check comes from its proto. If
        // no proto is found, an error is logged and nothing else happens.
        ItemProto proto = ItemProtoManager.instance.Find(itemId);
        if (proto == null)
        {
            Logger.Error("AddItems error itemProto not found !" + itemId);
            return;
        }
        //当不再当前标签下
        if (curSelect == null || (btnClassDic[curSelect] != (byte)ItemType.ItemType_all && btnClassDic[curSelect] != proto.itemType))
        {
            return;
        }
        BagItemWidget cacheItem = null;
        if (!allBagItems.TryGetValue(itemId, out cacheItem))
        {
            return;
        }

        // The cell is hidden and the grid is told to lay out again.
        cacheItem.Reset();
        grid.repositionNow = true;
    }
    /// <summary>
    /// 当窗口移除时
    /// </summary>
    public override void OnDestory()
    {
        base.OnDestory();
    }


}
