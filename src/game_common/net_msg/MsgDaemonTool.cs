/*
 * Two protobuf messages: MsgNotice, with a uint and two strings, and MsgKickByServer, with a
 * single uint, each with hand-written Read and Write. Read loops over field headers until
 * ReadFieldHeader returns zero or less, assigns the fields it knows by number and skips the rest.
 * Write emits a field only when it differs from its initial value, so a default and an absent
 * field decode alike. Each constructor stores a fixed per-type id in the inherited _MsgId.
 */
namespace game_common.net_msg
{
  using System;
  using ProtoBuf;
  using System.ComponentModel;
  using global::ProtoBuf.Net;
  
  
  [global::System.Serializable, ProtoContract(Name="MsgNotice")]
  public class MsgNotice : global::ProtoBuf.Net.Msg
  {
    [global::System.ComponentModel.DefaultValue((uint)0UL)]
    [ProtoMember(1, IsRequired = false, Name="type", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public uint type = (uint)0U;
    [global::System.ComponentModel.DefaultValue("")]
    [ProtoMember(2, IsRequired = false, Name="notice", DataFormat=global::ProtoBuf.DataFormat.Default)]
    public string notice = string.Empty;
    [global::System.ComponentModel.DefaultValue("")]
    [ProtoMember(3, IsRequired = false, Name="ext", DataFormat=global::ProtoBuf.DataFormat.Default)]
    public string ext = string.Empty;
  
    public MsgNotice()
    {
      // Every MsgNotice carries this same id, set at construction before any Read or Write.
      this._MsgId = 910908544U;
    }
  
    public override void Read(global::ProtoBuf.ProtoReader reader)
    {
      int fieldNumber = 0;
      // Read never resets fields, so a field missing from the input keeps whatever value the
      // instance held before.
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
          case 1:
            type = reader.ReadUInt32();
            break;
          case 2:
            notice = reader.ReadString();
            break;
          case 3:
            ext = reader.ReadString();
            break;
          // Unrecognized field numbers are skipped instead of failing the read, so input that
          // carries extra fields can still be decoded.
          default:
            reader.SkipField();
            break;
        }
    }
  
    public override void Write(global::ProtoBuf.ProtoWriter writer)
    {
      if (type != (uint)0U)
      {
        // Field 1 is sent as a varint: type = 5 gives the bytes 0x08 0x05, where the header is (1
        // << 3) | 0.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteUInt32(type, writer);
      }
  
      if (notice != string.Empty)
      {
        // The String wire type is length-delimited: notice "hi" is written as 0x12 0x02 followed
        // by the two character bytes.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(notice, writer);
      }
  
      if (ext != string.Empty)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(ext, writer);
      }
    }
  }
  
  /// <summary>
  /// Single-field message; with type at 0, Write emits no bytes at all.
  /// </summary>
  [global::System.Serializable, ProtoContract(Name="MsgKickByServer")]
  public class MsgKickByServer : global::ProtoBuf.Net.Msg
  {
    [global::System.ComponentModel.DefaultValue((uint)0UL)]
    [ProtoMember(1, IsRequired = false, Name="type", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public uint type = (uint)0U;
  
    public MsgKickByServer()
    {
      this._MsgId = 3696311290U;
    }
  
    public override void Read(global::ProtoBuf.ProtoReader reader)
    {
      int fieldNumber = 0;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
          case 1:
            type = reader.ReadUInt32();
            break;
          default:
            reader.SkipField();
            break;
        }
    }
  
    public override void Write(global::ProtoBuf.ProtoWriter writer)
    {
      if (type != (uint)0U)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteUInt32(type, writer);
      }
    }
  }
  
}
