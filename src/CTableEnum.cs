/// <summary>
/// Shared enums and delegates for progress state, status, item category and property kinds;
/// ItemType_all is 0 and is listed as a category of its own.
/// </summary>
public enum ProgressState
{
    Wait,
    Running,
    Complete,
}

public delegate bool FillProgressAction(float progress);
public delegate void ProgressesComplete();

public enum StatusType
{
    StatusType_Happy,
    StatusType_Normal,
    StatusType_Ill,
    StatusType_Weak,
    StatusType_Max,
}

public enum ItemType
{
    ItemType_all = 0,// 全部
    ItemType_food,// 食物
    ItemType_ill,// 药品
    ItemType_cloth,// 时装
    ItemType_other,// 其他
}

public enum PropertyType
{
    PropertyType_Energy,
    PropertyType_Hygiene,
    PropertyType_Mood,
    PropertyType_Hp,
    /// <summary>
    /// PropertyType_Max is 4, the count of the entries before it, and is not a property itself.
    /// </summary>
    PropertyType_Max,
}
