/*
 * Declares guild battle messages and registers them with a message factory.
 * GuildBattleMsg_register.Register hands each type to RegCreator. Every message class sets its own
 * constant _MsgId in its constructor and overrides Read and Write over protobuf-net's reader and
 * writer. MsgGBPlayerScore entries make up the players list of MsgGBGuildScores, and
 * GBStrongPointInfo entries make up the strongpoints list of GBCityInfo. Each nested entry is
 * written as a length-delimited sub-item and read back into a new instance. Fields at their
 * default value are left out on write and left untouched on read.
 */
namespace game_common.net_msg
{
  /// <summary>
  /// Holds only the static registration entry point and keeps no state of its own.
  /// </summary>
  public class GuildBattleMsg_register
  {
    /// <summary>
    /// Calls RegCreator once per generic type argument, in the order listed; a message class not
    /// named here is not registered with the given factory by this method.
    /// </summary>
    public static void Register(global::ProtoBuf.Net.MsgFactory factory)
    {
      factory.RegCreator<MsgGuildBattle1Match>();
      factory.RegCreator<MsgGBPlayerScore>();
      factory.RegCreator<MsgGBGuildScores>();
      factory.RegCreator<MsgIsGuildBattleTime>();
      factory.RegCreator<GBStrongPointInfo>();
      factory.RegCreator<GBCityInfo>();
      factory.RegCreator<MsgGBCityInfo>();
      factory.RegCreator<MsgGBGetCityOccupyInfo>();
      factory.RegCreator<GBTankState>();
      factory.RegCreator<MsgGBTankState>();
      factory.RegCreator<MsgJoinGuildBattle2>();
      factory.RegCreator<MsgCancelJoinGB2>();
      factory.RegCreator<MsgNotifyGBListSize>();
      factory.RegCreator<MsgGBFixTankCost>();
      factory.RegCreator<MsgGBFixTank>();
      factory.RegCreator<MsgStrongPointLost>();
      factory.RegCreator<MsgStrongPointAlert>();
    }
  }
  
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgGuildBattle1Match")]
  public class MsgGuildBattle1Match : global::ProtoBuf.Net.Msg
  {
    /// <summary>
    /// fail_reason, option and quest_id are independent optional fields; an empty fail_reason and
    /// zero numbers are not written, so they read back as their defaults.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"fail_reason", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string fail_reason = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"option", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint option;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"quest_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint quest_id;

  public MsgGuildBattle1Match()
  {
    // Set before any Read or Write, and Read never touches it, so even a message decoded from
    // bytes reports this type's id rather than one taken from the wire.
    _MsgId = 3523179418u;
  }

    public override void Read(global::ProtoBuf.ProtoReader reader)
    {
      // Fields are assigned by number as they arrive, so their order on the wire does not matter,
      // and a repeated scalar field keeps the last value read.
      for (int num; (num = reader.ReadFieldHeader()) > 0;)
      switch (num) 
      {
        case 1:
          fail_reason = reader.ReadString();
          continue;
        case 2:
          option = reader.ReadUInt32();
          continue;
        case 3:
          quest_id = reader.ReadUInt32();
          continue;
        default:
        reader.SkipField();
        continue;
      }
    }

    public override void Write(global::ProtoBuf.ProtoWriter writer)
    {
      // Any non-empty reason is written as field 1 with the length-delimited wire type, key byte
      // 0x0A, followed by a length prefix and its UTF-8 bytes.
      if (fail_reason != "")
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(fail_reason, writer);
      }
      if (option != default(uint))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteUInt32(option, writer);
      }
      if (quest_id != default(uint))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteUInt32(quest_id, writer);
      }
    }
  }
  
  /// <summary>
  /// Serves both as a message of its own and as the element type of MsgGBGuildScores.players. When
  /// nested, only the field bytes written by Write are carried, because Write never emits _MsgId.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgGBPlayerScore")]
  public class MsgGBPlayerScore : global::ProtoBuf.Net.Msg
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"playerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint playerid;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint score;

  public MsgGBPlayerScore()
  {
    _MsgId = 3939432680u;
  }

    public override void Read(global::ProtoBuf.ProtoReader reader)
    {
      for (int num; (num = reader.ReadFieldHeader()) > 0;)
      switch (num) 
      {
        case 1:
          playerid = reader.ReadUInt32();
          continue;
        case 2:
          // Name comes in through ReadString; if field 2 is absent, the initial empty string
          // stays.
          name = reader.ReadString();
          continue;
        case 3:
          score = reader.ReadUInt32();
          continue;
        default:
        reader.SkipField();
        continue;
      }
    }

    public override void Write(global::ProtoBuf.ProtoWriter writer)
    {
      if (playerid != default(uint))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteUInt32(playerid, writer);
      }
      if (name != "")
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(name, writer);
      }
      // A score of 0 is skipped, so a player with no points still reads back with score 0.
      if (score != default(uint))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteUInt32(score, writer);
      }
    }
  }
  
  /// <summary>
  /// Groups one guild's name and total with per-player entries; guildscore is carried as sent and
  /// is not computed from players here.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgGBGuildScores")]
  public class MsgGBGuildScores : global::ProtoBuf.Net.Msg
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"guildname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string guildname = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"guildscore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint guildscore;
    /// <summary>
    /// A readonly list created with the object; Read appends to it, so reading into the same
    /// instance again adds to the entries already there.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"players", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public readonly global::System.Collections.Generic.List<MsgGBPlayerScore> players = new global::System.Collections.Generic.List<MsgGBPlayerScore>();

  public MsgGBGuildScores()
  {
    _MsgId = 1575142696u;
  }

    public override void Read(global::ProtoBuf.ProtoReader reader)
    {
      for (int num; (num = reader.ReadFieldHeader()) > 0;)
      switch (num) 
      {
        case 1:
          guildname = reader.ReadString();
          continue;
        case 2:
          guildscore = reader.ReadUInt32();
          continue;
        case 3:
          // Remembers the field number so that TryReadFieldHeader keeps consuming consecutive
          // field 3 entries; each entry is framed by StartSubItem and EndSubItem, so
          // MsgGBPlayerScore.Read stops at its own end.
          var field = reader.FieldNumber;
          do
          {
            var subi = global::ProtoBuf.ProtoReader.StartSubItem(reader);
            // A new MsgGBPlayerScore is made per entry; for two players the wire holds two field 3
            // records, each with key 1A, and the list ends with two elements.
            var typedInstance = new MsgGBPlayerScore();
            typedInstance.Read(reader);
            players.Add(typedInstance);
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
      if (guildname != "")
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(guildname, writer);
      }
      if (guildscore != default(uint))
      {
        // guildscore goes out as a plain varint, so a value of 1000 takes two bytes, E8 07, after
        // key 0x10.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteUInt32(guildscore, writer);
      }
      if (players != null)
      {
        // Entries are written in list order, each as its own field 3 record placed after fields 1
        // and 2; an empty list adds nothing.
        foreach (var ass in players)
        {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
          var subi = global::ProtoBuf.ProtoWriter.StartSubItem(ass, writer);
          ass.Write(writer);
          global::ProtoBuf.ProtoWriter.EndSubItem(subi, writer);
        }
      }
    }
  }
  
  /// <summary>
  /// A single optional number; a value of 0 produces an empty body, the same bytes as a freshly
  /// constructed instance.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgIsGuildBattleTime")]
  public class MsgIsGuildBattleTime : global::ProtoBuf.Net.Msg
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"gbvalue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint gbvalue;

  public MsgIsGuildBattleTime()
  {
    _MsgId = 917937471u;
  }

    public override void Read(global::ProtoBuf.ProtoReader reader)
    {
      for (int num; (num = reader.ReadFieldHeader()) > 0;)
      switch (num) 
      {
        case 1:
          gbvalue = reader.ReadUInt32();
          continue;
        default:
          reader.SkipField();
          continue;
      }
    }

    public override void Write(global::ProtoBuf.ProtoWriter writer)
    {
      if (gbvalue != default(uint))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteUInt32(gbvalue, writer);
      }
    }
  }
  
  /// <summary>
  /// Describes one strong point; besides being registered as a message, it is the element type of
  /// GBCityInfo.strongpoints.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GBStrongPointInfo")]
  public class GBStrongPointInfo : global::ProtoBuf.Net.Msg
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"spid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint spid;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint hp;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"attacknum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint attacknum;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"defensenum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint defensenum;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"dungeonid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint dungeonid;

  public GBStrongPointInfo()
  {
    _MsgId = 1653953036u;
  }

    /// <summary>
    /// Five independent varint fields; any field that is absent keeps its current value, which for
    /// a new instance is 0.
    /// </summary>
    public override void Read(global::ProtoBuf.ProtoReader reader)
    {
      for (int num; (num = reader.ReadFieldHeader()) > 0;)
      switch (num) 
      {
        case 1:
          spid = reader.ReadUInt32();
          continue;
        case 2:
          hp = reader.ReadUInt32();
          continue;
        case 3:
          attacknum = reader.ReadUInt32();
          continue;
        case 4:
          defensenum = reader.ReadUInt32();
          continue;
        case 5:
          dungeonid = reader.ReadUInt32();
          continue;
        default:
        reader.SkipField();
        continue;
      }
    }

    /// <summary>
    /// Fields go out in number order 1 to 5, each only when non-zero; for spid 2 and hp 100 with
    /// the rest at 0, the body is 08 02 10 64.
    /// </summary>
    public override void Write(global::ProtoBuf.ProtoWriter writer)
    {
      if (spid != default(uint))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteUInt32(spid, writer);
      }
      if (hp != default(uint))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteUInt32(hp, writer);
      }
      if (attacknum != default(uint))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteUInt32(attacknum, writer);
      }
      if (defensenum != default(uint))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteUInt32(defensenum, writer);
      }
      if (dungeonid != default(uint))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteUInt32(dungeonid, writer);
      }
    }
  }
  
  /// <summary>
  /// Carries a city id, the strings guildname and allienceguild, and a list of GBStrongPointInfo
  /// entries.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GBCityInfo")]
  public class GBCityInfo : global::ProtoBuf.Net.Msg
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cityid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint cityid;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"guildname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string guildname = "";
    /// <summary>
    /// A readonly list filled only by Add; entries read from the wire are appended after any
    /// already present.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"strongpoints", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public readonly global::System.Collections.Generic.List<GBStrongPointInfo> strongpoints = new global::System.Collections.Generic.List<GBStrongPointInfo>();
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"allienceguild", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string allienceguild = "";

  public GBCityInfo()
  {
    _MsgId = 2844339609u;
  }

    public override void Read(global::ProtoBuf.ProtoReader reader)
    {
      for (int num; (num = reader.ReadFieldHeader()) > 0;)
      switch (num) 
      {
        case 1:
          cityid = reader.ReadUInt32();
          continue;
        case 2:
          guildname = reader.ReadString();
          continue;
        case 3:
          // Consecutive field 3 records are read in one pass. If a field 4 sits between two groups
          // of them, the outer loop returns here and the later group is appended after the first.
          var field = reader.FieldNumber;
          do
          {
            var subi = global::ProtoBuf.ProtoReader.StartSubItem(reader);
            var typedInstance = new GBStrongPointInfo();
            typedInstance.Read(reader);
            strongpoints.Add(typedInstance);
            global::ProtoBuf.ProtoReader.EndSubItem(subi, reader);
          }
          while (reader.TryReadFieldHeader(field));
          continue;
        // Because fields are dispatched by number, allienceguild is set whether it arrives before
        // or after the strongpoints records.
        case 4:
          allienceguild = reader.ReadString();
          continue;
        default:
        reader.SkipField();
        continue;
      }
    }

    public override void Write(global::ProtoBuf.ProtoWriter writer)
    {
      if (cityid != default(uint))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteUInt32(cityid, writer);
      }
      if (guildname != "")
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(guildname, writer);
      }
      if (strongpoints != null)
      {
        // Each strong point is written as a separate field 3 record, key 1A, with its own length
        // prefix, between guildname and allienceguild.
        foreach (var ass in strongpoints)
        {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
          var subi = global::ProtoBuf.ProtoWriter.StartSubItem(ass, writer);
          ass.Write(writer);
          global::ProtoBuf.ProtoWriter.EndSubItem(subi, writer);
        }
      }
      if (allienceguild != "")
      {
        // Field 4 with the length-delimited wire type gives key byte 0x22; an empty allienceguild
        // is left out.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(allienceguild, writer);
      }
    }
  }
}
