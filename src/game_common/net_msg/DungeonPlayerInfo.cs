/*
 * Defines one protobuf message that carries a player's dungeon record: identifiers, a nested
 * TankData, position and facing, signed resource counters, unsigned match statistics, uint lists
 * and TimeData lists. The class derives from the library's message base, stamps its message id in
 * the constructor, and serializes itself by hand through Read and Write. Write walks the fields in
 * ascending tag order and emits a scalar only when it differs from its initializer, and emits
 * every list entry under its own header. Read consumes field headers until the message ends,
 * assigning scalars and appending to lists. Read skips unknown tags, and fields missing from the
 * stream keep their initial values, so both ends must share the same defaults.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
namespace game_common.net_msg {
  
  /// <summary>
  /// The contract name ties the class to the "DungeonPlayerInfo" message. Every field's tag number
  /// below must match its case in Read and its header in Write, or the message will not round-trip.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DungeonPlayerInfo")]
  public class DungeonPlayerInfo : ProtoBuf.Net.Msg {
    /// <summary>
    /// Each new instance carries its message id from construction, so a freshly built message can
    /// be sent without setting anything else.
    /// </summary>
    public DungeonPlayerInfo() {
      // _MsgId comes from the Msg base class and is not otherwise touched here. Changing this
      // constant changes which message id the instance reports.
      _MsgId = 186253294;
    }
    /// <summary>
    /// This uint uses 0 as "unset": Write skips 0, so a real value of 0 is never transmitted, and
    /// the receiver reads it back as the same default.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint player_id = default(uint);
    
    /// <summary>
    /// A null tankdata means the field is absent. Write emits it only when non-null, and Read
    /// creates an instance on first sight.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"tankdata", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public TankData tankdata = null;
    
    /// <summary>
    /// The list is readonly and initialised here, so it is never null; callers change its contents
    /// rather than replace it. Read appends without clearing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"buf_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public readonly global::System.Collections.Generic.List<uint> buf_type = new global::System.Collections.Generic.List<uint>();
    
    /// <summary>
    /// The position and facing floats use -1 as their "unset" value and are sent as 4-byte Fixed32.
    /// A coordinate that is exactly -1 therefore cannot be sent and reads back as the default.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"pos_x", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue((float)-1)]
    public float pos_x = (float)-1;
    
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"pos_z", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue((float)-1)]
    public float pos_z = (float)-1;
    
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"face_x", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue((float)-1)]
    public float face_x = (float)-1;
    
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"face_z", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue((float)-1)]
    public float face_z = (float)-1;
    
    /// <summary>
    /// The signed fields from here to energy default to -1 rather than 0, so 0 is sent explicitly
    /// and only -1 is suppressed. They use standard protobuf int32 varints, so any other negative
    /// value costs ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"born_place", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((int)-1)]
    public int born_place = (int)-1;
    
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((int)-1)]
    public int hp = (int)-1;
    
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((int)-1)]
    public int state = (int)-1;
    
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((int)-1)]
    public int gold = (int)-1;
    
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((int)-1)]
    public int score = (int)-1;
    
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((int)-1)]
    public int coin = (int)-1;
    
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"energy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((int)-1)]
    public int energy = (int)-1;
    
    /// <summary>
    /// An empty name is treated as absent: Write compares against "" and sends nothing for it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name = "";
    
    /// <summary>
    /// The unsigned counters and ids from here through camp all default to 0 and are omitted by
    /// Write when 0. The initializer, the DefaultValue attribute and the comparison in Write must
    /// be changed together.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"destroy_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint destroy_count = default(uint);
    
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"dead_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint dead_count = default(uint);
    
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"add_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint add_score = default(uint);
    
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"add_gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint add_gold = default(uint);
    
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"add_coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint add_coin = default(uint);
    
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"add_energy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint add_energy = default(uint);
    
    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"fire_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint fire_count = default(uint);
    
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"hit_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint hit_count = default(uint);
    
    [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"hit_rate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint hit_rate = default(uint);
    
    [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint exp = default(uint);
    
    [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name=@"controll_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint controll_id = default(uint);
    
    [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint level = default(uint);
    
    [global::ProtoBuf.ProtoMember(28, IsRequired = false, Name=@"damagesum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint damagesum = default(uint);
    
    [global::ProtoBuf.ProtoMember(29, IsRequired = false, Name=@"hitman_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint hitman_id = default(uint);
    
    [global::ProtoBuf.ProtoMember(30, IsRequired = false, Name=@"camp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint camp = default(uint);
    
    /// <summary>
    /// Repeated TimeData entries, each written as its own length-delimited sub-message under tag
    /// 31. Like the other lists, it is readonly and only grows during Read.
    /// </summary>
    [global::ProtoBuf.ProtoMember(31, Name=@"bagdata", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public readonly global::System.Collections.Generic.List<TimeData> bagdata = new global::System.Collections.Generic.List<TimeData>();
    
    /// <summary>
    /// guildname follows the same rule as name: "" means absent and is never written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(32, IsRequired = false, Name=@"guildname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string guildname = "";
    
    /// <summary>
    /// medal has the same layout as bagdata under tag 33. Each entry is read into a fresh TimeData,
    /// so no entries are shared between lists.
    /// </summary>
    [global::ProtoBuf.ProtoMember(33, Name=@"medal", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public readonly global::System.Collections.Generic.List<TimeData> medal = new global::System.Collections.Generic.List<TimeData>();
    
    /// <summary>
    /// These three counters return to the -1 default used by the earlier signed fields, so 0 is
    /// transmitted while -1 is not.
    /// </summary>
    [global::ProtoBuf.ProtoMember(34, IsRequired = false, Name=@"goldammo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((int)-1)]
    public int goldammo = (int)-1;
    
    [global::ProtoBuf.ProtoMember(35, IsRequired = false, Name=@"repairkit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((int)-1)]
    public int repairkit = (int)-1;
    
    [global::ProtoBuf.ProtoMember(36, IsRequired = false, Name=@"smokeammo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((int)-1)]
    public int smokeammo = (int)-1;
    
    [global::ProtoBuf.ProtoMember(37, IsRequired = false, Name=@"head_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint head_type = default(uint);
    
    /// <summary>
    /// rewardtype is handled exactly like buf_type: Read accepts packed or unpacked input, and
    /// Write emits one unpacked entry per value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(38, Name=@"rewardtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public readonly global::System.Collections.Generic.List<uint> rewardtype = new global::System.Collections.Generic.List<uint>();
    
    [global::ProtoBuf.ProtoMember(39, IsRequired = false, Name=@"viplevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint viplevel = default(uint);
  
    /// <summary>
    /// Read fills this instance from the reader's current position and merges into whatever state
    /// is already present. Scalars are overwritten and lists are appended, so a reused instance
    /// should be cleared before reading.
    /// </summary>
    public override void Read(ProtoBuf.ProtoReader reader)
    {
      int tag;
      // ReadFieldHeader returns 0 at the end of the message or of the enclosing sub-item, which
      // ends the loop. Fields may arrive in any order and may repeat; for a repeated scalar, the
      // last value wins.
      while((tag = reader.ReadFieldHeader()) > 0)
        switch(tag)
        {
          case 1: player_id = reader.ReadUInt32(); break;
          case 2:
            // The token bounds the nested message, so tankdata.Read stops at its own length.
            // EndSubItem then restores the outer limit; skipping it would desynchronise the rest
            // of the read.
            var subItemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
              // An existing tankdata is reused rather than replaced, so a second occurrence of tag
              // 2 merges into the first.
              if (tankdata == null) tankdata = new TankData();
              tankdata.Read(reader);
            ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
            break;
          case 3:
            // A length-delimited wire type here means the uints are packed: one length prefix,
            // then consecutive varints until HasSubValue reports the sub-item is exhausted. For
            // example, bytes 0A 03 01 02 05 hold three entries, 1, 2 and 5.
            if(reader.WireType == global::ProtoBuf.WireType.String)
            {
              var len = ProtoBuf.ProtoReader.StartSubItem(reader);
              while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
                buf_type.Add(reader.ReadUInt32());
              ProtoBuf.ProtoReader.EndSubItem(len, reader);
            }
            else
            {
              // Otherwise each value has its own header. TryReadFieldHeader consumes the next
              // header only when it repeats this field number, so a run of entries is read in one
              // pass. Non-adjacent entries come back through the outer loop and are appended as
              // well.
              var __key = reader.FieldNumber;
              do {
                buf_type.Add(reader.ReadUInt32());
              } while (reader.TryReadFieldHeader(__key));
            }
            break;
          case 4: pos_x = reader.ReadSingle(); break;
          case 5: pos_z = reader.ReadSingle(); break;
          case 6: face_x = reader.ReadSingle(); break;
          case 7: face_z = reader.ReadSingle(); break;
          case 8: born_place = reader.ReadInt32(); break;
          case 9: hp = reader.ReadInt32(); break;
          case 10: state = reader.ReadInt32(); break;
          case 11: gold = reader.ReadInt32(); break;
          case 12: score = reader.ReadInt32(); break;
          case 13: coin = reader.ReadInt32(); break;
          case 14: energy = reader.ReadInt32(); break;
          case 15: name = reader.ReadString(); break;
          case 16: destroy_count = reader.ReadUInt32(); break;
          case 17: dead_count = reader.ReadUInt32(); break;
          case 18: add_score = reader.ReadUInt32(); break;
          case 19: add_gold = reader.ReadUInt32(); break;
          case 20: add_coin = reader.ReadUInt32(); break;
          case 21: add_energy = reader.ReadUInt32(); break;
          case 22: fire_count = reader.ReadUInt32(); break;
          case 23: hit_count = reader.ReadUInt32(); break;
          case 24: hit_rate = reader.ReadUInt32(); break;
          case 25: exp = reader.ReadUInt32(); break;
          case 26: controll_id = reader.ReadUInt32(); break;
          case 27: level = reader.ReadUInt32(); break;
          case 28: damagesum = reader.ReadUInt32(); break;
          case 29: hitman_id = reader.ReadUInt32(); break;
          case 30: camp = reader.ReadUInt32(); break;
          case 31:
            // Repeated message fields are never packed: each entry is its own length-delimited
            // sub-item. The loop keeps reading while the next header repeats field 31.
            var bagdataKey = reader.FieldNumber;
            do {
              var bagdataToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                // A fresh TimeData per entry keeps entries independent. Each entry is bounded by
                // its own token, just as tankdata is.
                var bagdataItem = new TimeData();
                bagdataItem.Read(reader);
                bagdata.Add(bagdataItem);
              ProtoBuf.ProtoReader.EndSubItem(bagdataToken, reader);
            } while (reader.TryReadFieldHeader(bagdataKey));
            break;
          case 32: guildname = reader.ReadString(); break;
          case 33:
            // Same pattern as bagdata, for field 33.
            var medalKey = reader.FieldNumber;
            do {
              var medalToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                var medalItem = new TimeData();
                medalItem.Read(reader);
                medal.Add(medalItem);
              ProtoBuf.ProtoReader.EndSubItem(medalToken, reader);
            } while (reader.TryReadFieldHeader(medalKey));
            break;
          case 34: goldammo = reader.ReadInt32(); break;
          case 35: repairkit = reader.ReadInt32(); break;
          case 36: smokeammo = reader.ReadInt32(); break;
          case 37: head_type = reader.ReadUInt32(); break;
          case 38:
            if(reader.WireType == global::ProtoBuf.WireType.String)
            {
              var len = ProtoBuf.ProtoReader.StartSubItem(reader);
              while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
                rewardtype.Add(reader.ReadUInt32());
              ProtoBuf.ProtoReader.EndSubItem(len, reader);
            }
            else
            {
              var __key = reader.FieldNumber;
              do {
                rewardtype.Add(reader.ReadUInt32());
              } while (reader.TryReadFieldHeader(__key));
            }
            break;
          case 39: viplevel = reader.ReadUInt32(); break;
          // Unknown or newer tags are skipped using their wire type, so a message from a peer with
          // more fields still parses; the skipped data is dropped.
          default: reader.SkipField(); break;
        }
    }
  
    
    /// <summary>
    /// Write emits fields in ascending tag order, and each one only when it differs from its
    /// initializer. An instance that is still at its defaults produces an empty body.
    /// </summary>
    public override void Write(ProtoBuf.ProtoWriter writer)
    {
      // Tag 1 is a plain varint. It is written only for non-zero ids, in line with the receiver's
      // default.
      if(player_id != default(uint))
      {
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteUInt32(player_id, writer);
      }
      if(tankdata != null)
      {
        // The header declares a length-delimited field. StartSubItem and EndSubItem let the
        // library fill in the length prefix after tankdata has written its own fields.
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
        var subItemToken = ProtoBuf.ProtoWriter.StartSubItem(tankdata, writer);
        tankdata.Write(writer);
        ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
      }
      if(buf_type != null)
      {
        // Iterating with the List's struct enumerator directly avoids allocating an enumerator
        // object. Changing the list while Write is running makes MoveNext throw.
        global::System.Collections.Generic.List<uint>.Enumerator bufTypeEnumerator = buf_type.GetEnumerator();
          while(bufTypeEnumerator.MoveNext()) {
            uint bufTypeValue = bufTypeEnumerator.Current;
            // Each value gets its own Variant header (the unpacked form). Read accepts this as
            // well as the packed form.
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteUInt32(bufTypeValue, writer);
          }
      }
      // The exact float comparison means only a bit-for-bit -1 is suppressed. NaN compares unequal
      // to -1, so a NaN coordinate is still written.
      if(pos_x != (float)-1)
      {
      ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Fixed32, writer);
      ProtoBuf.ProtoWriter.WriteSingle(pos_x, writer);
      }
      if(pos_z != (float)-1)
      {
      ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Fixed32, writer);
      ProtoBuf.ProtoWriter.WriteSingle(pos_z, writer);
      }
      if(face_x != (float)-1)
      {
      ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Fixed32, writer);
      ProtoBuf.ProtoWriter.WriteSingle(face_x, writer);
      }
      if(face_z != (float)-1)
      {
      ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Fixed32, writer);
      ProtoBuf.ProtoWriter.WriteSingle(face_z, writer);
      }
      // Signed fields use WriteInt32 so that Read's ReadInt32 recovers negatives; writing them
      // through WriteUInt32 would change how negatives are encoded.
      if(born_place != (int)-1)
      {
      ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteInt32(born_place, writer);
      }
      if(hp != (int)-1)
      {
      ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteInt32(hp, writer);
      }
      if(state != (int)-1)
      {
      ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteInt32(state, writer);
      }
      if(gold != (int)-1)
      {
      ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteInt32(gold, writer);
      }
      if(score != (int)-1)
      {
      ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteInt32(score, writer);
      }
      if(coin != (int)-1)
      {
      ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteInt32(coin, writer);
      }
      if(energy != (int)-1)
      {
      ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteInt32(energy, writer);
      }
      // Only the empty string is suppressed here, which matches the "" initializer and the
      // DefaultValue attribute.
      if(name != "")
      {
      ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(name, writer);
      }
      if(destroy_count != default(uint))
      {
      ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteUInt32(destroy_count, writer);
      }
      if(dead_count != default(uint))
      {
      ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteUInt32(dead_count, writer);
      }
      if(add_score != default(uint))
      {
      ProtoBuf.ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteUInt32(add_score, writer);
      }
      if(add_gold != default(uint))
      {
      ProtoBuf.ProtoWriter.WriteFieldHeader(19, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteUInt32(add_gold, writer);
      }
      if(add_coin != default(uint))
      {
      ProtoBuf.ProtoWriter.WriteFieldHeader(20, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteUInt32(add_coin, writer);
      }
      if(add_energy != default(uint))
      {
      ProtoBuf.ProtoWriter.WriteFieldHeader(21, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteUInt32(add_energy, writer);
      }
      if(fire_count != default(uint))
      {
      ProtoBuf.ProtoWriter.WriteFieldHeader(22, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteUInt32(fire_count, writer);
      }
      if(hit_count != default(uint))
      {
      ProtoBuf.ProtoWriter.WriteFieldHeader(23, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteUInt32(hit_count, writer);
      }
      if(hit_rate != default(uint))
      {
      ProtoBuf.ProtoWriter.WriteFieldHeader(24, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteUInt32(hit_rate, writer);
      }
      if(exp != default(uint))
      {
      ProtoBuf.ProtoWriter.WriteFieldHeader(25, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteUInt32(exp, writer);
      }
      if(controll_id != default(uint))
      {
      ProtoBuf.ProtoWriter.WriteFieldHeader(26, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteUInt32(controll_id, writer);
      }
      if(level != default(uint))
      {
      ProtoBuf.ProtoWriter.WriteFieldHeader(27, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteUInt32(level, writer);
      }
      if(damagesum != default(uint))
      {
      ProtoBuf.ProtoWriter.WriteFieldHeader(28, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteUInt32(damagesum, writer);
      }
      if(hitman_id != default(uint))
      {
      ProtoBuf.ProtoWriter.WriteFieldHeader(29, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteUInt32(hitman_id, writer);
      }
      if(camp != default(uint))
      {
      ProtoBuf.ProtoWriter.WriteFieldHeader(30, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteUInt32(camp, writer);
      }
      // Each TimeData is framed as its own tag-31 sub-message. Read reassembles them in order
      // through its do-while loop.
      if(bagdata != null)
      {
        global::System.Collections.Generic.List<TimeData>.Enumerator bagdataEnumerator = bagdata.GetEnumerator();
          while(bagdataEnumerator.MoveNext()) {
            TimeData bagdataItem = bagdataEnumerator.Current;
            ProtoBuf.ProtoWriter.WriteFieldHeader(31, ProtoBuf.WireType.String, writer);
            var subItemToken = ProtoBuf.ProtoWriter.StartSubItem(bagdataItem, writer);
            bagdataItem.Write(writer);
            ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
          }
      }
      if(guildname != "")
      {
      ProtoBuf.ProtoWriter.WriteFieldHeader(32, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(guildname, writer);
      }
      // Medals are framed the same way as bagdata, under tag 33.
      if(medal != null)
      {
        global::System.Collections.Generic.List<TimeData>.Enumerator medalEnumerator = medal.GetEnumerator();
          while(medalEnumerator.MoveNext()) {
            TimeData medalItem = medalEnumerator.Current;
            ProtoBuf.ProtoWriter.WriteFieldHeader(33, ProtoBuf.WireType.String, writer);
            var subItemToken = ProtoBuf.ProtoWriter.StartSubItem(medalItem, writer);
            medalItem.Write(writer);
            ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
          }
      }
      // This returns to the -1 sentinel for the ammo and repair counters, so 0 is sent and -1 is
      // omitted.
      if(goldammo != (int)-1)
      {
      ProtoBuf.ProtoWriter.WriteFieldHeader(34, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteInt32(goldammo, writer);
      }
      if(repairkit != (int)-1)
      {
      ProtoBuf.ProtoWriter.WriteFieldHeader(35, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteInt32(repairkit, writer);
      }
      if(smokeammo != (int)-1)
      {
      ProtoBuf.ProtoWriter.WriteFieldHeader(36, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteInt32(smokeammo, writer);
      }
      if(head_type != default(uint))
      {
      ProtoBuf.ProtoWriter.WriteFieldHeader(37, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteUInt32(head_type, writer);
      }
      // Tag 38 values are written unpacked, one header each, like buf_type.
      if(rewardtype != null)
      {
        global::System.Collections.Generic.List<uint>.Enumerator rewardtypeEnumerator = rewardtype.GetEnumerator();
          while(rewardtypeEnumerator.MoveNext()) {
            uint rewardtypeValue = rewardtypeEnumerator.Current;
            ProtoBuf.ProtoWriter.WriteFieldHeader(38, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteUInt32(rewardtypeValue, writer);
          }
      }
      // viplevel is the highest tag. Any new field should take a fresh number and get a matching
      // case in Read and a block in Write.
      if(viplevel != default(uint))
      {
      ProtoBuf.ProtoWriter.WriteFieldHeader(39, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteUInt32(viplevel, writer);
      }
    }
  }
  

}
