/*
 * Checks `MaoMiUnitInfo`'s stat, state, tick, pile, age and relive rules, and `PlayerPrefsMgr`'s
 * save and load round trip. Each test works on its own `MaoMiUnitInfo` built by `NewCat`, not the
 * game's player. The constructor uses reflection to replace `EventDispatcher`'s private static
 * table with an empty one of the same type, and records prop and pile events into `heard`.
 * `Dispose` puts the saved table back after each test.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The cat's rules (MaoMiUnitInfo, PlayerPrefsMgr), called in-process on a cat of their own.</summary>
[Collection("game")]
public class CatRuleTests : IDisposable
{
    // The events are static: swapped out here, so a game run in-process does not hear this cat.
    static readonly FieldInfo Events = typeof(EventDispatcher).GetField("mEvents", BindingFlags.NonPublic | BindingFlags.Static);
    /// <summary>
    /// xUnit builds a new instance for each test, so every test saves, swaps and restores the table
    /// on its own.
    /// </summary>
    readonly object saved = Events.GetValue(null);
    readonly List<string> heard = new List<string>();

    public CatRuleTests()
    {
        Events.SetValue(null, Activator.CreateInstance(saved.GetType()));
        // A prop event carries the stat index, its new value and the change actually made.
        EventDispatcher.AddEventListener<int, int, int>("OnUIChangeProp", (t, v, c) => heard.Add("prop " + t + " " + v + " " + c));
        EventDispatcher.AddEventListener<int, int>("OnUIBianCount", (t, n) => heard.Add("bian " + t + " " + n));
    }

    public void Dispose()
    {
        Events.SetValue(null, saved);
    }

    static MaoMiUnitInfo NewCat(int state, params int[] props)
    {
        MaoMiUnitInfo cat = new MaoMiUnitInfo();
        // Props fill `property` from index 0, and the state is set directly rather than worked
        // out.
        props.CopyTo(cat.property, 0);
        cat.unitState = state;
        return cat;
    }

    [Theory]
    [InlineData(1, 50, -70, new[] { 50, 0, 50, 50 }, "prop 1 0 -50")]
    [InlineData(1, 50, 70, new[] { 50, 100, 50, 50 }, "prop 1 100 50")]
    [InlineData(1, 100, 10, new[] { 100, 100, 100, 100 }, "")]
    [InlineData(0, 50, 70, new[] { 100, 50, 50, 100 }, "prop 0 100 50|prop 3 100 50")]
    [InlineData(0, 50, -10, new[] { 40, 50, 50, 50 }, "prop 0 40 -10")]
    [InlineData(4, 50, -10, new[] { 50, 50, 50, 50 }, "")]
    public void ChangePropClampsTo0To100AndAnEnergyGainAlsoRaisesHp(int prop, int start, int change, int[] after, string events)
    {
        // From 50, -70 stops at 0 and sends -50, while +70 stops at 100 and sends +50. At 100, +10
        // changes nothing and sends nothing. An energy gain also raises HP, but a loss does not,
        // and index 4 is ignored.
        MaoMiUnitInfo cat = NewCat(0, start, start, start, start);
        cat.ChangeProp(prop, change);
        Assert.Equal(after, cat.property);
        Assert.Equal(events, string.Join("|", heard));
    }

    [Theory]
    [InlineData(1, false, 60, 100, 100, 0)]
    [InlineData(0, false, 59, 100, 100, 1)]
    [InlineData(0, true, 100, 49, 100, 2)]
    [InlineData(1, false, 100, 49, 100, 0)]
    [InlineData(2, true, 100, 100, 100, 2)]
    [InlineData(2, false, 100, 100, 0, 3)]
    [InlineData(3, true, 100, 100, 100, 3)]
    public void FreshFeelingPicksWeakAtHp0ThenKeepsIllnessThenIllThenByEnergy(int state, bool checkIll, int energy, int hygiene, int hp, int expected)
    {
        // State 3 stays, and HP 0 gives 3 before anything else. State 2 stays unless HP is 0. With
        // `checkIll`, hygiene below 50 gives 2. Otherwise energy 60 or more gives 0 and 59 gives
        // 1.
        MaoMiUnitInfo cat = NewCat(state, energy, hygiene, 100, hp);
        cat.FreshFeeling(checkIll);
        Assert.Equal(expected, cat.unitState);
    }

    [Fact]
    public void EachMinuteTakesEnergyThenHpAndAWeakCatStandsStill()
    {
        MaoMiUnitInfo cat = NewCat(0, 2, 100, 100, 100);
        cat.OnOneMinuteTick(3);
        // Over 3 minutes, the first 2 take the last energy and the third takes 1 HP.
        Assert.Equal(new[] { 0, 100, 100, 99 }, cat.property);
        cat.OnOneMinuteTick(99);
        Assert.True(cat.IsWeak);
        cat.property[3] = 50;
        cat.OnOneMinuteTick();
        cat.On6MinuteTick();
        // Once the cat is weak, neither tick changes HP or the small-pile progress.
        Assert.Equal((50, 0), (cat.property[3], cat.xiaobianValue));
    }

    [Fact]
    public void SixMinuteStepsBringASmallPileEvery5ALargeEvery10CostHygieneAndMakeIll()
    {
        MaoMiUnitInfo cat = NewCat(0, 100, 100, 100, 100);
        // Hygiene holds for four steps, then drops one per step. At the tenth step it drops two,
        // when the large pile arrives.
        int[] hygiene = { 100, 100, 100, 100, 99, 98, 97, 96, 95, 93 };
        for (int i = 0; i < 10; ++i)
        {
            cat.On6MinuteTick();
            Assert.Equal(hygiene[i], cat.property[1]);
        }
        Assert.Equal((1, 2), (cat.dabianCount, cat.xiaobianCount));
        // Pile events carry the kind (1 small, 2 large) and the new count.
        Assert.Equal(new[] { "bian 1 1", "bian 1 2", "bian 2 1" }, heard.FindAll(e => e.StartsWith("bian")));
        cat.property[1] = 51;
        cat.On6MinuteTick();
        // 51 - 2 = 49, which is below 50, so the step also makes the cat ill.
        Assert.Equal(49, cat.property[1]);
        Assert.True(cat.IsIll);

        cat.CleanBian(2);
        cat.CleanBian(1);
        cat.CleanBian(3);
        Assert.Equal((0, 0), (cat.dabianCount, cat.xiaobianCount));
    }

    [Theory]
    [InlineData(3, 0, 8, 52, 100, 98, 2, 1, 0, 8)]
    [InlineData(0, 5, 25, 0, 50, 94, 5, 0, 3, 0)]
    [InlineData(4, 9, 0, 100, 100, 100, 0, 4, 0, 9)]
    public void OfflineStepsAddSixMinutesEachToBothPilesAndCostHygieneOnce(int xiaoValue, int daValue, int count,
        int energy, int hp, int hygiene, int xiao, int xiaoLeft, int da, int daLeft)
    {
        MaoMiUnitInfo cat = NewCat(0, 100, 100, 100, 100);
        (cat.xiaobianValue, cat.dabianValue) = (xiaoValue, daValue);
        // For row one, small 3 + 8 steps = 11, which gives 2 piles with 1 left. Large 0 + 8 stays
        // below 10. Energy 100 - 8 × 6 = 52. Row two takes 150, 100 from energy and the other 50
        // from HP.
        cat.OnOffline6MinuteTick(count);
        Assert.Equal(new[] { energy, hygiene, 100, hp }, cat.property);
        Assert.Equal((xiao, xiaoLeft, da, daLeft), (cat.xiaobianCount, cat.xiaobianValue, cat.dabianCount, cat.dabianValue));
    }

    [Theory]
    [InlineData(0, 0)]
    [InlineData(3700, 1)]
    [InlineData(7200, 2)]
    public void AgeCountsWholeHoursSinceCreation(int pastSeconds, int age)
    {
        MaoMiUnitInfo cat = NewCat(0, 100, 100, 100, 100);
        // 3700 s is one whole hour, and 7200 s is two.
        cat.createTimestamp = Utility.GetCurTimeStamp() - pastSeconds;
        cat.UpdateAge();
        Assert.Equal(age, cat.iAge);
    }

    [Fact]
    public void ReliveRestoresStatsAndStateAndClearsThePiles()
    {
        MaoMiUnitInfo cat = NewCat(3, 0, 10, 20, 0);
        (cat.dabianCount, cat.xiaobianCount, cat.dabianValue, cat.xiaobianValue) = (2, 3, 4, 1);
        cat.OnRelive();
        // Lets an in-process game, if any, load the prompt this queued.
        for (int i = 0; Game.inst != null && i < 10; ++i)
        {
            Engine.RunFrame();
        }
        Assert.Equal(new[] { 100, 100, 100, 100 }, cat.property);
        Assert.Equal((0, 0, 0, 0, 0), (cat.unitState, cat.dabianCount, cat.xiaobianCount, cat.dabianValue, cat.xiaobianValue));
        // Relive sends a zero count for the large pile, then for the small pile.
        Assert.Equal(new[] { "bian 2 0", "bian 1 0" }, heard.FindAll(e => e.StartsWith("bian")));
    }

    [Fact]
    public void SavedRecordsComeBackThroughANewPlayerPrefsMgr()
    {
        string path = Application.s_persistentDataPath;
        // A fresh folder keeps these saves apart from the shared game. The old path is put back in
        // `finally`.
        Application.s_persistentDataPath = Play.NewData();
        try
        {
            MaoMiUnitInfo cat = NewCat(2, 11, 22, 33, 44);
            (cat.miaoId, cat.szNickName, cat.createTimestamp) = (3, "Mimi", 1000);
            (cat.dabianValue, cat.xiaobianValue, cat.dabianCount, cat.xiaobianCount) = (1, 2, 3, 4);
            PlayerPrefsMgr first = new PlayerPrefsMgr();
            first.SaveUserInfoData(cat);
            first.SetGold(1234);
            first.SaveUserItemBagData(new Dictionary<uint, ItemInfo> { { 1001, new ItemInfo { itemId = 1001, itemNum = 5 } } });
            first.SetSoundVolum(0);
            first.SaveMiaoWorkInfo(new MiaoWork(50, 600, 900));

            PlayerPrefsMgr second = new PlayerPrefsMgr();
            second.LoadUserData();
            MaoMiUnitInfo back = new MaoMiUnitInfo();
            second.LoadUserInfoData(back, 0);
            Assert.Equal((3u, "Mimi", 1000L, 2), (back.miaoId, back.szNickName, back.createTimestamp, back.unitState));
            Assert.Equal(new[] { 11, 22, 33, 44 }, back.property);
            Assert.Equal((1, 2, 3, 4), (back.dabianValue, back.xiaobianValue, back.dabianCount, back.xiaobianCount));
            // The loaded offline stamp is the time of loading, within five seconds.
            Assert.InRange(Utility.GetCurTimeStamp() - back.offLineSecond, 0, 5);
            Assert.Equal(1234, second.GetGold());
            Dictionary<uint, uint> items = new Dictionary<uint, uint>();
            second.LoadUserItemBagData(items);
            Assert.Equal(5u, items[1001]);
            Assert.Equal((0, 1), (second.GetSoundVolum(), second.GetMusicVolum()));
            MiaoWork work = second.GetMiaoWorkInfo();
            Assert.Equal((50, 900), (work.param1, work.maxTime));
            // param2 is the time left of the 600 s, less the seconds spent since saving.
            Assert.InRange(work.param2, 595, 600);

            // Saving null clears the work record, so a new manager reads none.
            second.SaveMiaoWorkInfo(null);
            Assert.Null(new PlayerPrefsMgr().GetMiaoWorkInfo());
        }
        finally
        {
            Application.s_persistentDataPath = path;
        }
    }
}
