/// <summary>
/// The skins ModelController builds for the cat model, given to UnitSkin as its priority.
/// </summary>
public enum SkinType
{
    SKINTYPE_OUTLINE,
    SKINTYPE_NORMAL,
}
