/*
 * Describes one row of the function table (an id key, name, icon, type byte, description and four
 * uint parameters) and reads it from a binary buffer with one chained Table.Loader.
 * FunctionProtoManager is a singleton that registers the one factory this table needs with
 * Table.NewHelper, loads function_proto.tbl against Version, and finds rows by uint id.
 */
using System;

public class FunctionProto : Table.Binary, Table.IKey
{
    public const uint Version = 1205447932u;

    private uint m_functionid = 0;
    private Table.String m_itemName = null;
    private Table.String m_itemIcon = null;
    private byte m_itemType = 0;
    private Table.String m_itemDesc = null;
    private uint m_param1 = 0;
    private uint m_param2 = 0;
    private uint m_param3 = 0;
    private uint m_param4 = 0;

    /// <summary>
    /// Returns the id widened to ulong, the same value Find widens its argument to.
    /// </summary>
    public ulong Key()
    {
        return m_functionid;
    }
    /// <summary>
    /// 功能ID
    /// </summary>
    public uint functionid { get { return m_functionid; } }
    /// <summary>
    /// 道具名字
    /// </summary>
    public string itemName { get { return m_itemName; } }
    /// <summary>
    /// 道具图标
    /// </summary>
    public string itemIcon { get { return m_itemIcon; } }
    /// <summary>
    /// 道具类别//1基础    2：进阶    3：高阶
    /// </summary>
    public byte itemType { get { return m_itemType; } }
    /// <summary>
    /// 道具描述
    /// </summary>
    public string itemDesc { get { return m_itemDesc; } }
    public uint param1 { get { return m_param1; } }
    public uint param2 { get { return m_param2; } }
    public uint param3 { get { return m_param3; } }
    public uint param4 { get { return m_param4; } }
    public override int Load(byte[] buffer, int index)
    {
        Table.Loader loader = new Table.Loader(ref buffer, index);
        // Reads fields in the chain's order, which has to match the table layout; the four
        // parameters come last, after the description.
        loader.Load(ref m_functionid)
            .Load(ref m_itemName)
            .Load(ref m_itemIcon)
            .Load(ref m_itemType)
            .Load(ref m_itemDesc)
            .Load(ref m_param1)
            .Load(ref m_param2)
            .Load(ref m_param3)
            .Load(ref m_param4);
        return loader.Size;
    }
}
public sealed class FunctionProtoManager : Table.Manager<FunctionProto>
{
    FunctionProtoManager() { }// to disable compiler generated default constructor

    static readonly FunctionProtoManager ms_instance = new FunctionProtoManager();

    public static FunctionProtoManager instance { get { return ms_instance; } }

    public string source { get { return "function_proto.tbl"; } }

    public bool Load(string path)
    {
        Register();
        return Load(path, source, FunctionProto.Version);
    }

    public FunctionProto Find(uint key)
    {
        return FindInternal((ulong)key);
    }
    
    public static object NewFunctionProto() { return new FunctionProto(); }

    /// <summary>
    /// Clears every registered factory before adding FunctionProto's, so a later Load by another
    /// manager replaces it.
    /// </summary>
    static void Register()
    {
        Table.NewHelper.Clear();
        Table.NewHelper.Register(typeof(FunctionProto), new Table.NewHelper.Handle(NewFunctionProto));
    }
}
