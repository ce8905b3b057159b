/*
 * Holds one bag entry, a pair of int32 fields, and reads and writes it in the Protocol Buffers
 * wire format through Google.Protobuf. WriteTo and CalculateSize both skip zero fields, so the
 * byte count CalculateSize gives matches what WriteTo writes. MergeFrom(CodedInputStream), driven
 * by Parser, fills a new instance from bytes.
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
  /// One kind of item in the bag and how many are held.
  /// </summary>
  public sealed class BagItem : pb::IMessage<BagItem> {
    /// <summary>
    /// The factory makes an empty BagItem, and the parser then fills it by
    /// MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<BagItem> _parser = new pb::MessageParser<BagItem>(() => new BagItem());

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		pbr::MessageDescriptor pb::IMessage.Descriptor {
			get { return Descriptor; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static pb::MessageParser<BagItem> Parser { get { return _parser; } }

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static pbr::MessageDescriptor Descriptor {
			// Index 2 in MessageTypes follows the message's order in GameDBReflection's file
			// descriptor. BagItemData's descriptor takes index 3 and CalsaDexData's takes index 0.
			get { return global::TalvaFen.GameDBReflection.Descriptor.MessageTypes[2]; }
		}

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BagItem() {
    }

    /// <summary>
    /// Both fields are ints, so the copy shares nothing with the source.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BagItem(BagItem other) : this() {
      itemId_ = other.itemId_;
      itemCount_ = other.itemCount_;
    }

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public BagItem Clone() {
			return new BagItem(this);
		}

    /// <summary>Field number for the "ItemId" field.</summary>
    public const int ItemIdFieldNumber = 1;
    private int itemId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ItemId {
      get { return itemId_; }
      set {
        itemId_ = value;
      }
    }

    /// <summary>Field number for the "ItemCount" field.</summary>
    public const int ItemCountFieldNumber = 2;
    private int itemCount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ItemCount {
      get { return itemCount_; }
      set {
        itemCount_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as BagItem);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(BagItem other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ItemId != other.ItemId) return false;
      if (ItemCount != other.ItemCount) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Zero fields leave the hash as it is, which matches their being left off the wire.
      if (ItemId != 0) hash ^= ItemId.GetHashCode();
      if (ItemCount != 0) hash ^= ItemCount.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each tag is the field number shifted left by three, ORed with wire type 0 (varint). Field
      // 1 gives 8 and field 2 gives 16. A zero field writes nothing, and a reader then sees the
      // default 0.
      if (ItemId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ItemId);
      }
      if (ItemCount != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(ItemCount);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (ItemId != 0) {
        // Each field costs one tag byte plus its varint length. ItemId 300 with ItemCount 0 gives
        // 1 + 2 = 3 bytes. A negative int32 takes a 10-byte varint, so ItemCount -1 alone costs
        // 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ItemId);
      }
      if (ItemCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ItemCount);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(BagItem other) {
      if (other == null) {
        return;
      }
      // Only nonzero fields of the other item overwrite. Merging an item whose ItemCount is 0
      // therefore leaves this ItemCount unchanged, rather than setting it to 0.
      if (other.ItemId != 0) {
        ItemId = other.ItemId;
      }
      if (other.ItemCount != 0) {
        ItemCount = other.ItemCount;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag gives 0 at the end of the input. Unknown tags are skipped, and a field that
      // appears twice keeps its last value.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            ItemId = input.ReadInt32();
            break;
          }
          case 16: {
            ItemCount = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

  #endregion


}

#endregion Designer generated code
