/*
 * Defines messages for scene login and the session that follows: a login with player id, verify
 * code, platform name, game version and a did string; a reply with url, failreason and rejoinkey
 * strings; a kick with a reason; a client log with player id and text; and a Lua error report.
 * Each class sets a fixed message id in its constructor and encodes its own protobuf fields. It
 * writes only non-default fields in field-number order and reads them back by number, skipping
 * unknown numbers. Scene_register passes these five types to the factory.
 */
using ProtoBuf.Net;
using System.ComponentModel;
using System;
using ProtoBuf;

// runtime gen
namespace game_common.net_msg
{
    [Serializable, ProtoContract(Name = @"MsgSceneLogin")]
    public partial class MsgSceneLogin : Msg
    {
        public MsgSceneLogin()
        {
            _MsgId = 507397114;
        }
        [DefaultValueAttribute(0L)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"playerid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint playerid = default(uint);

        [DefaultValueAttribute(0L)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"verifycode", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint verifycode = default(uint);

        [DefaultValue("")]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"platformname", DataFormat = ProtoBuf.DataFormat.Default)]
        public string platformname = "";

        [DefaultValue("")]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"game_version", DataFormat = ProtoBuf.DataFormat.Default)]
        public string game_version = "";

        [DefaultValue("")]
        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"did", DataFormat = ProtoBuf.DataFormat.Default)]
        public string did = "";

        /// <summary>
        /// Only the fields present are assigned, so a login with no did field leaves did as "" on a
        /// fresh instance, and unchanged on a reused one.
        /// </summary>
        public override void Read(ProtoBuf.ProtoReader reader)
        {
            while (true)
            {
                // The loop ends when ReadFieldHeader returns 0 at the end of the data. Any other
                // number is treated as a field number.
                int i = reader.ReadFieldHeader();
                if (i <= 0)
                    break;
                else
                    switch (i)
                    {
                        case 1:
                            playerid = reader.ReadUInt32();
                            break;
                        case 2:
                            verifycode = reader.ReadUInt32();
                            break;
                        case 3:
                            platformname = reader.ReadString();
                            break;
                        case 4:
                            game_version = reader.ReadString();
                            break;
                        case 5:
                            did = reader.ReadString();
                            break;

                        // Unknown field numbers are skipped, so extra fields from a sender do not
                        // stop the known ones from decoding.
                        default:
                            reader.SkipField();
                            break;
                    }
            }
        }

        /// <summary>
        /// Example: playerid 5, verifycode 0 and a non-empty game_version write field 1 and field 4
        /// only. The verifycode of 0 is dropped and decodes back as 0.
        /// </summary>
        public override void Write(ProtoBuf.ProtoWriter writer)
        {
            if (playerid != default(uint))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(playerid, writer);
            }
            if (verifycode != default(uint))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(verifycode, writer);
            }
            // The three strings are each left out when equal to "", so a login with none of them
            // set carries only the numeric fields.
            if (platformname != "")
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(platformname, writer);
            }
            if (game_version != "")
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(game_version, writer);
            }
            if (did != "")
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(did, writer);
            }
        }

    }
    [Serializable, ProtoContract(Name = @"MsgMapURL")]
    public partial class MsgMapURL : Msg
    {
        public MsgMapURL()
        {
            _MsgId = 689144882;
        }
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"url", DataFormat = ProtoBuf.DataFormat.Default)]
        public string url = "";

        /// <summary>
        /// Field numbers jump from 1 to 3. Number 2 has no member here, so a field 2 arriving on
        /// the wire falls to the default case and is skipped.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"failreason", DataFormat = ProtoBuf.DataFormat.Default)]
        public string failreason = "";

        [DefaultValue("")]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"rejoinkey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string rejoinkey = "";

        public override void Read(ProtoBuf.ProtoReader reader)
        {
            while (true)
            {
                // ReadFieldHeader returning 0 marks the end of the data and ends the loop.
                int i = reader.ReadFieldHeader();
                if (i <= 0)
                    break;
                else
                    switch (i)
                    {
                        case 1:
                            url = reader.ReadString();
                            break;
                        case 3:
                            failreason = reader.ReadString();
                            break;
                        case 4:
                            rejoinkey = reader.ReadString();
                            break;

                        // Skipping covers field 2 as well, which this class does not map.
                        default:
                            reader.SkipField();
                            break;
                    }
            }
        }

        /// <summary>
        /// Strings are written in the order 1, 3, 4, and each empty one is left out. A reply with
        /// only failreason set carries just field 3.
        /// </summary>
        public override void Write(ProtoBuf.ProtoWriter writer)
        {
            if (url != "")
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(url, writer);
            }
            if (failreason != "")
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(failreason, writer);
            }
            if (rejoinkey != "")
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(rejoinkey, writer);
            }
        }

    }
    [Serializable, ProtoContract(Name = @"MsgKickPlayer")]
    public partial class MsgKickPlayer : Msg
    {
        public MsgKickPlayer()
        {
            _MsgId = 4036721992;
        }
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"failreason", DataFormat = ProtoBuf.DataFormat.Default)]
        public string failreason = "";

        public override void Read(ProtoBuf.ProtoReader reader)
        {
            while (true)
            {
                int i = reader.ReadFieldHeader();
                if (i <= 0)
                    break;
                else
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
        }

        public override void Write(ProtoBuf.ProtoWriter writer)
        {
            // An empty failreason produces an empty body, which decodes to a kick whose reason is
            // "".
            if (failreason != "")
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(failreason, writer);
            }
        }

    }
    [Serializable, ProtoContract(Name = @"MsgClientLog")]
    public partial class MsgClientLog : Msg
    {
        public MsgClientLog()
        {
            _MsgId = 3212416601;
        }
        [DefaultValueAttribute(0L)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"playerid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint playerid = default(uint);

        [DefaultValue("")]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"logdata", DataFormat = ProtoBuf.DataFormat.Default)]
        public string logdata = "";

        public override void Read(ProtoBuf.ProtoReader reader)
        {
            while (true)
            {
                int i = reader.ReadFieldHeader();
                if (i <= 0)
                    break;
                else
                    switch (i)
                    {
                        case 1:
                            playerid = reader.ReadUInt32();
                            break;
                        case 2:
                            logdata = reader.ReadString();
                            break;

                        default:
                            reader.SkipField();
                            break;
                    }
            }
        }

        /// <summary>
        /// Example: playerid 0 with non-empty logdata writes only field 2, and the receiver reads
        /// playerid as 0.
        /// </summary>
        public override void Write(ProtoBuf.ProtoWriter writer)
        {
            if (playerid != default(uint))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(playerid, writer);
            }
            if (logdata != "")
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(logdata, writer);
            }
        }

    }
    [Serializable, ProtoContract(Name = @"MsgLuaAlarmMsg")]
    public partial class MsgLuaAlarmMsg : Msg
    {
        public MsgLuaAlarmMsg()
        {
            _MsgId = 803847215;
        }
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"luaerrinfo", DataFormat = ProtoBuf.DataFormat.Default)]
        public string luaerrinfo = "";

        public override void Read(ProtoBuf.ProtoReader reader)
        {
            while (true)
            {
                int i = reader.ReadFieldHeader();
                if (i <= 0)
                    break;
                else
                    switch (i)
                    {
                        case 1:
                            luaerrinfo = reader.ReadString();
                            break;

                        default:
                            reader.SkipField();
                            break;
                    }
            }
        }

        public override void Write(ProtoBuf.ProtoWriter writer)
        {
            // An empty luaerrinfo writes nothing, so the report then arrives with no fields.
            if (luaerrinfo != "")
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(luaerrinfo, writer);
            }
        }

    }

}
