/*
 * Maps a uint id to a string value: each row is read from a binary buffer as id then value, and
 * the singleton MappingProtoManager registers its factory, loads duiying_proto.tbl against
 * Version, and finds a row by id.
 */
using System;

public class MappingProto : Table.Binary, Table.IKey
{
    public const uint Version = 493378320u;

    private uint m_mappingid = 0;
    private Table.String m_mappingValue = null;

    public ulong Key()
    {
        return m_mappingid;
    }
    /// <summary>
    /// 对应的ID
    /// </summary>
    public uint mappingid { get { return m_mappingid; } }
    /// <summary>
    /// 对应值。
    /// </summary>
    public string mappingValue { get { return m_mappingValue; } }
    public override int Load(byte[] buffer, int index)
    {
        Table.Loader loader = new Table.Loader(ref buffer, index);
        // Id first, then the string; this order has to match the table layout.
        loader.Load(ref m_mappingid)
            .Load(ref m_mappingValue);
        return loader.Size;
    }
}
public sealed class MappingProtoManager : Table.Manager<MappingProto>
{
    MappingProtoManager() { }// to disable compiler generated default constructor

    static readonly MappingProtoManager ms_instance = new MappingProtoManager();

    public static MappingProtoManager instance { get { return ms_instance; } }

    public string source { get { return "duiying_proto.tbl"; } }

    public bool Load(string path)
    {
        Register();
        return Load(path, source, MappingProto.Version);
    }

    public MappingProto Find(uint key)
    {
        return FindInternal((ulong)key);
    }
    
    public static object NewMappingProto() { return new MappingProto(); }

    static void Register()
    {
        // Clearing first leaves MappingProto's factory as the only one registered when the base
        // Load runs.
        Table.NewHelper.Clear();
        Table.NewHelper.Register(typeof(MappingProto), new Table.NewHelper.Handle(NewMappingProto));
    }
}
