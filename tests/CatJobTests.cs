/*
 * Plays whole games through the start and reads each `show` dump back with `Shows`, so s[0] is the
 * first dump of a run. Between runs, `Cat` and `EditCat` parse and rewrite playerproto.db. That
 * lets the next run start from chosen stats, states, piles and timestamps. `AssertBar` checks that
 * a progress bar's fraction and its "n/100" label agree, and `AssertBars` does so for all four
 * stats in save order.
 */
using System;
using System.IO;
using System.Linq;
using Google.Protobuf;
using TalvaFen;
using Xunit;

/// <summary>Jobs 2-5, 14, 15 and 17: the cat's own life, played through the start.</summary>
public class CatJobTests
{
    /// <summary>What each `show` printed, in order.</summary>
    static string[] Shows(string output)
    {
        // Splits at every "> show" and drops the text before the first one. Each part is then cut
        // at the next echoed command, "\n> ", so only that dump remains.
        return output.Split("> show").Skip(1).Select(p => p.Split("\n> ")[0]).ToArray();
    }

    static CalsaDexData Cat(string data)
    {
        return CalsaDexData.Parser.ParseFrom(File.ReadAllBytes(Path.Combine(data, "playerproto.db")));
    }

    static void EditCat(string data, Action<CalsaDexData> edit)
    {
        CalsaDexData cat = Cat(data);
        edit(cat);
        File.WriteAllBytes(Path.Combine(data, "playerproto.db"), cat.ToByteArray());
    }

    static void SetProps(CalsaDexData cat, params int[] props)
    {
        cat.PropertyList.Clear();
        cat.PropertyList.Add(props);
    }

    static void Has(string shown, params string[] lines)
    {
        Array.ForEach(lines, line => Assert.Contains(line, shown));
    }

    static void AssertBar(string shown, string bar, int n)
    {
        // n = 39 gives "0.39" and n = 100 gives "1", because "0.###" drops trailing zeros. The
        // invariant culture keeps '.' as the decimal point.
        Assert.Matches(bar + " value=" + (n / 100.0).ToString("0.###", System.Globalization.CultureInfo.InvariantCulture)
            + "\\s+Label label=\"" + n + "/100\"", shown);
    }

    static void AssertBars(string shown, int energy, int hygiene, int mood, int hp)
    {
        // These follow the save order of `PropertyList`: energy, hygiene, mood, HP.
        string[] bars = { "Energy", "Health", "Happy", "HP" };
        int[] n = { energy, hygiene, mood, hp };
        for (int i = 0; i < 4; ++i)
        {
            AssertBar(shown, bars[i] + "_progressbar", n[i]);
        }
    }

    [Fact]
    public void CreateListsSkinsPicksOneNamesTheCatAndOpensTheMainScreen()
    {
        string data = Play.NewData();
        string o = Play.Run(data, "wait 8", "show", "click SelectItem#2", "wait 1", "show",
            "click ActorPre", "wait 0.1", "show", "click ActorNext", "wait 0.1", "show",
            "type InputName", "click RandomBtn", "show", "type InputName", "click CreatCalsaDexBtn", "wait 0.5", "show",
            "type InputName Mimi", "click CreatCalsaDexBtn", "wait 3", "show");
        string[] s = Shows(o);
        // A selected row shows its icon, an empty name label, then the select sprite.
        string picked = "{0}\\s+NameLabel label=\"\"\\s+SelectSprite sprite=select";
        // Black is selected first, and `[^!]+` requires the white and orange rows to follow in the
        // same dump.
        Assert.Matches(string.Format(picked, "icon_cat_black") + "[^!]+icon_cat_white[^!]+icon_cat_orange", s[0]);
        Assert.Matches(string.Format(picked, "icon_cat_white"), s[1]);
        Assert.DoesNotMatch(string.Format(picked, "icon_cat_black"), s[1]);
        Assert.Contains("cu_cat2_mesh material=mat_cat_white", s[1]);
        Has(s[2], "anim=stand_to_beg");
        Has(s[3], "anim=beg_to_stand");
        // RandomBtn fills the emptied input with a non-empty name. "type InputName" with no text
        // then clears it, so the create button refuses and stays.
        Assert.Matches("InputName\\s+Label label=\"[^\"]+\"", s[4]);
        Has(s[5], "lab_prompt label=\"请输入昵称！\"", "CreatCalsaDexBtn");
        Assert.DoesNotContain("CreatCalsaDexBtn", s[6]);
        Has(s[6], "NickName label=\"Mimi\"", "goldLabel label=\"2000\"", "MiaoIcon sprite=icon_cat_white", "material=mat_cat_white");
        CalsaDexData cat = Cat(data);
        // Picking the second skin saves MiaoId 2 with 2000 gold.
        Assert.Equal(("Mimi", 2, 2000), (cat.NickName, cat.MiaoId, cat.Gold));
    }

    [Fact]
    public void MainScreenShowsTheCatItsStatsAndItsModel()
    {
        string o = Play.Run(Play.NewCat(), "wait 8", "show");
        string s = Play.After(o, "show");
        Has(s, "NickName label=\"Mimi\"", "AgeLabel label=\"0个月\"", "goldLabel label=\"2000\"",
            "MiaoIcon sprite=icon_cat_black", "StateLabel label=\"很好\"", "cu_cat2_mesh material=mat_cat_black");
        AssertBars(s, 100, 100, 100, 100);
        Assert.Matches("cat_3_black\\(Clone\\)\\s+cu_cat2_maker anim=\\w+", s);
        Has(s, "Audio sound=Nhac nen 1");
        Has(o, "RandomActionItem");
        Assert.DoesNotContain("[Error]", o);
        Assert.DoesNotContain("[Exception]", o);
    }

    [Fact]
    public void TimeDrainsEnergyBringsDroppingsIllnessAndWeakness()
    {
        string data = Play.NewCat();
        // 8 + 61 s is one whole minute, so energy drops by 1. After 3669 s in total, 61 minutes
        // give 100 - 61 = 39. The ten six-minute steps cost 7 hygiene and bring one large and two
        // small piles.
        string[] s = Shows(Play.Run(data, "wait 8", "wait 61", "show", "wait 3600", "show", "wait 2"));
        AssertBars(s[0], 99, 100, 100, 100);
        Assert.DoesNotContain("BianNode", s[0]);
        AssertBars(s[1], 39, 93, 100, 100);
        Assert.Contains("StateLabel label=\"一般\"", s[1]);
        Assert.Matches("DaBianNode\\s+Label label=\"1\"", s[1]);
        Assert.Matches("XiaoBianNode\\s+Label label=\"2\"", s[1]);
        CalsaDexData cat = Cat(data);
        Assert.Equal(new[] { 39, 93, 100, 100 }, cat.PropertyList.ToArray());
        Assert.Equal((1, 2, 1), (cat.DabianCount, cat.XiaobianCount, cat.UnitState));

        // Energy 6 runs out in six minutes, and hygiene 51 drops below 50 in the first six-minute
        // step. The cat is ill by the first dump, with HP at 1. One more minute takes the last HP,
        // and state 3 is saved.
        EditCat(data, c => { SetProps(c, 6, 51, 100, 1); c.UnitState = 0; c.DabianCount = 1; c.XiaobianCount = 0; });
        s = Shows(Play.Run(data, "wait 8", "wait 362", "show", "wait 60", "show", "wait 2"));
        Has(s[0], "StateLabel label=\"生病\"");
        AssertBars(s[0], 0, 49, 100, 1);
        Has(s[1], "StateLabel label=\"虚弱\"");
        AssertBar(s[1], "HP_progressbar", 0);
        Assert.Equal(3, Cat(data).UnitState);
    }

    [Fact]
    public void ClickingAPileCleansOneAndAnEmptyPileHides()
    {
        string data = Play.NewCat();
        EditCat(data, c => { c.DabianCount = 1; c.XiaobianCount = 2; });
        string[] s = Shows(Play.Run(data, "wait 8", "show", "click DaBianNode", "click XiaoBianNode", "show",
            "click XiaoBianNode", "show", "wait 2"));
        // Each click removes one from its pile, and a pile that reaches zero is hidden.
        Assert.Matches("DaBianNode\\s+Label label=\"1\"\\s+XiaoBianNode\\s+Label label=\"2\"", s[0]);
        Assert.DoesNotContain("DaBianNode", s[1]);
        Assert.Matches("XiaoBianNode\\s+Label label=\"1\"", s[1]);
        Assert.DoesNotContain("BianNode", s[2]);
        Assert.Equal((0, 0), (Cat(data).DabianCount, Cat(data).XiaobianCount));
    }

    [Fact]
    public void AWeakCatAsksForANewOneCancelKeepsItOkMakesANewOne()
    {
        string data = Play.NewCat();
        EditCat(data, c => { SetProps(c, 0, 100, 100, 0); c.UnitState = 3; });
        // State 3 with HP 0 opens the ask-again dialog. Cancel keeps the cat as it is.
        string[] s = Shows(Play.Run(data, "wait 8", "show", "click CancelBtn", "wait 1", "show"));
        Assert.Contains("Content label=\"喵喵很虚弱了，是否重新选择喵喵？\"", s[0]);
        Assert.DoesNotContain("ConfirmWindow", s[1]);
        Assert.Contains("StateLabel label=\"虚弱\"", s[1]);
        Assert.Equal(3, Cat(data).UnitState);

        // OK leaves the main screen for the create screen, and the new cat is saved with state 0
        // and full stats.
        s = Shows(Play.Run(data, "wait 8", "click OKBtn", "wait 3", "show", "type InputName Nana",
            "click CreatCalsaDexBtn", "wait 3", "show", "wait 2"));
        Assert.Contains("CreatCalsaDexBtn", s[0]);
        Assert.DoesNotContain("MainWindow", s[0]);
        Has(s[1], "NickName label=\"Nana\"", "StateLabel label=\"很好\"");
        AssertBars(s[1], 100, 100, 100, 100);
        CalsaDexData cat = Cat(data);
        Assert.Equal(("Nana", 0), (cat.NickName, cat.UnitState));
        Assert.Equal(new[] { 100, 100, 100, 100 }, cat.PropertyList.ToArray());
    }

    [Fact]
    public void ARestartBringsBackTheSavesAndAppliesTheTimeAway()
    {
        string data = Play.NewCat();
        int now = (int)Utility.GetCurTimeStamp();
        // 3700 s away: ten six-minute steps.
        EditCat(data, c =>
        {
            SetProps(c, 80, 90, 70, 60);
            (c.MiaoId, c.UnitState, c.DabianCount, c.XiaobianCount, c.Gold) = (3, 0, 1, 1, 1234);
            c.CreateTimeStamp = now - 14 * 3600 - 1800;
            c.LastOfflineTimeStamp = now - 3700;
        });
        BagItemData bag = new BagItemData();
        bag.Items.Add(new BagItem { ItemId = 1001, ItemCount = 2 });
        File.WriteAllBytes(Path.Combine(data, "itembagproto.db"), bag.ToByteArray());
        File.WriteAllBytes(Path.Combine(data, "settingproto.db"), new SettingData { SoundVolum = 0, MusicVolum = 1 }.ToByteArray());
        // The work still has 600 s to run, so the restart shows its progress bar and hides the
        // model.
        WorkData work = new WorkData { Valid = 1, Param1 = 50, EndTime = now + 600, MaxTime = 900 };
        File.WriteAllBytes(Path.Combine(data, "itemworkproto.db"), work.ToByteArray());

        string[] s = Shows(Play.Run(data, "wait 8", "show", "click BagItembtn", "wait 2", "show",
            "click Settingbtn", "wait 2", "show"));
        Has(s[0], "NickName label=\"Mimi\"", "MiaoIcon sprite=icon_cat_orange", "goldLabel label=\"1234\"",
            "AgeLabel label=\"1岁2个月\"", "StateLabel label=\"一般\"", "WorkProgressBar");
        // Offline steps take 6 energy each: 80 - 60 = 20 over ten steps. The large pile goes from
        // 1 to 2 and the small from 1 to 3.
        AssertBars(s[0], 20, 86, 70, 60);
        Assert.Matches("DaBianNode\\s+Label label=\"2\"\\s+XiaoBianNode\\s+Label label=\"3\"", s[0]);
        Assert.DoesNotContain("cat_3_black(Clone)", s[0]);
        Has(s[1], "IconSprite sprite=item_fish");
        Has(s[2], "SoundSlider value=0", "MusicSlider value=1");
    }

    [Fact]
    public void TappingTheCatReachesItsEntityBehaviour()
    {
        string o = Play.Run(Play.NewCat(), "wait 8", "tap cat_3_black(Clone)");
        // A tap on the model reaches its click handler.
        Assert.Contains("OnClick pos: 0", Play.After(o, "tap"));
    }
}
