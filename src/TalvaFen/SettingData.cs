/*
 * A Protobuf message holding two int32 settings, fields 1 and 2, that treats a value of zero as
 * unset. WriteTo and CalculateSize skip zero fields, MergeFrom(SettingData) copies only nonzero
 * ones, and GetHashCode leaves zero fields out. MergeFrom(CodedInputStream) takes whatever the
 * stream holds. The static Parser builds an empty instance and fills it through that stream
 * overload, and the Descriptor is looked up by position in GameDBReflection's file descriptor.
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
  /// The saved sound and music settings, 1 for on; a field equal to zero is not written.
  /// </summary>
  public sealed class SettingData : pb::IMessage<SettingData> {
    /// <summary>
    /// Each parse starts from a new, empty instance, so no values carry over from an earlier parse.
    /// </summary>
    private static readonly pb::MessageParser<SettingData> _parser = new pb::MessageParser<SettingData>(() => new SettingData());

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		pbr::MessageDescriptor pb::IMessage.Descriptor {
			get { return Descriptor; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static pb::MessageParser<SettingData> Parser { get { return _parser; } }

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static pbr::MessageDescriptor Descriptor {
			// Index 1 is this message's position among the message types of the file descriptor,
			// so the index and the declaration order must agree.
			get { return global::TalvaFen.GameDBReflection.Descriptor.MessageTypes[1]; }
		}

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SettingData() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SettingData(SettingData other) : this() {
      soundVolum_ = other.soundVolum_;
      musicVolum_ = other.musicVolum_;
    }

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public SettingData Clone() {
			return new SettingData(this);
		}

    /// <summary>Field number for the "SoundVolum" field.</summary>
    public const int SoundVolumFieldNumber = 1;
    private int soundVolum_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int SoundVolum {
      get { return soundVolum_; }
      set {
        soundVolum_ = value;
      }
    }

    /// <summary>Field number for the "MusicVolum" field.</summary>
    public const int MusicVolumFieldNumber = 2;
    private int musicVolum_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MusicVolum {
      get { return musicVolum_; }
      set {
        musicVolum_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // An object of another type becomes null through as, and the typed overload returns false
      // for it.
      return Equals(other as SettingData);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SettingData other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (SoundVolum != other.SoundVolum) return false;
      if (MusicVolum != other.MusicVolum) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Start at 1 and XOR in each nonzero field; an int hashes to its own value, so SoundVolum 1
      // and MusicVolum 0 give 1 ^ 1 = 0.
      int hash = 1;
      if (SoundVolum != 0) hash ^= SoundVolum.GetHashCode();
      if (MusicVolum != 0) hash ^= MusicVolum.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (SoundVolum != 0) {
        // Tag 8 is field 1 shifted left by 3 with wire type 0 (varint); 16 below is the same for
        // field 2.
        output.WriteRawTag(8);
        output.WriteInt32(SoundVolum);
      }
      if (MusicVolum != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(MusicVolum);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (SoundVolum != 0) {
        // One byte for the tag plus the varint length of the value, for example 1 byte for 1, 2
        // bytes for 200 and 10 for any negative value; this must count exactly what WriteTo
        // writes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SoundVolum);
      }
      if (MusicVolum != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MusicVolum);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SettingData other) {
      if (other == null) {
        return;
      }
      // Zero can't be told from unset, so a zero in other leaves the current value in place.
      if (other.SoundVolum != 0) {
        SoundVolum = other.SoundVolum;
      }
      if (other.MusicVolum != 0) {
        MusicVolum = other.MusicVolum;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // A field with any other tag is skipped and not kept.
            input.SkipLastField();
            break;
          case 8: {
            // A value read here is set even when it is zero, and a later occurrence of the same
            // field replaces an earlier one.
            SoundVolum = input.ReadInt32();
            break;
          }
          case 16: {
            MusicVolum = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

  #endregion


}

#endregion Designer generated code
