/*
 * Holds a static table from window enum values to the WindowBase type to create and its stacking
 * settings, built once by the static constructor before first use.
 */
using System;
using System.Collections.Generic;
public class WindowType
{
    public class WindowUnion
    {
        public Type WinType;
        public int SortLayer;
        public bool CreateInStack;
        public bool ShowBackButton;
    }
    /// <summary>
    /// Enum values absent from this table have no window type, so their tags fail in
    /// WindowTag.GetWindow.
    /// </summary>
    public static Dictionary<type, WindowUnion> sWindowTypeMap;
    static WindowType()
    {
        Dictionary<type, WindowUnion> dic = new Dictionary<type, WindowUnion>();
        // Fields left unset default to false, so these non-stacked windows never enter the stack
        // lists and are never renumbered by depth sorting.
        dic.Add(type.SelectUI, new WindowUnion() { WinType = typeof(SelectWindow), SortLayer=100});
        dic.Add(type.SettingUI, new WindowUnion() { WinType = typeof(SettingWindow), SortLayer = 200,CreateInStack=true,ShowBackButton=true });
        dic.Add(type.ShopUI, new WindowUnion() { WinType = typeof(ShopWindow), SortLayer = 200, CreateInStack = true, ShowBackButton = true });
        dic.Add(type.ItemBagUI, new WindowUnion() { WinType = typeof(ItemBagWindow), SortLayer = 200, CreateInStack = true, ShowBackButton = true });
        // A SortLayer of -1 keeps the control window out of mWindowSortList.
        dic.Add(type.PreviousControlWin, new WindowUnion() { WinType = typeof(PreviousControlWin), SortLayer = -1});
        dic.Add(type.ConfirmUI, new WindowUnion() { WinType = typeof(ConfirmWindow), SortLayer = 300, CreateInStack = true, ShowBackButton = true });
        dic.Add(type.ItemInfoUI, new WindowUnion() { WinType = typeof(ItemInfoWindow), SortLayer = 300, CreateInStack = true, ShowBackButton = true });
        dic.Add(type.LogoWindow, new WindowUnion() { WinType = typeof(LogoWindow), SortLayer = 100});
        dic.Add(type.CityMainUI, new WindowUnion() { WinType = typeof(MainWindow), SortLayer = 100 });
        // Higher layers get later depths and draw above other windows. Without ShowBackButton,
        // ResetStackWindow never picks these as the back-button window.
        dic.Add(type.PromptShow, new WindowUnion() { WinType = typeof(PromptShow), SortLayer = 1000, CreateInStack = true });
        dic.Add(type.LoadingWindow, new WindowUnion() { WinType = typeof(LoadingWindow), SortLayer = 1000, CreateInStack = true });
        sWindowTypeMap = dic;
    }

    /// <summary>
    /// Values after an explicit number count up from it, so bagUI is 10 and ShopUI is 11, and the
    /// table is keyed by these values.
    /// </summary>
    public enum type
    {
        HeroWindow,
        HeroWindowList,
        MainWorldMenu,
        HeroBillboard,

        CityMainUI = 9,
        bagUI,
        ShopUI,
        SettingUI,
        SelectUI,
        ItemBagUI,
        PreviousControlWin,
        ConfirmUI,
        ItemInfoUI,
        HeroAttrWnd,
        HeroSkillWnd,
        TeleportDialogWnd,
        NormalDialogWnd,
        ReliveWnd,

        HeroListWindow = 100,
        HeroListWindow_HeroCard,
        HeroTips_ExpFill,

        ItemObtainWindow = 200,

        EquipInfoWindow = 300,
        EquipComposeWindow = 301,
        EquipItemWindow = 302,
        EquipFormulaItemWindow = 303,

        PromptShow = 400,
        LoginWindow = 500,
        GameBillboardWindow = 501,
        RegisterWindow2 = 502,
        SelHeroWindow = 503,
        ServerListWindow = 504,
        ServerSelWindow = 505,
        StartGameWindow = 506,
        ConnectInfoWindow = 507,
        LogoWindow = 508,
        BattleWindow = 509,
        SkillWindow = 510,
        WeaponWindow = 600,
        RichEdit = 1000,
        LoadingWindow = 1001
    }
}
