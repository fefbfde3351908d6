/*
 * Defines protobuf-net messages for looking up player summaries by id or by name, for a notice
 * carrying one summary, and for batch summary requests and replies. Each class sets its own
 * constant _MsgId in its constructor and overrides Read and Write. Read loops over field headers,
 * assigns values by field number and skips unknown fields. Write emits only fields that differ
 * from their defaults. Nested PlayerSummary values go through StartSubItem and EndSubItem as
 * length-delimited sub-messages. The list fields are appended to on every Read, so reusing an
 * instance across reads accumulates entries.
 */
namespace game_common.net_msg
{
  /// <summary>
  /// A request carrying a single player id, which is its only field.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgRequestFriendSummary")]
  public class MsgRequestFriendSummary : global::ProtoBuf.Net.Msg
  {
    /// <summary>
    /// A playerid of 0 cannot be told apart from an absent field, because Write omits it and Read
    /// leaves the default 0 in place.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"playerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint playerid;

    public MsgRequestFriendSummary()
    {
      // Every class in this file assigns a different constant here, so each new instance carries
      // the id of its own type before any field is read or written.
      _MsgId = 1006488346u;
    }

    public override void Read(global::ProtoBuf.ProtoReader reader)
    {
      // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
      // loop; each case ends in continue, so control goes back for the next header.
      for (int num; (num = reader.ReadFieldHeader()) > 0;)
      switch (num) 
      {
        case 1:
          playerid = reader.ReadUInt32();
          continue;
        default:
          // Field numbers this class does not know are skipped rather than rejected, so extra
          // fields from a sender with a larger schema do not break decoding.
          reader.SkipField();
          continue;
      }
    }

    public override void Write(global::ProtoBuf.ProtoWriter writer)
    {
      if (playerid != default(uint))
      {
        // Field 1 with wire type Variant gives key byte 0x08; a playerid of 300 then follows as
        // the varint bytes AC 02.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteUInt32(playerid, writer);
      }
    }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgResponseFriendSummary")]
  public class MsgResponseFriendSummary : global::ProtoBuf.Net.Msg
  {
    /// <summary>
    /// Summary, fail_id and online are all optional; each one left at null or 0 is omitted by
    /// Write.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"summary", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PlayerSummary summary;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"fail_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint fail_id;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"online", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint online;

  public MsgResponseFriendSummary()
  {
    _MsgId = 3350541502u;
  }

    public override void Read(global::ProtoBuf.ProtoReader reader)
    {
      for (int num; (num = reader.ReadFieldHeader()) > 0;)
      switch (num) 
      {
        case 1:
          // StartSubItem returns a token bounding the length-prefixed nested message, so
          // summary.Read stops at its end instead of consuming the outer fields; the same token
          // must be handed to EndSubItem.
          var subi = global::ProtoBuf.ProtoReader.StartSubItem(reader);
          // An existing summary object is kept and read into again rather than replaced, both for
          // a second field 1 and for a Read on a reused message.
          if (summary == null)
            summary = new PlayerSummary();
          summary.Read(reader);
          global::ProtoBuf.ProtoReader.EndSubItem(subi, reader);
          continue;
        case 2:
          fail_id = reader.ReadUInt32();
          continue;
        case 3:
          online = reader.ReadUInt32();
          continue;
        default:
        reader.SkipField();
        continue;
      }
    }

    public override void Write(global::ProtoBuf.ProtoWriter writer)
    {
      if (summary != null)
      {
        // String is the length-delimited wire type that protobuf uses for nested messages as well
        // as text; StartSubItem lets the writer fill in the length once summary has been written.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
        var subi = global::ProtoBuf.ProtoWriter.StartSubItem(summary, writer);
        summary.Write(writer);
        global::ProtoBuf.ProtoWriter.EndSubItem(subi, writer);
      }
      if (fail_id != default(uint))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteUInt32(fail_id, writer);
      }
      if (online != default(uint))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteUInt32(online, writer);
      }
    }
  }

  /// <summary>
  /// Looks up a summary by player name instead of by id; an empty name is not sent at all.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgRequestFriendSummaryByName")]
  public class MsgRequestFriendSummaryByName : global::ProtoBuf.Net.Msg
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name = "";

    public MsgRequestFriendSummaryByName()
    {
      _MsgId = 3095378530u;
    }

    public override void Read(global::ProtoBuf.ProtoReader reader)
    {
      for (int num; (num = reader.ReadFieldHeader()) > 0;)
      switch (num) 
      {
        case 1:
          name = reader.ReadString();
          continue;
        default:
          reader.SkipField();
          continue;
      }
    }

    public override void Write (global::ProtoBuf.ProtoWriter writer)
    {
      // The comparison is against the empty literal, so a name of "" produces no bytes and the
      // receiving Read keeps its own default of "".
      if (name != "")
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(name, writer);
      }
    }
  }

  /// <summary>
  /// Has the same three fields and field numbers as MsgResponseFriendSummary, so its body encodes
  /// identically; only the constructor's _MsgId sets the two apart.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgResponseFriendSummaryByName")]
  public class MsgResponseFriendSummaryByName : global::ProtoBuf.Net.Msg
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"summary", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PlayerSummary summary;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"fail_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint fail_id;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"online", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint online;

    public MsgResponseFriendSummaryByName()
    {
      _MsgId = 317248624u;
    }

    public override void Read(global::ProtoBuf.ProtoReader reader)
    {
      for (int num; (num = reader.ReadFieldHeader()) > 0;)
      switch (num) 
      {
        case 1:
          var subi = global::ProtoBuf.ProtoReader.StartSubItem(reader);
          if (summary == null)
            summary = new PlayerSummary();
          summary.Read(reader);
          global::ProtoBuf.ProtoReader.EndSubItem(subi, reader);
          continue;
        case 2:
          fail_id = reader.ReadUInt32();
          continue;
        case 3:
          online = reader.ReadUInt32();
          continue;
        default:
          reader.SkipField();
          continue;
      }
    }

    public override void Write(global::ProtoBuf.ProtoWriter writer)
    {
      if (summary != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
        var subi = global::ProtoBuf.ProtoWriter.StartSubItem(summary, writer);
        summary.Write(writer);
        global::ProtoBuf.ProtoWriter.EndSubItem(subi, writer);
      }
      if (fail_id != default(uint))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteUInt32(fail_id, writer);
      }
      if (online != default(uint))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteUInt32(online, writer);
      }
    }
  }

  /// <summary>
  /// Carries one PlayerSummary under field 1; when summary is null, the written body is empty.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgNotifyFollowed")]
  public class MsgNotifyFollowed : global::ProtoBuf.Net.Msg
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"summary", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PlayerSummary summary;

    public MsgNotifyFollowed()
    {
      _MsgId = 3826849264u;
    }

    public override void Read(global::ProtoBuf.ProtoReader reader)
    {
      for (int num; (num = reader.ReadFieldHeader()) > 0;)
      switch (num) 
      {
        case 1:
          var subi = global::ProtoBuf.ProtoReader.StartSubItem(reader);
          if (summary == null)
            summary = new PlayerSummary();
          summary.Read(reader);
          global::ProtoBuf.ProtoReader.EndSubItem(subi, reader);
          continue;
        default:
          reader.SkipField();
          continue;
      }
    }

    public override void Write(global::ProtoBuf.ProtoWriter writer)
    {
      if (summary != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
        var subi = global::ProtoBuf.ProtoWriter.StartSubItem(summary, writer);
        summary.Write(writer);
        global::ProtoBuf.ProtoWriter.EndSubItem(subi, writer);
      }
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgRequestSummaryList")]
  public class MsgRequestSummaryList : global::ProtoBuf.Net.Msg
  {
    /// <summary>
    /// This repeated field has no DefaultValue. The list is created with the object and is
    /// readonly, so Read only appends to it and callers fill it with Add rather than by assignment.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"playerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public readonly global::System.Collections.Generic.List<uint> playerid = new global::System.Collections.Generic.List<uint>();

    public MsgRequestSummaryList()
    {
      _MsgId = 2948267472u;
    }

    public override void Read(global::ProtoBuf.ProtoReader reader)
    {
      for (int num; (num = reader.ReadFieldHeader()) > 0;)
      switch (num) 
      {
        case 1:
          // Both encodings of a repeated varint are accepted here. Packed input arrives as one
          // length-delimited field, so ids 5 and 7 come as 0A 02 05 07 and are drained until the
          // sub-item has no value left.
          if (reader.WireType == global::ProtoBuf.WireType.String)
          {
            var subi = global::ProtoBuf.ProtoReader.StartSubItem(reader);
            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader))
              playerid.Add(reader.ReadUInt32());
            global::ProtoBuf.ProtoReader.EndSubItem(subi, reader);
          }
          else
          {
            // Unpacked input has one header per id. TryReadFieldHeader consumes further headers
            // with the same field number, so a run like 08 05 08 07 is read in one pass. A later
            // non-adjacent field 1 re-enters this case and is appended too.
            var field = reader.FieldNumber;
            do
              playerid.Add(reader.ReadUInt32());
            while (reader.TryReadFieldHeader(field));
          }
          continue;
        default:
        reader.SkipField();
        continue;
      }
    }

    public override void Write(global::ProtoBuf.ProtoWriter writer)
    {
      if (playerid != null)
      {
        // Write uses the unpacked form, one header per element, so [5, 7] becomes 08 05 08 07; an
        // empty list writes nothing.
        foreach (var ass in playerid)
        {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
          global::ProtoBuf.ProtoWriter.WriteUInt32(ass, writer);
        }
      }
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgResponseSummaryList")]
  public class MsgResponseSummaryList : global::ProtoBuf.Net.Msg
  {
    /// <summary>
    /// Each element is a whole PlayerSummary sent as its own length-delimited field 1, and the list
    /// order matches the order on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"summary", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public readonly global::System.Collections.Generic.List<PlayerSummary> summary = new global::System.Collections.Generic.List<PlayerSummary>();

    public MsgResponseSummaryList()
    {
      _MsgId = 209773569u;
    }

    public override void Read(global::ProtoBuf.ProtoReader reader)
    {
      for (int num; (num = reader.ReadFieldHeader()) > 0;)
      switch (num) 
      {
        case 1:
          var field = reader.FieldNumber;
          do
          {
            var subi = global::ProtoBuf.ProtoReader.StartSubItem(reader);
            // Unlike the single summary field in the response classes, each entry gets a fresh
            // PlayerSummary, so repeated records add elements instead of reading into one object.
            var typedInstance = new PlayerSummary();
            typedInstance.Read(reader);
            summary.Add(typedInstance);
            global::ProtoBuf.ProtoReader.EndSubItem(subi, reader);
          }
          while (reader.TryReadFieldHeader(field));
          continue;
        default:
          reader.SkipField();
          continue;
      }
    }

    public override void Write(global::ProtoBuf.ProtoWriter writer)
    {
      if (summary != null)
      {
        // An empty list produces no bytes, which a receiver reads back as an empty list.
        foreach (var ass in summary)
        {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
          var subi = global::ProtoBuf.ProtoWriter.StartSubItem(ass, writer);
          ass.Write(writer);
          global::ProtoBuf.ProtoWriter.EndSubItem(subi, writer);
        }
      }
    }
  }
}
