/*
 * Describes one idle-state row: an id key and a list of stand entries, each with a stand id, a
 * percent value, a duration and a list of uint action ids. Load reads the id and then the nested
 * list through one chained Table.Loader, and each nested type loads the same way, field by field
 * in chain order. IdleStateProtoManager, a singleton, registers factories for the row and its
 * three nested types with Table.NewHelper, loads idlestate_proto.tbl against Version, and finds
 * rows by uint id.
 */
using System;
using System.Collections.Generic;

public class IdleStateProto : Table.Binary, Table.IKey
{
    public const uint Version = 1763894754u;

    private uint m_idlestateid = 0;
    private IdleStandList m_idleStandDataList = null;

    /// <summary>
    /// Widens the uint id to ulong; Find casts its argument the same way.
    /// </summary>
    public ulong Key()
    {
        return m_idlestateid;
    }
    /// <summary>
    /// 待机状态ID
    /// </summary>
    public uint idlestateid { get { return m_idlestateid; } }
    /// <summary>
     /// 与状态表中的状态关联半身站立状表主要为了在站怿与坐子，睡为什么需要一个半身站立的状态。
    /// </summary>
    public IdleStandList idleStandDataList { get { return m_idleStandDataList; } }
    public override int Load(byte[] buffer, int index)
    {
        Table.Loader loader = new Table.Loader(ref buffer, index);
        // The id precedes the nested list in the buffer; this order has to match the table layout.
        loader.Load(ref m_idlestateid)
            .Load(ref m_idleStandDataList);
        return loader.Size;
    }
    /// <summary>
    /// List of uint action ids attached to one StateData; null until Load runs.
    /// </summary>
    public class AcIdList : Table.Binary
    {
        private List<uint> m_list = null;
        public List<uint> list { get { return m_list; } }
        public override int Load(byte[] buffer, int index)
        {
            Table.Loader loader = new Table.Loader(ref buffer, index);
            loader.Load(ref m_list);
            return loader.Size;
        }
    }
    /// <summary>
    /// Read as standid, percent, duration, then the id list; standid is the only signed field here.
    /// </summary>
    public class StateData : Table.Binary
    {
        private int m_standid = 0;
        private uint m_percent = 0;
        private uint m_duration = 0;
        private AcIdList m_idlist = null;
        /// <summary>
        /// 半身站表ID
        /// </summary>
        public int standid { get { return m_standid; } }
        /// <summary>
        /// 触发概率
        /// </summary>
        public uint percent { get { return m_percent; } }
        /// <summary>
        /// 持续时间
        /// </summary>
        public uint duration { get { return m_duration; } }
        /// <summary>
        /// 关联的动作组
        /// </summary>
        public AcIdList idlist { get { return m_idlist; } }
        public override int Load(byte[] buffer, int index)
        {
            Table.Loader loader = new Table.Loader(ref buffer, index);
            loader.Load(ref m_standid)
                .Load(ref m_percent)
                .Load(ref m_duration)
                .Load(ref m_idlist);
            return loader.Size;
        }
    }
    /// <summary>
    /// Top-level list of StateData entries held by a row.
    /// </summary>
    public class IdleStandList : Table.Binary
    {
        private List<StateData> m_list = null;
        public List<StateData> list { get { return m_list; } }
        public override int Load(byte[] buffer, int index)
        {
            Table.Loader loader = new Table.Loader(ref buffer, index);
            loader.Load(ref m_list);
            return loader.Size;
        }
    }
}
public sealed class IdleStateProtoManager : Table.Manager<IdleStateProto>
{
    IdleStateProtoManager() { }// to disable compiler generated default constructor

    static readonly IdleStateProtoManager ms_instance = new IdleStateProtoManager();

    public static IdleStateProtoManager instance { get { return ms_instance; } }

    public string source { get { return "idlestate_proto.tbl"; } }

    public bool Load(string path)
    {
        Register();
        return Load(path, source, IdleStateProto.Version);
    }

    public IdleStateProto Find(uint key)
    {
        // Casts to ulong to match the value Key returns.
        return FindInternal((ulong)key);
    }
    
    public static object NewIdleStateProto() { return new IdleStateProto(); }
    public static object NewIdleStateProtoAcIdList() { return new IdleStateProto.AcIdList(); }
    public static object NewIdleStateProtoStateData() { return new IdleStateProto.StateData(); }
    public static object NewIdleStateProtoIdleStandList() { return new IdleStateProto.IdleStandList(); }

    /// <summary>
    /// Registers the row and each nested type; Clear first removes whatever another manager
    /// registered.
    /// </summary>
    static void Register()
    {
        Table.NewHelper.Clear();
        Table.NewHelper.Register(typeof(IdleStateProto), new Table.NewHelper.Handle(NewIdleStateProto));
        Table.NewHelper.Register(typeof(IdleStateProto.AcIdList), new Table.NewHelper.Handle(NewIdleStateProtoAcIdList));
        Table.NewHelper.Register(typeof(IdleStateProto.StateData), new Table.NewHelper.Handle(NewIdleStateProtoStateData));
        Table.NewHelper.Register(typeof(IdleStateProto.IdleStandList), new Table.NewHelper.Handle(NewIdleStateProtoIdleStandList));
    }
}
