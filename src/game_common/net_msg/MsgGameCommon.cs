/*
 * Nine protobuf messages, each a class deriving from Msg with public fields, hand-written Read and
 * Write methods, and a constructor that stores a fixed per-type id in _MsgId. Read pulls field
 * headers until the reader yields zero or less, switches on the field number to assign a field,
 * and skips any number it does not list. Write emits fields in ascending number and omits each one
 * still at its initial value, so a default and an absent field read back the same. PlayerRecordSet
 * is the only message here with a repeated field and nests PlayerRecord sub-messages; the rest
 * hold uints and strings.
 */
namespace game_common.net_msg
{
  using System;
  using ProtoBuf;
  using System.Collections.Generic;
  using System.ComponentModel;
  using global::ProtoBuf.Net;
  
  
  /// <summary>
  /// Wraps a list of PlayerRecord sub-messages under field 1, read and written through the reader's
  /// and writer's sub-item calls.
  /// </summary>
  [global::System.Serializable, ProtoContract(Name="PlayerRecordSet")]
  public class PlayerRecordSet : global::ProtoBuf.Net.Msg
  {
    /// <summary>
    /// The list is readonly and created here, so Read appends to it rather than replacing it;
    /// decoding into an instance that already holds records leaves those in front of the new ones.
    /// </summary>
    [ProtoMember(1, Name="players", DataFormat=global::ProtoBuf.DataFormat.Default)]
    public readonly global::System.Collections.Generic.List<PlayerRecord> players = new global::System.Collections.Generic.List<PlayerRecord>();
  
    public PlayerRecordSet()
    {
      this._MsgId = 2147101195U;
    }
  
    public override void Read(global::ProtoBuf.ProtoReader reader)
    {
      int fieldNumber = 0;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
          case 1:
            // num keeps the field number just read (1) so the do-while can stay on this field:
            // TryReadFieldHeader consumes the next header only when it repeats num, and otherwise
            // leaves it for the outer while loop.
            int num = reader.FieldNumber;
            // Example: three consecutive field-1 entries yield three PlayerRecord objects in one
            // pass through this case; if another field number sits between them, the later entries
            // are picked up by a fresh visit to case 1 and are still appended.
            do
            {
              // StartSubItem reads the length prefix and limits the reader to that many bytes, so
              // instance.Read sees the end of the nested record as the end of input; EndSubItem
              // then restores the outer limit and has to follow every StartSubItem.
              global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
              PlayerRecord instance = new PlayerRecord();
              instance.Read(reader);
              players.Add(instance);
              global::ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
            }
            while (reader.TryReadFieldHeader(num));
            break;
          default:
            reader.SkipField();
            break;
        }
    }
  
    public override void Write(global::ProtoBuf.ProtoWriter writer)
    {
      // An empty list writes nothing at all, and reading that back leaves players empty as well.
      if (players != null)
      {
        global::System.Collections.Generic.List<PlayerRecord> listRef = players;
        foreach (PlayerRecord closure in listRef)
        {
          // Each record is its own field-1 entry with the length-delimited String wire type, and
          // records are not packed: N records produce N headers, each followed by the
          // length-prefixed body that StartSubItem and EndSubItem frame around closure.Write.
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
          global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoWriter.StartSubItem(closure, writer);
          closure.Write(writer);
          global::ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
        }
      }
    }
  }
  
  /// <summary>
  /// Six fields, strings and uints, numbered 1 to 6 in declaration order; Read and Write both
  /// switch on those numbers, so renumbering a ProtoMember means changing the matching case and
  /// WriteFieldHeader call too.
  /// </summary>
  [global::System.Serializable, ProtoContract(Name="PayRecord")]
  public class PayRecord : global::ProtoBuf.Net.Msg
  {
    /// <summary>
    /// The DefaultValue attribute, the initializer and the check in Write all use the empty string;
    /// if they drift apart, an instance at its initial value would start putting field 1 on the
    /// wire.
    /// </summary>
    [global::System.ComponentModel.DefaultValue("")]
    [ProtoMember(1, IsRequired = false, Name="orderid", DataFormat=global::ProtoBuf.DataFormat.Default)]
    public string orderid = string.Empty;
    [global::System.ComponentModel.DefaultValue((uint)0UL)]
    [ProtoMember(2, IsRequired = false, Name="playerid", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public uint playerid = (uint)0U;
    [global::System.ComponentModel.DefaultValue("")]
    [ProtoMember(3, IsRequired = false, Name="username", DataFormat=global::ProtoBuf.DataFormat.Default)]
    public string username = string.Empty;
    [global::System.ComponentModel.DefaultValue((uint)0UL)]
    [ProtoMember(4, IsRequired = false, Name="money", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public uint money = (uint)0U;
    [global::System.ComponentModel.DefaultValue((uint)0UL)]
    [ProtoMember(5, IsRequired = false, Name="state", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public uint state = (uint)0U;
    [global::System.ComponentModel.DefaultValue("")]
    [ProtoMember(6, IsRequired = false, Name="data", DataFormat=global::ProtoBuf.DataFormat.Default)]
    public string data = string.Empty;
  
    public PayRecord()
    {
      this._MsgId = 2978148912U;
    }
  
    public override void Read(global::ProtoBuf.ProtoReader reader)
    {
      int fieldNumber = 0;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
          case 1:
            orderid = reader.ReadString();
            break;
          case 2:
            playerid = reader.ReadUInt32();
            break;
          case 3:
            username = reader.ReadString();
            break;
          case 4:
            money = reader.ReadUInt32();
            break;
          case 5:
            state = reader.ReadUInt32();
            break;
          case 6:
            data = reader.ReadString();
            break;
          default:
            reader.SkipField();
            break;
        }
    }
  
    public override void Write(global::ProtoBuf.ProtoWriter writer)
    {
      // orderid, username and data are compared by value, so any empty string, not only the
      // string.Empty instance, is left off the wire.
      if (orderid != string.Empty)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(orderid, writer);
      }
  
      if (playerid != (uint)0U)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteUInt32(playerid, writer);
      }
  
      if (username != string.Empty)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(username, writer);
      }
  
      // money = 300 goes out as 0x20 0xAC 0x02: the header (4 << 3) | 0 = 0x20, then 300 as a
      // two-byte varint. money = 0 writes nothing and, on a fresh instance, reads back as 0 from
      // the initializer.
      if (money != (uint)0U)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteUInt32(money, writer);
      }
  
      if (state != (uint)0U)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteUInt32(state, writer);
      }
  
      if (data != string.Empty)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(data, writer);
      }
    }
  }
  
  /// <summary>
  /// Three uint fields and a string, payrecords, whose initial value is null rather than empty.
  /// </summary>
  [global::System.Serializable, ProtoContract(Name="RechargeGameMoney")]
  public class RechargeGameMoney : global::ProtoBuf.Net.Msg
  {
    [global::System.ComponentModel.DefaultValue((uint)0UL)]
    [ProtoMember(1, IsRequired = false, Name="player_id", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public uint player_id = (uint)0U;
    [global::System.ComponentModel.DefaultValue((uint)0UL)]
    [ProtoMember(2, IsRequired = false, Name="money_num", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public uint money_num = (uint)0U;
    [global::System.ComponentModel.DefaultValue((uint)0UL)]
    [ProtoMember(3, IsRequired = false, Name="game_money_num", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public uint game_money_num = (uint)0U;
    /// <summary>
    /// Because payrecords starts as null and Write tests only for null, an empty string is still
    /// sent as a zero-length field 4, and a reader then gets "" instead of null; only null is left
    /// off the wire.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(null)]
    [ProtoMember(4, IsRequired = false, Name="payrecords", DataFormat=global::ProtoBuf.DataFormat.Default)]
    public string payrecords = null;
  
    public RechargeGameMoney()
    {
      this._MsgId = 3132900614U;
    }
  
    public override void Read(global::ProtoBuf.ProtoReader reader)
    {
      int fieldNumber = 0;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
          case 1:
            player_id = reader.ReadUInt32();
            break;
          case 2:
            money_num = reader.ReadUInt32();
            break;
          case 3:
            game_money_num = reader.ReadUInt32();
            break;
          case 4:
            payrecords = reader.ReadString();
            break;
          default:
            reader.SkipField();
            break;
        }
    }
  
    public override void Write(global::ProtoBuf.ProtoWriter writer)
    {
      if (player_id != (uint)0U)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteUInt32(player_id, writer);
      }
  
      if (money_num != (uint)0U)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteUInt32(money_num, writer);
      }
  
      if (game_money_num != (uint)0U)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteUInt32(game_money_num, writer);
      }
  
      if (payrecords != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(payrecords, writer);
      }
    }
  }
  
  /// <summary>
  /// Seven fields: three strings numbered 1 to 3 followed by four uints numbered 4 to 7, each
  /// written only when it differs from its initial value.
  /// </summary>
  [global::System.Serializable, ProtoContract(Name="LoginInfo")]
  public class LoginInfo : global::ProtoBuf.Net.Msg
  {
    [global::System.ComponentModel.DefaultValue("")]
    [ProtoMember(1, IsRequired = false, Name="username", DataFormat=global::ProtoBuf.DataFormat.Default)]
    public string username = string.Empty;
    [global::System.ComponentModel.DefaultValue("")]
    [ProtoMember(2, IsRequired = false, Name="from", DataFormat=global::ProtoBuf.DataFormat.Default)]
    public string from = string.Empty;
    [global::System.ComponentModel.DefaultValue("")]
    [ProtoMember(3, IsRequired = false, Name="to", DataFormat=global::ProtoBuf.DataFormat.Default)]
    public string to = string.Empty;
    [global::System.ComponentModel.DefaultValue((uint)0UL)]
    [ProtoMember(4, IsRequired = false, Name="verifycode", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public uint verifycode = (uint)0U;
    [global::System.ComponentModel.DefaultValue((uint)0UL)]
    [ProtoMember(5, IsRequired = false, Name="lineid", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public uint lineid = (uint)0U;
    [global::System.ComponentModel.DefaultValue((uint)0UL)]
    [ProtoMember(6, IsRequired = false, Name="areaid", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public uint areaid = (uint)0U;
    [global::System.ComponentModel.DefaultValue((uint)0UL)]
    [ProtoMember(7, IsRequired = false, Name="ban_chat_time", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public uint ban_chat_time = (uint)0U;
  
    public LoginInfo()
    {
      this._MsgId = 3074513723U;
    }
  
    public override void Read(global::ProtoBuf.ProtoReader reader)
    {
      int fieldNumber = 0;
      // Fields can arrive in any order, and the last occurrence of a number wins, since each case
      // simply overwrites its field.
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
          case 1:
            username = reader.ReadString();
            break;
          case 2:
            from = reader.ReadString();
            break;
          case 3:
            to = reader.ReadString();
            break;
          case 4:
            verifycode = reader.ReadUInt32();
            break;
          case 5:
            lineid = reader.ReadUInt32();
            break;
          case 6:
            areaid = reader.ReadUInt32();
            break;
          case 7:
            ban_chat_time = reader.ReadUInt32();
            break;
          default:
            reader.SkipField();
            break;
        }
    }
  
    public override void Write(global::ProtoBuf.ProtoWriter writer)
    {
      if (username != string.Empty)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(username, writer);
      }
  
      if (from != string.Empty)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(from, writer);
      }
  
      if (to != string.Empty)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(to, writer);
      }
  
      // verifycode, lineid, areaid and ban_chat_time all use TwosComplement, which for a uint is a
      // plain varint: 1 byte for values under 128, up to 5 bytes for values at or above 2^28.
      if (verifycode != (uint)0U)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteUInt32(verifycode, writer);
      }
  
      if (lineid != (uint)0U)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteUInt32(lineid, writer);
      }
  
      if (areaid != (uint)0U)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteUInt32(areaid, writer);
      }
  
      if (ban_chat_time != (uint)0U)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteUInt32(ban_chat_time, writer);
      }
    }
  }
  
  /// <summary>
  /// ip is stored as the text exactly as received; nothing in this class parses or checks its
  /// format.
  /// </summary>
  [global::System.Serializable, ProtoContract(Name="ForbiddenIp")]
  public class ForbiddenIp : global::ProtoBuf.Net.Msg
  {
    [global::System.ComponentModel.DefaultValue((uint)0UL)]
    [ProtoMember(1, IsRequired = false, Name="id", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public uint id = (uint)0U;
    [global::System.ComponentModel.DefaultValue("")]
    [ProtoMember(2, IsRequired = false, Name="ip", DataFormat=global::ProtoBuf.DataFormat.Default)]
    public string ip = string.Empty;
    [global::System.ComponentModel.DefaultValue((uint)0UL)]
    [ProtoMember(3, IsRequired = false, Name="forbiddentime", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public uint forbiddentime = (uint)0U;
  
    public ForbiddenIp()
    {
      this._MsgId = 2393698680U;
    }
  
    public override void Read(global::ProtoBuf.ProtoReader reader)
    {
      int fieldNumber = 0;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
          case 1:
            id = reader.ReadUInt32();
            break;
          case 2:
            ip = reader.ReadString();
            break;
          case 3:
            forbiddentime = reader.ReadUInt32();
            break;
          default:
            reader.SkipField();
            break;
        }
    }
  
    public override void Write(global::ProtoBuf.ProtoWriter writer)
    {
      if (id != (uint)0U)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteUInt32(id, writer);
      }
  
      // An ip of "" is never written, so an empty ip and an absent ip both read back as the
      // initial empty string.
      if (ip != string.Empty)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(ip, writer);
      }
  
      if (forbiddentime != (uint)0U)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteUInt32(forbiddentime, writer);
      }
    }
  }
  
  /// <summary>
  /// One string field; an instance whose rolename is empty writes no bytes at all.
  /// </summary>
  [global::System.Serializable, ProtoContract(Name="PlayerRoleName")]
  public class PlayerRoleName : global::ProtoBuf.Net.Msg
  {
    [global::System.ComponentModel.DefaultValue("")]
    [ProtoMember(1, IsRequired = false, Name="rolename", DataFormat=global::ProtoBuf.DataFormat.Default)]
    public string rolename = string.Empty;
  
    public PlayerRoleName()
    {
      this._MsgId = 2099817387U;
    }
  
    public override void Read(global::ProtoBuf.ProtoReader reader)
    {
      int fieldNumber = 0;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
          case 1:
            rolename = reader.ReadString();
            break;
          default:
            reader.SkipField();
            break;
        }
    }
  
    public override void Write(global::ProtoBuf.ProtoWriter writer)
    {
      if (rolename != string.Empty)
      {
        // rolename "ab" is written as 0x0A 0x02 0x61 0x62: the header (1 << 3) | 2 = 0x0A, the
        // length, then the UTF-8 bytes.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(rolename, writer);
      }
    }
  }
  
  /// <summary>
  /// A name at field 1 and a data string at field 3; no case handles field 2, so a field 2 on the
  /// wire falls to the default branch and is skipped.
  /// </summary>
  [global::System.Serializable, ProtoContract(Name="Guild")]
  public class Guild : global::ProtoBuf.Net.Msg
  {
    [global::System.ComponentModel.DefaultValue("")]
    [ProtoMember(1, IsRequired = false, Name="name", DataFormat=global::ProtoBuf.DataFormat.Default)]
    public string name = string.Empty;
    /// <summary>
    /// data starts as null and is written whenever it is not null, including when it is empty, so
    /// null and "" stay distinct after a round trip.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(null)]
    [ProtoMember(3, IsRequired = false, Name="data", DataFormat=global::ProtoBuf.DataFormat.Default)]
    public string data = null;
  
    public Guild()
    {
      this._MsgId = 473524088U;
    }
  
    public override void Read(global::ProtoBuf.ProtoReader reader)
    {
      int fieldNumber = 0;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
          case 1:
            name = reader.ReadString();
            break;
          case 3:
            data = reader.ReadString();
            break;
          default:
            reader.SkipField();
            break;
        }
    }
  
    public override void Write(global::ProtoBuf.ProtoWriter writer)
    {
      if (name != string.Empty)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(name, writer);
      }
  
      if (data != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(data, writer);
      }
    }
  }
  
  /// <summary>
  /// Same shape as Guild, but data is field 2 here, not 3: Guild bytes read as a GlobalData keep
  /// name and drop data, and GlobalData bytes read as a Guild do the same.
  /// </summary>
  [global::System.Serializable, ProtoContract(Name="GlobalData")]
  public class GlobalData : global::ProtoBuf.Net.Msg
  {
    [global::System.ComponentModel.DefaultValue("")]
    [ProtoMember(1, IsRequired = false, Name="name", DataFormat=global::ProtoBuf.DataFormat.Default)]
    public string name = string.Empty;
    [global::System.ComponentModel.DefaultValue(null)]
    [ProtoMember(2, IsRequired = false, Name="data", DataFormat=global::ProtoBuf.DataFormat.Default)]
    public string data = null;
  
    public GlobalData()
    {
      this._MsgId = 3523550885U;
    }
  
    public override void Read(global::ProtoBuf.ProtoReader reader)
    {
      int fieldNumber = 0;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
          case 1:
            name = reader.ReadString();
            break;
          case 2:
            data = reader.ReadString();
            break;
          default:
            reader.SkipField();
            break;
        }
    }
  
    public override void Write(global::ProtoBuf.ProtoWriter writer)
    {
      if (name != string.Empty)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(name, writer);
      }
  
      if (data != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(data, writer);
      }
    }
  }
  
  /// <summary>
  /// Three uint ids and a string data. Unlike in Guild and GlobalData, data here starts as
  /// string.Empty and is compared against it, so an empty data is left off the wire and reads back
  /// as empty.
  /// </summary>
  [global::System.Serializable, ProtoContract(Name="SystemEvent")]
  public class SystemEvent : global::ProtoBuf.Net.Msg
  {
    [global::System.ComponentModel.DefaultValue((uint)0UL)]
    [ProtoMember(1, IsRequired = false, Name="id", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public uint id = (uint)0U;
    [global::System.ComponentModel.DefaultValue((uint)0UL)]
    [ProtoMember(2, IsRequired = false, Name="playerid", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public uint playerid = (uint)0U;
    [global::System.ComponentModel.DefaultValue((uint)0UL)]
    [ProtoMember(3, IsRequired = false, Name="eventid", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public uint eventid = (uint)0U;
    [global::System.ComponentModel.DefaultValue("")]
    [ProtoMember(4, IsRequired = false, Name="data", DataFormat=global::ProtoBuf.DataFormat.Default)]
    public string data = string.Empty;
  
    public SystemEvent()
    {
      this._MsgId = 1498224725U;
    }
  
    public override void Read(global::ProtoBuf.ProtoReader reader)
    {
      int fieldNumber = 0;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
          case 1:
            id = reader.ReadUInt32();
            break;
          case 2:
            playerid = reader.ReadUInt32();
            break;
          case 3:
            eventid = reader.ReadUInt32();
            break;
          case 4:
            data = reader.ReadString();
            break;
          default:
            reader.SkipField();
            break;
        }
    }
  
    public override void Write(global::ProtoBuf.ProtoWriter writer)
    {
      // Write follows ascending field numbers, as in every message here; Read does not depend on
      // that order, since it dispatches on each header's number.
      if (id != (uint)0U)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteUInt32(id, writer);
      }
  
      if (playerid != (uint)0U)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteUInt32(playerid, writer);
      }
  
      if (eventid != (uint)0U)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteUInt32(eventid, writer);
      }
  
      if (data != string.Empty)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(data, writer);
      }
    }
  }
  
}
