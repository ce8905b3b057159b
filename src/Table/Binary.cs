/*
 * Reads fixed-layout binary tables into objects. Manager.Load reads a TableHeader, then the row
 * count, then each fixed-size row, creating rows through the factories registered in NewHelper. It
 * sorts the rows by key so FindInternal can binary search them. Row types implement Binary.Load,
 * and Loader gives them sequential reads of numbers while following 4-byte positions to strings
 * and repeated lists kept elsewhere in the same buffer. Utility supplies the zero-terminated UTF-8
 * reader, the search, and the helpers that combine keys.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Collections.Generic;

namespace Table
{
    /// Table序列化
    public abstract class Binary
    {
        /// 序列化
        /// @param buffer 序列化返回数据结果的buffer
        /// @param index 从该序列化数据的下标
        /// @return 返回序列化数据长度
        public abstract int Load(byte[] buffer, int index);
    }

    /// NewHelper
    public class NewHelper
    {
        /// 资源初始化
        public delegate object Handle();

        /// <summary>
        /// Maps each row type to its factory. New throws KeyNotFoundException for a type that was
        /// never registered, and Register throws ArgumentException when the same type is registered
        /// a second time.
        /// </summary>
        static private Dictionary<Type, NewHelper.Handle> ms_map = new Dictionary<Type, NewHelper.Handle>();

        static public void Clear()
        {
            // After this, New fails for every type until the factories are registered again.
            ms_map.Clear();
        }

        static public void Register(Type type, NewHelper.Handle handle)
        {
            ms_map.Add(type, handle);
        }

        static public void New<T>(ref T value) where T : Binary
        {
            // The factory's result is cast with as, so a factory that returns an object of another
            // type leaves value null.
            value = ms_map[typeof(T)]() as T;
        }
    }

    /// TableHeader
    public sealed class TableHeader
    {
        private uint m_version;
        private ushort m_size;

        /// 表格版本
        public uint Version
        {
            get
            {
                return m_version;
            }
        }

        /// 表格一行数据长度
        public ushort Size
        {
            get
            {
                return m_size;
            }
        }

        /// 表头与数据的总长度
        public int AllSize
        {
            get
            {
                // Marshal.SizeOf gives 4 for the uint and 2 for the ushort, so a row length of 20
                // gives 26: the header plus one row.
                return Marshal.SizeOf(m_version) + Marshal.SizeOf(m_size) + m_size;
            }
        }

        /// 序列化
        /// @param buffer 序列化返回数据结果的buffer
        /// @param index 从该序列化数据的下标
        /// @return 返回序列化数据长度
        public int Load(byte[] buffer, int index)
        {
            // The version is the 4 bytes at index and the row length is the 2 bytes after it, both
            // in the machine's byte order. The method returns 6, the number of bytes consumed.
            m_version = BitConverter.ToUInt32(buffer, index);
            m_size = BitConverter.ToUInt16(buffer, index + Marshal.SizeOf(m_version));
            return Marshal.SizeOf(m_version) + Marshal.SizeOf(m_size);
        }
    }

    /// RepeatHeader
    public sealed class RepeatHeader
    {
        private int m_size;
        private int m_offset;

        /// 重复列表数据
        /// repeat列表大小
        public int Size
        {
            get
            {
                return m_size;
            }
        }

        /// 重复列表某行偏移
        public int Offset
        {
            get
            {
                return m_offset;
            }
        }

        /// 序列化
        /// @param buffer 序列化返回数据结果的buffer
        /// @param index 从该序列化数据的下标
        /// @return 返回序列化数据长度
        public int Load(byte[] buffer, int index)
        {
            // The item count comes first, then the absolute buffer position of the items, 4 bytes
            // each; the method returns 8.
            m_size = BitConverter.ToInt32(buffer, index);
            m_offset = BitConverter.ToInt32(buffer, index + Marshal.SizeOf(m_size));
            return Marshal.SizeOf(m_size) + Marshal.SizeOf(m_offset);
        }
    }

    /// Loader
    public class Loader
    {
        /// <summary>
        /// The buffer is shared with every sub-loader. m_index is the read position and m_begin is
        /// where this loader started, so Size is the number of bytes it has consumed.
        /// </summary>
        private byte[] m_array;
        private int m_index;
        private int m_begin;

        /// Loader构造函数
        /// @param array 反序列化数据buffer
        /// @param index 下标
        public Loader(ref byte[] array, int index)
        {
            m_array = array;
            m_index = index;
            m_begin = index;
        }

        /// 数据下标
        public int Index
        {
            get
            {
                return m_index;
            }
        }

        /// 数据大小
        public int Size
        {
            get
            {
                return m_index - m_begin;
            }
        }

        /// 反序列化数据 基础类型
        /// @param value 反序列化之后的目标数据
        public Loader Load(ref sbyte value)
        {
            // Each primitive read advances the index by the Marshal.SizeOf of its type: 1, 2, 4 or
            // 8 bytes.
            value = (sbyte)m_array[Index];
            m_index += Marshal.SizeOf(value);
            return this;
        }

        /// 反序列化数据 基础类型
        /// @param value 反序列化之后的目标数据
        public Loader Load(ref byte value)
        {
            value = m_array[Index];
            m_index += Marshal.SizeOf(value);
            return this;
        }

        /// 反序列化数据 基础类型
        /// @param value 反序列化之后的目标数据
        public Loader Load(ref short value)
        {
            // BitConverter reads in the machine's byte order, so multi-byte values in the table
            // must be stored in that order.
            value = BitConverter.ToInt16(m_array, Index);
            m_index += Marshal.SizeOf(value);
            return this;
        }

        /// 反序列化数据 基础类型
        /// @param value 序列化源数据
        public Loader Load(ref ushort value)
        {
            value = BitConverter.ToUInt16(m_array, Index);
            m_index += Marshal.SizeOf(value);
            return this;
        }

        /// 反序列化数据 基础类型
        /// @param value 反序列化之后的目标数据
        public Loader Load(ref int value)
        {
            value = BitConverter.ToInt32(m_array, Index);
            m_index += Marshal.SizeOf(value);
            return this;
        }

        /// 反序列化数据 基础类型
        /// @param value 反序列化之后的目标数据
        public Loader Load(ref uint value)
        {
            value = BitConverter.ToUInt32(m_array, Index);
            m_index += Marshal.SizeOf(value);
            return this;
        }

        /// 反序列化数据 基础类型
        /// @param value 反序列化之后的目标数据
        public Loader Load(ref long value)
        {
            value = BitConverter.ToInt64(m_array, Index);
            m_index += Marshal.SizeOf(value);
            return this;
        }

        /// 反序列化数据 基础类型
        /// @param value 反序列化之后的目标数据
        public Loader Load(ref ulong value)
        {
            value = BitConverter.ToUInt64(m_array, Index);
            m_index += Marshal.SizeOf(value);
            return this;
        }

        /// 反序列化数据 基础类型
        /// @param value 反序列化之后的目标数据
        public Loader Load(ref string value)
        {
            // A string field is a 4-byte absolute position. Only those 4 bytes are consumed here;
            // the text is read at that position and is not counted in Size.
            int offset = 0;
            Load(ref offset);
            value = Utility.ToString(m_array, offset);
            return this;
        }

        /// 反序列化数据 String类
        /// @param value 反序列化之后的目标数据
        public Loader Load(ref String value)
        {
            // Stored like a string: a 4-byte position of the zero-terminated UTF-8 text.
            string text = null;
            Load(ref text);
            value = new String(text);
            return this;
        }

        /// 反序列化数据 Binary类
        /// @param value 反序列化之后的目标数据
        public Loader Load<T>(ref T value) where T : Binary
        {
            // A null target is first created by its registered factory; an existing instance is
            // filled in place.
            if ((object)value == null)
            {
                NewHelper.New(ref value);
            }
            // Unlike the list readers, a nested record is read inline, so the index advances by
            // the length its Load returns.
            m_index += value.Load(m_array, m_index);
            return this;
        }

        // repeat
        ///  反序列化数据 repeat基础类型
        /// @param list 反序列化之后的目标数据
        public Loader Load(ref List<byte> list)
        {
            // A repeated list stores only an 8-byte RepeatHeader inline. The items are read by a
            // separate Loader starting at header.Offset, so this loader advances by 8 whatever the
            // item count. A Size of zero or less yields an empty list.
            RepeatHeader header = new RepeatHeader();
            m_index += header.Load(m_array, Index);
            list = new List<byte>();
            // Example: Size 3 and Offset 200 read bytes 200, 201 and 202 into a three-item list.
            Loader loader = new Loader(ref m_array, header.Offset);
            for (int i = 0; i < header.Size; ++i)
            {
                byte value = new byte();
                loader.Load(ref value);
                list.Add(value);
            }
            return this;
        }

        /// 反序列化数据 repeat基础类型
        /// @param list 反序列化之后的目标数据
        public Loader Load(ref List<short> list)
        {
            RepeatHeader header = new RepeatHeader();
            m_index += header.Load(m_array, Index);
            list = new List<short>();
            Loader loader = new Loader(ref m_array, header.Offset);
            for (int i = 0; i < header.Size; ++i)
            {
                short value = 0;
                loader.Load(ref value);
                list.Add(value);
            }
            return this;
        }

        /// 反序列化数据 repeat基础类型
        /// @param list 反序列化之后的目标数据
        public Loader Load(ref List<ushort> list)
        {
            RepeatHeader header = new RepeatHeader();
            m_index += header.Load(m_array, Index);
            list = new List<ushort>();
            Loader loader = new Loader(ref m_array, header.Offset);
            for (int i = 0; i < header.Size; ++i)
            {
                ushort value = 0;
                loader.Load(ref value);
                list.Add(value);
            }
            return this;
        }

        /// 反序列化数据 repeat基础类型
        /// @param list 反序列化之后的目标数据
        public Loader Load(ref List<int> list)
        {
            RepeatHeader header = new RepeatHeader();
            m_index += header.Load(m_array, Index);
            list = new List<int>();
            // Each int item takes 4 bytes, so Size 3 at Offset 200 reads bytes 200 to 211.
            Loader loader = new Loader(ref m_array, header.Offset);
            for (int i = 0; i < header.Size; ++i)
            {
                int value = 0;
                loader.Load(ref value);
                list.Add(value);
            }
            return this;
        }

        /// 反序列化数据 repeat基础类型
        /// @param list 反序列化之后的目标数据
        public Loader Load(ref List<uint> list)
        {
            RepeatHeader header = new RepeatHeader();
            m_index += header.Load(m_array, Index);
            list = new List<uint>();
            Loader loader = new Loader(ref m_array, header.Offset);
            for (int i = 0; i < header.Size; ++i)
            {
                uint value = 0;
                loader.Load(ref value);
                list.Add(value);
            }
            return this;
        }

        /// 反序列化数据 repeat基础类型
        /// @param list 反序列化之后的目标数据
        public Loader Load(ref List<long> list)
        {
            RepeatHeader header = new RepeatHeader();
            m_index += header.Load(m_array, Index);
            list = new List<long>();
            Loader loader = new Loader(ref m_array, header.Offset);
            for (int i = 0; i < header.Size; ++i)
            {
                long value = 0;
                loader.Load(ref value);
                list.Add(value);
            }
            return this;
        }

        /// 反序列化数据 repeat基础类型
        /// @param list 反序列化之后的目标数据
        public Loader Load(ref List<ulong> list)
        {
            RepeatHeader header = new RepeatHeader();
            m_index += header.Load(m_array, Index);
            list = new List<ulong>();
            Loader loader = new Loader(ref m_array, header.Offset);
            for (int i = 0; i < header.Size; ++i)
            {
                ulong value = 0;
                loader.Load(ref value);
                list.Add(value);
            }
            return this;
        }

        /// 反序列化数据 repeat类
        /// @param list 反序列化之后的目标数据
        public Loader Load<T>(ref List<T> list)
            where T : Binary
        {
            RepeatHeader header = new RepeatHeader();
            m_index += header.Load(m_array, Index);
            list = new List<T>();
            Loader loader = new Loader(ref m_array, header.Offset);
            for (int i = 0; i < header.Size; ++i)
            {
                T value = default(T);
                // Each item gets a new instance from the factory and reads its own length from the
                // sub-loader's position, so consecutive items may differ in length.
                NewHelper.New(ref value);
                loader.Load<T>(ref value);
                list.Add(value);
            }
            return this;
        }

        /// 反序列化数据 repeat类
        /// @param list 反序列化之后的目标数据
        public Loader Load(ref List<string> list)
        {
            RepeatHeader header = new RepeatHeader();
            m_index += header.Load(m_array, Index);
            list = new List<string>();
            Loader loader = new Loader(ref m_array, header.Offset);
            for (int i = 0; i < header.Size; ++i)
            {
                // Each item is a 4-byte position to its own text, so the list region holds
                // positions, not characters.
                string value = null;
                loader.Load(ref value);
                list.Add(value);
            }
            return this;
        }
    }

    /// String
    public sealed class String
    {
        /// <summary>
        /// The string field of a record, read as a string; a field never loaded reads as null.
        /// </summary>
        private string m_value;

        public String(string value)
        {
            m_value = value;
        }

        /// <summary>
        /// Lets a String be used wherever a string is expected; a null String converts to null
        /// instead of throwing.
        /// </summary>
        public static implicit operator string(String value)
        {
            if ((object)value == null)
            {
                return null;
            }
            return value.m_value;
        }
    }

    /// Manager
    public abstract class Manager<T> where T : Binary, IKey
    {
        /// <summary>
        /// A table file is the header (version, one row's length), the row count (4 bytes), then
        /// the rows one after another, each header.Size long; strings and repeated lists follow
        /// the rows at the absolute positions the rows hold. The rows are kept sorted by key.
        /// </summary>
        private List<T> m_list = new List<T>();

        /// 表格行数
        public int Size
        {
            get
            {
                return m_list.Count;
            }
        }

        /// 按下标取一行
        public T Get(int index)
        {
            // The index refers to the key-sorted order, not the order of rows in the file.
            return m_list[index];
        }

        /// 读取表格
        /// @param path 表格所在目录
        /// @param source 表格文件名
        /// @param version 表格版本
        /// @return 版本相符且读取成功
        public bool Load(string path, string source, uint version)
        {
            // Clearing first means a version mismatch leaves the table empty rather than holding
            // the previous rows.
            m_list.Clear();
            byte[] buffer = ResourceCenter.instance.LoadFile(source, path);
            TableHeader header = new TableHeader();
            int index = header.Load(buffer, 0);
            if (header.Version != version)
            {
                UnityEngine.Debug.LogError("table " + source + " version " + header.Version + " is not " + version);
                return false;
            }
            // The row count sits right after the 6-byte header, so the rows start at byte 10.
            int count = BitConverter.ToInt32(buffer, index);
            index += Marshal.SizeOf(count);
            for (int i = 0; i < count; ++i)
            {
                T value = default(T);
                NewHelper.New(ref value);
                // The return value of Load is ignored, and the index always advances by the
                // header's row length, so each row occupies exactly header.Size bytes. Example:
                // with a Size of 20, rows start at 10, 30 and 50.
                value.Load(buffer, index);
                index += header.Size;
                m_list.Add(value);
            }
            // Sorting by Key is what makes FindInternal's binary search valid. List.Sort is not
            // stable, so rows with equal keys end up in no fixed order.
            m_list.Sort((T a, T b) => { return a.Key().CompareTo(b.Key()); });
            return true;
        }

        /// 按主键查找，没有时返回null
        protected T FindInternal(ulong key)
        {
            // Returns null when the key is absent; with duplicate keys, any one of the matching
            // rows may be returned.
            int index = Utility.BinarySearch(m_list, key);
            if (index < 0)
            {
                return null;
            }
            return m_list[index];
        }
    }

    /// 工具类
    public struct Utility
    {
        static public string ToString(byte[] array, int index)
        {
            int offset = 0;
            // Counts bytes up to the first zero; since a byte cannot be negative, any nonzero byte
            // continues the count. Example: the bytes 'h', 'i', 0 give an offset of 2 and the text
            // "hi". Without a zero before the end of the array, the index runs past the end and
            // throws.
            for (; 0 < array[index + offset]; ++offset) ;
            return Encoding.GetEncoding("utf-8").GetString(array, index, offset);
        }

        // Table使用
        static public int BinarySearch<T>(List<T> list, ulong key)
        {
            int low = 0;
            // An empty list gives high = -1, so the loop is skipped and -1 is returned.
            int high = list.Count - 1;
            while (low <= high)
            {
                int mid = (low + high) >> 1;
                T value = list[mid];
                // The list must be sorted ascending by Key. An item that is not an IKey makes ikey
                // null, and the Key call then throws NullReferenceException.
                IKey ikey = value as IKey;
                if (ikey.Key() == key)
                {
                    return mid;
                }
                if (key < ikey.Key())
                {
                    high = mid - 1;
                }
                else
                {
                    low = mid + 1;
                }
            }
            return -1;
        }

        static public ulong Combine(ulong k1, ulong k2, int l)
        {
            // Shifts k1 left by l bytes and adds k2, where l is k2's width in bytes. Example:
            // Combine(1, 2, 2) = 0x10000 + 2 = 65538. If k2 is wider than l bytes it overlaps k1's
            // bits, and bits shifted past bit 63 are dropped.
            return (k1 << (l * 8)) + k2;
        }

        static public ulong Combine(ulong k1, ulong k2, int l1, ulong k3, int l2)
        {
            // Folds from the left: each further key is appended below the running result, and the
            // int that follows each key is that key's width in bytes.
            return Combine(Combine(k1, k2, l1), k3, l2);
        }

        static public ulong Combine(ulong k1, ulong k2, int l1, ulong k3, int l2, ulong k4, int l3)
        {
            return Combine(Combine(k1, k2, l1, k3, l2), k4, l3);
        }

        static public ulong Combine(ulong k1, ulong k2, int l1, ulong k3, int l2, ulong k4, int l3, ulong k5, int l4)
        {
            return Combine(Combine(k1, k2, l1, k3, l2, k4, l3), k5, l4);
        }

        static public ulong Combine(ulong k1, ulong k2, int l1, ulong k3, int l2, ulong k4, int l3, ulong k5, int l4, ulong key6, int l5)
        {
            return Combine(Combine(Combine(k1, k2, l1, k3, l2, k4, l3), k5, l4), key6, l5);
        }

        static public ulong Combine(ulong k1, ulong k2, int l1, ulong k3, int l2, ulong k4, int l3, ulong k5, int l4, ulong key6, int l5, ulong key7, int l6)
        {
            return Combine(Combine(Combine(Combine(k1, k2, l1, k3, l2, k4, l3), k5, l4), key6, l5), key7, l6);
        }

        static public ulong Combine(byte k1, byte k2, byte k3, byte k4, byte k5, byte k6, byte k7, byte k8)
        {
            // Packs eight bytes into one ulong with k1 as the highest byte; for example, the bytes
            // 1 to 8 give 0x0102030405060708.
            return Combine(Combine((ulong)k1, (ulong)k2, 1, (ulong)k3, 1, (ulong)k4, 1, (ulong)k5, 1, (ulong)k6, 1, (ulong)k7, 1), (ulong)k8, 1);
        }
    }
}
