/*
 * Plays shop, bag and return-button scenarios as a player would, each in a process over a folder
 * holding a newly made cat. Each test then checks the text every show printed and the protobuf
 * save files left behind. Shows splits the output by show echo, Has checks several fragments at
 * once, Bag and Cat parse the two saves, and Seed rewrites them between runs. The settings tests
 * reuse Shows and Has and also open the settings window in the shared in-process game.
 */
using System.IO;
using System.Linq;
using Google.Protobuf;
using TalvaFen;
using UnityEngine;
using Xunit;

/// <summary>Jobs 10, 11 and 13 (shop, bag, the back control), played through the start.</summary>
public class ShopBagJobTests
{
    [Fact]
    public void ShopListsTheClassesCancelBuysNothingOkBuysOrRefusesWhenGoldIsShort()
    {
        string data = Play.NewCat();
        // The new cat has 2000 gold. The confirm window is s[2], cancelling keeps the gold (s[3]),
        // buying the 500 item leaves 1500 (s[4]), and the cloth purchase is refused at 1500
        // (s[5]).
        string o = Play.Run(data, "wait 8", "click Shopbtn", "wait 1", "show", "click otherClassBtn", "show",
            "click illClassBtn", "click IconSprite", "wait 1", "show", "click CancelBtn", "wait 1", "show",
            "click IconSprite", "wait 1", "click OKBtn", "wait 1", "show",
            "click clothClassBtn", "click IconSprite#2", "wait 1", "click OKBtn", "wait 1", "show");
        string[] s = Shows(o);
        Has(s[0], "NameLabel label=\"小鱼干\"", "PriceLabel label=\"100金币\"");
        Has(s[1], "NameLabel label=\"复活卡\"", "PriceLabel label=\"2500金币\"");
        Has(s[2], "Content label=\"是否购买治疗针， 花费 :500金币\"");
        Has(s[3], "goldLabel label=\"2000\"", "NameLabel label=\"治疗针\"");
        Assert.DoesNotContain("lab_prompt", s[3]);
        Has(s[4], "goldLabel label=\"1500\"", "lab_prompt label=\"购买成功！\"");
        Has(s[5], "goldLabel label=\"1500\"", "lab_prompt label=\"金币不够！\"");
        Assert.DoesNotContain("[Exception]", o);
        BagItem held = Assert.Single(Bag(data).Items);
        // Only the purchase of 2001 reached the save: one item and 1500 gold.
        Assert.Equal(new[] { 2001, 1, 1500 }, new[] { held.ItemId, held.ItemCount, Cat(data).Gold });
    }

    [Fact]
    public void BagListsWhatIsHeldShowsItsInfoAndUsesEachKindOfItem()
    {
        string data = Play.NewCat();
        // State 2, energy 50, and five item ids, with 1001 and 2001 holding two each.
        Seed(data, 2, 50, 1001, 2, 2001, 2, 3001, 1, 4001, 1, 5001, 1);
        // Rows are used in order: fish, 2001 twice, then 3001, whose row disappears once used up,
        // so #3 and #4 then point at 4001 and 5001.
        string o = Play.Run(data, "wait 8", "click BagItembtn", "wait 1", "show",
            "click IconSprite", "wait 1", "show", "click OKBtn", "wait 1", "show", "wait 8", "show",
            "click IconSprite#2", "wait 1", "click OKBtn", "wait 1", "show",
            "click IconSprite#2", "wait 1", "click OKBtn", "wait 1", "show",
            "click IconSprite#3", "wait 1", "click OKBtn", "wait 1", "show",
            "click IconSprite#3", "wait 1", "click OKBtn", "wait 1", "show",
            "click IconSprite#4", "wait 1", "click OKBtn", "wait 1", "show");
        string[] s = Shows(o);
        Has(s[0], "sprite=item_fish\n          PriceLabel label=\"X2\"", "sprite=item_revive", "StateLabel label=\"生病\"");
        Has(s[1], "IconSprite sprite=item_fish", "ItemName label=\"小鱼干\"", "Content label=\"香喷喷的小鱼干，吃完精力+20。\"", "OKBtn");
        Has(s[2], "anim=eat", "Label label=\"50/100\"");
        // After the eat animation, energy rises by 20, from 50 to 70, and the count label empties
        // with one fish left.
        Has(s[3], "Label label=\"70/100\"", "sprite=item_fish\n          PriceLabel label=\"\"");
        Has(s[4], "StateLabel label=\"一般\"", "lab_prompt label=\"使用成功！\"");
        Has(s[5], "lab_prompt label=\"喵喵没生病，不用打针哦！\"");
        Has(s[6], "MiaoIcon sprite=icon_cat_white", "material=mat_cat_white");
        Assert.DoesNotContain("item_skin_white", s[6]);
        Has(s[7], "lab_prompt label=\"功能暂未开放！\"");
        Has(s[8], "lab_prompt label=\"喵喵现在很健康哦，不需要使用复活卡！\"", "sprite=item_revive");

        // With no item pairs the bag is saved unchanged; only state 3 and energy 0 are written.
        Seed(data, 3, 0);
        string weak = Play.Run(data, "wait 8", "click CancelBtn", "wait 1", "click BagItembtn", "wait 1",
            "click IconSprite#4", "wait 1", "click OKBtn", "wait 1", "show");
        Has(Play.After(weak, "show"), "StateLabel label=\"很好\"");
        Assert.DoesNotContain("[Exception]", o + weak);
        // Left in the bag are one fish, the refused 2001 and the 4001; 3001 and the revive card
        // were used up.
        Assert.Equal(new[] { 1001, 2001, 4001 }, Bag(data).Items.Select(i => i.ItemId).OrderBy(i => i));
    }

    [Fact]
    public void AStackedWindowShowsTheMaskAndReturnWhichClosesTheTopWindow()
    {
        string o = Play.Run(Play.NewCat(), "wait 8", "show", "click Shopbtn", "wait 1", "click IconSprite", "wait 1",
            "show", "click btn_return", "wait 1", "show", "click btn_return", "wait 1", "show");
        string[] s = Shows(o);
        Assert.DoesNotContain("btn_return", s[0]);
        Has(s[1], "MaskPanel", "btn_return", "ConfirmWindow");
        Has(s[2], "btn_return", "ShopWindow", "goldLabel label=\"2000\"");
        Assert.DoesNotContain("ConfirmWindow", s[2]);
        Assert.DoesNotContain("ShopWindow", s[3]);
        Assert.DoesNotContain("btn_return", s[3]);
    }

    /// <summary>What each `show` printed, in order.</summary>
    internal static string[] Shows(string output)
    {
        // Example: "> show\nA\n> quit" gives one piece, "\nA". Text before the first show is
        // dropped, and each piece ends at the next echoed command.
        return output.Split("> show").Skip(1).Select(p => p.Split("\n> ")[0]).ToArray();
    }

    internal static void Has(string shown, params string[] parts)
    {
        foreach (string part in parts)
        {
            Assert.Contains(part, shown);
        }
    }

    static BagItemData Bag(string data)
    {
        return BagItemData.Parser.ParseFrom(File.ReadAllBytes(Path.Combine(data, "itembagproto.db")));
    }

    static CalsaDexData Cat(string data)
    {
        return CalsaDexData.Parser.ParseFrom(File.ReadAllBytes(Path.Combine(data, "playerproto.db")));
    }

    /// <summary>Sets the saved cat's state and energy and, given id/count pairs, the saved bag.</summary>
    static void Seed(string data, int state, int energy, params int[] items)
    {
        CalsaDexData cat = Cat(data);
        cat.UnitState = state;
        // Only the first property slot is set, which the bag screen shows as a value out of 100.
        cat.PropertyList[0] = energy;
        File.WriteAllBytes(Path.Combine(data, "playerproto.db"), cat.ToByteArray());
        // Given pairs, the bag is replaced by a new one holding only them; with none, the saved
        // bag is read back and rewritten as is.
        BagItemData bag = items.Length == 0 ? Bag(data) : new BagItemData();
        for (int i = 0; i < items.Length; i += 2)
        {
            bag.Items.Add(new BagItem { ItemId = items[i], ItemCount = items[i + 1] });
        }
        File.WriteAllBytes(Path.Combine(data, "itembagproto.db"), bag.ToByteArray());
    }
}

/// <summary>Job 12, settings: through the start, then its sound and music in the in-process game.</summary>
[Collection("game")]
public class SettingsJobTests
{
    [Fact]
    public void SettingsSwitchSoundAndMusicSaveThemLogTheKeyAndBackCloses()
    {
        string data = Play.NewCat();
        // Both sliders go to 0 before the second show. After back closes the window, only sound is
        // slid back to 1, which the save records as 1 and 0.
        string o = Play.Run(data, "wait 8", "click Settingbtn", "wait 1", "show",
            "slide SoundSlider 0", "slide MusicSlider 0", "show", "type InputCDKey KEY42", "click RewardBtn",
            "click BackBtn", "wait 1", "show", "click MiaoIcon", "wait 1", "slide SoundSlider 1", "show");
        string[] s = ShopBagJobTests.Shows(o);
        ShopBagJobTests.Has(s[0], "SpriteBtn sprite=sound_on", "SpriteBtn sprite=music_on");
        ShopBagJobTests.Has(s[1], "SpriteBtn sprite=sound_off", "SpriteBtn sprite=music_off");
        Assert.Contains("RewardBtn cdkey: KEY42", o);
        Assert.DoesNotContain("SettingWindow", s[2]);
        ShopBagJobTests.Has(s[3], "SpriteBtn sprite=sound_on", "SpriteBtn sprite=music_off");
        SettingData saved = SettingData.Parser.ParseFrom(File.ReadAllBytes(Path.Combine(data, "settingproto.db")));
        Assert.Equal(new[] { 1, 0 }, new[] { saved.SoundVolum, saved.MusicVolum });

        // The same window is then checked inside the shared in-process game, where the looping
        // source on Audio is taken as the music.
        InGame.Start();
        Singleton<WindowStack>.instance.CreateAndOpenWindow("SettingWindow", null);
        InGame.Wait(1);
        UISlider sound = InGame.Find("SoundSlider").GetComponent<UISlider>();
        UISlider music = InGame.Find("MusicSlider").GetComponent<UISlider>();
        AudioSource bgm = InGame.Find("Audio").GetComponents<AudioSource>().First(a => a.loop);
        try
        {
            sound.value = music.value = 0;
            InGame.Wait(1);
            Assert.False(AudioManager.instance.bSoundOn || bgm.isPlaying);
            sound.value = music.value = 1;
            InGame.Wait(1);
            Assert.True(AudioManager.instance.bSoundOn && bgm.isPlaying);
        }
        finally
        {
            // The sliders return to 1 and the window closes even on failure, since later tests in
            // the collection share this game.
            sound.value = music.value = 1;
            Singleton<WindowStack>.instance.mWindows["SettingWindow"].Close();
        }
    }

    [Fact]
    public void BothSwitchesOffStayOffAfterARestart()
    {
        string data = Play.NewCat();
        // Music is switched off before sound, and the next run starts from the same saved folder.
        Play.Run(data, "wait 8", "click Settingbtn", "wait 1", "slide MusicSlider 0", "slide SoundSlider 0");
        string s = ShopBagJobTests.Shows(Play.Run(data, "wait 8", "click Settingbtn", "wait 1", "show"))[0];
        ShopBagJobTests.Has(s, "SoundSlider value=0", "SpriteBtn sprite=sound_off", "MusicSlider value=0",
            "SpriteBtn sprite=music_off");
        // No sound line is printed for Audio once both are off.
        Assert.DoesNotContain("Audio sound=", s);
    }
}
