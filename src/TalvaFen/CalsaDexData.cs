/*
 * Holds the saved cat as eleven Protocol Buffers fields, ten scalars and one repeated int32 list
 * of stats, and reads and writes them through Google.Protobuf. WriteTo, CalculateSize, GetHashCode
 * and MergeFrom(CalsaDexData) all pass over fields at their defaults (0, an empty string, an empty
 * list), so an unset field and a zero field are one and the same. MergeFrom(CodedInputStream),
 * driven by Parser, takes scalars last-wins and appends list entries. So parsing should start from
 * a new instance, as Parser does.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace TalvaFen {

  #region Messages

  /// <summary>
  /// The saved cat: its nickname, skin id, creation time, the four stats, state, droppings,
  /// last save time and gold. Zero and empty fields are not written to the wire.
  /// </summary>
  public sealed class CalsaDexData : pb::IMessage<CalsaDexData> {
    /// <summary>
    /// The factory gives an empty message, which MergeFrom(CodedInputStream) then fills.
    /// </summary>
    private static readonly pb::MessageParser<CalsaDexData> _parser = new pb::MessageParser<CalsaDexData>(() => new CalsaDexData());

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		pbr::MessageDescriptor pb::IMessage.Descriptor {
			get { return Descriptor; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static pb::MessageParser<CalsaDexData> Parser { get { return _parser; } }

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static pbr::MessageDescriptor Descriptor {
			// Index 0 in GameDBReflection's MessageTypes. BagItem takes index 2 and BagItemData
			// takes index 3.
			get { return global::TalvaFen.GameDBReflection.Descriptor.MessageTypes[0]; }
		}

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CalsaDexData() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CalsaDexData(CalsaDexData other) : this() {
      nickName_ = other.nickName_;
      miaoId_ = other.miaoId_;
      createTimeStamp_ = other.createTimeStamp_;
      // The stats list is cloned, so changing a copy's PropertyList leaves the original's list as
      // it was.
      propertyList_ = other.propertyList_.Clone();
      unitState_ = other.unitState_;
      dabianValue_ = other.dabianValue_;
      xiaobianValue_ = other.xiaobianValue_;
      dabianCount_ = other.dabianCount_;
      xiaobianCount_ = other.xiaobianCount_;
      lastOfflineTimeStamp_ = other.lastOfflineTimeStamp_;
      gold_ = other.gold_;
    }

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public CalsaDexData Clone() {
			return new CalsaDexData(this);
		}

    /// <summary>Field number for the "nickName" field.</summary>
    public const int NickNameFieldNumber = 1;
    private string nickName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string NickName {
      get { return nickName_; }
      set {
        // CheckNotNull throws ArgumentNullException on null. NickName is therefore never null, and
        // the Length checks below rely on that.
        nickName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "miaoId" field.</summary>
    public const int MiaoIdFieldNumber = 2;
    private int miaoId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MiaoId {
      get { return miaoId_; }
      set {
        miaoId_ = value;
      }
    }

    /// <summary>Field number for the "createTimeStamp" field.</summary>
    public const int CreateTimeStampFieldNumber = 3;
    private int createTimeStamp_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CreateTimeStamp {
      get { return createTimeStamp_; }
      set {
        createTimeStamp_ = value;
      }
    }

    /// <summary>Field number for the "propertyList" field.</summary>
    public const int PropertyListFieldNumber = 4;
    /// <summary>
    /// Tag 34 is field 4 with wire type 2. The codec writes the whole list packed, as a single
    /// record: tag, byte length, then the varints back to back.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_propertyList_codec
        = pb::FieldCodec.ForInt32(34);
    private readonly pbc::RepeatedField<int> propertyList_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> PropertyList {
      get { return propertyList_; }
    }

    /// <summary>Field number for the "unitState" field.</summary>
    public const int UnitStateFieldNumber = 5;
    private int unitState_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int UnitState {
      get { return unitState_; }
      set {
        unitState_ = value;
      }
    }

    /// <summary>Field number for the "dabianValue" field.</summary>
    public const int DabianValueFieldNumber = 6;
    private int dabianValue_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int DabianValue {
      get { return dabianValue_; }
      set {
        dabianValue_ = value;
      }
    }

    /// <summary>Field number for the "xiaobianValue" field.</summary>
    public const int XiaobianValueFieldNumber = 7;
    private int xiaobianValue_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int XiaobianValue {
      get { return xiaobianValue_; }
      set {
        xiaobianValue_ = value;
      }
    }

    /// <summary>Field number for the "dabianCount" field.</summary>
    public const int DabianCountFieldNumber = 8;
    private int dabianCount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int DabianCount {
      get { return dabianCount_; }
      set {
        dabianCount_ = value;
      }
    }

    /// <summary>Field number for the "xiaobianCount" field.</summary>
    public const int XiaobianCountFieldNumber = 9;
    private int xiaobianCount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int XiaobianCount {
      get { return xiaobianCount_; }
      set {
        xiaobianCount_ = value;
      }
    }

    /// <summary>Field number for the "lastOfflineTimeStamp" field.</summary>
    public const int LastOfflineTimeStampFieldNumber = 10;
    private int lastOfflineTimeStamp_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int LastOfflineTimeStamp {
      get { return lastOfflineTimeStamp_; }
      set {
        lastOfflineTimeStamp_ = value;
      }
    }

    /// <summary>Field number for the "gold" field.</summary>
    public const int GoldFieldNumber = 11;
    private int gold_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Gold {
      get { return gold_; }
      set {
        gold_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as CalsaDexData);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CalsaDexData other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Equals compares every field by value, and compares the stats list element by element in
      // order.
      if (NickName != other.NickName) return false;
      if (MiaoId != other.MiaoId) return false;
      if (CreateTimeStamp != other.CreateTimeStamp) return false;
      if(!propertyList_.Equals(other.propertyList_)) return false;
      if (UnitState != other.UnitState) return false;
      if (DabianValue != other.DabianValue) return false;
      if (XiaobianValue != other.XiaobianValue) return false;
      if (DabianCount != other.DabianCount) return false;
      if (XiaobianCount != other.XiaobianCount) return false;
      if (LastOfflineTimeStamp != other.LastOfflineTimeStamp) return false;
      if (Gold != other.Gold) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Fields at their defaults leave the hash unchanged. So two messages that differ only in
      // being unset or zero hash alike, which matches Equals.
      if (NickName.Length != 0) hash ^= NickName.GetHashCode();
      if (MiaoId != 0) hash ^= MiaoId.GetHashCode();
      if (CreateTimeStamp != 0) hash ^= CreateTimeStamp.GetHashCode();
      hash ^= propertyList_.GetHashCode();
      if (UnitState != 0) hash ^= UnitState.GetHashCode();
      if (DabianValue != 0) hash ^= DabianValue.GetHashCode();
      if (XiaobianValue != 0) hash ^= XiaobianValue.GetHashCode();
      if (DabianCount != 0) hash ^= DabianCount.GetHashCode();
      if (XiaobianCount != 0) hash ^= XiaobianCount.GetHashCode();
      if (LastOfflineTimeStamp != 0) hash ^= LastOfflineTimeStamp.GetHashCode();
      if (Gold != 0) hash ^= Gold.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in field-number order, and each zero or empty one is skipped. A cat
      // whose UnitState is 0 therefore writes no tag 40, and still reads back as 0.
      if (NickName.Length != 0) {
        // Tag 10 is field 1 with wire type 2, written as the length of the string's UTF-8 bytes
        // and then the bytes.
        output.WriteRawTag(10);
        output.WriteString(NickName);
      }
      if (MiaoId != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(MiaoId);
      }
      if (CreateTimeStamp != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(CreateTimeStamp);
      }
      // An empty list writes nothing. The stats [100, 80, 60, 50] write tag 34, then length 4,
      // then one byte per value, since each is under 128.
      propertyList_.WriteTo(output, _repeated_propertyList_codec);
      if (UnitState != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(UnitState);
      }
      if (DabianValue != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(DabianValue);
      }
      if (XiaobianValue != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(XiaobianValue);
      }
      if (DabianCount != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(DabianCount);
      }
      if (XiaobianCount != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(XiaobianCount);
      }
      if (LastOfflineTimeStamp != 0) {
        // Tag 80 is field 10 shifted left by three, with wire type 0.
        output.WriteRawTag(80);
        output.WriteInt32(LastOfflineTimeStamp);
      }
      if (Gold != 0) {
        output.WriteRawTag(88);
        output.WriteInt32(Gold);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (NickName.Length != 0) {
        // ComputeStringSize counts the length varint plus the UTF-8 bytes. A 4-character ASCII
        // nickname costs 1 tag + 1 length + 4 = 6 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(NickName);
      }
      if (MiaoId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MiaoId);
      }
      if (CreateTimeStamp != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CreateTimeStamp);
      }
      // The packed size covers tag, length varint and payload, and is 0 for an empty list. The
      // stats [100, 80, 60, 50] give 1 + 1 + 4 = 6 bytes. A value of 200 would take two bytes.
      size += propertyList_.CalculateSize(_repeated_propertyList_codec);
      if (UnitState != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(UnitState);
      }
      if (DabianValue != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DabianValue);
      }
      if (XiaobianValue != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(XiaobianValue);
      }
      if (DabianCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DabianCount);
      }
      if (XiaobianCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(XiaobianCount);
      }
      if (LastOfflineTimeStamp != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(LastOfflineTimeStamp);
      }
      if (Gold != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Gold);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CalsaDexData other) {
      if (other == null) {
        return;
      }
      // Only nonzero or nonempty fields of the other message overwrite this one. A merge can never
      // set a field back to 0 or to an empty nickname.
      if (other.NickName.Length != 0) {
        NickName = other.NickName;
      }
      if (other.MiaoId != 0) {
        MiaoId = other.MiaoId;
      }
      if (other.CreateTimeStamp != 0) {
        CreateTimeStamp = other.CreateTimeStamp;
      }
      // The other's stats are appended, not put in place of these. Merging into a cat that already
      // has four stats leaves it with eight.
      propertyList_.Add(other.propertyList_);
      if (other.UnitState != 0) {
        UnitState = other.UnitState;
      }
      if (other.DabianValue != 0) {
        DabianValue = other.DabianValue;
      }
      if (other.XiaobianValue != 0) {
        XiaobianValue = other.XiaobianValue;
      }
      if (other.DabianCount != 0) {
        DabianCount = other.DabianCount;
      }
      if (other.XiaobianCount != 0) {
        XiaobianCount = other.XiaobianCount;
      }
      if (other.LastOfflineTimeStamp != 0) {
        LastOfflineTimeStamp = other.LastOfflineTimeStamp;
      }
      if (other.Gold != 0) {
        Gold = other.Gold;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag gives 0 at the end of the input. Unknown tags are skipped. A scalar seen twice
      // keeps the last value read, while the stats list gathers the entries of every record.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            NickName = input.ReadString();
            break;
          }
          case 16: {
            MiaoId = input.ReadInt32();
            break;
          }
          case 24: {
            CreateTimeStamp = input.ReadInt32();
            break;
          }
          // Tag 34 is the packed form, which this message writes. Tag 32 (field 4, wire type 0) is
          // one unpacked value per record. Both forms go into the same list.
          case 34:
          case 32: {
            propertyList_.AddEntriesFrom(input, _repeated_propertyList_codec);
            break;
          }
          case 40: {
            UnitState = input.ReadInt32();
            break;
          }
          case 48: {
            DabianValue = input.ReadInt32();
            break;
          }
          case 56: {
            XiaobianValue = input.ReadInt32();
            break;
          }
          case 64: {
            DabianCount = input.ReadInt32();
            break;
          }
          case 72: {
            XiaobianCount = input.ReadInt32();
            break;
          }
          case 80: {
            LastOfflineTimeStamp = input.ReadInt32();
            break;
          }
          // Tag 88 is field 11 with wire type 0, the highest field in this message.
          case 88: {
            Gold = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

  #endregion


}

#endregion Designer generated code
