/*
 * Holds the bag as one repeated BagItem field and reads and writes it in the Protocol Buffers wire
 * format. Each BagItem goes on the wire as its own length-delimited record under tag 10. Reading
 * adds to the list, so parsing into a fresh instance through Parser gives exactly the saved
 * entries.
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
  /// The saved bag: one BagItem per item id.
  /// </summary>
  public sealed class BagItemData : pb::IMessage<BagItemData> {
    private static readonly pb::MessageParser<BagItemData> _parser = new pb::MessageParser<BagItemData>(() => new BagItemData());

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		pbr::MessageDescriptor pb::IMessage.Descriptor {
			get { return Descriptor; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static pb::MessageParser<BagItemData> Parser { get { return _parser; } }

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static pbr::MessageDescriptor Descriptor {
			get { return global::TalvaFen.GameDBReflection.Descriptor.MessageTypes[3]; }
		}

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BagItemData() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BagItemData(BagItemData other) : this() {
      // Clone gives this message a list of its own, so adding to or removing from one bag's list
      // leaves the other's untouched.
      items_ = other.items_.Clone();
    }

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public BagItemData Clone() {
			return new BagItemData(this);
		}

    /// <summary>Field number for the "items" field.</summary>
    public const int ItemsFieldNumber = 1;
    /// <summary>
    /// Tag 10 is field 1 with wire type 2 (length-delimited). Every BagItem is written as tag, byte
    /// length, then its own fields.
    /// </summary>
    private static readonly pb::FieldCodec<global::TalvaFen.BagItem> _repeated_items_codec
        = pb::FieldCodec.ForMessage(10, global::TalvaFen.BagItem.Parser);
    private readonly pbc::RepeatedField<global::TalvaFen.BagItem> items_ = new pbc::RepeatedField<global::TalvaFen.BagItem>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::TalvaFen.BagItem> Items {
      get { return items_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as BagItemData);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(BagItemData other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The RepeatedField comparison needs the same count and pairwise equal items in the same
      // order. Two bags holding the same entries in a different order are not equal.
      if(!items_.Equals(other.items_)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      hash ^= items_.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      items_.WriteTo(output, _repeated_items_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += items_.CalculateSize(_repeated_items_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(BagItemData other) {
      if (other == null) {
        return;
      }
      // Other's items are appended to this list, and entries that share an ItemId are not
      // combined. Merging a bag with itself, for example, lists every item twice.
      items_.Add(other.items_);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // Each tag-10 record holds one BagItem, and the codec parses it with BagItem.Parser.
            // An empty bag has no records and reads back as an empty list.
            items_.AddEntriesFrom(input, _repeated_items_codec);
            break;
          }
        }
      }
    }
  }

  #endregion


}

#endregion Designer generated code
