/*
 * Runs the game from its start on a data folder, drives it with scripted clicks, presses, waits
 * and `show` dumps, and then checks slices of the printed output and the protobuf files the run
 * leaves behind. `Between` cuts out the text of one particular dump, so each assertion looks at
 * the screen at one moment of the script. `SavedCat` writes a player record and a bag record
 * before a run, so a test can start from chosen stats, large droppings and items instead of the
 * cat `Play.NewCat` gives. `GoldButtonJobTests` also uses the shared in-process game from
 * `InGame`.
 */
using System.IO;
using Google.Protobuf;
using TalvaFen;
using Xunit;

/// <summary>Jobs 6 to 9 (feed, care, work, play), played through the start.</summary>
public class CareJobTests
{
    [Fact]
    public void FeedListsTheBagsFoodWithTipsAndEatingRaisesEnergyWhenItEnds()
    {
        string data = Play.NewCat();
        // The first food list opens with an empty bag. Shop row #1 is then bought twice before the
        // list is reopened. Pressing a row shows its tip, releasing ends the press, and a plain
        // click eats one.
        string o = Play.Run(data, "wait 8", "wait 300", "click eatBtn", "show", "click eatBtn",
            "click Shopbtn", "wait 1", "click IconSprite#1", "wait 1", "click OKBtn", "wait 1",
            "click IconSprite#1", "wait 1", "click OKBtn", "wait 1", "click btn_return", "click eatBtn", "wait 1", "show",
            "press IconSprite", "wait 1", "show", "release IconSprite", "click IconSprite", "wait 0.5", "show",
            "wait 10", "show");
        // Only the dump taken before the shop was opened shows the empty-bag label.
        Assert.Contains("NoFoodLabel", Between(o, "> show", "> click Shopbtn"));
        string listed = Between(o, "> click btn_return", "> press");
        Assert.Contains("NameLabel label=\"小鱼干\"", listed);
        // X2 counts the two purchases of shop row #1.
        Assert.Contains("PriceLabel label=\"X2\"", listed);
        Assert.DoesNotContain("NoFoodLabel", listed);
        Assert.Contains("ContentLabel label=\"香喷喷的小鱼干，吃完精力+20。\"", Play.After(o, "press IconSprite"));
        string eating = Play.After(o, "click IconSprite");
        // Eating one takes the count from X2 to X1 right away.
        Assert.Contains("PriceLabel label=\"X1\"", eating);
        Assert.Contains("prop_food_bowl", Between(eating, "", "> wait 10"));
        // Energy has drained one point per minute of the waits so far, down to 95. While the bowl
        // prop shows, the +20 is not yet applied.
        Assert.Contains("Energy_progressbar value=0.95", Between(eating, "", "> wait 10"));
        // 95 + 20 = 115, which is held at 100, so the bar reads 1.
        Assert.Contains("Energy_progressbar value=1", Play.After(o, "wait 10"));
        Assert.DoesNotMatch(@"\[(Error|Exception)\]", o);
        BagItemData bag = BagItemData.Parser.ParseFrom(File.ReadAllBytes(Path.Combine(data, "itembagproto.db")));
        // The bag saved on disk holds a single row with one item left.
        Assert.Equal(1, Assert.Single(bag.Items).ItemCount);
    }

    [Fact]
    public void CareListsBathAndGuideTheGuidePointsAtAPileAndTheBathCleans()
    {
        // Hygiene, the second stat, starts at 50 with one large pile. The guide entry is clicked
        // once while the pile is there, then again after the pile was clicked away.
        string data = SavedCat.Make(new[] { 100, 50, 100, 100 }, 1);
        string o = Play.Run(data, "wait 8", "click clearBtn", "show", "click IconSprite#2", "wait 0.5", "show",
            "click DaBianNode", "click clearBtn", "click IconSprite#2", "wait 0.5", "show",
            "click IconSprite#1", "wait 1", "show", "wait 15", "show", "wait 1800", "show");
        string listed = Play.After(o, "click clearBtn");
        Assert.Contains("NameLabel label=\"洗澡\"", listed);
        Assert.Contains("NameLabel label=\"清理便便\"", listed);
        // The guide pointer appears only while a pile is present.
        Assert.Contains("zhiyin", Between(o, "> click IconSprite#2", "> click DaBianNode"));
        string guided = Play.After(o, "click IconSprite#2");
        Assert.Contains("lab_prompt label=\"喵喵现在很干净哦！\"", guided);
        Assert.DoesNotContain("DaBianNode", guided);
        string bath = Play.After(o, "click IconSprite#1");
        Assert.Contains("lab_prompt label=\"洗澡啦！\"", bath);
        Assert.Contains("prop_bath_tub", Between(bath, "", "> wait 15"));
        // A bath shows the tub prop but leaves hygiene at 50 until it ends. After 15 s it reads
        // 90, that is 50 + 40.
        Assert.Contains("Health_progressbar value=0.5", Between(bath, "", "> wait 15"));
        Assert.Contains("Health_progressbar value=0.9", Play.After(o, "wait 15"));
        // A new pile after the guide was put away does not bring the guide back.
        Assert.Contains("XiaoBianNode", Play.After(o, "wait 1800"));
        Assert.DoesNotContain("zhiyin", Play.After(o, "wait 1800"));
        Assert.DoesNotMatch(@"\[(Error|Exception)\]", o);
    }

    [Fact]
    public void TheFoodListKeepsWhatIsHeldWhenOneFoodRunsOutAndAnotherIsBought()
    {
        // Energy is 50 and the bag holds one of 1001 and one of 1002. Eating row #1 uses up its
        // only item, then shop row #4 is bought. The reopened list must drop the eaten food and
        // keep the other held one beside the new purchase.
        string data = SavedCat.Make(new[] { 50, 100, 100, 100 }, 0, 1001, 1, 1002, 1);
        string o = Play.Run(data, "wait 8", "click eatBtn", "wait 1", "click IconSprite#1", "wait 10",
            "click Shopbtn", "wait 1", "click IconSprite#4", "wait 1", "click OKBtn", "wait 1",
            "click btn_return", "wait 1", "show");
        string listed = Play.After(o, "show");
        Assert.DoesNotContain("小鱼干", listed);
        Assert.Contains("NameLabel label=\"猫罐头\"", listed);
        Assert.Contains("NameLabel label=\"猫薄荷饼干\"", listed);
    }

    [Fact]
    public void WorkCostsEnergyHidesTheCatCountsDownSurvivesARestartAndPays()
    {
        string data = Play.NewCat();
        // Work row #1 costs 10 energy, so 100 becomes 90.
        string o = Play.Run(data, "wait 8", "click workBtn", "show", "click IconSprite#1", "wait 1", "show");
        string listed = Play.After(o, "click workBtn");
        Assert.Contains("NameLabel label=\"送快递\"", listed);
        Assert.Contains("NameLabel label=\"街头表演\"", listed);
        string working = Play.After(o, "click IconSprite#1");
        Assert.Contains("Label label=\"90/100\"", working);
        Assert.Contains("WorkProgressBar", working);
        // While working, the care buttons and the cat model are hidden.
        Assert.DoesNotContain("eatBtn", working);
        Assert.DoesNotContain("cat_3_black(Clone)", working);

        // A second run on the same folder restarts the game. The work saved in itemworkproto.db is
        // still running after startup and has ended within 40 more seconds.
        string again = Play.Run(data, "wait 8", "show", "wait 40", "show");
        string restarted = Between(again, "> wait 8", "> wait 40");
        Assert.DoesNotMatch(@"\[(Error|Exception)\]", o + again);
        Assert.Contains("WorkProgressBar", restarted);
        Assert.DoesNotContain("eatBtn", restarted);
        string paid = Play.After(again, "wait 40");
        // The work's pay of 100 is added to the starting 2000.
        Assert.Contains("goldLabel label=\"2100\"", paid);
        Assert.Contains("eatBtn", paid);
        Assert.Contains("cat_3_black(Clone)", paid);
        Assert.DoesNotContain("WorkProgressBar", paid);
        // Valid is 0 once the work has been paid, so no work is left in the save.
        Assert.Equal(0, WorkData.Parser.ParseFrom(File.ReadAllBytes(Path.Combine(data, "itemworkproto.db"))).Valid);
    }

    /// <summary>
    /// Returns the text from the first match of `from` up to, but not including, the first match of
    /// `to` at or after it. An empty `from` starts at 0, so `Between(x, "", to)` is the part of x
    /// before `to`. If either marker is missing, `IndexOf` gives -1 and `Substring` throws, which
    /// fails the test.
    /// </summary>
    public static string Between(string o, string from, string to)
    {
        int at = o.IndexOf(from);
        return o.Substring(at, o.IndexOf(to, at) - at);
    }

    [Fact]
    public void PlayPromptsComingSoon()
    {
        string o = Play.Run(Play.NewCat(), "wait 8", "click playBtn", "wait 0.5", "show");
        Assert.Contains("lab_prompt label=\"敬请期待！\"", Play.After(o, "show"));
    }
}

/// <summary>Job 16: the gold button, through the start and, with an ad made available, in-process.</summary>
[Collection("game")]
public class GoldButtonJobTests
{
    [Fact]
    public void GoldButtonPromptsWithoutAnAdAndAddsAThousandAfterAWatchedAd()
    {
        string o = Play.Run(Play.NewCat(), "wait 8", "click AddMoneyBtn", "wait 0.5", "show");
        // Through the start no ad is available, so the gold button only shows the failure prompt
        // and gold stays 2000.
        Assert.Contains("lab_prompt label=\"广告没有加载成功!\"", Play.After(o, "show"));
        Assert.Contains("goldLabel label=\"2000\"", Play.After(o, "show"));

        // `InGame.Start` made the gold ad available, so this click in the shared game watches one.
        InGame.Start();
        int gold = Game.inst.Gold;
        InGame.Click("AddMoneyBtn");
        Together.TGSDK.MakeAdUnavailableForTest();
        // One watched ad adds exactly 1000, and the gold label shows the new total.
        Assert.Equal(gold + 1000, Game.inst.Gold);
        Assert.Equal("收看视频 获得奖励", InGame.Prompt());
        Assert.Equal("" + (gold + 1000), InGame.Find("goldLabel").GetComponent<UILabel>().text);
    }
}

/// <summary>A data folder with a saved cat: its four stats, its large droppings and its bag (id, count, ...).</summary>
static class SavedCat
{
    /// <summary>
    /// `props` go into `PropertyList` in order: energy, hygiene, mood, HP. `bag` is read as (id,
    /// count) pairs, so { 1001, 1, 1002, 1 } writes two rows. A bag of odd length throws on `bag[i
    /// + 1]`.
    /// </summary>
    public static string Make(int[] props, int dabian, params int[] bag)
    {
        string data = Play.NewData();
        // The creation and last-offline times are both set to now, so the cat starts at age zero
        // with no time away.
        int now = (int)Utility.GetCurTimeStamp();
        CalsaDexData cat = new CalsaDexData { MiaoId = 1, NickName = "Mimi", Gold = 2000, UnitState = 1,
            CreateTimeStamp = now, LastOfflineTimeStamp = now, DabianCount = dabian };
        cat.PropertyList.Add(props);
        File.WriteAllBytes(Path.Combine(data, "playerproto.db"), cat.ToByteArray());
        BagItemData items = new BagItemData();
        for (int i = 0; i < bag.Length; i += 2)
        {
            items.Items.Add(new BagItem { ItemId = bag[i], ItemCount = bag[i + 1] });
        }
        File.WriteAllBytes(Path.Combine(data, "itembagproto.db"), items.ToByteArray());
        return data;
    }
}
