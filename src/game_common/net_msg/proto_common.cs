/*
 * Defines protobuf messages for player data: a full player record (PlayerInfo), a compact per-tank
 * record (TankSummary) and a public player profile (PlayerSummary) that nests TankSummary both
 * singly and in lists. Each message class sets its own message id in its constructor and
 * implements Read and Write by hand against the protobuf-net reader and writer. Write emits a
 * field only when it differs from that field's default. Read loops over field headers in whatever
 * order they arrive and skips unknown numbers. PlayerMsg_register.Register hands every message
 * type to a MsgFactory so the factory knows these types.
 */
namespace game_common.net_msg
{
    #region Messages

    /// <summary>
    /// Collects the type registration for this message group in one static entry point, so callers
    /// make a single call on their factory instead of listing types themselves.
    /// </summary>
    public class PlayerMsg_register 
    {
        /// <summary>
        /// Calls RegCreator once per message type, in the order listed, passing only a type
        /// argument and no instance; it has no checks of its own, so any handling of a type
        /// registered twice is left to the factory.
        /// </summary>
        public static void Register(ProtoBuf.Net.MsgFactory factory)
        {
            factory.RegCreator<PlayerInfo>();
            factory.RegCreator<TankSummary>();
            factory.RegCreator<PlayerSummary>();
            factory.RegCreator<MsgNewHand>();
            factory.RegCreator<MsgChat>();
            factory.RegCreator<MsgClientChatLog>();
            factory.RegCreator<MsgUpdatePlayer>();
            factory.RegCreator<MsgPayNotice>();
            factory.RegCreator<MsgChangeName>();
            factory.RegCreator<MsgChangeHeadType>();
            factory.RegCreator<MsgChangeNameNeedMoney>();
            factory.RegCreator<MsgExchangePrize>();
            factory.RegCreator<MsgServerReturn>();
            factory.RegCreator<MsgClientReturn>();
            factory.RegCreator<MsgOldInfo>();
            factory.RegCreator<MsgRefresh>();
            factory.RegCreator<MsgResponseRefresh>();
            factory.RegCreator<MsgReconnect>();
            factory.RegCreator<MsgUpdateQuestInfo>();
            factory.RegCreator<MsgGetQuestReward>();
            factory.RegCreator<MsgNewbieGuild>();
            factory.RegCreator<MsgReqCriticalEle>();
            factory.RegCreator<MsgResponCriticalEle>();
            factory.RegCreator<MsgBuyEnergy>();
            factory.RegCreator<MsgGetLevelReward>();
            factory.RegCreator<MsgNewMail>();
            factory.RegCreator<MsgGetMailReward>();
            factory.RegCreator<MsgMailInfo>();
            factory.RegCreator<MsgOffLineReward>();
            factory.RegCreator<MsgClientReady>();
            factory.RegCreator<MsgDailySign>();
            factory.RegCreator<MsgServerTime>();
            factory.RegCreator<MsgClientError>();
            factory.RegCreator<MsgUpdateBagInfo>();
            factory.RegCreator<MsgUseItem>();
            factory.RegCreator<MsgPlayerGuideStep>();
            factory.RegCreator<MsgRequestStoreInfo>();
            factory.RegCreator<MsgResponseStoreInfo>();
            factory.RegCreator<MsgChangeSignInfo>();
            factory.RegCreator<MsgRequestGoldLock>();
            factory.RegCreator<MsgMonthCardState>();
            factory.RegCreator<MsgRecommendFriends>();
            factory.RegCreator<SevenQuestData>();
            factory.RegCreator<MsgSevenQuestState>();
            factory.RegCreator<MsgGetSevenQuestReward>();
        }
    }

    /// <summary>
    /// Full player record with 23 optional fields, numbered 1 to 23. Two of them (tankdata,
    /// tanksuperdata) are nested TankData messages; the rest are scalars or strings. The
    /// DefaultValue attributes match the values that Write leaves off the wire.
    /// </summary>
    [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"PlayerInfo")]
    public class PlayerInfo :ProtoBuf.Net.Msg
    {
        /// <summary>
        /// Stores this type's fixed id in the inherited _MsgId, the same value for every PlayerInfo
        /// instance; the other message types here each set a different constant in the same way.
        /// </summary>
        public PlayerInfo()
        {
            _MsgId = (uint)1159722995;

        }

        /// <summary>
        /// Numeric fields default to zero and strings to empty. Write omits a field holding its
        /// default, so a receiver sees an omitted field as whatever its own instance already held
        /// (the default on a fresh object).
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(uint))]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"playerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint playerid = default(uint);

        [global::System.ComponentModel.DefaultValue("")]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name = "";

        [global::System.ComponentModel.DefaultValue(default(uint))]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"gender", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint gender = default(uint);

        [global::System.ComponentModel.DefaultValue(default(uint))]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"gmflag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint gmflag = default(uint);

        [global::System.ComponentModel.DefaultValue(default(int))]
        [ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"bornplace", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int bornplace = default(int);

        [global::System.ComponentModel.DefaultValue(default(uint))]
        [ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint level = default(uint);

        [global::System.ComponentModel.DefaultValue(default(uint))]
        [ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"headtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint headtype = default(uint);

        [global::System.ComponentModel.DefaultValue(default(uint))]
        [ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"goldnum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint goldnum = default(uint);

        [global::System.ComponentModel.DefaultValue(default(uint))]
        [ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"coinnum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint coinnum = default(uint);

        /// <summary>
        /// Sent with the Fixed64 wire type, eight bytes whatever the value. Because -0.0 == 0.0 in
        /// C#, negative zero counts as the default and is not written, while NaN compares unequal
        /// to zero and is written.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(double))]
        [ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"experience", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public double experience = default(double);

        /// <summary>
        /// Signed, and sent as a varint. Under protobuf encoding a negative int32 is sign-extended,
        /// so for example -1 takes ten bytes, while small positive values take one.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(int))]
        [ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"energy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int energy = default(int);

        [global::System.ComponentModel.DefaultValue(default(int))]
        [ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"curtanktype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int curtanktype = default(int);

        /// <summary>
        /// Stays null unless field 13 arrives, because Read creates the object only on demand.
        /// Callers must check for null before using it.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(null)]
        [ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"tankdata", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public TankData tankdata;

        [global::System.ComponentModel.DefaultValue(default(int))]
        [ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int score = default(int);

        [global::System.ComponentModel.DefaultValue(default(uint))]
        [ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"cal_energy_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint cal_energy_time = default(uint);

        [global::System.ComponentModel.DefaultValue("")]
        [ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"guild_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string guild_name = "";

        [global::System.ComponentModel.DefaultValue("")]
        [ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"apply_guild", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string apply_guild = "";

        [global::System.ComponentModel.DefaultValue(default(uint))]
        [ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"viplevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint viplevel = default(uint);

        [global::System.ComponentModel.DefaultValue(default(uint))]
        [ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"vipexp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint vipexp = default(uint);

        [global::System.ComponentModel.DefaultValue(default(uint))]
        [ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"guild_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint guild_point = default(uint);

        [global::System.ComponentModel.DefaultValue(default(uint))]
        [ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"joinguild", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint joinguild = default(uint);

        [global::System.ComponentModel.DefaultValue(default(uint))]
        [ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"canjoinguildtime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint canjoinguildtime = default(uint);

        /// <summary>
        /// Same nested type as tankdata but carried under field 23. Read and Write handle it
        /// exactly like field 13.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(null)]
        [ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"tanksuperdata", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public TankData tanksuperdata;

        /// <summary>
        /// Reads fields one header at a time until the current message or sub-item ends. Fields are
        /// not reset first: any field missing from the input keeps its current value, and a scalar
        /// sent more than once ends with the last value read.
        /// </summary>
        public override void Read(ProtoBuf.ProtoReader reader)
        {
            int num;
            // ReadFieldHeader returns the field number, or zero at the end of the data bounded for
            // this message. That zero is what stops the loop both at top level and inside a nested
            // sub-item.
            while (((num = reader.ReadFieldHeader()) > 0))
                switch (num)
                {
                    case 1:
                        playerid = (uint)reader.ReadUInt32();
                        break;
                    case 2:
                        name = (string)reader.ReadString();
                        break;
                    case 3:
                        gender = (uint)reader.ReadUInt32();
                        break;
                    case 4:
                        gmflag = (uint)reader.ReadUInt32();
                        break;
                    case 5:
                        bornplace = (int)reader.ReadInt32();
                        break;
                    case 6:
                        level = (uint)reader.ReadUInt32();
                        break;
                    case 7:
                        headtype = (uint)reader.ReadUInt32();
                        break;
                    case 8:
                        goldnum = (uint)reader.ReadUInt32();
                        break;
                    case 9:
                        coinnum = (uint)reader.ReadUInt32();
                        break;
                    case 10:
                        experience = (double)reader.ReadDouble();
                        break;
                    case 11:
                        energy = (int)reader.ReadInt32();
                        break;
                    case 12:
                        curtanktype = (int)reader.ReadInt32();
                        break;
                    case 13:
                        // StartSubItem limits the reader to the nested message's length-delimited
                        // bytes, so the inner Read loop stops at the end of the TankData rather
                        // than running into the outer fields.
                        var SubItem13 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // An existing tankdata is reused, not replaced. Reading into an object
                        // that already holds one merges the new fields into it, as protobuf merge
                        // rules expect for embedded messages.
                        if (tankdata == null)
                            tankdata = new TankData();
                        tankdata.Read(reader);
                        // Must follow the inner Read so the outer field limit is restored;
                        // skipping it would leave the reader confined to the sub-item and break
                        // reading of later fields.
                        ProtoBuf.ProtoReader.EndSubItem(SubItem13, reader);
                        break;
                    case 14:
                        score = (int)reader.ReadInt32();
                        break;
                    case 15:
                        cal_energy_time = (uint)reader.ReadUInt32();
                        break;
                    case 16:
                        guild_name = (string)reader.ReadString();
                        break;
                    case 17:
                        apply_guild = (string)reader.ReadString();
                        break;
                    case 18:
                        viplevel = (uint)reader.ReadUInt32();
                        break;
                    case 19:
                        vipexp = (uint)reader.ReadUInt32();
                        break;
                    case 20:
                        guild_point = (uint)reader.ReadUInt32();
                        break;
                    case 21:
                        joinguild = (uint)reader.ReadUInt32();
                        break;
                    case 22:
                        canjoinguildtime = (uint)reader.ReadUInt32();
                        break;
                    case 23:
                        var SubItem23 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        if (tanksuperdata == null)
                            tanksuperdata = new TankData();
                        tanksuperdata.Read(reader);
                        ProtoBuf.ProtoReader.EndSubItem(SubItem23, reader);
                        break;
                    // Unknown field numbers are skipped rather than rejected, so data from a
                    // sender with extra fields still reads, and the extra fields are dropped.
                    default:
                        reader.SkipField();
                        break;
                }
        }

        /// <summary>
        /// Writes fields in ascending number order, each guarded by a comparison with its default,
        /// so an object left entirely at defaults produces no bytes at all.
        /// </summary>
        public override void Write(ProtoBuf.ProtoWriter writer)
        {
            // Example: playerid 0 writes nothing, while playerid 5 writes header (1, Variant)
            // followed by the varint 5.
            if (playerid != default(uint))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(playerid, writer);
            }
            // Compared with "" by value. An empty name is omitted, and a receiver that already
            // holds a name keeps it, because Read only assigns fields that are present.
            if (name != "")
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(name, writer);
            }
            if (gender != default(uint))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(gender, writer);
            }
            if (gmflag != default(uint))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(gmflag, writer);
            }
            if (bornplace != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(bornplace, writer);
            }
            if (level != default(uint))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(level, writer);
            }
            if (headtype != default(uint))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(headtype, writer);
            }
            if (goldnum != default(uint))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(goldnum, writer);
            }
            if (coinnum != default(uint))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(coinnum, writer);
            }
            // Double uses the Fixed64 wire type, matching the ReadDouble call in case 10 of Read.
            if (experience != default(double))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Fixed64, writer);
                ProtoBuf.ProtoWriter.WriteDouble(experience, writer);
            }
            if (energy != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(energy, writer);
            }
            if (curtanktype != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(curtanktype, writer);
            }
            // Nested messages use the String (length-delimited) wire type. StartSubItem and
            // EndSubItem bracket the bytes that tankdata.Write produces so the writer can prefix
            // them with their length.
            if (tankdata != null) 
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.String, writer);
                var TmpSubItem = ProtoBuf.ProtoWriter.StartSubItem(tankdata, writer);
                tankdata.Write(writer);
                ProtoBuf.ProtoWriter.EndSubItem(TmpSubItem, writer);
            }
            if (score != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(score, writer);
            }
            if (cal_energy_time != default(uint))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(cal_energy_time, writer);
            }
            if (guild_name != "")
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(guild_name, writer);
            }
            if (apply_guild != "")
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(apply_guild, writer);
            }
            if (viplevel != default(uint))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(viplevel, writer);
            }
            if (vipexp != default(uint))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(19, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(vipexp, writer);
            }
            if (guild_point != default(uint))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(20, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(guild_point, writer);
            }
            if (joinguild != default(uint))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(21, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(joinguild, writer);
            }
            if (canjoinguildtime != default(uint))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(22, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(canjoinguildtime, writer);
            }
            // Written after field 22, last in the output; skipped entirely when null.
            if (tanksuperdata != null) 
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(23, ProtoBuf.WireType.String, writer);
                var TmpSubItem = ProtoBuf.ProtoWriter.StartSubItem(tanksuperdata, writer);
                tanksuperdata.Write(writer);
                ProtoBuf.ProtoWriter.EndSubItem(TmpSubItem, writer);
            }
        }

    }

    /// <summary>
    /// Compact tank record used inside PlayerSummary. Two of its four fields use -1 rather than
    /// zero as their default, and Write compares each field against its own default.
    /// </summary>
    [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"TankSummary")]
    public class TankSummary :ProtoBuf.Net.Msg
    {
        /// <summary>
        /// Sets this type's fixed message id, shared by all TankSummary instances.
        /// </summary>
        public TankSummary()
        {
            _MsgId = (uint)1900767122;

        }

        [global::System.ComponentModel.DefaultValue(default(int))]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type = default(int);

        /// <summary>
        /// Field number 23, declared between fields 1 and 2. A fresh instance holds -1, and Write
        /// omits -1, so 0 is a real value that does go on the wire.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(-1)]
        [ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"realfighting_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int realfighting_value = -1;

        /// <summary>
        /// Defaults to -1 like realfighting_value. A quality of 0 is written, while -1 is not.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(-1)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"quality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int quality = -1;

        [global::System.ComponentModel.DefaultValue(default(int))]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"type_curcoating", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type_curcoating = default(int);

        /// <summary>
        /// Follows the same header loop as PlayerInfo.Read. Because a new instance starts with -1
        /// in quality and realfighting_value, a record read with those fields absent reports -1 for
        /// them, not 0.
        /// </summary>
        public override void Read(ProtoBuf.ProtoReader reader)
        {
            int num;
            while (((num = reader.ReadFieldHeader()) > 0))
                switch (num)
                {
                    case 1:
                        type = (int)reader.ReadInt32();
                        break;
                    // Case order does not matter: the switch matches whatever field number
                    // arrives, so field 23 is accepted before or after 2 and 3.
                    case 23:
                        realfighting_value = (int)reader.ReadInt32();
                        break;
                    case 2:
                        quality = (int)reader.ReadInt32();
                        break;
                    case 3:
                        type_curcoating = (int)reader.ReadInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
        }

        /// <summary>
        /// Emits fields in the order 1, 23, 2, 3, not in numeric order. Readers that dispatch on
        /// field number, such as the Read above, accept this.
        /// </summary>
        public override void Write(ProtoBuf.ProtoWriter writer)
        {
            if (type != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(type, writer);
            }
            // Example: realfighting_value -1 writes nothing; 0 writes header (23, Variant) and a
            // single zero byte; 150 writes a two-byte varint.
            if (realfighting_value != -1)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(23, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(realfighting_value, writer);
            }
            if (quality != -1)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(quality, writer);
            }
            if (type_curcoating != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(type_curcoating, writer);
            }
        }

    }

    /// <summary>
    /// Public player profile: scalar stats and strings, a single nested current tank (field 16),
    /// and two repeated TankSummary lists (fields 14 and 18).
    /// </summary>
    [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"PlayerSummary")]
    public class PlayerSummary :ProtoBuf.Net.Msg
    {
        /// <summary>
        /// Sets this type's fixed message id, shared by all PlayerSummary instances.
        /// </summary>
        public PlayerSummary()
        {
            _MsgId = (uint)2492847592;

        }

        [global::System.ComponentModel.DefaultValue(default(uint))]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"playerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint playerid = default(uint);

        [global::System.ComponentModel.DefaultValue("")]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name = "";

        [global::System.ComponentModel.DefaultValue(default(uint))]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint level = default(uint);

        [global::System.ComponentModel.DefaultValue(default(uint))]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"competition_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint competition_level = default(uint);

        [global::System.ComponentModel.DefaultValue(default(uint))]
        [ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint score = default(uint);

        [global::System.ComponentModel.DefaultValue(default(uint))]
        [ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"game_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint game_times = default(uint);

        [global::System.ComponentModel.DefaultValue(default(uint))]
        [ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"kill_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint kill_count = default(uint);

        [global::System.ComponentModel.DefaultValue(default(uint))]
        [ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"destroy_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint destroy_count = default(uint);

        [global::System.ComponentModel.DefaultValue(default(uint))]
        [ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"win_rate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint win_rate = default(uint);

        [global::System.ComponentModel.DefaultValue(default(uint))]
        [ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"viplevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint viplevel = default(uint);

        [global::System.ComponentModel.DefaultValue("")]
        [ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string info = "";

        [global::System.ComponentModel.DefaultValue(default(uint))]
        [ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"guild_flag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint guild_flag = default(uint);

        [global::System.ComponentModel.DefaultValue("")]
        [ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"guild_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string guild_name = "";

        /// <summary>
        /// Readonly and created with the object, so it is never null. Read only appends to it; a
        /// caller reusing an instance for another read must clear it first or entries from both
        /// reads pile up.
        /// </summary>
        [ProtoBuf.ProtoMember(14, Name=@"tanks", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public readonly global::System.Collections.Generic.List<TankSummary> tanks = new global::System.Collections.Generic.List<TankSummary>();

        [global::System.ComponentModel.DefaultValue(default(uint))]
        [ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"headtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint headtype = default(uint);

        /// <summary>
        /// Null until field 16 is read. When created by Read it starts with TankSummary's defaults,
        /// including -1 for quality and realfighting_value.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(null)]
        [ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"cur_tank", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public TankSummary cur_tank;

        [global::System.ComponentModel.DefaultValue(default(uint))]
        [ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint state = default(uint);

        /// <summary>
        /// Second repeated TankSummary list under field 18. It follows the same append-only reading
        /// and per-element writing as tanks.
        /// </summary>
        [ProtoBuf.ProtoMember(18, Name=@"tanksuper", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public readonly global::System.Collections.Generic.List<TankSummary> tanksuper = new global::System.Collections.Generic.List<TankSummary>();

        /// <summary>
        /// Same loop as the other Read methods. Repeated fields append a new element per
        /// occurrence, and the nested cur_tank merges into an existing instance.
        /// </summary>
        public override void Read(ProtoBuf.ProtoReader reader)
        {
            int num;
            while (((num = reader.ReadFieldHeader()) > 0))
                switch (num)
                {
                    case 1:
                        playerid = (uint)reader.ReadUInt32();
                        break;
                    case 2:
                        name = (string)reader.ReadString();
                        break;
                    case 3:
                        level = (uint)reader.ReadUInt32();
                        break;
                    case 4:
                        competition_level = (uint)reader.ReadUInt32();
                        break;
                    case 5:
                        score = (uint)reader.ReadUInt32();
                        break;
                    case 6:
                        game_times = (uint)reader.ReadUInt32();
                        break;
                    case 7:
                        kill_count = (uint)reader.ReadUInt32();
                        break;
                    case 8:
                        destroy_count = (uint)reader.ReadUInt32();
                        break;
                    case 9:
                        win_rate = (uint)reader.ReadUInt32();
                        break;
                    case 10:
                        viplevel = (uint)reader.ReadUInt32();
                        break;
                    case 11:
                        info = (string)reader.ReadString();
                        break;
                    case 12:
                        guild_flag = (uint)reader.ReadUInt32();
                        break;
                    case 13:
                        guild_name = (string)reader.ReadString();
                        break;
                    case 14:
                        // Captures the field number just read so the inner loop can keep consuming
                        // further elements of this same field.
                        var TTank14 = reader.FieldNumber;
                        // Each pass reads one length-delimited TankSummary. The do-while runs at
                        // least once because the header for the first element was already consumed
                        // by the outer loop.
                        do 
                        { 
                            var SubItem14 = ProtoBuf.ProtoReader.StartSubItem(reader); 
                            // A fresh instance per element, so fields absent from an element take
                            // the constructor defaults (-1 for quality and realfighting_value, 0
                            // otherwise).
                            TankSummary _ret = new TankSummary();
                            _ret.Read(reader);
                            // Added before EndSubItem, but only after Read has finished with the
                            // element's bytes, so the list never holds a half-read entry.
                            this.tanks.Add(_ret);
                            ProtoBuf.ProtoReader.EndSubItem(SubItem14, reader);
                        } while (reader.TryReadFieldHeader(TTank14));
                        break;
                    case 15:
                        headtype = (uint)reader.ReadUInt32();
                        break;
                    // Reuses cur_tank if it is already set, merging fields into it, just as
                    // PlayerInfo does for tankdata.
                    case 16:
                        var SubItem16 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        if (cur_tank == null)
                            cur_tank = new TankSummary();
                        cur_tank.Read(reader);
                        ProtoBuf.ProtoReader.EndSubItem(SubItem16, reader);
                        break;
                    case 17:
                        state = (uint)reader.ReadUInt32();
                        break;
                    case 18:
                        // Same element loop as tanks, bound to field 18 and appending to
                        // tanksuper.
                        var TTanksuper18 = reader.FieldNumber;
                        do 
                        { 
                            var SubItem18 = ProtoBuf.ProtoReader.StartSubItem(reader); 
                            TankSummary _ret = new TankSummary();
                            _ret.Read(reader);
                            this.tanksuper.Add(_ret);
                            ProtoBuf.ProtoReader.EndSubItem(SubItem18, reader);
                        } while (reader.TryReadFieldHeader(TTanksuper18));
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
        }

        /// <summary>
        /// Emits fields 1 to 18 in ascending order, omitting scalars at their defaults and null
        /// nested messages. Each list element is written separately.
        /// </summary>
        public override void Write(ProtoBuf.ProtoWriter writer)
        {
            if (playerid != default(uint))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(playerid, writer);
            }
            if (name != "")
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(name, writer);
            }
            if (level != default(uint))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(level, writer);
            }
            if (competition_level != default(uint))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(competition_level, writer);
            }
            if (score != default(uint))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(score, writer);
            }
            if (game_times != default(uint))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(game_times, writer);
            }
            if (kill_count != default(uint))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(kill_count, writer);
            }
            if (destroy_count != default(uint))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(destroy_count, writer);
            }
            if (win_rate != default(uint))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(win_rate, writer);
            }
            if (viplevel != default(uint))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(viplevel, writer);
            }
            if (info != "")
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(info, writer);
            }
            if (guild_flag != default(uint))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(guild_flag, writer);
            }
            if (guild_name != "")
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(guild_name, writer);
            }
            // Always true, since the list is readonly and initialized. Elements are written
            // unpacked with one field-14 header each: three tanks give three length-delimited
            // entries, and an empty list writes nothing.
            if (tanks != null) 
            {
                foreach (var TankElem14 in tanks) 
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.String, writer);
                    // Each element is bracketed as its own sub-item, and its Write applies
                    // TankSummary's -1 and 0 default rules inside.
                    var TmpSubItem14 = ProtoBuf.ProtoWriter.StartSubItem(TankElem14, writer);
                    TankElem14.Write(writer);
                    ProtoBuf.ProtoWriter.EndSubItem(TmpSubItem14, writer);
                }
            }
            if (headtype != default(uint))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(headtype, writer);
            }
            // Nested single message under field 16. It is written only when set, so a receiver's
            // cur_tank stays null if the sender left it unset.
            if (cur_tank != null) 
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.String, writer);
                var TmpSubItem = ProtoBuf.ProtoWriter.StartSubItem(cur_tank, writer);
                cur_tank.Write(writer);
                ProtoBuf.ProtoWriter.EndSubItem(TmpSubItem, writer);
            }
            if (state != default(uint))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(state, writer);
            }
            // Written after field 17 using the same per-element scheme as tanks, under field 18.
            if (tanksuper != null) 
            {
                foreach (var TankElem18 in tanksuper) 
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.String, writer);
                    var TmpSubItem18 = ProtoBuf.ProtoWriter.StartSubItem(TankElem18, writer);
                    TankElem18.Write(writer);
                    ProtoBuf.ProtoWriter.EndSubItem(TmpSubItem18, writer);
                }
            }
        }

    }

    #endregion

}
