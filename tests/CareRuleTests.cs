/*
 * Checks the care, work, cleaning, event and gold rules at two levels. `CareActionRuleTests`
 * drives the start with scripts. `CareRuleTests` calls `MaoMiUnitInfo`, `LocalLogicMgr`,
 * `EventDispatcher` and the window stack directly inside one game that `InGame` creates once per
 * process. `InGame.Start` points the persistent data path at a fresh cat, adds the `Game`
 * component and runs frames until it is up. `Wait` advances whole frame steps, and `Find` and
 * `Prompt` read the live object tree. Every test in the collection shares that game, so tests that
 * change its state put it back in `finally` blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The rules feeding and care rest on, played through the start.</summary>
public class CareActionRuleTests
{
    [Theory]
    [InlineData("eatBtn", "IconSprite", 1001, "Energy_progressbar value=0.7")]
    [InlineData("eatBtn", "IconSprite", 1003, "Happy_progressbar value=0.8")]
    [InlineData("clearBtn", "IconSprite#1", 0, "Health_progressbar value=0.9")]
    public void AnActionGivesItsItemsStatOnlyWhenItEnds(string button, string row, int item, string after)
    {
        // Item 0 stands for the clean row and writes an empty bag. Any other item is put in the
        // bag once.
        string data = SavedCat.Make(new[] { 50, 50, 50, 50 }, 0, item == 0 ? new int[0] : new[] { item, 1 });
        string o = Play.Run(data, "wait 8", "click " + button, "click " + row, "wait 1", "show", "wait 15", "show");
        // The bar name is the text before the first space, such as Energy_progressbar. Item 1001
        // takes 50 to 70, which is +20.
        string bar = after.Substring(0, after.IndexOf(' '));
        // One second into the action the bar still shows the starting 50.
        Assert.Contains(bar + " value=0.5", CareJobTests.Between(o, "> wait 1", "> wait 15"));
        Assert.Contains(after, Play.After(o, "wait 15"));
    }
}

/// <summary>Work, the cleaning guide, events and gold, called in the game run in-process.</summary>
[Collection("game")]
public class CareRuleTests
{
    [Fact]
    public void WorkIsRefusedWhenWeakIllTiredOrBusyElsePaysAtTheEnd()
    {
        InGame.Start();
        MaoMiUnitInfo cat = Game.inst.playerInfo;
        try
        {
            // Refusals are checked in this order: state 3 first, then state 2, then energy below
            // 30. None of them starts work or takes energy.
            cat.property[0] = 100;
            cat.unitState = 3;
            cat.reqWorking(10, 100, 3);
            Assert.Equal("喵喵很虚弱哦！", InGame.Prompt());
            cat.unitState = 2;
            cat.reqWorking(10, 100, 3);
            Assert.Equal("喵喵生病了哦！", InGame.Prompt());
            cat.unitState = 1;
            cat.property[0] = 29;
            cat.reqWorking(10, 100, 3);
            Assert.Equal("喵喵体力不足哦！", InGame.Prompt());
            Assert.Null(cat.miaowork);
            Assert.Equal(29, cat.property[0]);

            int gold = Game.inst.Gold;
            // 30 is the lowest energy accepted; 30 - 10 = 20. The pay of 100 is saved as param1 of
            // the work record.
            cat.property[0] = 30;
            cat.reqWorking(10, 100, 3);
            Assert.Equal(20, cat.property[0]);
            Assert.Equal(100, Singleton<PlayerPrefsMgr>.instance.GetMiaoWorkInfo().param1);
            // A second request during work is refused even with full energy, and the energy is not
            // taken.
            cat.property[0] = 100;
            cat.reqWorking(10, 100, 3);
            Assert.Equal("喵喵正在打工哦！", InGame.Prompt());
            Assert.Equal(100, cat.property[0]);

            // The work lasts 3 s. At 1.5 s it is still running and unpaid. At 3.5 s it has paid
            // 100 and its saved record is cleared.
            InGame.Wait(1.5f);
            Assert.NotNull(cat.miaowork);
            Assert.Equal(gold, Game.inst.Gold);
            InGame.Wait(2);
            Assert.Null(cat.miaowork);
            Assert.Equal(gold + 100, Game.inst.Gold);
            Assert.Null(Singleton<PlayerPrefsMgr>.instance.GetMiaoWorkInfo());
        }
        finally
        {
            // Restores the shared cat so later tests in the collection find it idle, well and
            // full.
            cat.unitState = 1;
            cat.property[0] = 100;
            cat.miaowork = null;
        }
    }

    [Fact]
    public void CleaningGuidePointsAtTheLargePileBeforeTheSmallElsePromptsClean()
    {
        InGame.Start();
        MaoMiUnitInfo cat = Game.inst.playerInfo;
        List<int> guided = new List<int>();
        Action<int> onGuide = guided.Add;
        // OnUIZhiyin carries the kind of pile the guide points at.
        EventDispatcher.AddEventListener("OnUIZhiyin", onGuide);
        try
        {
            cat.dabianCount = 1;
            cat.xiaobianCount = 1;
            Singleton<LocalLogicMgr>.instance.ReqDoFunction(202);
            cat.dabianCount = 0;
            Singleton<LocalLogicMgr>.instance.ReqDoFunction(202);
            cat.xiaobianCount = 0;
            Singleton<LocalLogicMgr>.instance.ReqDoFunction(202);
            // With both piles present the guide points at 2, the large pile. Once that is cleared
            // it points at 1, the small pile. With none, it sends nothing and shows the clean
            // prompt.
            Assert.Equal(new[] { 2, 1 }, guided);
            Assert.Equal("喵喵现在很干净哦！", InGame.Prompt());
        }
        finally
        {
            EventDispatcher.RemoveEventListener("OnUIZhiyin", onGuide);
        }
    }

    [Fact]
    public void ClosingTheMainWindowClosesItsFoodListSoABagChangeNoLongerReachesIt()
    {
        InGame.Start();
        WindowBase main = Singleton<WindowStack>.instance.mWindows["MainWindow"];
        InGame.Click("eatBtn");
        // The eat icon shows that the food list is the open function.
        Assert.Equal("eat_icon", InGame.Find("FunctionIcon").GetComponent<UISprite>().spriteName);
        main.Close();
        try
        {
            Singleton<ItemBagMgr>.instance.AddItem(1004, 1);
            // Inactive labels are searched too. The check fails only on a label for that food
            // whose parent row is active.
            Assert.DoesNotContain(main.GetWindowObject().GetComponentsInChildren<UILabel>(true),
                l => l.text == "鲜牛奶" && l.transform.parent.gameObject.activeSelf);
        }
        finally
        {
            // Reopens the main window and removes the added item, so the shared game is as it was.
            main.Open();
            Singleton<ItemBagMgr>.instance.DeleteItem(1004, 1);
        }
    }

    [Fact]
    public void EventDispatcherSendsEachArityAndKeepsASendWhoseHandlerIsRemovedDuringIt()
    {
        List<string> got = new List<string>();
        Action a0 = () => got.Add("0");
        Action<int> a1 = x => got.Add("1:" + x);
        Action<int, string> a2 = (x, y) => got.Add("2:" + x + y);
        Action<int, string, bool> a3 = (x, y, z) => got.Add("3:" + x + y + z);
        EventDispatcher.AddEventListener("care.e0", a0);
        EventDispatcher.AddEventListener("care.e1", a1);
        EventDispatcher.AddEventListener("care.e2", a2);
        EventDispatcher.AddEventListener("care.e3", a3);
        EventDispatcher.TriggerEvent("care.e0");
        EventDispatcher.TriggerEvent("care.e1", 1);
        EventDispatcher.TriggerEvent("care.e2", 2, "b");
        EventDispatcher.TriggerEvent("care.e3", 3, "c", true);
        // A handler is picked by event name and argument count. Each value reaches it in the order
        // it was sent.
        Assert.Equal(new[] { "0", "1:1", "2:2b", "3:3cTrue" }, got);

        got.Clear();
        Action<int> second = x => got.Add("second");
        Action<int> first = x =>
        {
            got.Add("first");
            EventDispatcher.RemoveEventListener("care.e1", a1);
            EventDispatcher.RemoveEventListener("care.e1", second);
        };
        EventDispatcher.AddEventListener("care.e1", first);
        EventDispatcher.AddEventListener("care.e1", second);
        // During the send of 5, `first` removes `a1` and `second`, yet `second` still runs in that
        // same send. The send of 6 reaches only `first`. That gives 1:5, first, second, first.
        EventDispatcher.TriggerEvent("care.e1", 5);
        EventDispatcher.TriggerEvent("care.e1", 6);
        Assert.Equal(new[] { "1:5", "first", "second", "first" }, got);
        // The event table is static and shared by every test in the process, so each handler added
        // here is removed.
        EventDispatcher.RemoveEventListener("care.e0", a0);
        EventDispatcher.RemoveEventListener("care.e1", first);
        EventDispatcher.RemoveEventListener("care.e2", a2);
        EventDispatcher.RemoveEventListener("care.e3", a3);
    }

    [Fact]
    public void ChangeMoneyStopsAtZeroAndTheAdAwardAddsAThousand()
    {
        InGame.Start();
        int saved = Game.inst.Gold;
        List<string> sent = new List<string>();
        Action<int, int> onGold = (g, c) => sent.Add(g + "," + c);
        EventDispatcher.AddEventListener("OnUIGoldChange", onGold);
        try
        {
            Game.inst.Gold = 300;
            // The event carries the new gold and the change actually made. 300 - 500 stops at 0,
            // so it reads 0,-300. Then +200 gives 200,200, and the ad award gives 1200,1000.
            Singleton<LocalLogicMgr>.instance.ChangeMoney(-500);
            Singleton<LocalLogicMgr>.instance.ChangeMoney(200);
            Singleton<LocalLogicMgr>.instance.OnAwardAd();
            Assert.Equal(new[] { "0,-300", "200,200", "1200,1000" }, sent);
            Assert.Equal("收看视频 获得奖励", InGame.Prompt());
        }
        finally
        {
            EventDispatcher.RemoveEventListener("OnUIGoldChange", onGold);
            // Puts back the gold the shared game had before this test.
            Game.inst.Gold = saved;
        }
    }
}

/// <summary>
/// The game created in this process the way the start does, on a cat made through the start, with
/// the ad network serving the gold and relive ads; frames are run on the engine stand-in's loop.
/// </summary>
static class InGame
{
    /// <summary>
    /// Set on the first call, so every test in the process shares one game and later calls to
    /// `Start` return at once.
    /// </summary>
    static bool started;

    public static void Start()
    {
        if (started)
        {
            return;
        }
        started = true;
        // The folder is set before the `Game` component is added, so the game loads this cat.
        Application.s_persistentDataPath = Play.NewCat();
        Application.s_assetsPath = Path.Combine(Play.Root, "Assets");
        Together.TGSDK.MakeAdAvailableForTest(YomobSdkMgr.sceneGoldId, YomobSdkMgr.sceneReliveId);
        new GameObject("Game").AddComponent<Game>();
        // Eight seconds of frames for startup, as the scripts' "wait 8" gives.
        Wait(8);
        // The prompt's window loads on its first use and a prompt sent while it loads is dropped.
        PromptShow.Show("");
        Wait(1);
    }

    public static void Wait(float seconds)
    {
        // Runs `seconds / Time.kFrameStep` frames, rounded to the nearest whole number. A time
        // under half a step runs no frame.
        for (int i = 0; i < Math.Round(seconds / Time.kFrameStep); ++i)
        {
            Engine.RunFrame();
        }
    }

    public static GameObject Find(string name)
    {
        // Returns the first object with that exact name, searching each root's hierarchy in turn.
        // It returns null when none matches, so `Prompt` would then throw.
        foreach (GameObject root in Engine.Roots.ToArray())
        {
            foreach (Transform t in root.GetComponentsInChildren<Transform>())
            {
                if (t.name == name)
                {
                    return t.gameObject;
                }
            }
        }
        return null;
    }

    public static void Click(string name)
    {
        // Sends the same command text the scripts use.
        Program.Execute("click " + name);
    }

    /// <summary>The text of the prompt shown, after a few frames.</summary>
    public static string Prompt()
    {
        // A few frames let a prompt sent just before reach its label.
        Wait(0.2f);
        return Find("lab_prompt").GetComponent<UILabel>().text;
    }
}
