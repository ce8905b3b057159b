/*
 * Holds one row of the action table read from a binary buffer: an action id used as the lookup
 * key, a name, timing values, a wrap mode, and a nested list of timed events, each with an event
 * code and a list of integer parameters. Each Load reads its fields through one chained
 * Table.Loader and returns the loader's Size, and the nested types are filled the same way when
 * their field is reached in the chain. ActionProtoManager is a singleton that registers factories
 * for the row and its three nested types with Table.NewHelper, loads action_proto.tbl checked
 * against Version, and looks rows up by uint id.
 */
using System;
using System.Collections.Generic;

public class ActionProto : Table.Binary, Table.IKey
{
    /// <summary>
    /// Passed by ActionProtoManager.Load to the base table loader together with the source file
    /// name.
    /// </summary>
    public const uint Version = 3983476245u;

    private uint m_actionid = 0;
    private Table.String m_actionName = null;
    private int m_animTime = 0;
    private int m_BlendTime = 0;
    private int m_starTime = 0;
    private int m_endTime = 0;
    private byte m_wrapMode = 0;
    private eventList m_actionEventList = null;

    /// <summary>
    /// Widens the uint action id to ulong for Table.IKey; ActionProtoManager.Find widens its uint
    /// argument the same way, so both sides use the same key value.
    /// </summary>
    public ulong Key()
    {
        return m_actionid;
    }
    /// <summary>
    /// 动作ID
    /// </summary>
    public uint actionid { get { return m_actionid; } }
    /// <summary>
    /// 动作名
    /// </summary>
    public string actionName { get { return m_actionName; } }
    /// <summary>
    /// 接除时间；
    /// </summary>
    public int animTime { get { return m_animTime; } }
    /// <summary>
    /// 缓存时间
    /// </summary>
    public int blendTime { get { return m_BlendTime; } }
    /// <summary>
    /// 动作的开始时间
    /// </summary>
    public int starTime { get { return m_starTime; } }
    /// <summary>
    /// 动作的结束时间
    /// </summary>
    public int endTime { get { return m_endTime; } }
    /// <summary>
    /// //动画播放
    /// </summary>
    public byte wrapMode { get { return m_wrapMode; } }
    /// <summary>
    /// 动作事件
    /// </summary>
    public eventList actionEventList { get { return m_actionEventList; } }
    public override int Load(byte[] buffer, int index)
    {
        Table.Loader loader = new Table.Loader(ref buffer, index);
        // Fields are read in this chain order, so the order must match the column order of the
        // binary table; swapping or inserting a call shifts every later field.
        loader.Load(ref m_actionid)
            .Load(ref m_actionName)
            .Load(ref m_animTime)
            .Load(ref m_BlendTime)
            .Load(ref m_starTime)
            .Load(ref m_endTime)
            .Load(ref m_wrapMode)
            .Load(ref m_actionEventList);
        return loader.Size;
    }
    /// <summary>
    /// Wraps the integer parameter list of one event; m_list stays null until Load has run.
    /// </summary>
    public class eventParam : Table.Binary
    {
        private List<int> m_list = null;
        public List<int> list { get { return m_list; } }
        public override int Load(byte[] buffer, int index)
        {
            Table.Loader loader = new Table.Loader(ref buffer, index);
            loader.Load(ref m_list);
            return loader.Size;
        }
    }
    /// <summary>
    /// One timed event, read as trigger time, then code, then its nested parameter list.
    /// </summary>
    public class eventData : Table.Binary
    {
        private int m_trigerTime = 0;
        private byte m_eventCode = 0;
        private eventParam m_eparams = null;
        public int trigerTime { get { return m_trigerTime; } }
        /// <summary>
        /// 事件编号
        /// </summary>
        public byte eventCode { get { return m_eventCode; } }
        public eventParam eparams { get { return m_eparams; } }
        public override int Load(byte[] buffer, int index)
        {
            Table.Loader loader = new Table.Loader(ref buffer, index);
            loader.Load(ref m_trigerTime)
            .Load(ref m_eventCode)
            .Load(ref m_eparams);
            return loader.Size;
        }
    }
    /// <summary>
    /// The action's event list; each element is loaded as an eventData.
    /// </summary>
    public class eventList : Table.Binary
    {
        private List<eventData> m_list = null;
        public List<eventData> list { get { return m_list; } }
        public override int Load(byte[] buffer, int index)
        {
            Table.Loader loader = new Table.Loader(ref buffer, index);
            loader.Load(ref m_list);
            return loader.Size;
        }
    }
}
/// <summary>
/// Private constructor plus a static readonly field make ms_instance the only instance, reached
/// through the instance property.
/// </summary>
public sealed class ActionProtoManager : Table.Manager<ActionProto>
{
    ActionProtoManager() { }// to disable compiler generated default constructor

    static readonly ActionProtoManager ms_instance = new ActionProtoManager();

    public static ActionProtoManager instance { get { return ms_instance; } }

    public string source { get { return "action_proto.tbl"; } }

    public bool Load(string path)
    {
        // Register clears Table.NewHelper and then adds this table's four factories, so it runs
        // right before the base Load; another manager's Load in between would replace them.
        Register();
        return Load(path, source, ActionProto.Version);
    }

    public ActionProto Find(uint key)
    {
        // Casts to ulong so the argument matches the value Key returns.
        return FindInternal((ulong)key);
    }
    
    /// <summary>
    /// Factories return object so they fit the Table.NewHelper.Handle delegate used in Register.
    /// </summary>
    public static object NewActionProto() { return new ActionProto(); }
    public static object NewActionProtoeventParam() { return new ActionProto.eventParam(); }
    public static object NewActionProtoeventData() { return new ActionProto.eventData(); }
    public static object NewActionProtoeventList() { return new ActionProto.eventList(); }

    static void Register()
    {
        Table.NewHelper.Clear();
        Table.NewHelper.Register(typeof(ActionProto), new Table.NewHelper.Handle(NewActionProto));
        Table.NewHelper.Register(typeof(ActionProto.eventParam), new Table.NewHelper.Handle(NewActionProtoeventParam));
        Table.NewHelper.Register(typeof(ActionProto.eventData), new Table.NewHelper.Handle(NewActionProtoeventData));
        Table.NewHelper.Register(typeof(ActionProto.eventList), new Table.NewHelper.Handle(NewActionProtoeventList));
    }
}
