/*
 * Defines the WorkData protobuf message, with four int32 fields numbered 1 to 4, along with its
 * shared parser, descriptor lookup, copy, value equality, binary writing, size calculation and
 * merging. As in proto3, a field equal to zero counts as unset: it is not written, adds no size
 * and is not merged from another message.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace TalvaFen {

  #region Messages

  public sealed class WorkData : pb::IMessage<WorkData> {
    /// <summary>
    /// The factory makes empty messages, which MergeFrom(CodedInputStream) then fills when parsing.
    /// </summary>
    private static readonly pb::MessageParser<WorkData> _parser = new pb::MessageParser<WorkData>(() => new WorkData());

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		pbr::MessageDescriptor pb::IMessage.Descriptor {
			get { return Descriptor; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static pb::MessageParser<WorkData> Parser { get { return _parser; } }

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static pbr::MessageDescriptor Descriptor {
			// Looks up the descriptor by its position, index 4, in the GameDB file's message list.
			get { return global::TalvaFen.GameDBReflection.Descriptor.MessageTypes[4]; }
		}

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WorkData() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WorkData(WorkData other) : this() {
      param1_ = other.param1_;
      endTime_ = other.endTime_;
      maxTime_ = other.maxTime_;
      valid_ = other.valid_;
    }

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public WorkData Clone() {
			return new WorkData(this);
		}

    /// <summary>Field number for the "param1" field.</summary>
    public const int Param1FieldNumber = 1;
    private int param1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Param1 {
      get { return param1_; }
      set {
        param1_ = value;
      }
    }

    /// <summary>Field number for the "endTime" field.</summary>
    public const int EndTimeFieldNumber = 2;
    private int endTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int EndTime {
      get { return endTime_; }
      set {
        endTime_ = value;
      }
    }

    /// <summary>Field number for the "maxTime" field.</summary>
    public const int MaxTimeFieldNumber = 3;
    private int maxTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MaxTime {
      get { return maxTime_; }
      set {
        maxTime_ = value;
      }
    }

    /// <summary>Field number for the "valid" field.</summary>
    public const int ValidFieldNumber = 4;
    private int valid_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Valid {
      get { return valid_; }
      set {
        valid_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as WorkData);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(WorkData other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Param1 != other.Param1) return false;
      if (EndTime != other.EndTime) return false;
      if (MaxTime != other.MaxTime) return false;
      if (Valid != other.Valid) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only non-zero fields, so equal messages hash alike. With Param1 =
      // 5 and the rest 0, the hash is 1 ^ 5 = 4.
      int hash = 1;
      if (Param1 != 0) hash ^= Param1.GetHashCode();
      if (EndTime != 0) hash ^= EndTime.GetHashCode();
      if (MaxTime != 0) hash ^= MaxTime.GetHashCode();
      if (Valid != 0) hash ^= Valid.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Param1 != 0) {
        // Each tag is the field number shifted left three bits with wire type 0 (varint), so
        // fields 1 to 4 get tags 8, 16, 24 and 32.
        output.WriteRawTag(8);
        output.WriteInt32(Param1);
      }
      if (EndTime != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(EndTime);
      }
      if (MaxTime != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(MaxTime);
      }
      if (Valid != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(Valid);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Param1 != 0) {
        // One byte for the tag, since all four tags are below 128, plus the varint size of the
        // value; a negative int32 takes 10 bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Param1);
      }
      if (EndTime != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(EndTime);
      }
      if (MaxTime != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MaxTime);
      }
      if (Valid != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Valid);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(WorkData other) {
      // A null source changes nothing.
      if (other == null) {
        return;
      }
      // Zero fields in other are skipped, so merging can never reset a field back to 0.
      if (other.Param1 != 0) {
        Param1 = other.Param1;
      }
      if (other.EndTime != 0) {
        EndTime = other.EndTime;
      }
      if (other.MaxTime != 0) {
        MaxTime = other.MaxTime;
      }
      if (other.Valid != 0) {
        Valid = other.Valid;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop. Unknown tags are skipped so
      // extra fields do not stop parsing, and a repeated field keeps its last value. Unlike
      // MergeFrom(WorkData), a zero read from the wire is assigned.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Param1 = input.ReadInt32();
            break;
          }
          case 16: {
            EndTime = input.ReadInt32();
            break;
          }
          case 24: {
            MaxTime = input.ReadInt32();
            break;
          }
          case 32: {
            Valid = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

  #endregion


}

#endregion Designer generated code
