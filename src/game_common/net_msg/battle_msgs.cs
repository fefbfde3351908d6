/*
 * Defines battle network messages that carry per-frame player state, pick-up items, dungeon player
 * records and hit results. Each message encodes and decodes itself field by field through
 * ProtoBuf's ProtoReader and ProtoWriter. PlayerFrameSyncInfo is the building block:
 * MsgRequestFrameSync wraps a list of them, and MsgNotifyFrameSync pairs such a list with
 * DungeonPlayerInfo updates, nesting each element as a length-delimited sub-message. Write emits
 * fields in ascending field-number order and omits any scalar still at its declared default, while
 * Read loops over whatever headers arrive, in any order, until the reader reports zero. Each class
 * sets its own fixed _MsgId in its constructor.
 */
using System.Collections.Generic;
using ProtoBuf;
using game_common.net_common;


namespace game_common.net_msg
{

/// <summary>
/// One player's state for one frame, in 32 tagged fields. All are unsigned varints except
/// collide_count, which is a zigzag signed int, and buf_type, which is a repeated list. The tag
/// numbers in the attributes, the case labels in Read and the headers in Write must stay identical;
/// if one changes without the others, values land in the wrong field or are skipped.
/// </summary>
[global::ProtoBuf.ProtoContract(Name=@"PlayerFrameSyncInfo"), global::System.Serializable]
public class PlayerFrameSyncInfo : global::ProtoBuf.Net.Msg{
    /// <summary>
    /// Assigns this class's fixed _MsgId, which differs from each of the five other values set by
    /// the constructors below.
    /// </summary>
    public PlayerFrameSyncInfo() { _MsgId=1666037336; }
  /// <summary>
  /// Like every uint field here, 0 doubles as absent. Write skips a 0, and Read leaves the field
  /// untouched when the tag is missing, so on a fresh instance a sent 0 and an unsent field look
  /// the same.
  /// </summary>
  [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"frameid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue((uint) 0)]
  public uint frameid;
  [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"playerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue(default(uint))]
  public uint playerid;
  /// <summary>
  /// Positions and facings travel as unsigned varints, so their size grows with magnitude: 100 fits
  /// in one byte, 300 needs two, and anything at or above 2^28 needs five.
  /// </summary>
  [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"posx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue((uint) 0)]
  public uint posx;
  [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"posz", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue((uint) 0)]
  public uint posz;
  [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"facex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue((uint) 0)]
  public uint facex;
  [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"facez", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue(default(uint))]
  public uint facez;
  [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"cmd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue((uint) 0)]
  public uint cmd;
  [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"fire", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue((uint) 0)]
  public uint fire;
  [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"targetid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue((uint) 0)]
  public uint targetid;
  [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"target_posx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue((uint) 0)]
  public uint target_posx;
  [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"target_posz", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue((uint) 0)]
  public uint target_posz;
  [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"target_facex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue((uint) 0)]
  public uint target_facex;
  [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"target_facez", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue((uint) 0)]
  public uint target_facez;
  /// <summary>
  /// collide_x and collide_z use the ordinary 0 default and plain varints, unlike collide_count
  /// below, which uses -1 and zigzag.
  /// </summary>
  [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"collide_x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue((uint) 0)]
  public uint collide_x;
  [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"collide_z", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue(default(uint))]
  public uint collide_z;
  /// <summary>
  /// This is the only signed field and the only one whose default is -1 rather than 0. The
  /// initializer, the DefaultValue attribute and the comparison in Write must all stay -1 together.
  /// A fresh instance that receives no field 16 reads as -1, and a value of 0 is sent explicitly.
  /// Tags from 16 up need a two-byte header, since (16 &lt;&lt; 3) | 0 = 128 no longer fits in
  /// seven bits.
  /// </summary>
  [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"collide_count", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
  [global::System.ComponentModel.DefaultValue((int)-1)]
  public int collide_count = (int)-1;
  [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"pick_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue((uint) 0)]
  public uint pick_id;
  [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"hit_accurate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue((uint) 0)]
  public uint hit_accurate;
  [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"hit_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue((uint) 0)]
  public uint hit_type;
  [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"aim_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue((uint) 0)]
  public uint aim_id;
  [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"gun_facex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue((uint) 0)]
  public uint gun_facex;
  [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"gun_facez", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue((uint) 0)]
  public uint gun_facez;
  [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"gun_face_flag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue((uint) 0)]
  public uint gun_face_flag;
  [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"hit_position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue((uint) 0)]
  public uint hit_position;
  [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"uesgoldammo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue(default(uint))]
  public uint uesgoldammo;
  [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name=@"int1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue(default(uint))]
  public uint int1;
  [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name=@"int2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue(default(uint))]
  public uint int2;
  [global::ProtoBuf.ProtoMember(28, IsRequired = false, Name=@"int3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue((uint) 0)]
  public uint int3;
  [global::ProtoBuf.ProtoMember(29, IsRequired = false, Name=@"int4", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue((uint) 0)]
  public uint int4;
  [global::ProtoBuf.ProtoMember(30, IsRequired = false, Name=@"int5", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue(default(uint))]
  public uint int5;
  /// <summary>
  /// The list has no default value and is readonly, so the same list instance persists. Read only
  /// appends to it, so decoding into an instance that already holds items adds to them instead of
  /// replacing them.
  /// </summary>
  [global::ProtoBuf.ProtoMember(31, Name=@"buf_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  public readonly List<uint> buf_type = new List<uint>();
  /// <summary>
  /// itemid has the highest tag, 32, so Write emits it last, after every buf_type entry.
  /// </summary>
  [global::ProtoBuf.ProtoMember(32, IsRequired = false, Name=@"itemid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue(default(uint))]
  public uint itemid;
  /// <summary>
  /// Decodes fields until ReadFieldHeader returns 0, which happens at the end of the input or, when
  /// this object is nested, at the end of the bounds set by the caller's StartSubItem. Fields are
  /// only assigned and never reset first, so any field absent from the input keeps whatever value
  /// the instance already had.
  /// </summary>
  public override void Read(ProtoBuf.ProtoReader reader) {
    int key;
    while ((key = reader.ReadFieldHeader()) > 0)
      switch (key)
      {
        case 1: frameid = reader.ReadUInt32(); break;
        case 2: playerid = reader.ReadUInt32(); break;
        case 3: posx = reader.ReadUInt32(); break;
        case 4: posz = reader.ReadUInt32(); break;
        case 5: facex = reader.ReadUInt32(); break;
        case 6: facez = reader.ReadUInt32(); break;
        case 7: cmd = reader.ReadUInt32(); break;
        case 8: fire = reader.ReadUInt32(); break;
        case 9: targetid = reader.ReadUInt32(); break;
        case 10: target_posx = reader.ReadUInt32(); break;
        case 11: target_posz = reader.ReadUInt32(); break;
        case 12: target_facex = reader.ReadUInt32(); break;
        case 13: target_facez = reader.ReadUInt32(); break;
        case 14: collide_x = reader.ReadUInt32(); break;
        case 15: collide_z = reader.ReadUInt32(); break;
        // Field 16 is written with SignedVariant, so Hint switches ReadInt32 to zigzag decoding:
        // wire value 1 becomes -1, 3 becomes -2 and 4 becomes 2. Without the hint, the raw varint
        // would be taken as a plain two's-complement number.
        case 16: reader.Hint(WireType.SignedVariant); collide_count = reader.ReadInt32(); break;
        case 17: pick_id = reader.ReadUInt32(); break;
        case 18: hit_accurate = reader.ReadUInt32(); break;
        case 19: hit_type = reader.ReadUInt32(); break;
        case 20: aim_id = reader.ReadUInt32(); break;
        case 21: gun_facex = reader.ReadUInt32(); break;
        case 22: gun_facez = reader.ReadUInt32(); break;
        case 23: gun_face_flag = reader.ReadUInt32(); break;
        case 24: hit_position = reader.ReadUInt32(); break;
        case 25: uesgoldammo = reader.ReadUInt32(); break;
        case 26: int1 = reader.ReadUInt32(); break;
        case 27: int2 = reader.ReadUInt32(); break;
        case 28: int3 = reader.ReadUInt32(); break;
        case 29: int4 = reader.ReadUInt32(); break;
        case 30: int5 = reader.ReadUInt32(); break;
        // Accepts both repeated encodings. One is a length-delimited block of back-to-back varints
        // (packed form); the other is one field-31 varint per element, which is what Write
        // produces. For [3, 7], the packed form is one header, a length of 2, then bytes 3 and 7;
        // the unpacked form is two headers, each followed by one byte.
        case 31: if (reader.WireType == ProtoBuf.WireType.String)
              {
                  // StartSubItem bounds the reader to the block's length, so HasSubValue turns
                  // false once all its varints are consumed. EndSubItem then returns the reader to
                  // the enclosing message.
                  SubItemToken st_rep = ProtoReader.StartSubItem(reader);
                  while (ProtoReader.HasSubValue(WireType.Variant, reader)) buf_type.Add(reader.ReadUInt32());
                  ProtoReader.EndSubItem(st_rep, reader);
              }
              else
              {
                  // TryReadFieldHeader consumes the next header only if it carries this same field
                  // number, so a run of consecutive buf_type entries is read in one loop. An entry
                  // that comes later, after other fields, reaches case 31 again and is appended as
                  // well.
                  int fieldNumber = reader.FieldNumber;
                  do
                  {
                      buf_type.Add(reader.ReadUInt32());
                  } while (reader.TryReadFieldHeader(fieldNumber));
              }
              break;
        case 32: itemid = reader.ReadUInt32(); break;
        // Unknown tags are skipped and not stored, so a later Write of this object drops them.
        default:
            reader.SkipField();
            break;
    }
  }
  
  /// <summary>
  /// Writes each field as a header and then its value, in ascending tag order, skipping scalars at
  /// their default. An all-default instance with an empty buf_type writes no bytes at all. Each
  /// uint goes out with WireType.Variant to match the ReadUInt32 calls in Read.
  /// </summary>
  public override void Write(ProtoBuf.ProtoWriter writer) {
    if(frameid != default(uint)) {
      ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(frameid, writer);
    }
    if(playerid != default(uint)) {
      ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(playerid, writer);
    }
    if(posx != default(uint)) {
      ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(posx, writer);
    }
    if(posz != default(uint)) {
      ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(posz, writer);
    }
    if(facex != default(uint)) {
      ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(facex, writer);
    }
    if(facez != default(uint)) {
      ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(facez, writer);
    }
    if(cmd != default(uint)) {
      ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(cmd, writer);
    }
    if(fire != default(uint)) {
      ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(fire, writer);
    }
    if(targetid != default(uint)) {
      ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(targetid, writer);
    }
    if(target_posx != default(uint)) {
      ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(target_posx, writer);
    }
    if(target_posz != default(uint)) {
      ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(target_posz, writer);
    }
    if(target_facex != default(uint)) {
      ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(target_facex, writer);
    }
    if(target_facez != default(uint)) {
      ProtoWriter.WriteFieldHeader(13, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(target_facez, writer);
    }
    if(collide_x != default(uint)) {
      ProtoWriter.WriteFieldHeader(14, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(collide_x, writer);
    }
    if(collide_z != default(uint)) {
      ProtoWriter.WriteFieldHeader(15, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(collide_z, writer);
    }
    // Compared against -1 rather than default(int), matching the field's initializer. The
    // SignedVariant header makes WriteInt32 apply zigzag, so -2 goes out as 3 and 0 goes out as 0.
    if(collide_count != (int)-1) {
      ProtoWriter.WriteFieldHeader(16, WireType.SignedVariant, writer);
      ProtoWriter.WriteInt32(collide_count, writer);
    }
    if(pick_id != default(uint)) {
      ProtoWriter.WriteFieldHeader(17, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(pick_id, writer);
    }
    if(hit_accurate != default(uint)) {
      ProtoWriter.WriteFieldHeader(18, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(hit_accurate, writer);
    }
    if(hit_type != default(uint)) {
      ProtoWriter.WriteFieldHeader(19, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(hit_type, writer);
    }
    if(aim_id != default(uint)) {
      ProtoWriter.WriteFieldHeader(20, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(aim_id, writer);
    }
    if(gun_facex != default(uint)) {
      ProtoWriter.WriteFieldHeader(21, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(gun_facex, writer);
    }
    if(gun_facez != default(uint)) {
      ProtoWriter.WriteFieldHeader(22, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(gun_facez, writer);
    }
    if(gun_face_flag != default(uint)) {
      ProtoWriter.WriteFieldHeader(23, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(gun_face_flag, writer);
    }
    if(hit_position != default(uint)) {
      ProtoWriter.WriteFieldHeader(24, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(hit_position, writer);
    }
    if(uesgoldammo != default(uint)) {
      ProtoWriter.WriteFieldHeader(25, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(uesgoldammo, writer);
    }
    if(int1 != default(uint)) {
      ProtoWriter.WriteFieldHeader(26, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(int1, writer);
    }
    if(int2 != default(uint)) {
      ProtoWriter.WriteFieldHeader(27, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(int2, writer);
    }
    if(int3 != default(uint)) {
      ProtoWriter.WriteFieldHeader(28, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(int3, writer);
    }
    if(int4 != default(uint)) {
      ProtoWriter.WriteFieldHeader(29, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(int4, writer);
    }
    if(int5 != default(uint)) {
      ProtoWriter.WriteFieldHeader(30, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(int5, writer);
    }
    // Each element gets its own field-31 header (unpacked form), which Read handles in its
    // non-String branch. An empty list writes nothing, and an empty list is also what a reader
    // sees when the field is absent.
    if (buf_type != null)
    {
        foreach(uint buf_typeItem in buf_type) {
          ProtoWriter.WriteFieldHeader(31, WireType.Variant, writer);
          ProtoWriter.WriteUInt32(buf_typeItem, writer);
    }
    }
    if(itemid != default(uint)) {
      ProtoWriter.WriteFieldHeader(32, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(itemid, writer);
    }
  }

}
  
/// <summary>
/// A batch of frame records under repeated field 1. There are no scalar fields, so the message's
/// content is entirely the list, and an empty list encodes to zero bytes.
/// </summary>
[global::ProtoBuf.ProtoContract(Name=@"MsgRequestFrameSync"), global::System.Serializable]
public class MsgRequestFrameSync : global::ProtoBuf.Net.Msg{
    public MsgRequestFrameSync() { _MsgId=3535550608;}

  /// <summary>
  /// Readonly and never replaced; Read appends decoded entries to whatever the list already holds.
  /// </summary>
  [global::ProtoBuf.ProtoMember(1, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
  public readonly List<PlayerFrameSyncInfo> data = new List<PlayerFrameSyncInfo>();
  /// <summary>
  /// Each field-1 occurrence is one length-delimited PlayerFrameSyncInfo; occurrences become list
  /// entries in the order they arrive.
  /// </summary>
  public override void Read(ProtoBuf.ProtoReader reader) {
    int key;
    while ((key = reader.ReadFieldHeader()) > 0)
      switch (key)
      {
        case 1: // data
              {
                  int fieldNumber = reader.FieldNumber;
                  do
                  {
                      // StartSubItem confines the nested Read to this entry's bytes, so that
                      // entry's field loop stops at its own end instead of consuming the outer
                      // message. EndSubItem must follow to restore the outer bounds before the
                      // next header is tried.
                      SubItemToken token = ProtoReader.StartSubItem(reader);
                      // Each entry is a fresh instance, so every element starts with collide_count
                      // at -1 and its other scalars at 0, whatever earlier entries held.
                      var newItem = new PlayerFrameSyncInfo();
                      newItem.Read(reader);
                      data.Add(newItem);
                      ProtoReader.EndSubItem(token, reader);
                  } while (reader.TryReadFieldHeader(fieldNumber));
              }
              break;
        default:
            reader.SkipField();
            break;
    }
  }
  
  /// <summary>
  /// Each element is written as header 1 with the String wire type, then StartSubItem, the
  /// element's own Write, then EndSubItem. Together these produce the length prefix that Read's
  /// StartSubItem expects, so the order of these four calls must not change.
  /// </summary>
  public override void Write(ProtoBuf.ProtoWriter writer) {
    if (data != null)
    {
        foreach(PlayerFrameSyncInfo dataItem in data) {
          ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
          SubItemToken token = ProtoWriter.StartSubItem(dataItem, writer);
              dataItem.Write(writer);
              ProtoWriter.EndSubItem(token, writer);
    }
    }
  }

}
 /// <summary>
 /// Carries frame records in field 1 and DungeonPlayerInfo updates in field 2. Both are repeated
 /// sub-messages, handled with the same header, StartSubItem, Read or Write, then EndSubItem
 /// pattern as MsgRequestFrameSync.
 /// </summary>
 [global::ProtoBuf.ProtoContract(Name=@"MsgNotifyFrameSync"), global::System.Serializable]
public class MsgNotifyFrameSync : global::ProtoBuf.Net.Msg{
    public MsgNotifyFrameSync() { _MsgId=2095460527;}
  [global::ProtoBuf.ProtoMember(1, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
  public readonly List<PlayerFrameSyncInfo> data = new List<PlayerFrameSyncInfo>();
  
  [global::ProtoBuf.ProtoMember(2, Name=@"player_update", DataFormat = global::ProtoBuf.DataFormat.Default)]
  public readonly List<DungeonPlayerInfo> player_update = new List<DungeonPlayerInfo>();
  public override void Read(ProtoBuf.ProtoReader reader) {
    int key;
    while ((key = reader.ReadFieldHeader()) > 0)
      switch (key)
      {
        case 1: // data
              {
                  int fieldNumber = reader.FieldNumber;
                  do
                  {
                      SubItemToken token = ProtoReader.StartSubItem(reader);
                      var newItem = new PlayerFrameSyncInfo();
                      newItem.Read(reader);
                      data.Add(newItem);
                      ProtoReader.EndSubItem(token, reader);
                  } while (reader.TryReadFieldHeader(fieldNumber));
              }
              break;
        // Uses the same sub-item loop as field 1 but builds DungeonPlayerInfo objects, whose own
        // Read decodes each entry's contents within the bounds set here.
        case 2: // player_update
              {
                  int fieldNumber = reader.FieldNumber;
                  do
                  {
                      SubItemToken token = ProtoReader.StartSubItem(reader);
                      var newItem = new DungeonPlayerInfo();
                      newItem.Read(reader);
                      player_update.Add(newItem);
                      ProtoReader.EndSubItem(token, reader);
                  } while (reader.TryReadFieldHeader(fieldNumber));
              }
              break;
        default:
            reader.SkipField();
            break;
    }
  }
  
  /// <summary>
  /// Writes all of data before any of player_update, so every field-1 entry precedes every field-2
  /// entry on the wire. Read would still accept them interleaved, keeping each list's own order.
  /// </summary>
  public override void Write(ProtoBuf.ProtoWriter writer) {
    if (data != null)
    {
        foreach(PlayerFrameSyncInfo dataItem in data) {
          ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
          SubItemToken token = ProtoWriter.StartSubItem(dataItem, writer);
              dataItem.Write(writer);
              ProtoWriter.EndSubItem(token, writer);
    }
    }
    if (player_update != null)
    {
        foreach(DungeonPlayerInfo player_updateItem in player_update) {
          ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
          // This is a separate token variable because the one from the first loop is still in
          // scope in this method.
          SubItemToken token1 = ProtoWriter.StartSubItem(player_updateItem, writer);
              player_updateItem.Write(writer);
              ProtoWriter.EndSubItem(token1, writer);
    }
    }
  }

}
 /// <summary>
 /// Wraps one optional PickItemInfo under field 1. A null value means absent and writes nothing.
 /// </summary>
 [global::ProtoBuf.ProtoContract(Name=@"MsgNotifyAddPickItem"), global::System.Serializable]
public class MsgNotifyAddPickItem : global::ProtoBuf.Net.Msg{
    public MsgNotifyAddPickItem() { _MsgId=3484684306;}
  [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
  [global::System.ComponentModel.DefaultValue(null)]
  public PickItemInfo data;
  public override void Read(ProtoBuf.ProtoReader reader) {
    int key;
    while ((key = reader.ReadFieldHeader()) > 0)
      switch (key)
      {
        case 1: // data
            SubItemToken token = ProtoReader.StartSubItem(reader);
            // If data already exists, from an earlier field-1 occurrence or from before Read was
            // called, it is reused and new values are read over it. This merges fields instead of
            // replacing the object, and fields not present in the new bytes keep their old values.
            if (data == null){
                data = new PickItemInfo();
            }
            data.Read(reader);
            ProtoReader.EndSubItem(token, reader);
            break;
        default:
            reader.SkipField();
            break;
    }
  }
  
  /// <summary>
  /// Writes nothing when data is null. Otherwise it nests data as a length-delimited sub-message,
  /// the same shape Read unwraps.
  /// </summary>
  public override void Write(ProtoBuf.ProtoWriter writer) {
    if(data != null) {
      ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
      SubItemToken token = ProtoWriter.StartSubItem(data, writer);
          data.Write(writer);
          ProtoWriter.EndSubItem(token, writer);
    }
  }

}
 /// <summary>
 /// Has the same single optional nested shape as MsgNotifyAddPickItem, holding one
 /// DungeonPlayerInfo in field 1.
 /// </summary>
 [global::ProtoBuf.ProtoContract(Name=@"MsgNotifyDungeonPlayerInfo"), global::System.Serializable]
public class MsgNotifyDungeonPlayerInfo : global::ProtoBuf.Net.Msg{
    public MsgNotifyDungeonPlayerInfo() { _MsgId=643925383;}
  [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
  [global::System.ComponentModel.DefaultValue(null)]
  public DungeonPlayerInfo data;
  public override void Read(ProtoBuf.ProtoReader reader) {
    int key;
    while ((key = reader.ReadFieldHeader()) > 0)
      switch (key)
      {
        case 1: // data
            SubItemToken token = ProtoReader.StartSubItem(reader);
            // Creates the object only when none exists, so repeated field-1 occurrences merge into
            // one DungeonPlayerInfo rather than the last one winning outright.
            if (data == null){
                data = new DungeonPlayerInfo();
            }
            data.Read(reader);
            ProtoReader.EndSubItem(token, reader);
            break;
        default:
            reader.SkipField();
            break;
    }
  }
  
  public override void Write(ProtoBuf.ProtoWriter writer) {
    if(data != null) {
      ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
      SubItemToken token = ProtoWriter.StartSubItem(data, writer);
          data.Write(writer);
          ProtoWriter.EndSubItem(token, writer);
    }
  }

}
 /// <summary>
 /// Six uint fields describing one hit result. As in the frame record, each is omitted when 0 and
 /// left untouched when its tag is absent.
 /// </summary>
 [global::ProtoBuf.ProtoContract(Name=@"MsgNotifyHint"), global::System.Serializable]
public class MsgNotifyHint : global::ProtoBuf.Net.Msg{
    public MsgNotifyHint() { _MsgId=903947749;}
  [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"hit_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue(default(uint))]
  public uint hit_id;
  [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"target_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue(default(uint))]
  public uint target_id;
  [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"destroyed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue(default(uint))]
  public uint destroyed;
  [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"revenge", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue(default(uint))]
  public uint revenge;
  [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"last_shot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue(default(uint))]
  public uint last_shot;
  [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue(default(uint))]
  public uint score;
  /// <summary>
  /// Tags 1 to 6 each fit in a one-byte header. Any other tag is skipped, and skipped tags are not
  /// kept for a later Write.
  /// </summary>
  public override void Read(ProtoBuf.ProtoReader reader) {
    int key;
    while ((key = reader.ReadFieldHeader()) > 0)
      switch (key)
      {
        case 1: hit_id = reader.ReadUInt32(); break;
        case 2: target_id = reader.ReadUInt32(); break;
        case 3: destroyed = reader.ReadUInt32(); break;
        case 4: revenge = reader.ReadUInt32(); break;
        case 5: last_shot = reader.ReadUInt32(); break;
        case 6: score = reader.ReadUInt32(); break;
        default:
            reader.SkipField();
            break;
    }
  }
  
  /// <summary>
  /// Writes only the nonzero fields, in tag order 1 to 6. For example, hit_id 5 and score 200 with
  /// the rest 0 produce exactly two fields: a one-byte varint for 5 and a two-byte varint for 200.
  /// </summary>
  public override void Write(ProtoBuf.ProtoWriter writer) {
    if(hit_id != default(uint)) {
      ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(hit_id, writer);
    }
    if(target_id != default(uint)) {
      ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(target_id, writer);
    }
    if(destroyed != default(uint)) {
      ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(destroyed, writer);
    }
    if(revenge != default(uint)) {
      ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(revenge, writer);
    }
    if(last_shot != default(uint)) {
      ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(last_shot, writer);
    }
    if(score != default(uint)) {
      ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
      ProtoWriter.WriteUInt32(score, writer);
    }
  }

}

}
