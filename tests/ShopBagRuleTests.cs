/*
 * Checks bag, shop, window-stack and table rules directly inside the in-process game the
 * collection shares. Tests that touch shared singletons record what they change and restore it in
 * finally blocks, so the next test finds the same player, gold, bag and windows. The add and
 * delete tests use a fresh ItemBagMgr instead. Event listeners are added only around the calls
 * under test and removed before the asserts or in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules of the shop, the bag, the back control and the tables, in the in-process game.</summary>
[Collection("game")]
public class ShopBagRuleTests
{
    [Fact]
    public void AddingSumsAnExistingIdFilesANewOneByTypeAndRefusesAnUnknownId()
    {
        InGame.Start();
        ItemBagMgr bag = new ItemBagMgr();
        List<string> sent = new List<string>();
        Action<ItemInfo> onAdd = i => sent.Add("+" + i.itemId + "x" + i.itemNum);
        Action<ItemInfo> onUpdate = i => sent.Add(i.itemId + "x" + i.itemNum);
        EventDispatcher.AddEventListener("OnUIItemAdd", onAdd);
        EventDispatcher.AddEventListener("OnUIItemUpdate", onUpdate);
        // 2001 is added and then summed to 5, which sends an update instead of an add; 9999 is
        // refused and sends nothing.
        bool[] done = { bag.AddItem(2001, 2), bag.AddItem(2001, 3), bag.AddItem(1001, 1), bag.AddItem(9999, 1) };
        EventDispatcher.RemoveEventListener("OnUIItemAdd", onAdd);
        EventDispatcher.RemoveEventListener("OnUIItemUpdate", onUpdate);
        Assert.Equal(new[] { true, true, true, false }, done);
        Assert.Equal(new[] { "+2001x2", "2001x5", "+1001x1" }, sent);
        // The by-type list for 2 holds the same entry object as the id map.
        Assert.Same(bag.items[2001], Assert.Single(bag.typeitems[2]));
        Assert.Equal(2, bag.items.Count);
    }

    /// <summary>
    /// From a stack of three, taking 1 leaves 2, and taking 3 or more drops the entry and sends one
    /// remove event with the id. A count of 0, or an id not held, fails with all three kept.
    /// </summary>
    [Theory]
    [InlineData(2001u, 1u, true, 2u)]
    [InlineData(2001u, 3u, true, 0u)]
    [InlineData(2001u, 5u, true, 0u)]
    [InlineData(2001u, 0u, false, 3u)]
    [InlineData(1001u, 1u, false, 3u)]
    public void DeletingTakesPartOfAStackOrDropsTheWholeEntry(uint id, uint count, bool done, uint left)
    {
        InGame.Start();
        ItemBagMgr bag = new ItemBagMgr();
        bag.AddItem(2001, 3);
        List<uint> removed = new List<uint>();
        Action<uint> onRemove = removed.Add;
        EventDispatcher.AddEventListener("OnUIItemRemove", onRemove);
        bool result = bag.DeleteItem(id, count);
        EventDispatcher.RemoveEventListener("OnUIItemRemove", onRemove);
        Assert.Equal(done, result);
        Assert.Equal(left, bag.items.TryGetValue(2001, out ItemInfo info) ? info.itemNum : 0u);
        Assert.Equal(left == 0 ? 0 : 1, bag.typeitems[2].Count);
        Assert.Equal(left == 0 ? new[] { 2001u } : new uint[0], removed);
    }

    [Theory]
    [InlineData(1001u, 3, 1u, 3, "喵喵现在很虚弱哦，请尽快救治！")]
    [InlineData(2001u, 2, 1u, 1, "使用成功！")]
    [InlineData(2001u, 1, 1u, 1, "喵喵没生病，不用打针哦！")]
    [InlineData(3001u, 1, 2u, 1, "使用成功！")]
    [InlineData(3003u, 1, 1u, 1, "您已经是该肤色了！")]
    [InlineData(4001u, 1, 1u, 1, "功能暂未开放！")]
    [InlineData(5001u, 3, 1u, 0, "喵喵获得重生了哦！")]
    [InlineData(5001u, 1, 1u, 1, "喵喵现在很健康哦，不需要使用复活卡！")]
    public void UsingAnItemActsByItsTypeAndTakesOneOnlyWhenItActed(uint id, int state, uint skin, int stateAfter, string prompt)
    {
        InGame.Start();
        MaoMiUnitInfo cat = Game.inst.playerInfo;
        ItemBagMgr bag = Singleton<ItemBagMgr>.instance;
        // Property values, state and held count are saved so that finally can restore the shared
        // cat and bag.
        int[] props = (int[])cat.property.Clone();
        int savedState = cat.unitState;
        uint held = bag.items.TryGetValue(id, out ItemInfo before) ? before.itemNum : 0u;
        bag.AddItem(id, 2);
        cat.unitState = state;
        // An empty prompt and a short wait clear the previous text, so Prompt reads only this
        // use's message.
        PromptShow.Show("");
        InGame.Wait(0.2f);
        try
        {
            Assert.True(bag.ReqUseItem(id, 1));
            // An item counts as used when the success prompt shows or the state changed, as 5001
            // does in state 3 going to 0. Otherwise both added copies stay, so the count is held
            // plus 2.
            bool acted = prompt == "使用成功！" || state != stateAfter;
            Assert.Equal(held + (acted ? 1u : 2u), bag.items[id].itemNum);
            Assert.Equal(stateAfter, cat.unitState);
            Assert.Equal(skin, cat.miaoId);
            Assert.Equal(prompt, InGame.Prompt());
            // Asking for more than is held, for zero, or for an unknown id is refused.
            Assert.False(bag.ReqUseItem(id, bag.items[id].itemNum + 1));
            Assert.False(bag.ReqUseItem(id, 0));
            Assert.False(bag.ReqUseItem(9999, 1));
        }
        finally
        {
            // Removes only the copies this test added: the current count minus the earlier count.
            bag.DeleteItem(id, bag.items[id].itemNum - held);
            if (cat.miaoId != 1)
            {
                cat.ChangeOutLook(1);
            }
            cat.ChangeState(savedState);
            props.CopyTo(cat.property, 0);
        }
    }

    /// <summary>
    /// Shop entry 5 costs 500 and gives 2001. 2000 becomes 1500 and the gold event carries
    /// 1500,-500; 500 becomes 0; 499 is refused with no event.
    /// </summary>
    [Theory]
    [InlineData(2000, 1500, 1u, "购买成功！")]
    [InlineData(500, 0, 1u, "购买成功！")]
    [InlineData(499, 499, 0u, "金币不够！")]
    public void BuyingTakesThePriceAndGivesTheItemOrRefusesWhenGoldIsShort(int gold, int after, uint got, string prompt)
    {
        InGame.Start();
        int saved = Game.inst.Gold;
        ItemBagMgr bag = Singleton<ItemBagMgr>.instance;
        uint held = bag.items.TryGetValue(2001, out ItemInfo before) ? before.itemNum : 0u;
        List<string> sent = new List<string>();
        Action<int, int> onGold = (cur, change) => sent.Add(cur + "," + change);
        Game.inst.Gold = gold;
        EventDispatcher.AddEventListener("OnUIGoldChange", onGold);
        try
        {
            Singleton<LocalLogicMgr>.instance.ReqBuy(ShopItemProtoManager.instance.Find(5));
            Assert.Equal(after, Game.inst.Gold);
            Assert.Equal(held + got, bag.items.TryGetValue(2001, out ItemInfo info) ? info.itemNum : 0u);
            Assert.Equal(prompt, InGame.Prompt());
            Assert.Equal(got == 1 ? new[] { after + ",-500" } : new string[0], sent);
        }
        finally
        {
            EventDispatcher.RemoveEventListener("OnUIGoldChange", onGold);
            // On refusal got is 0, so nothing is removed.
            bag.DeleteItem(2001, got);
            // ChangeMoney takes the difference, so with 2000 saved and 1500 left it adds 500 back.
            Singleton<LocalLogicMgr>.instance.ChangeMoney(saved - Game.inst.Gold);
        }
    }

    [Fact]
    public void AnItemUsedUpWhileTheBagIsOpenGetsItsRowBackWhenAddedAgain()
    {
        InGame.Start();
        WindowStack stack = Singleton<WindowStack>.instance;
        ItemBagMgr bag = Singleton<ItemBagMgr>.instance;
        stack.CreateAndOpenWindow("ItemBagWindow", null);
        InGame.Wait(1);
        WindowBase window = stack.mWindows["ItemBagWindow"];
        try
        {
            // Adding, using up and re-adding while the window is open must leave exactly one row
            // with that item's sprite, neither missing nor doubled.
            bag.AddItem(4001, 1);
            bag.DeleteItem(4001, 1);
            bag.AddItem(4001, 1);
            Assert.Single(window.GetWindowObject().GetComponentsInChildren<UISprite>(), s => s.spriteName == "item_teaser");
        }
        finally
        {
            window.Close();
            bag.DeleteItem(4001, 1);
        }
    }

    [Fact]
    public void TheTopBackButtonWindowGetsTheMaskAndReturnWhichCloseTheWindowsInTurn()
    {
        InGame.Start();
        WindowStack stack = Singleton<WindowStack>.instance;
        stack.CreateAndOpenWindow("ShopWindow", null);
        InGame.Wait(1);
        stack.CreateAndOpenWindow("ItemBagWindow", null);
        InGame.Wait(1);
        // A prompt is shown as well; the mask still follows the top window that shows the back
        // button.
        PromptShow.Show("x");
        InGame.Wait(0.5f);
        WindowBase shop = stack.mWindows["ShopWindow"];
        WindowBase bag = stack.mWindows["ItemBagWindow"];
        try
        {
            Assert.Equal(new[] { shop, bag }, stack.mWindowList.Select(e => e.mWin).Where(w => w.ShowBackButton));
            Assert.False(shop.IsVisiable);
            Assert.True(bag.IsVisiable);
            UIPanel mask = InGame.Find("MaskPanel").GetComponent<UIPanel>();
            UIPanel back = InGame.Find("ReturnPanel").GetComponent<UIPanel>();
            // The mask sits one below the bag's lowest depth, and the return panel sits at the
            // stack's highest depth.
            Assert.Equal(bag.GetMinDepth() - 1, mask.depth);
            Assert.Equal(stack.MaxDepth, back.depth);

            // Each return click closes the top back-button window and moves the mask under the
            // next one; after the last, the mask and return button are gone.
            InGame.Click("btn_return");
            Assert.False(bag.IsOpend);
            Assert.True(shop.IsVisiable);
            Assert.Equal(shop.GetMinDepth() - 1, mask.depth);
            InGame.Click("ClickBack");
            Assert.False(shop.IsOpend);
            Assert.Null(InGame.Find("MaskPanel"));
            Assert.Null(InGame.Find("btn_return"));
        }
        finally
        {
            bag.Close();
            shop.Close();
        }
    }

    [Fact]
    public void ResetPanelsWithNoWindowKeepsTheTopWindowForTheReturnButton()
    {
        InGame.Start();
        WindowStack stack = Singleton<WindowStack>.instance;
        stack.CreateAndOpenWindow("ShopWindow", null);
        InGame.Wait(1);
        WindowBase shop = stack.mWindows["ShopWindow"];
        try
        {
            ((PreviousControlWin)stack.mWindows["PreviousControlWindow"]).ResetPanels(null);
            InGame.Click("btn_return");
            Assert.False(shop.IsOpend);
        }
        finally
        {
            shop.Close();
        }
    }

    [Fact]
    public void AWindowReopenedOverOneOfTheSamePriorityStaysOnTop()
    {
        InGame.Start();
        WindowStack stack = Singleton<WindowStack>.instance;
        // Only the three windows below are stacked, the prompt closed.
        stack.mWindows["PromptShow"].Close();
        stack.CreateAndOpenWindow("ConfirmWindow", null);
        InGame.Wait(1);
        stack.CreateAndOpenWindow("ItemInfoWindow", null);
        InGame.Wait(1);
        WindowBase confirm = stack.mWindows["ConfirmWindow"];
        WindowBase info = stack.mWindows["ItemInfoWindow"];
        // Closing and reopening puts the confirm window above the info window of the same
        // priority, and opening the shop afterwards must not change that order.
        confirm.Close();
        confirm.Open();
        stack.CreateAndOpenWindow("ShopWindow", null);
        InGame.Wait(1);
        try
        {
            Assert.True(confirm.IsVisiable);
            Assert.False(info.IsVisiable);
        }
        finally
        {
            stack.mWindows["ShopWindow"].Close();
            info.Close();
            confirm.Close();
            // Shows the prompt window again, since this test closed it.
            PromptShow.Show("");
            InGame.Wait(0.2f);
        }
    }

    [Fact]
    public void TheTableLoaderReadsStringsAndNestedListsAndFindsNothingForAnAbsentKey()
    {
        InGame.Start();
        ItemProto fish = ItemProtoManager.instance.Find(1001);
        Assert.Equal(new[] { "小鱼干", "item_fish", "香喷喷的小鱼干，吃完精力+20。" }, new[] { fish.itemName, fish.itemIcon, fish.itemDesc });
        Assert.Null(ItemProtoManager.instance.Find(1000));
        Assert.Null(ItemProtoManager.instance.Find(9999));

        MainActionProto action = MainActionProtoManager.instance.Find(10004);
        MainActionProto.subActionData sub = Assert.Single(action.actionDataList.list);
        // The stand name is joined with the sub id and both parameters of the single nested row.
        Assert.Equal("站立 1 4 7", action.standName + " " + sub.subacid + " " + sub.actionParam1 + " " + sub.actionParam2);
        List<IdleStateProto.StateData> stands = IdleStateProtoManager.instance.Find(1).idleStandDataList.list;
        // Stand rows keep table order, not id order, and each row carries its own nested id list.
        Assert.Equal(new[] { 1, 2, 6, 4 }, stands.Select(s => s.standid));
        Assert.Equal(new[] { 201u, 202u, 203u }, stands[1].idlist.list);

        // Load with the extra 1u argument fails; the plain reload succeeds and holds ten entries,
        // not twice that.
        Assert.False(ItemProtoManager.instance.Load("Table", "item_proto.tbl", 1u));
        Assert.True(ItemProtoManager.instance.Load("Table"));
        Assert.Equal(10, ItemProtoManager.instance.Size);
    }
}
