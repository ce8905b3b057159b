/*
 * Defines binary table row types and one singleton manager per table file. Each row reads its
 * fields in a fixed order through a Table.Loader and exposes its uint id as a ulong key through
 * Table.IKey. Each manager names its .tbl source. Its Load first clears NewHelper and registers
 * factories for the row type and any nested Binary types, then passes the path, source and the
 * row's Version to the base Table.Manager load. Find forwards a uint id to FindInternal.
 */
using System;
using System.Collections.Generic;
using Table;
using UnityEngine;

/// <summary>
/// Singleton manager for item_proto.tbl. ItemProto supplies the Version constant passed on load.
/// </summary>
public sealed class ItemProtoManager : Table.Manager<ItemProto>
{
	/// <summary>
	/// Created once by the static initializer; the private constructor keeps it the only instance.
	/// </summary>
	private static readonly ItemProtoManager ms_instance = new ItemProtoManager();

	public static ItemProtoManager instance
	{
		get
		{
			return ItemProtoManager.ms_instance;
		}
	}

	public string source
	{
		get
		{
			return "item_proto.tbl";
		}
	}

	private ItemProtoManager()
	{
	}

	/// <summary>
	/// Register runs before the base load so that a factory for ItemProto is in place while rows
	/// are read. Returns the base load's result.
	/// </summary>
	public bool Load(string path)
	{
		ItemProtoManager.Register();
		return this.Load(path, this.source, ItemProto.Version);
	}

	/// <summary>
	/// The uint key matches the row's Key(), which widens its id to ulong.
	/// </summary>
	public ItemProto Find(uint key)
	{
		return this.FindInternal(key);
	}

	public static object NewItemProto()
	{
		return new ItemProto();
	}

	/// <summary>
	/// Clears NewHelper first, so after the call it holds only this table's factory.
	/// </summary>
	private static void Register()
	{
		NewHelper.Clear();
		NewHelper.Register(typeof(ItemProto), new Table.NewHelper.Handle(ItemProtoManager.NewItemProto));
	}
}

/// <summary>
/// Row of mainaction_proto.tbl keyed by mainacid. It holds a stand name and a list of sub-action
/// entries.
/// </summary>
public class MainActionProto : Table.Binary, Table.IKey
{
  /// <summary>
  /// One list entry: a signed id followed by two unsigned parameters, read in that order.
  /// </summary>
  public class subActionData : Table.Binary
  {
    private int m_subacid;

    private uint m_actionParam1;

    private uint m_actionParam2;

    public int subacid
    {
      get
      {
        return this.m_subacid;
      }
    }

    public uint actionParam1
    {
      get
      {
        return this.m_actionParam1;
      }
    }

    public uint actionParam2
    {
      get
      {
        return this.m_actionParam2;
      }
    }

    /// <summary>
    /// The chained Load calls read the fields in declaration order, and that order is the record
    /// layout. Reordering them would misread every record. The loader's Size is returned to the
    /// caller.
    /// </summary>
    public override int Load(byte[] buffer, int index)
    {
      Table.Loader loader = new Table.Loader(ref buffer, index);
      loader.Load(ref this.m_subacid).Load(ref this.m_actionParam1).Load(ref this.m_actionParam2);
      return loader.Size;
    }
  }

  /// <summary>
  /// Wraps the list of subActionData entries as its own Binary type.
  /// </summary>
  public class actionList : Table.Binary
  {
    private List<MainActionProto.subActionData> m_list;

    public List<MainActionProto.subActionData> list
    {
      get
      {
        return this.m_list;
      }
    }

    /// <summary>
    /// Reads the entries through the generic list overload. subActionData has its own factory in
    /// MainActionProtoManager.Register.
    /// </summary>
    public override int Load(byte[] buffer, int index)
    {
      Table.Loader loader = new Table.Loader(ref buffer, index);
      loader.Load<MainActionProto.subActionData>(ref this.m_list);
      return loader.Size;
    }
  }

  public const uint Version = 1816900369u;

  private uint m_mainacid;

  private Table.String m_standName;

  private MainActionProto.actionList m_actionDataList;

  /// <summary>
  /// Widens the uint id to ulong, as Table.IKey's Key() returns.
  /// </summary>
  public ulong Key()
  {
    return (ulong)this.m_mainacid;
  }

  public uint mainacid
  {
    get
    {
      return this.m_mainacid;
    }
  }

  /// <summary>
  /// Converts the stored Table.String to string with an explicit cast on every read.
  /// </summary>
  public string standName
  {
    get
    {
      return (string)this.m_standName;
    }
  }

  public MainActionProto.actionList actionDataList
  {
    get
    {
      return this.m_actionDataList;
    }
  }

  /// <summary>
  /// Reads the id, then the stand name, then the nested action list.
  /// </summary>
  public override int Load(byte[] buffer, int index)
  {
    Table.Loader loader = new Table.Loader(ref buffer, index);
    loader.Load(ref this.m_mainacid).Load(ref this.m_standName).Load<MainActionProto.actionList>(ref this.m_actionDataList);
    return loader.Size;
  }
}

/// <summary>
/// Singleton manager for mainaction_proto.tbl, following the same load pattern as ItemProtoManager.
/// </summary>
public sealed class MainActionProtoManager : Table.Manager<MainActionProto>
{
	private static readonly MainActionProtoManager ms_instance = new MainActionProtoManager();

	public static MainActionProtoManager instance
	{
		get
		{
			return MainActionProtoManager.ms_instance;
		}
	}

	public string source
	{
		get
		{
			return "mainaction_proto.tbl";
		}
	}

	private MainActionProtoManager()
	{
	}

	/// <summary>
	/// Registers all three factories before the base load reads the file with
	/// MainActionProto.Version.
	/// </summary>
	public bool Load(string path)
	{
		MainActionProtoManager.Register();
		return this.Load(path, this.source, MainActionProto.Version);
	}

	public MainActionProto Find(uint key)
	{
		return this.FindInternal(key);
	}

	public static object NewMainActionProto()
	{
		return new MainActionProto();
	}

	public static object NewMainActionProtosubActionData()
	{
		return new MainActionProto.subActionData();
	}

	public static object NewMainActionProtoactionList()
	{
		return new MainActionProto.actionList();
	}

	/// <summary>
	/// Registers the row type and both nested types, since actionDataList and its entries are
	/// Binary objects built while the record loads.
	/// </summary>
	private static void Register()
	{
		NewHelper.Clear();
		NewHelper.Register(typeof(MainActionProto), new Table.NewHelper.Handle(MainActionProtoManager.NewMainActionProto));
		NewHelper.Register(typeof(MainActionProto.subActionData), new Table.NewHelper.Handle(MainActionProtoManager.NewMainActionProtosubActionData));
		NewHelper.Register(typeof(MainActionProto.actionList), new Table.NewHelper.Handle(MainActionProtoManager.NewMainActionProtoactionList));
	}
}

/// <summary>
/// Row of "calsadex_proto.tbl" keyed by miaoid, holding three resource strings.
/// </summary>
public class CalsaDexProto : Table.Binary, Table.IKey
{
  public const uint Version = 3654768724u;

  private uint m_miaoid;

  private Table.String m_modleRes;

  private Table.String m_texRes;

  private Table.String m_miaoIcon;

  public ulong Key()
  {
    return (ulong)this.m_miaoid;
  }

  public uint miaoid
  {
    get
    {
      return this.m_miaoid;
    }
  }

  public string modleRes
  {
    get
    {
      return (string)this.m_modleRes;
    }
  }

  public string texRes
  {
    get
    {
      return (string)this.m_texRes;
    }
  }

  public string miaoIcon
  {
    get
    {
      return (string)this.m_miaoIcon;
    }
  }

  public override int Load(byte[] buffer, int index)
  {
    Table.Loader loader = new Table.Loader(ref buffer, index);
    loader.Load(ref this.m_miaoid).Load(ref this.m_modleRes).Load(ref this.m_texRes).Load(ref this.m_miaoIcon);
    return loader.Size;
  }
}

/// <summary>
/// Singleton manager for calsadex_proto.tbl.
/// </summary>
public sealed class CalsaDexProtoManager : Table.Manager<CalsaDexProto>
{
	private static readonly CalsaDexProtoManager ms_instance = new CalsaDexProtoManager();

	public static CalsaDexProtoManager instance
	{
		get
		{
			return CalsaDexProtoManager.ms_instance;
		}
	}

	public string source
	{
		get
		{
			return "calsadex_proto.tbl";
		}
	}

	private CalsaDexProtoManager()
	{
	}

	/// <summary>
	/// Clears and re-registers the CalsaDexProto factory, then loads with CalsaDexProto.Version.
	/// </summary>
	public bool Load(string path)
	{
		CalsaDexProtoManager.Register();
		return this.Load(path, this.source, CalsaDexProto.Version);
	}

	public CalsaDexProto Find(uint key)
	{
		return this.FindInternal(key);
	}

	public static object NewCalsaDexProto()
	{
		return new CalsaDexProto();
	}

	private static void Register()
	{
		NewHelper.Clear();
		NewHelper.Register(typeof(CalsaDexProto), new Table.NewHelper.Handle(CalsaDexProtoManager.NewCalsaDexProto));
	}
}

/// <summary>
/// Row of "calsadexstate_proto.tbl" keyed by stateid.
/// </summary>
public class CalsaDexStateProto : Table.Binary, Table.IKey
{
  public const uint Version = 4085807235u;

  private uint m_stateid;

  private Table.String m_stateName;

  private Table.String m_stateDes;

  public ulong Key()
  {
    return (ulong)this.m_stateid;
  }

  public uint stateid
  {
    get
    {
      return this.m_stateid;
    }
  }

  public string stateName
  {
    get
    {
      return (string)this.m_stateName;
    }
  }

  public string stateDes
  {
    get
    {
      return (string)this.m_stateDes;
    }
  }

  public override int Load(byte[] buffer, int index)
  {
    Table.Loader loader = new Table.Loader(ref buffer, index);
    // Reads the id followed by the name and the description strings.
    loader.Load(ref this.m_stateid).Load(ref this.m_stateName).Load(ref this.m_stateDes);
    return loader.Size;
  }
}

/// <summary>
/// Singleton manager for calsadexstate_proto.tbl.
/// </summary>
public sealed class CalsaDexStateProtoManager : Table.Manager<CalsaDexStateProto>
{
	private static readonly CalsaDexStateProtoManager ms_instance = new CalsaDexStateProtoManager();

	public static CalsaDexStateProtoManager instance
	{
		get
		{
			return CalsaDexStateProtoManager.ms_instance;
		}
	}

	public string source
	{
		get
		{
			return "calsadexstate_proto.tbl";
		}
	}

	private CalsaDexStateProtoManager()
	{
	}

	/// <summary>
	/// Registers the CalsaDexStateProto factory before loading with that type's Version.
	/// </summary>
	public bool Load(string path)
	{
		CalsaDexStateProtoManager.Register();
		return this.Load(path, this.source, CalsaDexStateProto.Version);
	}

	public CalsaDexStateProto Find(uint key)
	{
		return this.FindInternal(key);
	}

	public static object NewCalsaDexStateProto()
	{
		return new CalsaDexStateProto();
	}

	private static void Register()
	{
		NewHelper.Clear();
		NewHelper.Register(typeof(CalsaDexStateProto), new Table.NewHelper.Handle(CalsaDexStateProtoManager.NewCalsaDexStateProto));
	}
}

/// <summary>
/// Row of randname_proto.tbl keyed by nameid, holding two name-part strings.
/// </summary>
public class RandomNameProto : Table.Binary, Table.IKey
{
  /// <summary>
  /// Shares its version value with CalsaDexStateProto; each manager passes its own constant.
  /// </summary>
  public const uint Version = 4085807235u;

  private uint m_nameid;

  private Table.String m_namepart1;

  private Table.String m_namepart2;

  public ulong Key()
  {
    return (ulong)this.m_nameid;
  }

  public uint nameid
  {
    get
    {
      return this.m_nameid;
    }
  }

  public string namepart1
  {
    get
    {
      return (string)this.m_namepart1;
    }
  }

  public string namepart2
  {
    get
    {
      return (string)this.m_namepart2;
    }
  }

  public override int Load(byte[] buffer, int index)
  {
    Table.Loader loader = new Table.Loader(ref buffer, index);
    // Reads the id, then namepart1, then namepart2.
    loader.Load(ref this.m_nameid).Load(ref this.m_namepart1).Load(ref this.m_namepart2);
    return loader.Size;
  }
}

/// <summary>
/// Singleton manager for randname_proto.tbl.
/// </summary>
public sealed class RandomNameProtoManager : Table.Manager<RandomNameProto>
{
	private static readonly RandomNameProtoManager ms_instance = new RandomNameProtoManager();

	public static RandomNameProtoManager instance
	{
		get
		{
			return RandomNameProtoManager.ms_instance;
		}
	}

	public string source
	{
		get
		{
			return "randname_proto.tbl";
		}
	}

	private RandomNameProtoManager()
	{
	}

	/// <summary>
	/// Passes RandomNameProto.Version, not CalsaDexStateProto's, even though the two constants hold
	/// the same value.
	/// </summary>
	public bool Load(string path)
	{
		RandomNameProtoManager.Register();
		return this.Load(path, this.source, RandomNameProto.Version);
	}

	public RandomNameProto Find(uint key)
	{
		return this.FindInternal(key);
	}

	public static object NewRandomNameProto()
	{
		return new RandomNameProto();
	}

	private static void Register()
	{
		NewHelper.Clear();
		NewHelper.Register(typeof(RandomNameProto), new Table.NewHelper.Handle(RandomNameProtoManager.NewRandomNameProto));
	}
}

/// <summary>
/// Row of shop_proto.tbl keyed by shopid. It links an item id to a price and a one-byte shop class.
/// </summary>
public class ShopItemProto : Table.Binary, Table.IKey
{
  public const uint Version = 138529512u;

  private uint m_shopid;

  private byte m_shopClass;

  private uint m_itemId;

  private uint m_itemPrice;

  public ulong Key()
  {
    return (ulong)this.m_shopid;
  }

  public uint shopid
  {
    get
    {
      return this.m_shopid;
    }
  }

  public byte shopClass
  {
    get
    {
      return this.m_shopClass;
    }
  }

  public uint itemId
  {
    get
    {
      return this.m_itemId;
    }
  }

  public uint itemPrice
  {
    get
    {
      return this.m_itemPrice;
    }
  }

  public override int Load(byte[] buffer, int index)
  {
    Table.Loader loader = new Table.Loader(ref buffer, index);
    // shopClass is read as a single byte between shopid and itemId, so its width is part of the
    // layout.
    loader.Load(ref this.m_shopid).Load(ref this.m_shopClass).Load(ref this.m_itemId).Load(ref this.m_itemPrice);
    return loader.Size;
  }
}

/// <summary>
/// Singleton manager for shop_proto.tbl, whose rows are ShopItemProto.
/// </summary>
public sealed class ShopItemProtoManager : Table.Manager<ShopItemProto>
{
	private static readonly ShopItemProtoManager ms_instance = new ShopItemProtoManager();

	public static ShopItemProtoManager instance
	{
		get
		{
			return ShopItemProtoManager.ms_instance;
		}
	}

	public string source
	{
		get
		{
			return "shop_proto.tbl";
		}
	}

	private ShopItemProtoManager()
	{
	}

	public bool Load(string path)
	{
		ShopItemProtoManager.Register();
		return this.Load(path, this.source, ShopItemProto.Version);
	}

	public ShopItemProto Find(uint key)
	{
		return this.FindInternal(key);
	}

	public static object NewShopItemProto()
	{
		return new ShopItemProto();
	}

	private static void Register()
	{
		NewHelper.Clear();
		NewHelper.Register(typeof(ShopItemProto), new Table.NewHelper.Handle(ShopItemProtoManager.NewShopItemProto));
	}
}

/// <summary>
/// Row of standlist_proto.tbl keyed by standrid. It holds a stand name, a signed mainacid and an
/// unsigned percent.
/// </summary>
public class StandRandomListProto : Table.Binary, Table.IKey
{
  public const uint Version = 458096021u;

  private uint m_standrid;

  private Table.String m_standName;

  private int m_mainacid;

  private uint m_percent;

  public ulong Key()
  {
    return (ulong)this.m_standrid;
  }

  public uint standrid
  {
    get
    {
      return this.m_standrid;
    }
  }

  public string standName
  {
    get
    {
      return (string)this.m_standName;
    }
  }

  public int mainacid
  {
    get
    {
      return this.m_mainacid;
    }
  }

  public uint percent
  {
    get
    {
      return this.m_percent;
    }
  }

  public override int Load(byte[] buffer, int index)
  {
    Table.Loader loader = new Table.Loader(ref buffer, index);
    // Reads id, name, mainacid and percent in that order.
    loader.Load(ref this.m_standrid).Load(ref this.m_standName).Load(ref this.m_mainacid).Load(ref this.m_percent);
    return loader.Size;
  }
}

/// <summary>
/// Singleton manager for standlist_proto.tbl.
/// </summary>
public sealed class StandRandomListProtoManager : Table.Manager<StandRandomListProto>
{
	private static readonly StandRandomListProtoManager ms_instance = new StandRandomListProtoManager();

	public static StandRandomListProtoManager instance
	{
		get
		{
			return StandRandomListProtoManager.ms_instance;
		}
	}

	public string source
	{
		get
		{
			return "standlist_proto.tbl";
		}
	}

	private StandRandomListProtoManager()
	{
	}

	public bool Load(string path)
	{
		StandRandomListProtoManager.Register();
		return this.Load(path, this.source, StandRandomListProto.Version);
	}

	public StandRandomListProto Find(uint key)
	{
		return this.FindInternal(key);
	}

	public static object NewStandRandomListProto()
	{
		return new StandRandomListProto();
	}

	private static void Register()
	{
		NewHelper.Clear();
		NewHelper.Register(typeof(StandRandomListProto), new Table.NewHelper.Handle(StandRandomListProtoManager.NewStandRandomListProto));
	}
}

/// <summary>
/// Row of subaction_proto.tbl, nested three levels deep: eventList holds eventData entries, and
/// each entry holds an eventParam list of ints.
/// </summary>
public class SubActionProto : Table.Binary, Table.IKey
{
  /// <summary>
  /// Wraps a plain list of ints.
  /// </summary>
  public class eventParam : Table.Binary
  {
    private List<int> m_list;

    public List<int> list
    {
      get
      {
        return this.m_list;
      }
    }

    /// <summary>
    /// Uses the non-generic list overload for ints. Register lists no factory for int.
    /// </summary>
    public override int Load(byte[] buffer, int index)
    {
      Table.Loader loader = new Table.Loader(ref buffer, index);
      loader.Load(ref this.m_list);
      return loader.Size;
    }
  }

  /// <summary>
  /// One event: a signed trigger time, a one-byte event code, and its parameter list.
  /// </summary>
  public class eventData : Table.Binary
  {
    private int m_trigerTime;

    private byte m_eventCode;

    private SubActionProto.eventParam m_paramvec;

    public int trigerTime
    {
      get
      {
        return this.m_trigerTime;
      }
    }

    public byte eventCode
    {
      get
      {
        return this.m_eventCode;
      }
    }

    public SubActionProto.eventParam paramvec
    {
      get
      {
        return this.m_paramvec;
      }
    }

    public override int Load(byte[] buffer, int index)
    {
      Table.Loader loader = new Table.Loader(ref buffer, index);
      // Reads the trigger time, then the event code, then the nested eventParam.
      loader.Load(ref this.m_trigerTime).Load(ref this.m_eventCode).Load<SubActionProto.eventParam>(ref this.m_paramvec);
      return loader.Size;
    }
  }

  /// <summary>
  /// Wraps the list of eventData entries.
  /// </summary>
  public class eventList : Table.Binary
  {
    private List<SubActionProto.eventData> m_list;

    public List<SubActionProto.eventData> list
    {
      get
      {
        return this.m_list;
      }
    }

    public override int Load(byte[] buffer, int index)
    {
      Table.Loader loader = new Table.Loader(ref buffer, index);
      loader.Load<SubActionProto.eventData>(ref this.m_list);
      return loader.Size;
    }
  }

  public const uint Version = 2244872935u;

  private uint m_actionid;

  private Table.String m_standName;

  private Table.String m_actionName;

  private byte m_actionType;

  private byte m_reverseType;

  private int m_BlendTime;

  private int m_starTime;

  private int m_endTime;

  private byte m_wrapMode;

  private SubActionProto.eventList m_actionEventList;

  public ulong Key()
  {
    return (ulong)this.m_actionid;
  }

  public uint actionid
  {
    get
    {
      return this.m_actionid;
    }
  }

  public string standName
  {
    get
    {
      return (string)this.m_standName;
    }
  }

  public string actionName
  {
    get
    {
      return (string)this.m_actionName;
    }
  }

  public byte actionType
  {
    get
    {
      return this.m_actionType;
    }
  }

  public byte reverseType
  {
    get
    {
      return this.m_reverseType;
    }
  }

  /// <summary>
  /// Exposes the m_BlendTime field under the lower-case name blendTime.
  /// </summary>
  public int blendTime
  {
    get
    {
      return this.m_BlendTime;
    }
  }

  public int starTime
  {
    get
    {
      return this.m_starTime;
    }
  }

  public int endTime
  {
    get
    {
      return this.m_endTime;
    }
  }

  public byte wrapMode
  {
    get
    {
      return this.m_wrapMode;
    }
  }

  public SubActionProto.eventList actionEventList
  {
    get
    {
      return this.m_actionEventList;
    }
  }

  /// <summary>
  /// Reads ten fields in a fixed order: id, stand name, action name, three single bytes and ints
  /// interleaved as declared, and the event list last.
  /// </summary>
  public override int Load(byte[] buffer, int index)
  {
    Table.Loader loader = new Table.Loader(ref buffer, index);
    loader.Load(ref this.m_actionid).Load(ref this.m_standName).Load(ref this.m_actionName).Load(ref this.m_actionType).Load(ref this.m_reverseType).Load(ref this.m_BlendTime).Load(ref this.m_starTime).Load(ref this.m_endTime).Load(ref this.m_wrapMode).Load<SubActionProto.eventList>(ref this.m_actionEventList);
    return loader.Size;
  }
}

/// <summary>
/// Singleton manager for subaction_proto.tbl.
/// </summary>
public sealed class SubActionProtoManager : Table.Manager<SubActionProto>
{
	private static readonly SubActionProtoManager ms_instance = new SubActionProtoManager();

	public static SubActionProtoManager instance
	{
		get
		{
			return SubActionProtoManager.ms_instance;
		}
	}

	public string source
	{
		get
		{
			return "subaction_proto.tbl";
		}
	}

	private SubActionProtoManager()
	{
	}

	/// <summary>
	/// Registers the four factories before the base load reads the file with
	/// SubActionProto.Version.
	/// </summary>
	public bool Load(string path)
	{
		SubActionProtoManager.Register();
		return this.Load(path, this.source, SubActionProto.Version);
	}

	public SubActionProto Find(uint key)
	{
		return this.FindInternal(key);
	}

	public static object NewSubActionProto()
	{
		return new SubActionProto();
	}

	public static object NewSubActionProtoeventParam()
	{
		return new SubActionProto.eventParam();
	}

	public static object NewSubActionProtoeventData()
	{
		return new SubActionProto.eventData();
	}

	public static object NewSubActionProtoeventList()
	{
		return new SubActionProto.eventList();
	}

	/// <summary>
	/// Registers a factory for the row and for each of its three nested Binary types.
	/// </summary>
	private static void Register()
	{
		NewHelper.Clear();
		NewHelper.Register(typeof(SubActionProto), new Table.NewHelper.Handle(SubActionProtoManager.NewSubActionProto));
		NewHelper.Register(typeof(SubActionProto.eventParam), new Table.NewHelper.Handle(SubActionProtoManager.NewSubActionProtoeventParam));
		NewHelper.Register(typeof(SubActionProto.eventData), new Table.NewHelper.Handle(SubActionProtoManager.NewSubActionProtoeventData));
		NewHelper.Register(typeof(SubActionProto.eventList), new Table.NewHelper.Handle(SubActionProtoManager.NewSubActionProtoeventList));
	}
}
