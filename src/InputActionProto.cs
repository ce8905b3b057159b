/*
 * Describes one input-action row: an input id key, a main action id, a prefab name, an
 * attach-point string, a relative position, a duration and a stand id. Load reads them in that
 * order through one chained Table.Loader, with the position read as a nested PosVector3 that holds
 * only x and z as unsigned values. InputActionProtoManager, a singleton, registers factories for
 * the row and PosVector3 with Table.NewHelper, loads inputaction_proto.tbl against Version, and
 * finds rows by uint id.
 */
using System;

public class InputActionProto : Table.Binary, Table.IKey
{
    public const uint Version = 84539413u;

    private uint m_inputid = 0;
    private uint m_mainActId = 0;
    private Table.String m_objPrefab = null;
    private Table.String m_objPos = null;
    private PosVector3 m_objPosition = null;
    private uint m_duration = 0;
    private byte m_standId = 0;

    /// <summary>
    /// Widens the uint input id to ulong, the same cast Find applies to its argument.
    /// </summary>
    public ulong Key()
    {
        return m_inputid;
    }
    /// <summary>
    /// 动作唯一ID
    /// </summary>
    public uint inputid { get { return m_inputid; } }
    /// <summary>
    /// 主要动作ID
    /// </summary>
    public uint mainActId { get { return m_mainActId; } }
    /// <summary>
    /// 动作的预制体（如果有的话）
    /// </summary>
    public string objPrefab { get { return m_objPrefab; } }
    /// <summary>
    /// 在哪小绑定动作的预制体（参数一）
    /// </summary>
    public string objPos { get { return m_objPos; } }
    /// <summary>
    /// 出现的相对坐标（参数二）
    /// </summary>
    public PosVector3 objPosition { get { return m_objPosition; } }
    /// <summary>
    /// 行为持续状态（参数三）
    /// </summary>
    public uint duration { get { return m_duration; } }
    /// <summary>
    /// 输入完成后立刻切换到的半身站表状态（参数四）
    /// </summary>
    public byte standId { get { return m_standId; } }
    public override int Load(byte[] buffer, int index)
    {
        Table.Loader loader = new Table.Loader(ref buffer, index);
        // The nested position is read between the attach-point string and the duration, so its x
        // and z are consumed in the middle of this chain.
        loader.Load(ref m_inputid)
            .Load(ref m_mainActId)
            .Load(ref m_objPrefab)
            .Load(ref m_objPos)
            .Load(ref m_objPosition)
            .Load(ref m_duration)
            .Load(ref m_standId);
        return loader.Size;
    }
    /// <summary>
    /// Has no y component and stores x and z as uint, so only non-negative offsets fit.
    /// </summary>
    public class PosVector3 : Table.Binary
    {
        private uint m_x = 0;
        private uint m_z = 0;
        public uint x { get { return m_x; } }
        public uint z { get { return m_z; } }
        public override int Load(byte[] buffer, int index)
        {
            Table.Loader loader = new Table.Loader(ref buffer, index);
            loader.Load(ref m_x)
            .Load(ref m_z);
            return loader.Size;
        }
    }
}
public sealed class InputActionProtoManager : Table.Manager<InputActionProto>
{
    InputActionProtoManager() { }// to disable compiler generated default constructor

    static readonly InputActionProtoManager ms_instance = new InputActionProtoManager();

    public static InputActionProtoManager instance { get { return ms_instance; } }

    public string source { get { return "inputaction_proto.tbl"; } }

    public bool Load(string path)
    {
        Register();
        return Load(path, source, InputActionProto.Version);
    }

    public InputActionProto Find(uint key)
    {
        return FindInternal((ulong)key);
    }
    
    public static object NewInputActionProto() { return new InputActionProto(); }
    public static object NewInputActionProtoPosVector3() { return new InputActionProto.PosVector3(); }

    /// <summary>
    /// Both types are registered after Clear, so factories from any other table are gone when the
    /// base Load runs.
    /// </summary>
    static void Register()
    {
        Table.NewHelper.Clear();
        Table.NewHelper.Register(typeof(InputActionProto), new Table.NewHelper.Handle(NewInputActionProto));
        Table.NewHelper.Register(typeof(InputActionProto.PosVector3), new Table.NewHelper.Handle(NewInputActionProtoPosVector3));
    }
}
