/// <summary>
/// Window identifiers as string constants, each value spelled exactly like its field name. Because
/// they are const, each value is compiled into every caller, so a changed value reaches code in
/// another assembly only after that code is rebuilt.
/// </summary>
public static class WindowResID
{
	public const string Hero_List = "Hero_List";
	public const string Hero_UpGradeSucceed = "Hero_UpGradeSucceed";
	public const string Hero_UpQualitySucceed = "Hero_UpQualitySucceed";
	public const string ItemObtainWindow = "ItemObtainWindow";
	public const string EquipInfoWindow = "EquipInfoWindow";
	public const string EquipComposeWindow = "EquipComposeWindow";
    public const string PromptShow = "PromptShow";

	/// <summary>
	/// Hero and equipment windows come first, then login, server and startup windows.
	/// </summary>
	public const string TipsWindow = "TipsWindow";
	public const string LoginWindow = "LoginWindow";
    public const string GameBillboardWindow = "GameBillboardWindow";
    public const string RegisterWindow2 = "RegisterWindow2";
    public const string SelHeroWindow = "SelHeroWindow";
    public const string ServerListWindow = "ServerListWindow";
    public const string ServerSelWindow = "ServerSelWindow";
    public const string StartGameWindow = "StartGameWindow";
    public const string WeaponWindow = "WeaponWindow";
}
