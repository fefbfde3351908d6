/*
 * Holds one player's record as a protobuf message and encodes and decodes it by explicit code.
 * Read walks the incoming field headers and dispatches on each number. It overwrites scalar
 * fields, appends to the list fields, reads into the nested friends object and skips numbers it
 * has no case for. Write emits fields in ascending field-number order and leaves out each scalar
 * that equals its initial value, so a reader of a fresh instance falls back to the same
 * initializers. The ProtoMember numbers on the fields, the case labels in Read and the headers in
 * Write must stay in step for a round trip to keep every value.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace game_common.net_msg
{
    /// <summary>
    /// Marked for .NET serialization and as a protobuf contract. The attributes carry the same
    /// field numbers that Read and Write below handle explicitly, so adding a field means adding
    /// the attribute, a case in Read and a block in Write.
    /// </summary>
    [System.Serializable]
    [ProtoContract(Name = "PlayerData")]
    public class PlayerData : ProtoBuf.Net.Msg
    {
        /// <summary>
        /// Unsigned fields like this one travel as ordinary varints. For example, 300 takes two
        /// bytes after its header, while 0 is not written at all because Write skips it.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "playerid", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint playerid;

        [ProtoMember(4, IsRequired = false, Name = "gender", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint gender;

        [ProtoMember(5, IsRequired = false, Name = "regtime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint regtime;

        [ProtoMember(6, IsRequired = false, Name = "gmflag", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint gmflag;

        [ProtoMember(7, IsRequired = false, Name = "level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint level;

        [DefaultValue(0L)]
        [ProtoMember(12, IsRequired = false, Name = "platformid", DataFormat = DataFormat.TwosComplement)]
        public uint platformid;

        [DefaultValue(0L)]
        [ProtoMember(14, IsRequired = false, Name = "areaid", DataFormat = DataFormat.TwosComplement)]
        public uint areaid;

        [ProtoMember(15, IsRequired = false, Name = "reg_areaid", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint reg_areaid;

        [ProtoMember(16, IsRequired = false, Name = "login_times", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint login_times;

        [DefaultValue(0L)]
        [ProtoMember(17, IsRequired = false, Name = "login_sec", DataFormat = DataFormat.TwosComplement)]
        public uint login_sec;

        [ProtoMember(18, IsRequired = false, Name = "last_login_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint last_login_time;

        [DefaultValue(0L)]
        [ProtoMember(19, IsRequired = false, Name = "game_time_of_day", DataFormat = DataFormat.TwosComplement)]
        public uint game_time_of_day;

        [ProtoMember(20, IsRequired = false, Name = "last_login_line", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint last_login_line;

        [DefaultValue(0L)]
        [ProtoMember(21, IsRequired = false, Name = "goldnum", DataFormat = DataFormat.TwosComplement)]
        public uint goldnum;

        [DefaultValue(0L)]
        [ProtoMember(22, IsRequired = false, Name = "coinnum", DataFormat = DataFormat.TwosComplement)]
        public uint coinnum;

        [ProtoMember(23, IsRequired = false, Name = "goldhistory", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint goldhistory;

        [ProtoMember(24, IsRequired = false, Name = "coinhistory", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint coinhistory;

        /// <summary>
        /// The only floating-point field. Write sends it with WireType.Fixed64, so any nonzero
        /// value costs eight bytes plus its header. -0.0 compares equal to 0d, so it is omitted
        /// like 0 and reads back as 0 on a fresh instance.
        /// </summary>
        [DefaultValue(0d)]
        [ProtoMember(25, IsRequired = false, Name = "experience", DataFormat = DataFormat.TwosComplement)]
        public double experience;

        /// <summary>
        /// Signed fields such as this are written with WriteInt32 as plain varints, so a negative
        /// value like -1 is sign-extended and costs ten bytes on the wire; zero is omitted.
        /// </summary>
        [ProtoMember(26, IsRequired = false, Name = "energy", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int energy;

        [DefaultValue(0)]
        [ProtoMember(28, IsRequired = false, Name = "fighting_value", DataFormat = DataFormat.TwosComplement)]
        public int fighting_value;

        [ProtoMember(29, IsRequired = false, Name = "curtanktype", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int curtanktype;

        [DefaultValue(0)]
        [ProtoMember(30, IsRequired = false, Name = "score", DataFormat = DataFormat.TwosComplement)]
        public int score;

        [ProtoMember(32, IsRequired = false, Name = "last_quest_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint last_quest_time;

        [DefaultValue(0)]
        [ProtoMember(33, IsRequired = false, Name = "cur_quest_wave", DataFormat = DataFormat.TwosComplement)]
        public int cur_quest_wave;

        /// <summary>
        /// Unlike most string fields this one starts as null, and Write tests for null rather than
        /// for empty. An empty string is therefore still sent, and a fresh reader ends up with ""
        /// instead of null.
        /// </summary>
        [DefaultValue((string)null)]
        [ProtoMember(34, IsRequired = false, Name = "activity_data", DataFormat = DataFormat.Default)]
        public string activity_data;

        [DefaultValue(0L)]
        [ProtoMember(35, IsRequired = false, Name = "cal_energy_time", DataFormat = DataFormat.TwosComplement)]
        public uint cal_energy_time;

        [DefaultValue(0L)]
        [ProtoMember(36, IsRequired = false, Name = "logout_time", DataFormat = DataFormat.TwosComplement)]
        public uint logout_time;

        [ProtoMember(39, IsRequired = false, Name = "totalmoney", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint totalmoney;

        [DefaultValue(0L)]
        [ProtoMember(40, IsRequired = false, Name = "first_pay_time", DataFormat = DataFormat.TwosComplement)]
        public uint first_pay_time;

        [DefaultValue(0L)]
        [ProtoMember(41, IsRequired = false, Name = "last_pay_time", DataFormat = DataFormat.TwosComplement)]
        public uint last_pay_time;

        [DefaultValue(0L)]
        [ProtoMember(42, IsRequired = false, Name = "login_level", DataFormat = DataFormat.TwosComplement)]
        public uint login_level;

        [DefaultValue(0L)]
        [ProtoMember(47, IsRequired = false, Name = "contribution", DataFormat = DataFormat.TwosComplement)]
        public uint contribution;

        [DefaultValue(0L)]
        [ProtoMember(48, IsRequired = false, Name = "contribution_day", DataFormat = DataFormat.TwosComplement)]
        public uint contribution_day;

        [ProtoMember(49, IsRequired = false, Name = "fighting_capacity", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint fighting_capacity;

        [DefaultValue(0L)]
        [ProtoMember(50, IsRequired = false, Name = "viplevel", DataFormat = DataFormat.TwosComplement)]
        public uint viplevel;

        [DefaultValue(0L)]
        [ProtoMember(52, IsRequired = false, Name = "vipexp", DataFormat = DataFormat.TwosComplement)]
        public uint vipexp;

        [DefaultValue(0)]
        [ProtoMember(54, IsRequired = false, Name = "last_score_in_ranklist", DataFormat = DataFormat.TwosComplement)]
        public int last_score_in_ranklist;

        [ProtoMember(55, IsRequired = false, Name = "competition_level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint competition_level;

        [ProtoMember(56, IsRequired = false, Name = "game_times", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint game_times;

        [ProtoMember(57, IsRequired = false, Name = "kill_count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint kill_count;

        [DefaultValue(0L)]
        [ProtoMember(58, IsRequired = false, Name = "destroy_count", DataFormat = DataFormat.TwosComplement)]
        public uint destroy_count;

        [ProtoMember(59, IsRequired = false, Name = "win_rate", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint win_rate;

        [ProtoMember(63, IsRequired = false, Name = "guild_flag", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint guild_flag;

        /// <summary>
        /// Nested message held as a single object, null until it is assigned or until Read meets
        /// field 67. Write sends it whenever it is non-null, even if its own content would encode
        /// to nothing.
        /// </summary>
        [ProtoMember(67, IsRequired = false, Name = "friends", DataFormat = DataFormat.Default)]
        [DefaultValue((string)null)]
        public PlayerFriends friends;

        [ProtoMember(68, IsRequired = false, Name = "guild_point", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint guild_point;

        [ProtoMember(69, IsRequired = false, Name = "extra_data", DataFormat = DataFormat.Default)]
        [DefaultValue((string)null)]
        public string extra_data;

        /// <summary>
        /// Starts as an empty string so that Write, which compares against string.Empty, omits it
        /// while unset. A message without field 2 leaves this value as it was.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = "name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string name = string.Empty;

        [ProtoMember(3, IsRequired = false, Name = "username", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string username = string.Empty;

        /// <summary>
        /// Non-zero default: Write skips field 8 only when the value is 9999, so 0 is sent
        /// explicitly. A reader that finds no field 8 keeps 9999 from this initializer, which keeps
        /// the round trip exact.
        /// </summary>
        [DefaultValue(9999L)]
        [ProtoMember(8, IsRequired = false, Name = "headtype", DataFormat = DataFormat.TwosComplement)]
        public uint headtype = 9999u;

        /// <summary>
        /// Repeated fields are readonly lists created with the object. Read only appends to them,
        /// so reading into an instance that already holds items adds the decoded ones after the
        /// existing entries rather than replacing them.
        /// </summary>
        [ProtoMember(27, Name = "tankdata", DataFormat = DataFormat.Default)]
        public readonly List<TankData> tankdata = new List<TankData>();

        [ProtoMember(31, Name = "questdata", DataFormat = DataFormat.Default)]
        public readonly List<QuestData> questdata = new List<QuestData>();

        [ProtoMember(37, Name = "mail", DataFormat = DataFormat.Default)]
        public readonly List<MailData> mail = new List<MailData>();

        [DefaultValue("")]
        [ProtoMember(38, IsRequired = false, Name = "platform_name", DataFormat = DataFormat.Default)]
        public string platform_name = string.Empty;

        /// <summary>
        /// The only repeated numeric field. Read accepts it both packed and unpacked, but Write
        /// always emits one header per value.
        /// </summary>
        [ProtoMember(43, Name = "gm_add_item_ids", DataFormat = DataFormat.TwosComplement)]
        public readonly List<uint> gm_add_item_ids = new List<uint>();

        [ProtoMember(44, Name = "voucher_used", DataFormat = DataFormat.Default)]
        public readonly List<string> voucher_used = new List<string>();

        [ProtoMember(45, Name = "voucher_request", DataFormat = DataFormat.Default)]
        public readonly List<string> voucher_request = new List<string>();

        [ProtoMember(46, IsRequired = false, Name = "guild_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string guild_name = string.Empty;

        [DefaultValue("")]
        [ProtoMember(51, IsRequired = false, Name = "apply_guild", DataFormat = DataFormat.Default)]
        public string apply_guild = string.Empty;

        [ProtoMember(60, IsRequired = false, Name = "info", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string info = string.Empty;

        [ProtoMember(61, Name = "blueprintdata", DataFormat = DataFormat.Default)]
        public readonly List<TankBlueprintData> blueprintdata = new List<TankBlueprintData>();

        [ProtoMember(62, Name = "maketanktemp", DataFormat = DataFormat.Default)]
        public readonly List<TankData> maketanktemp = new List<TankData>();

        [ProtoMember(64, Name = "bagdata", DataFormat = DataFormat.Default)]
        public readonly List<BagData> bagdata = new List<BagData>();

        /// <summary>
        /// Like headtype, this has a non-zero default of 3 that Write treats as "not present". A
        /// value of 0 differs from 3 and is therefore sent explicitly.
        /// </summary>
        [ProtoMember(65, IsRequired = false, Name = "limittanknum", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(3)]
        public int limittanknum = 3;

        [ProtoMember(66, IsRequired = false, Name = "game_version", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string game_version = string.Empty;

        [ProtoMember(70, Name = "tanksuperdata", DataFormat = DataFormat.Default)]
        public readonly List<TankData> tanksuperdata = new List<TankData>();

        /// <summary>
        /// Each new instance stamps the inherited _MsgId with this type's fixed identifier. All
        /// field defaults come from the initializers above, not from this body.
        /// </summary>
        public PlayerData()
        {
            _MsgId = 593835463u;
        }

        /// <summary>
        /// Decodes fields from the reader's current position until no header remains. Nothing is
        /// cleared first: scalars present in the stream overwrite current values, absent ones keep
        /// them, and lists grow. Reading into a fresh instance yields the sender's values, while
        /// reading into a used one merges.
        /// </summary>
        public override void Read(ProtoReader reader)
        {
            int field;
            // ReadFieldHeader returns the next field number, or zero at the end of the message or
            // current sub-item, which ends the loop. Fields may arrive in any order because each
            // one is dispatched by its number.
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    // Scalar cases assign straight from the reader; if a number occurs twice, the
                    // field ends with the last value read.
                    case 1: playerid = reader.ReadUInt32(); break;
                    case 2: name = reader.ReadString(); break;
                    case 3: username = reader.ReadString(); break;
                    case 4: gender = reader.ReadUInt32(); break;
                    case 5: regtime = reader.ReadUInt32(); break;
                    case 6: gmflag = reader.ReadUInt32(); break;
                    case 7: level = reader.ReadUInt32(); break;
                    // Overwrites the 9999 initializer only when the sender included field 8, which
                    // Write does just for values other than 9999.
                    case 8: headtype = reader.ReadUInt32(); break;
                    case 12: platformid = reader.ReadUInt32(); break;
                    case 14: areaid = reader.ReadUInt32(); break;
                    case 15: reg_areaid = reader.ReadUInt32(); break;
                    case 16: login_times = reader.ReadUInt32(); break;
                    case 17: login_sec = reader.ReadUInt32(); break;
                    case 18: last_login_time = reader.ReadUInt32(); break;
                    case 19: game_time_of_day = reader.ReadUInt32(); break;
                    case 20: last_login_line = reader.ReadUInt32(); break;
                    case 21: goldnum = reader.ReadUInt32(); break;
                    case 22: coinnum = reader.ReadUInt32(); break;
                    case 23: goldhistory = reader.ReadUInt32(); break;
                    case 24: coinhistory = reader.ReadUInt32(); break;
                    // Read as a raw eight-byte double, matching the Fixed64 wire type chosen in
                    // Write.
                    case 25: experience = reader.ReadDouble(); break;
                    // ReadInt32 reverses the sign-extended varint, so the ten-byte form of -1
                    // reads back as -1.
                    case 26: energy = reader.ReadInt32(); break;
                    case 27:
                        {
                            // Repeated message field: the current number is kept so the loop can
                            // go on consuming entries while the following headers carry the same
                            // number.
                            int fieldNumber = reader.FieldNumber;
                            // TryReadFieldHeader consumes the next header only when it matches
                            // this number; otherwise it leaves it for the outer while loop.
                            // Entries of one list that are not adjacent still all land in the list
                            // through a later visit to this case.
                            do
                            {
                                // StartSubItem reads the length prefix and limits the reader to
                                // that many bytes. TankData.Read then sees only its own fields and
                                // its header loop stops at the boundary, after which EndSubItem
                                // returns to this message.
                                SubItemToken token = ProtoReader.StartSubItem(reader);
                                TankData tank = new TankData();
                                tank.Read(reader);
                                tankdata.Add(tank);
                                ProtoReader.EndSubItem(token, reader);
                            } while (reader.TryReadFieldHeader(fieldNumber));
                            break;
                        }
                    case 28: fighting_value = reader.ReadInt32(); break;
                    case 29: curtanktype = reader.ReadInt32(); break;
                    case 30: score = reader.ReadInt32(); break;
                    // Quest entries follow the same length-delimited pattern; each one gets a
                    // fresh QuestData, so entries never share state.
                    case 31:
                        {
                            int fieldNumber = reader.FieldNumber;
                            do
                            {
                                SubItemToken token = ProtoReader.StartSubItem(reader);
                                QuestData quest = new QuestData();
                                quest.Read(reader);
                                questdata.Add(quest);
                                ProtoReader.EndSubItem(token, reader);
                            } while (reader.TryReadFieldHeader(fieldNumber));
                            break;
                        }
                    case 32: last_quest_time = reader.ReadUInt32(); break;
                    case 33: cur_quest_wave = reader.ReadInt32(); break;
                    // ReadString replaces the null default, so even an empty string received here
                    // turns the field from null into empty.
                    case 34: activity_data = reader.ReadString(); break;
                    case 35: cal_energy_time = reader.ReadUInt32(); break;
                    case 36: logout_time = reader.ReadUInt32(); break;
                    case 37:
                        {
                            int fieldNumber = reader.FieldNumber;
                            do
                            {
                                SubItemToken token = ProtoReader.StartSubItem(reader);
                                MailData mailItem = new MailData();
                                mailItem.Read(reader);
                                mail.Add(mailItem);
                                ProtoReader.EndSubItem(token, reader);
                            } while (reader.TryReadFieldHeader(fieldNumber));
                            break;
                        }
                    case 38: platform_name = reader.ReadString(); break;
                    case 39: totalmoney = reader.ReadUInt32(); break;
                    case 40: first_pay_time = reader.ReadUInt32(); break;
                    case 41: last_pay_time = reader.ReadUInt32(); break;
                    case 42: login_level = reader.ReadUInt32(); break;
                    case 43:
                        // Numeric lists can arrive in two encodings. With a varint wire type each
                        // value has its own header, and the do/while collects consecutive ones.
                        // With WireType.String the values are packed behind one length prefix.
                        if (reader.WireType != WireType.String)
                        {
                            int fieldNumber = reader.FieldNumber;
                            do
                            {
                                gm_add_item_ids.Add(reader.ReadUInt32());
                            } while (reader.TryReadFieldHeader(fieldNumber));
                        }
                        else
                        {
                            // Packed form: HasSubValue keeps returning true while bytes remain
                            // inside the block. A block holding 5, 7 and 300 adds three ids in
                            // that order from four bytes of payload (1 + 1 + 2).
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            while (ProtoReader.HasSubValue(WireType.Variant, reader))
                            {
                                gm_add_item_ids.Add(reader.ReadUInt32());
                            }
                            ProtoReader.EndSubItem(token, reader);
                        }
                        break;
                    case 44:
                        {
                            // Repeated strings have no packed form, so each value carries its own
                            // header. Consecutive ones are consumed here in order, and an empty
                            // string is kept as an entry like any other.
                            int fieldNumber = reader.FieldNumber;
                            do
                            {
                                voucher_used.Add(reader.ReadString());
                            } while (reader.TryReadFieldHeader(fieldNumber));
                            break;
                        }
                    case 45:
                        {
                            int fieldNumber = reader.FieldNumber;
                            do
                            {
                                voucher_request.Add(reader.ReadString());
                            } while (reader.TryReadFieldHeader(fieldNumber));
                            break;
                        }
                    case 46: guild_name = reader.ReadString(); break;
                    case 47: contribution = reader.ReadUInt32(); break;
                    case 48: contribution_day = reader.ReadUInt32(); break;
                    case 49: fighting_capacity = reader.ReadUInt32(); break;
                    case 50: viplevel = reader.ReadUInt32(); break;
                    case 51: apply_guild = reader.ReadString(); break;
                    case 52: vipexp = reader.ReadUInt32(); break;
                    case 54: last_score_in_ranklist = reader.ReadInt32(); break;
                    case 55: competition_level = reader.ReadUInt32(); break;
                    case 56: game_times = reader.ReadUInt32(); break;
                    case 57: kill_count = reader.ReadUInt32(); break;
                    case 58: destroy_count = reader.ReadUInt32(); break;
                    case 59: win_rate = reader.ReadUInt32(); break;
                    case 60: info = reader.ReadString(); break;
                    case 61:
                        {
                            int fieldNumber = reader.FieldNumber;
                            do
                            {
                                SubItemToken token = ProtoReader.StartSubItem(reader);
                                TankBlueprintData blueprint = new TankBlueprintData();
                                blueprint.Read(reader);
                                blueprintdata.Add(blueprint);
                                ProtoReader.EndSubItem(token, reader);
                            } while (reader.TryReadFieldHeader(fieldNumber));
                            break;
                        }
                    // maketanktemp and, further down, tanksuperdata hold TankData like tankdata
                    // but arrive under their own field numbers, so the three lists are filled
                    // separately.
                    case 62:
                        {
                            int fieldNumber = reader.FieldNumber;
                            do
                            {
                                SubItemToken token = ProtoReader.StartSubItem(reader);
                                TankData tank = new TankData();
                                tank.Read(reader);
                                maketanktemp.Add(tank);
                                ProtoReader.EndSubItem(token, reader);
                            } while (reader.TryReadFieldHeader(fieldNumber));
                            break;
                        }
                    case 63: guild_flag = reader.ReadUInt32(); break;
                    case 64:
                        {
                            int fieldNumber = reader.FieldNumber;
                            do
                            {
                                SubItemToken token = ProtoReader.StartSubItem(reader);
                                BagData bagItem = new BagData();
                                bagItem.Read(reader);
                                bagdata.Add(bagItem);
                                ProtoReader.EndSubItem(token, reader);
                            } while (reader.TryReadFieldHeader(fieldNumber));
                            break;
                        }
                    // Replaces the initial 3 only when field 65 is present.
                    case 65: limittanknum = reader.ReadInt32(); break;
                    case 66: game_version = reader.ReadString(); break;
                    case 67:
                        {
                            // StartSubItem comes before the null check, so the length prefix is
                            // consumed whichever branch follows.
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            // An existing friends object is read into instead of replaced, so a
                            // second occurrence of field 67 is decoded into that same object. A
                            // new one is created only when none exists yet.
                            if (friends == null)
                            {
                                friends = new PlayerFriends();
                            }
                            friends.Read(reader);
                            ProtoReader.EndSubItem(token, reader);
                            break;
                        }
                    case 68: guild_point = reader.ReadUInt32(); break;
                    // Like activity_data, this starts null and becomes a string, possibly empty,
                    // only when field 69 is present.
                    case 69: extra_data = reader.ReadString(); break;
                    case 70:
                        {
                            int fieldNumber = reader.FieldNumber;
                            do
                            {
                                SubItemToken token = ProtoReader.StartSubItem(reader);
                                TankData tank = new TankData();
                                tank.Read(reader);
                                tanksuperdata.Add(tank);
                                ProtoReader.EndSubItem(token, reader);
                            } while (reader.TryReadFieldHeader(fieldNumber));
                            break;
                        }
                    default:
                        // Numbers with no case, such as 9 to 11, 13 or 53, are skipped according
                        // to their wire type, so a stream with extra fields still decodes. Their
                        // values are not stored and so are absent when this object is written
                        // again.
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Encodes the fields in ascending number order. Scalars equal to their initial values (0,
        /// empty string, 9999 for headtype, 3 for limittanknum) are skipped. The null-default
        /// strings and friends are written whenever they are non-null, and each list item gets its
        /// own header.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            // A zero value writes nothing; the reader then keeps whatever its target holds, which
            // on a fresh instance is again 0.
            if (playerid != 0u)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(playerid, writer);
            }
            // The C# string inequality operator compares content, so only an empty name is
            // skipped; the reader's initializer then restores the empty string.
            if (name != string.Empty)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(name, writer);
            }
            if (username != string.Empty)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(username, writer);
            }
            if (gender != 0u)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(gender, writer);
            }
            if (regtime != 0u)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(regtime, writer);
            }
            if (gmflag != 0u)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(gmflag, writer);
            }
            if (level != 0u)
            {
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(level, writer);
            }
            // With headtype 9999 nothing is written. With 0, a one-byte header for field 8 and a
            // single zero byte go out, and the reader replaces its 9999 with 0.
            if (headtype != 9999u)
            {
                ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(headtype, writer);
            }
            if (platformid != 0u)
            {
                ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(platformid, writer);
            }
            if (areaid != 0u)
            {
                ProtoWriter.WriteFieldHeader(14, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(areaid, writer);
            }
            if (reg_areaid != 0u)
            {
                ProtoWriter.WriteFieldHeader(15, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(reg_areaid, writer);
            }
            if (login_times != 0u)
            {
                ProtoWriter.WriteFieldHeader(16, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(login_times, writer);
            }
            if (login_sec != 0u)
            {
                ProtoWriter.WriteFieldHeader(17, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(login_sec, writer);
            }
            if (last_login_time != 0u)
            {
                ProtoWriter.WriteFieldHeader(18, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(last_login_time, writer);
            }
            if (game_time_of_day != 0u)
            {
                ProtoWriter.WriteFieldHeader(19, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(game_time_of_day, writer);
            }
            if (last_login_line != 0u)
            {
                ProtoWriter.WriteFieldHeader(20, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(last_login_line, writer);
            }
            if (goldnum != 0u)
            {
                ProtoWriter.WriteFieldHeader(21, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(goldnum, writer);
            }
            if (coinnum != 0u)
            {
                ProtoWriter.WriteFieldHeader(22, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(coinnum, writer);
            }
            if (goldhistory != 0u)
            {
                ProtoWriter.WriteFieldHeader(23, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(goldhistory, writer);
            }
            if (coinhistory != 0u)
            {
                ProtoWriter.WriteFieldHeader(24, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(coinhistory, writer);
            }
            // Pairs with ReadDouble in case 25: header 25 with the fixed 64-bit wire type, then
            // the eight bytes of the double.
            if (experience != 0d)
            {
                ProtoWriter.WriteFieldHeader(25, WireType.Fixed64, writer);
                ProtoWriter.WriteDouble(experience, writer);
            }
            // A nonzero value is written even when negative, through the sign-extended ten-byte
            // varint described at the field.
            if (energy != 0)
            {
                ProtoWriter.WriteFieldHeader(26, WireType.Variant, writer);
                ProtoWriter.WriteInt32(energy, writer);
            }
            // Each item gets header 27 with the length-delimited wire type. An empty list writes
            // nothing, which the reader sees as no entries and leaves its own list unchanged.
            if (tankdata != null)
            {
                foreach (TankData tank in tankdata)
                {
                    ProtoWriter.WriteFieldHeader(27, WireType.String, writer);
                    // StartSubItem opens a length-prefixed block that EndSubItem closes once
                    // TankData.Write has emitted the item's fields, so the prefix matches the
                    // bytes actually written; the two calls must be paired for every item.
                    SubItemToken token = ProtoWriter.StartSubItem(tank, writer);
                    tank.Write(writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
            if (fighting_value != 0)
            {
                ProtoWriter.WriteFieldHeader(28, WireType.Variant, writer);
                ProtoWriter.WriteInt32(fighting_value, writer);
            }
            if (curtanktype != 0)
            {
                ProtoWriter.WriteFieldHeader(29, WireType.Variant, writer);
                ProtoWriter.WriteInt32(curtanktype, writer);
            }
            if (score != 0)
            {
                ProtoWriter.WriteFieldHeader(30, WireType.Variant, writer);
                ProtoWriter.WriteInt32(score, writer);
            }
            if (questdata != null)
            {
                foreach (QuestData quest in questdata)
                {
                    ProtoWriter.WriteFieldHeader(31, WireType.String, writer);
                    SubItemToken token = ProtoWriter.StartSubItem(quest, writer);
                    quest.Write(writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
            if (last_quest_time != 0u)
            {
                ProtoWriter.WriteFieldHeader(32, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(last_quest_time, writer);
            }
            if (cur_quest_wave != 0)
            {
                ProtoWriter.WriteFieldHeader(33, WireType.Variant, writer);
                ProtoWriter.WriteInt32(cur_quest_wave, writer);
            }
            // Null is omitted, but an empty string is still written as a header plus a zero
            // length, so a fresh reader gets "" rather than null.
            if (activity_data != null)
            {
                ProtoWriter.WriteFieldHeader(34, WireType.String, writer);
                ProtoWriter.WriteString(activity_data, writer);
            }
            if (cal_energy_time != 0u)
            {
                ProtoWriter.WriteFieldHeader(35, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(cal_energy_time, writer);
            }
            if (logout_time != 0u)
            {
                ProtoWriter.WriteFieldHeader(36, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(logout_time, writer);
            }
            if (mail != null)
            {
                foreach (MailData mailItem in mail)
                {
                    ProtoWriter.WriteFieldHeader(37, WireType.String, writer);
                    SubItemToken token = ProtoWriter.StartSubItem(mailItem, writer);
                    mailItem.Write(writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
            if (platform_name != string.Empty)
            {
                ProtoWriter.WriteFieldHeader(38, WireType.String, writer);
                ProtoWriter.WriteString(platform_name, writer);
            }
            if (totalmoney != 0u)
            {
                ProtoWriter.WriteFieldHeader(39, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(totalmoney, writer);
            }
            if (first_pay_time != 0u)
            {
                ProtoWriter.WriteFieldHeader(40, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(first_pay_time, writer);
            }
            if (last_pay_time != 0u)
            {
                ProtoWriter.WriteFieldHeader(41, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(last_pay_time, writer);
            }
            if (login_level != 0u)
            {
                ProtoWriter.WriteFieldHeader(42, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(login_level, writer);
            }
            // Written unpacked: three ids produce three header-and-value pairs, which the first
            // branch of case 43 in Read collects.
            if (gm_add_item_ids != null)
            {
                foreach (uint itemId in gm_add_item_ids)
                {
                    ProtoWriter.WriteFieldHeader(43, WireType.Variant, writer);
                    ProtoWriter.WriteUInt32(itemId, writer);
                }
            }
            // One header per string, in list order, which the do/while in Read's case 44 reads
            // back into the same order; case 45 does the same for voucher_request.
            if (voucher_used != null)
            {
                foreach (string voucher in voucher_used)
                {
                    ProtoWriter.WriteFieldHeader(44, WireType.String, writer);
                    ProtoWriter.WriteString(voucher, writer);
                }
            }
            if (voucher_request != null)
            {
                foreach (string voucher in voucher_request)
                {
                    ProtoWriter.WriteFieldHeader(45, WireType.String, writer);
                    ProtoWriter.WriteString(voucher, writer);
                }
            }
            if (guild_name != string.Empty)
            {
                ProtoWriter.WriteFieldHeader(46, WireType.String, writer);
                ProtoWriter.WriteString(guild_name, writer);
            }
            if (contribution != 0u)
            {
                ProtoWriter.WriteFieldHeader(47, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(contribution, writer);
            }
            if (contribution_day != 0u)
            {
                ProtoWriter.WriteFieldHeader(48, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(contribution_day, writer);
            }
            if (fighting_capacity != 0u)
            {
                ProtoWriter.WriteFieldHeader(49, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(fighting_capacity, writer);
            }
            if (viplevel != 0u)
            {
                ProtoWriter.WriteFieldHeader(50, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(viplevel, writer);
            }
            if (apply_guild != string.Empty)
            {
                ProtoWriter.WriteFieldHeader(51, WireType.String, writer);
                ProtoWriter.WriteString(apply_guild, writer);
            }
            if (vipexp != 0u)
            {
                ProtoWriter.WriteFieldHeader(52, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(vipexp, writer);
            }
            if (last_score_in_ranklist != 0)
            {
                ProtoWriter.WriteFieldHeader(54, WireType.Variant, writer);
                ProtoWriter.WriteInt32(last_score_in_ranklist, writer);
            }
            if (competition_level != 0u)
            {
                ProtoWriter.WriteFieldHeader(55, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(competition_level, writer);
            }
            if (game_times != 0u)
            {
                ProtoWriter.WriteFieldHeader(56, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(game_times, writer);
            }
            if (kill_count != 0u)
            {
                ProtoWriter.WriteFieldHeader(57, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(kill_count, writer);
            }
            if (destroy_count != 0u)
            {
                ProtoWriter.WriteFieldHeader(58, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(destroy_count, writer);
            }
            if (win_rate != 0u)
            {
                ProtoWriter.WriteFieldHeader(59, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(win_rate, writer);
            }
            if (info != string.Empty)
            {
                ProtoWriter.WriteFieldHeader(60, WireType.String, writer);
                ProtoWriter.WriteString(info, writer);
            }
            if (blueprintdata != null)
            {
                foreach (TankBlueprintData blueprint in blueprintdata)
                {
                    ProtoWriter.WriteFieldHeader(61, WireType.String, writer);
                    SubItemToken token = ProtoWriter.StartSubItem(blueprint, writer);
                    blueprint.Write(writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
            if (maketanktemp != null)
            {
                foreach (TankData tank in maketanktemp)
                {
                    ProtoWriter.WriteFieldHeader(62, WireType.String, writer);
                    SubItemToken token = ProtoWriter.StartSubItem(tank, writer);
                    tank.Write(writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
            if (guild_flag != 0u)
            {
                ProtoWriter.WriteFieldHeader(63, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(guild_flag, writer);
            }
            if (bagdata != null)
            {
                foreach (BagData bagItem in bagdata)
                {
                    ProtoWriter.WriteFieldHeader(64, WireType.String, writer);
                    SubItemToken token = ProtoWriter.StartSubItem(bagItem, writer);
                    bagItem.Write(writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
            // Skipped only when equal to 3, so the reader's initializer supplies 3 again; any
            // other value, including 0 or a negative number, is sent.
            if (limittanknum != 3)
            {
                ProtoWriter.WriteFieldHeader(65, WireType.Variant, writer);
                ProtoWriter.WriteInt32(limittanknum, writer);
            }
            if (game_version != string.Empty)
            {
                ProtoWriter.WriteFieldHeader(66, WireType.String, writer);
                ProtoWriter.WriteString(game_version, writer);
            }
            // Written as one length-delimited block whenever an object exists. The reader reads it
            // into its own friends instance, creating one if needed.
            if (friends != null)
            {
                ProtoWriter.WriteFieldHeader(67, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(friends, writer);
                friends.Write(writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            if (guild_point != 0u)
            {
                ProtoWriter.WriteFieldHeader(68, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(guild_point, writer);
            }
            // Same null-versus-empty rule as activity_data: an empty string is sent, while null is
            // left out and stays null on a fresh reader.
            if (extra_data != null)
            {
                ProtoWriter.WriteFieldHeader(69, WireType.String, writer);
                ProtoWriter.WriteString(extra_data, writer);
            }
            // Last field written. tanksuperdata reuses TankData under number 70, so moving an item
            // between it and tankdata changes only the field number it is sent under.
            if (tanksuperdata != null)
            {
                foreach (TankData tank in tanksuperdata)
                {
                    ProtoWriter.WriteFieldHeader(70, WireType.String, writer);
                    SubItemToken token = ProtoWriter.StartSubItem(tank, writer);
                    tank.Write(writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
    }
}
