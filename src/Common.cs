/// <summary>
/// Shared constants of the game.
/// </summary>
public static class Common
{
    /// <summary>
    /// Indexes into MaoMiUnitInfo.property, in CTableEnum's PropertyType order: the Energy,
    /// Health, Happy and HP bars of the main window. CALSADEX_PROP_MAX is the count.
    /// </summary>
    public static class CALSADEX_PROP
    {
        public const int CALSADEX_PROP_ENERGY = (int)PropertyType.PropertyType_Energy;
        public const int CALSADEX_PROP_HYGIENE = (int)PropertyType.PropertyType_Hygiene;
        public const int CALSADEX_PROP_MOOD = (int)PropertyType.PropertyType_Mood;
        public const int CALSADEX_PROP_HP = (int)PropertyType.PropertyType_Hp;
        public const int CALSADEX_PROP_MAX = (int)PropertyType.PropertyType_Max;
    }
}
