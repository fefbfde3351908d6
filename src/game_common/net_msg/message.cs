/*
 * Encodes and decodes ten network message types, each a class that sets its own message id in its
 * constructor and hand-writes the protobuf wire format in Read and Write. Each class keeps its
 * scalar fields as public fields whose protobuf field numbers are shared by three places: the
 * ProtoMember attributes, the case labels in Read, and the headers passed to WriteFieldHeader.
 * Read loops over field headers until the reader reports the end of the message or sub-item,
 * assigns known numbers and skips unknown ones. Write emits fields in ascending number order and
 * leaves out any field that still holds its default of zero or the empty string.
 * MsgNotifyPlayerAdd carries repeated fields, embedding PickItemInfo and DungeonPlayerInfo as
 * length-delimited sub-messages and accepting both packed and unpacked encodings for its list of
 * numbers.
 */
namespace game_common.net_msg {
  #region Messages
  /// <summary>
  /// Holds seven scalar fields and is used on its own or as an element of
  /// MsgNotifyPlayerAdd.pick_items, where its Read and Write run inside a sub-item frame opened by
  /// the enclosing message.
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name=@"PickItemInfo")]
  public class PickItemInfo : global::ProtoBuf.Net.Msg {
    /// <summary>
    /// Field number 1 here must stay equal to case 1 in Read and to the header number in Write;
    /// changing only one of the three breaks decoding silently, since a mismatched number falls
    /// into SkipField. TwosComplement means a plain varint, not zigzag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint id;

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint type;

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"born_place", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint born_place;

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"pos_x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint pos_x;

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"pos_z", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint pos_z;

    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint count;

    /// <summary>
    /// Only signed field in the class and written with WriteInt32 as a plain varint, so a negative
    /// value such as -1 is sign-extended to 64 bits and takes ten bytes on the wire, while 0 is not
    /// sent at all.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int time;

      /// <summary>
      /// Each new instance gets the same message id, and that value differs from every other class
      /// in this namespace.
      /// </summary>
      public PickItemInfo()
      {
          @_MsgId = 1207635104;
      }
      
    /// <summary>
    /// Fields may arrive in any order; a field number seen twice overwrites the earlier value
    /// because each case is a plain assignment.
    /// </summary>
    public override void Read(global::ProtoBuf.ProtoReader reader)
    {
      int i;
      // ReadFieldHeader returns 0 at the end of the data or, when this Read runs nested inside
      // StartSubItem, at the end of that sub-item, which is what stops the loop at an element
      // boundary.
      while ((i = reader.ReadFieldHeader()) > 0)
        switch (i)
        {
                    case 1:
                            id = reader.ReadUInt32();
                            break;
                    case 2:
                            type = reader.ReadUInt32();
                            break;
                    case 3:
                            born_place = reader.ReadUInt32();
                            break;
                    case 4:
                            pos_x = reader.ReadUInt32();
                            break;
                    case 5:
                            pos_z = reader.ReadUInt32();
                            break;
                    case 6:
                            count = reader.ReadUInt32();
                            break;
                    case 7:
                            time = reader.ReadInt32();
                            break;

              // Unknown field numbers are consumed and discarded so that a sender with extra
              // fields does not derail decoding of the fields that follow.
              default: 
          reader.SkipField();
          break;

        }


    }
    
    /// <summary>
    /// A field holding zero is left out, and Read then leaves it at its zero default, so zero
    /// round-trips even though nothing is sent. Example: id = 300 produces header byte 0x08 (field
    /// 1, varint) followed by 0xAC 0x02.
    /// </summary>
    public override void Write(global::ProtoBuf.ProtoWriter writer)
    {
        if(id != default(uint))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteUInt32(id, writer);
        }
        if(type != default(uint))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteUInt32(type, writer);
        }
        if(born_place != default(uint))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteUInt32(born_place, writer);
        }
        if(pos_x != default(uint))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteUInt32(pos_x, writer);
        }
        if(pos_z != default(uint))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteUInt32(pos_z, writer);
        }
        if(count != default(uint))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteUInt32(count, writer);
        }
        // Compared against zero rather than greater than zero, so negative times are written too.
        if(time != default(int))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(time, writer);
        }
    }
  }

  /// <summary>
  /// Carries one number; its Write is the only producer of field 1 for this type.
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name=@"MsgRequestFindDungeon")]
  public class MsgRequestFindDungeon : global::ProtoBuf.Net.Msg {
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"playerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint playerid;

      public MsgRequestFindDungeon()
      {
          @_MsgId = 1547160508;
      }
      
    public override void Read(global::ProtoBuf.ProtoReader reader)
    {
      int i;
      while ((i = reader.ReadFieldHeader()) > 0)
        switch (i)
        {
                    case 1:
                            playerid = reader.ReadUInt32();
                            break;

              default: 
          reader.SkipField();
          break;

        }


    }
    
    public override void Write(global::ProtoBuf.ProtoWriter writer)
    {
        // With playerid equal to zero the encoded body is empty, and a reader cannot tell that
        // apart from a message whose field was never set.
        if(playerid != default(uint))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteUInt32(playerid, writer);
        }
    }
  }

  /// <summary>
  /// Response counterpart carrying two numbers; unlike the request, its field 2 is read into
  /// dungeonid.
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name=@"MsgResponseFindDungeon")]
  public class MsgResponseFindDungeon : global::ProtoBuf.Net.Msg {
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"playerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint playerid;

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"dungeonid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint dungeonid;

      public MsgResponseFindDungeon()
      {
          @_MsgId = 4279095917;
      }
      
    /// <summary>
    /// Same header loop as the other messages, so a body missing field 2 leaves dungeonid at zero.
    /// </summary>
    public override void Read(global::ProtoBuf.ProtoReader reader)
    {
      int i;
      while ((i = reader.ReadFieldHeader()) > 0)
        switch (i)
        {
                    case 1:
                            playerid = reader.ReadUInt32();
                            break;
                    case 2:
                            dungeonid = reader.ReadUInt32();
                            break;

              default: 
          reader.SkipField();
          break;

        }


    }
    
    public override void Write(global::ProtoBuf.ProtoWriter writer)
    {
        if(playerid != default(uint))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteUInt32(playerid, writer);
        }
        if(dungeonid != default(uint))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteUInt32(dungeonid, writer);
        }
    }
  }

  /// <summary>
  /// Seven optional unsigned fields, all defaulting to zero; since zero is never written, a
  /// receiver sees any of them at zero both when the sender set zero and when it set nothing.
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name=@"MsgRequestEnterDungeon")]
  public class MsgRequestEnterDungeon : global::ProtoBuf.Net.Msg {
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"changeline", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint changeline;

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"rejoin_dungeon_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint rejoin_dungeon_id;

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"battletype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint battletype;

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"invite_dungeonid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint invite_dungeonid;

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"view_dungeonid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint view_dungeonid;

    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"prac_tanktype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint prac_tanktype;

    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"quest_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint quest_id;

      public MsgRequestEnterDungeon()
      {
          @_MsgId = 1424208262;
      }
      
    /// <summary>
    /// Each case reads a varint into the field of the same number declared above; the order of
    /// cases matches field numbers 1 to 7.
    /// </summary>
    public override void Read(global::ProtoBuf.ProtoReader reader)
    {
      int i;
      while ((i = reader.ReadFieldHeader()) > 0)
        switch (i)
        {
                    case 1:
                            changeline = reader.ReadUInt32();
                            break;
                    case 2:
                            rejoin_dungeon_id = reader.ReadUInt32();
                            break;
                    case 3:
                            battletype = reader.ReadUInt32();
                            break;
                    case 4:
                            invite_dungeonid = reader.ReadUInt32();
                            break;
                    case 5:
                            view_dungeonid = reader.ReadUInt32();
                            break;
                    case 6:
                            prac_tanktype = reader.ReadUInt32();
                            break;
                    case 7:
                            quest_id = reader.ReadUInt32();
                            break;

              default: 
          reader.SkipField();
          break;

        }


    }
    
    /// <summary>
    /// Emits only the non-zero fields, so a request with every field zero encodes to zero bytes.
    /// </summary>
    public override void Write(global::ProtoBuf.ProtoWriter writer)
    {
        if(changeline != default(uint))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteUInt32(changeline, writer);
        }
        if(rejoin_dungeon_id != default(uint))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteUInt32(rejoin_dungeon_id, writer);
        }
        if(battletype != default(uint))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteUInt32(battletype, writer);
        }
        if(invite_dungeonid != default(uint))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteUInt32(invite_dungeonid, writer);
        }
        if(view_dungeonid != default(uint))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteUInt32(view_dungeonid, writer);
        }
        if(prac_tanktype != default(uint))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteUInt32(prac_tanktype, writer);
        }
        if(quest_id != default(uint))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteUInt32(quest_id, writer);
        }
    }
  }

  /// <summary>
  /// Mixes two string fields with eight unsigned fields; the strings use the length-delimited wire
  /// type while every number is a varint.
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name=@"MsgResponseEnterDungeon")]
  public class MsgResponseEnterDungeon : global::ProtoBuf.Net.Msg {
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"dungeonid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint dungeonid;

    /// <summary>
    /// Initialised to string.Empty so a new instance already equals the value that Write treats as
    /// absent and that DefaultValue declares.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"failreason", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string failreason = string.Empty;

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"framestart", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint framestart;

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"frameleft", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint frameleft;

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"otherlineid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint otherlineid;

    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ip = string.Empty;

    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"port", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint port;

    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"sceneid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint sceneid;

    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"battletype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint battletype;

    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"view_dungeon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint view_dungeon;

      public MsgResponseEnterDungeon()
      {
          @_MsgId = 2777967069;
      }
      
    public override void Read(global::ProtoBuf.ProtoReader reader)
    {
      int i;
      while ((i = reader.ReadFieldHeader()) > 0)
        switch (i)
        {
                    case 1:
                            dungeonid = reader.ReadUInt32();
                            break;
                    case 2:
                            // Reads a length-prefixed UTF-8 string, replacing the initial empty
                            // value.
                            failreason = reader.ReadString();
                            break;
                    case 3:
                            framestart = reader.ReadUInt32();
                            break;
                    case 4:
                            frameleft = reader.ReadUInt32();
                            break;
                    case 5:
                            otherlineid = reader.ReadUInt32();
                            break;
                    case 6:
                            ip = reader.ReadString();
                            break;
                    case 7:
                            port = reader.ReadUInt32();
                            break;
                    case 8:
                            sceneid = reader.ReadUInt32();
                            break;
                    case 9:
                            battletype = reader.ReadUInt32();
                            break;
                    // The highest field number in the file; its header is (10 << 3) | 0 = 0x50,
                    // still a single byte since numbers up to 15 fit in one header byte.
                    case 10:
                            view_dungeon = reader.ReadUInt32();
                            break;

              default: 
          reader.SkipField();
          break;

        }


    }
    
    public override void Write(global::ProtoBuf.ProtoWriter writer)
    {
        if(dungeonid != default(uint))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteUInt32(dungeonid, writer);
        }
        // String inequality compares contents, so only a non-empty failreason is sent and an empty
        // one reads back as string.Empty from the initialiser.
        if(failreason != string.Empty)
        {
            // WireType.String marks a length-delimited value, which WriteString prefixes with its
            // byte length.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(failreason, writer);
        }
        if(framestart != default(uint))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteUInt32(framestart, writer);
        }
        if(frameleft != default(uint))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteUInt32(frameleft, writer);
        }
        if(otherlineid != default(uint))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteUInt32(otherlineid, writer);
        }
        // Same empty-string rule as failreason applies to ip.
        if(ip != string.Empty)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(ip, writer);
        }
        if(port != default(uint))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteUInt32(port, writer);
        }
        if(sceneid != default(uint))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteUInt32(sceneid, writer);
        }
        if(battletype != default(uint))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteUInt32(battletype, writer);
        }
        if(view_dungeon != default(uint))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteUInt32(view_dungeon, writer);
        }
    }
  }

  /// <summary>
  /// Carries four fields, three numbers and one string, decoded with the same header loop as the
  /// rest.
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name=@"MsgNotifyInviteEnterDungeon")]
  public class MsgNotifyInviteEnterDungeon : global::ProtoBuf.Net.Msg {
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"dungeonid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint dungeonid;

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"lineid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint lineid;

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ip = string.Empty;

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"port", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint port;

      public MsgNotifyInviteEnterDungeon()
      {
          @_MsgId = 3154577213;
      }
      
    public override void Read(global::ProtoBuf.ProtoReader reader)
    {
      int i;
      while ((i = reader.ReadFieldHeader()) > 0)
        switch (i)
        {
                    case 1:
                            dungeonid = reader.ReadUInt32();
                            break;
                    case 2:
                            lineid = reader.ReadUInt32();
                            break;
                    // The only string here; left at string.Empty when field 3 is absent.
                    case 3:
                            ip = reader.ReadString();
                            break;
                    case 4:
                            port = reader.ReadUInt32();
                            break;

              default: 
          reader.SkipField();
          break;

        }


    }
    
    public override void Write(global::ProtoBuf.ProtoWriter writer)
    {
        if(dungeonid != default(uint))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteUInt32(dungeonid, writer);
        }
        if(lineid != default(uint))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteUInt32(lineid, writer);
        }
        // Skipped when ip is empty, keeping field numbers 1, 2 and 4 in order around it.
        if(ip != string.Empty)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(ip, writer);
        }
        if(port != default(uint))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteUInt32(port, writer);
        }
    }
  }

  /// <summary>
  /// Carries no fields; the receiver can tell it apart only by the message id set in the
  /// constructor.
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name=@"MsgRequestLeaveDungeon")]
  public class MsgRequestLeaveDungeon : global::ProtoBuf.Net.Msg {
      public MsgRequestLeaveDungeon()
      {
          @_MsgId = 3370057849;
      }
      
    public override void Read(global::ProtoBuf.ProtoReader reader)
    {
    }
    
    /// <summary>
    /// Writes nothing, so the encoded body of this message is always empty.
    /// </summary>
    public override void Write(global::ProtoBuf.ProtoWriter writer)
    {
    }
  }

  /// <summary>
  /// Carries only a failure text; an empty failreason produces an empty body.
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name=@"MsgResponseLeaveDungeon")]
  public class MsgResponseLeaveDungeon : global::ProtoBuf.Net.Msg {
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"failreason", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string failreason = string.Empty;

      public MsgResponseLeaveDungeon()
      {
          @_MsgId = 967366690;
      }
      
    public override void Read(global::ProtoBuf.ProtoReader reader)
    {
      int i;
      while ((i = reader.ReadFieldHeader()) > 0)
        switch (i)
        {
                    case 1:
                            failreason = reader.ReadString();
                            break;

              default: 
          reader.SkipField();
          break;

        }


    }
    
    public override void Write(global::ProtoBuf.ProtoWriter writer)
    {
        if(failreason != string.Empty)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(failreason, writer);
        }
    }
  }

  /// <summary>
  /// Aggregates three repeated fields, two of them lists of sub-messages and one a list of numbers,
  /// all filled by appending during Read.
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name=@"MsgNotifyPlayerAdd")]
  public class MsgNotifyPlayerAdd : global::ProtoBuf.Net.Msg {
    /// <summary>
    /// Readonly reference to a list created with the instance; Read adds to it and never clears it,
    /// so calling Read twice on one instance accumulates both sets of entries.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public readonly global::System.Collections.Generic.List<DungeonPlayerInfo> data = new global::System.Collections.Generic.List<DungeonPlayerInfo>();

    /// <summary>
    /// Repeated unsigned numbers that may arrive packed or unpacked; see the two branches of case 2
    /// in Read.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"destroyed_items", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public readonly global::System.Collections.Generic.List<uint> destroyed_items = new global::System.Collections.Generic.List<uint>();

    /// <summary>
    /// Each element is a PickItemInfo decoded through its own Read inside a sub-item frame.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"pick_items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public readonly global::System.Collections.Generic.List<PickItemInfo> pick_items = new global::System.Collections.Generic.List<PickItemInfo>();

      public MsgNotifyPlayerAdd()
      {
          @_MsgId = 70740378;
      }
      
    /// <summary>
    /// Repeated fields may show up as several separate runs of the same number; each run re-enters
    /// its case from the outer loop and appends, so all runs end up in one list in arrival order.
    /// </summary>
    public override void Read(global::ProtoBuf.ProtoReader reader)
    {
      int i;
      while ((i = reader.ReadFieldHeader()) > 0)
        switch (i)
        {
                    case 1:
            // Saved so the do-while can keep consuming elements only while the next header carries
            // this same field number.
            int dataField = reader.FieldNumber;
            // The outer loop has already consumed the first header, so the body runs once before
            // TryReadFieldHeader is tried; that call consumes the next header only when its number
            // matches and otherwise leaves it for the outer loop.
            do {
            // Opens the length-delimited frame so the nested Read sees the element's bytes as a
            // whole message that ends at its length.
            global::ProtoBuf.SubItemToken dataToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
            var dataItem = new DungeonPlayerInfo();
            // The element's own header loop ends when ReadFieldHeader reaches the frame's end,
            // leaving the reader positioned for EndSubItem.
            dataItem.Read(reader);
            data.Add(dataItem);
            // Must pair with the StartSubItem token above; closing the frame restores the outer
            // message's limits before the next header is read.
            global::ProtoBuf.ProtoReader.EndSubItem(dataToken, reader);
            } while (reader.TryReadFieldHeader(dataField));
            break;
                    case 2:
                        // A length-delimited wire type here means the packed form, where one
                        // header is followed by a byte length and back-to-back varints.
                        if (reader.WireType == global::ProtoBuf.WireType.String) {
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            // Keeps reading varints while bytes remain inside the packed block.
                            // Example: header 0x12, length 0x02, bytes 0x05 0x07 appends 5 then 7.
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader))
                            {
                                destroyed_items.Add(reader.ReadUInt32());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        }
                        else {
                            // Unpacked form: each value has its own varint header with this field
                            // number, read in the same do-while pattern as the sub-message lists.
                            int destroyedField = reader.FieldNumber;
                            do
                            {
                                destroyed_items.Add(reader.ReadUInt32());
                            } while (reader.TryReadFieldHeader(destroyedField));
                        }
                        break;
                    case 3:
            // Same run-reading pattern as case 1, but each element is a PickItemInfo.
            int pickField = reader.FieldNumber;
            do {
            global::ProtoBuf.SubItemToken pickToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
            var pickItem = new PickItemInfo();
            pickItem.Read(reader);
            pick_items.Add(pickItem);
            global::ProtoBuf.ProtoReader.EndSubItem(pickToken, reader);
            } while (reader.TryReadFieldHeader(pickField));
            break;

              default: 
          reader.SkipField();
          break;

        }


    }
    
    /// <summary>
    /// Writes each list in field-number order, one header per element, so an empty list adds no
    /// bytes and the receiving Read loop handles each element as its own field.
    /// </summary>
    public override void Write(global::ProtoBuf.ProtoWriter writer)
    {
            if(data != null)
            {
                foreach(var data_elem in data)
                {
                    // Sub-message elements use the length-delimited wire type; StartSubItem and
                    // EndSubItem around the element's Write produce the length prefix.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                    var token = global::ProtoBuf.ProtoWriter.StartSubItem(data_elem, writer);
                    data_elem.Write(writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
            if(destroyed_items != null)
            {
                foreach(var destroyed_items_elem in destroyed_items)
                {
                    // Written unpacked, one varint header per value, even though Read also accepts
                    // the packed form. Example: values 5 and 7 encode as 0x10 0x05 0x10 0x07.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteUInt32(destroyed_items_elem, writer);
                }
            }
            if(pick_items != null)
            {
                foreach(var pick_items_elem in pick_items)
                {
                    // Each PickItemInfo is written as its own framed sub-message, skipping its
                    // zero fields exactly as when it is sent alone.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                    var token = global::ProtoBuf.ProtoWriter.StartSubItem(pick_items_elem, writer);
                    pick_items_elem.Write(writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
    }
  }

  /// <summary>
  /// Carries one number, with the same zero-means-absent rule as the other single-field messages.
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name=@"MsgNotifyPlayerLeave")]
  public class MsgNotifyPlayerLeave : global::ProtoBuf.Net.Msg {
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"playerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint playerid;

      public MsgNotifyPlayerLeave()
      {
          @_MsgId = 4232283964;
      }
      
    public override void Read(global::ProtoBuf.ProtoReader reader)
    {
      int i;
      while ((i = reader.ReadFieldHeader()) > 0)
        switch (i)
        {
                    case 1:
                            playerid = reader.ReadUInt32();
                            break;

              default: 
          reader.SkipField();
          break;

        }


    }
    
    public override void Write(global::ProtoBuf.ProtoWriter writer)
    {
        // A zero playerid produces an empty body, which reads back as zero.
        if(playerid != default(uint))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteUInt32(playerid, writer);
        }
    }
  }

    #endregion

}
