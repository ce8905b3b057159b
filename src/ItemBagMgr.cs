/*
 * Holds the player's item bag, keyed by item id and also grouped by prototype item type, and
 * persists it through PlayerPrefsMgr. Initialize loads saved id/count pairs through AddItem.
 * AddItem and DeleteItem change counts, mark the bag dirty and raise UI events, and ReqUseItem
 * applies an item's effect by type and consumes one. Update must be called every frame: it drives
 * a one-second tick that saves the bag whenever it is dirty.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemBagMgr : Singleton<ItemBagMgr>
{
    /// <summary>
    /// Cleared only by the one-second tick once it has saved.
    /// </summary>
    private bool bDirty;
    public Dictionary<uint, ItemInfo> items;
    /// <summary>
    /// Same ItemInfo objects as items, bucketed by protoData.itemType; a type's list stays here
    /// even after its last item is deleted.
    /// </summary>
    public Dictionary<byte, List<ItemInfo>> typeitems;

    float onesecond = 1.0f;
    /// <summary>
    /// Counts one-second ticks down to OnOneMinuteTick.
    /// </summary>
    int oneMinute = 60;
    public ItemBagMgr()
    {
        items = new Dictionary<uint, ItemInfo>();
        typeitems = new Dictionary<byte, List<ItemInfo>>();

    }

    public void LoadDataFromDB()
    {
        Dictionary<uint,uint> itemids = new Dictionary<uint, uint>();
        Singleton<PlayerPrefsMgr>.instance.LoadUserItemBagData(itemids);
        foreach (var kv in itemids)
        {
            // Every loaded entry leaves the bag dirty, whether it is accepted or not, so the first
            // tick saves it. Ids rejected for an unknown prototype are not in items and so drop
            // out of that save.
            if (!AddItem(kv.Key, kv.Value))
                bDirty = true;
        }
    }

    public void AddItems(List<ItemInfo> listitem)
    {
        foreach (var item in listitem)
        {
            AddItem(item.itemId, item.itemNum);
        }
    }

    /// <summary>
    /// Returns false, changing nothing, only when the stored entry is null or the prototype is not
    /// found. Otherwise it merges the count into the existing entry or creates a new entry in both
    /// dictionaries.
    /// </summary>
    public bool AddItem(uint itemId, uint itemNum)
    {
        ItemInfo itemInfo = null;
        if (items.TryGetValue(itemId, out itemInfo))
        {
            if (itemInfo == null)
            {
                Logger.Error("AddItems error!");
                return false;
            }
            bDirty = true;
            itemInfo.itemNum += itemNum;
            OnUpdateItem(itemInfo);

        }
        else
        {
            ItemProto protoData = ItemProtoManager.instance.Find(itemId);
            if (protoData == null)
            {
                Logger.Error("AddItems error itemProto not found !"+ itemId);
                return false;
            }
            bDirty = true;
             itemInfo = new ItemInfo();
            itemInfo.itemId = itemId;
            itemInfo.itemNum = itemNum;
            itemInfo.protoData = protoData;
            items.Add(itemId, itemInfo);
            List<ItemInfo> itemls = null;
            if (typeitems.TryGetValue(protoData.itemType, out itemls))
            {
                itemls.Add(itemInfo);
            }
            else
            {
                itemls = new List<ItemInfo>();
                itemls.Add(itemInfo);
                typeitems.Add(protoData.itemType, itemls);
            }
              
            OnAddItem(itemInfo);


        }
        return true;
    }


    public bool DeleteItem(uint itemId, uint itemNum)
    {


        if (itemNum <= 0)
        {
            return false;
        }

        ItemInfo itemInfo = null;
        if (!items.TryGetValue(itemId, out itemInfo))
        {
            Logger.Error("DeleteItem error item not found !" + itemId);
            return false;
        }

        bDirty = true;

        // With 3 held, deleting 2 leaves 1; deleting 3 or more removes the item from both
        // dictionaries.
        if (itemInfo.itemNum > itemNum)
        {
            itemInfo.itemNum -= itemNum;
            OnUpdateItem(itemInfo);

        }
        else
        {
            typeitems[itemInfo.protoData.itemType].Remove(itemInfo);
            items.Remove(itemInfo.itemId);
            OnDeldItem(itemId);

        }
        return true;
    }

    public void OnAddItem(ItemInfo itemInfo)
    {

        EventDispatcher.TriggerEvent<ItemInfo>("OnUIItemAdd", itemInfo);

    }

    public void OnDeldItem(uint itemId)
    {

        EventDispatcher.TriggerEvent<uint>("OnUIItemRemove", itemId);
    }

    public void OnUpdateItem(ItemInfo itemInfo)
    {

        EventDispatcher.TriggerEvent<ItemInfo>("OnUIItemUpdate", itemInfo);
    }

    void OnOneMinuteTick()
    {

    }

    void OnOneSecondTick()
    {

        if (bDirty)
        {
            bDirty = false;
            Singleton<PlayerPrefsMgr>.instance.SaveUserItemBagData(items);
        }
        if (oneMinute > 1)
        {
            oneMinute = oneMinute - 1;
        }
        else
        {
            oneMinute = 60;
            OnOneMinuteTick();
        }

    }

    public void Update(float dt)
    {
        if (onesecond > dt)
        {
            onesecond = onesecond - dt;
        }
        else
        {
            // Carries the overshoot forward: with 0.3 s left and dt 0.5, updateTime is 0.2 and the
            // next tick is 0.8 s away. At most one tick fires per call.
            float updateTime = dt - onesecond;
            onesecond = 1 - updateTime;
            OnOneSecondTick();
        }
    }

    /// <summary>
    /// Returns false only for outright rejections: zero count, unknown id, too few held, no
    /// GameTestState, or the FSM refusing the action. Other refusals return true without consuming,
    /// so LocalLogicMgr.ReqUseItem adds no failure prompt. A successful use consumes one item
    /// whatever itemCount is.
    /// </summary>
    public bool ReqUseItem(uint itemId,uint itemCount)
    {
        if (itemCount <= 0)
        {
            return false;
        }
        ItemInfo itemInfo = null;
        if (!items.TryGetValue(itemId, out itemInfo))
        {
            Logger.Error("DeleteItem error item not found !" + itemId);
            return false;
        }
        if (itemInfo.itemNum < itemCount)
        {
            return false;
        }

        // While the pet is weak, only resurrection items can be used.
        if (itemInfo.protoData.itemType != (byte)ItemBagType.ItemBag_Resurrection && Game.inst.playerInfo.IsWeak)
        {
            PromptShow.Show("喵喵现在很虚弱哦，请尽快救治！");
            return true;
        }

        switch (itemInfo.protoData.itemType)
        {
            case (byte)ItemBagType.ItemBag_MainAction:
                GameTestState mGameState = Game.inst.CurState as GameTestState;
                if (mGameState == null)
                    return false;
                if (mGameState.mainScene.maomiOjectInfo.mFSM.InserMainAction(101, itemInfo.protoData.param1, itemInfo.protoData.param2))
                    break;
                else
                    return false;
            case (byte)ItemBagType.ItemBag_Medicine:
                if (!Game.inst.playerInfo.IsIllState())
                {
                    PromptShow.Show("喵喵没生病，不用打针哦！");
                    return true;
                }
                Game.inst.playerInfo.ChangeProp(Common.CALSADEX_PROP.CALSADEX_PROP_HYGIENE, 100, false);
                Game.inst.playerInfo.ChangeState(MaoMiUnitStatus.MMUNIT_STATUS_NORMAL);
                break;
            case (byte)ItemBagType.ItemBag_PlayMaterial:
                PromptShow.Show("功能暂未开放！");
                return true;
            case (byte)ItemBagType.ItemBag_Appearance:
                if (!Game.inst.playerInfo.ChangeOutLook(itemInfo.protoData.param1))
                {
                    return true;
                }
                break;
            // Consumes its item and revives the pet, returning before the shared success prompt.
            case (byte)ItemBagType.ItemBag_Resurrection:
                if (!Game.inst.playerInfo.IsWeak)
                {
                    PromptShow.Show("喵喵现在很健康哦，不需要使用复活卡！");
                    return true;
                }
                Singleton<ItemBagMgr>.instance.DeleteItem(itemId, 1);
                Game.inst.playerInfo.OnRelive();


                return true;
            default:
                break;
        }
        // Reached by successful main-action, medicine and appearance uses and by unlisted types.
        Singleton<ItemBagMgr>.instance.DeleteItem(itemId, 1);
        PromptShow.Show("使用成功！");

        return true;
    }


    public void Initialize()
    {
        LoadDataFromDB();

    }
}
