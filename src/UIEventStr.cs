/// <summary>
/// Event name constants for UI notifications, each value spelled exactly like its field name. Item
/// changes get separate add, update and remove names, and gold, state, age, outlook and property
/// changes each get their own name.
/// </summary>
public static class UIEventStr
{
    public const string OnUIItemAdd = "OnUIItemAdd";
    public const string OnUIItemUpdate = "OnUIItemUpdate";
    public const string OnUIItemRemove = "OnUIItemRemove";
    public const string OnUIGoldChange = "OnUIGoldChange";
    public const string OnUIPlayState = "OnUIPlayState";
    public const string OnUIChangeOutLook = "OnUIChangeOutLook";
    public const string OnUIChangeAge = "OnUIChangeAge";
    public const string OnUIChangeProp = "OnUIChangeProp";
    public const string OnUIChangeState = "OnUIChangeState";
    public const string OnUIBianCount = "OnUIBianCount";
    public const string OnUIZhiyin = "OnUIZhiyin";
    public const string OnUIWorking = "OnUIWorking";
}
