using System;

public class ItemProto : Table.Binary, Table.IKey
{
    /// <summary>
    /// Must match the version of the item table file; its manager is not shown here.
    /// </summary>
    public const uint Version = 937199125u;

    private uint m_itemid = 0;
    private Table.String m_itemName = null;
    private Table.String m_itemIcon = null;
    private byte m_itemType = 0;
    private Table.String m_itemDesc = null;
    private byte m_subType = 0;
    private byte m_canUse = 0;
    private uint m_param1 = 0;
    private uint m_param2 = 0;

    public ulong Key()
    {
        return m_itemid;
    }
    /// <summary>
    /// 道具ID
    /// </summary>
    public uint itemid { get { return m_itemid; } }
    /// <summary>
    /// 道具名字
    /// </summary>
    public string itemName { get { return m_itemName; } }
    /// <summary>
    /// 道具图标
    /// </summary>
    public string itemIcon { get { return m_itemIcon; } }
    /// <summary>
    /// 道具类别  1：体力/心情    2：表情    3：解表情开启  4：内力   5：碎片
    /// </summary>
    public byte itemType { get { return m_itemType; } }
    /// <summary>
    /// 道具描述
    /// </summary>
    public string itemDesc { get { return m_itemDesc; } }
    /// <summary>
    /// 二级道具类型  10  道具     11  养育单位      12 高阶精力     13 恢复体力
    /// </summary>
    public byte subType { get { return m_subType; } }
    /// <summary>
    /// 是否自动显示到背包   0  不显示    1 显示
    /// </summary>
    public byte canUse { get { return m_canUse; } }
    /// <summary>
    /// 各类道具参数      10： 0 预留.    11： 合并成道具的数量。     12： 身体交互的加成.      13：0.5倍替换
    /// </summary>
    public uint param1 { get { return m_param1; } }
    /// <summary>
    /// 各类道具参数     10： 0 预留.     11： 0 预留.       12：0 心情加成 .    13：体力替换
    /// </summary>
    public uint param2 { get { return m_param2; } }
    /// <summary>
    /// Layout order matters: type and subType are one byte each, the params four bytes each; the
    /// meaning of param1 and param2 depends on subType.
    /// </summary>
    public override int Load(byte[] buffer, int index)
    {
        Table.Loader loader = new Table.Loader(ref buffer, index);
        loader.Load(ref m_itemid)
            .Load(ref m_itemName)
            .Load(ref m_itemIcon)
            .Load(ref m_itemType)
            .Load(ref m_itemDesc)
            .Load(ref m_subType)
            .Load(ref m_canUse)
            .Load(ref m_param1)
            .Load(ref m_param2);
        return loader.Size;
    }
}
