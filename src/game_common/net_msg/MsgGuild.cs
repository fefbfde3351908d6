/*
 * Hand-written protobuf encoding for the guild request and response messages and for the GuildData
 * and GuildMember records they carry, using protobuf-net's ProtoReader and ProtoWriter. Each class
 * stores its message id in its constructor. Read loops over field headers until the current
 * message or sub-message ends, and Write emits only non-default fields in ascending tag order. A
 * nested record goes on the wire as a length-delimited sub-item: the outer class opens it, passes
 * the same reader or writer to the nested class's Read or Write, then closes it. Unknown tags are
 * skipped, so extra fields from a peer do not stop decoding.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
using ProtoBuf.Net;

// Guild messages (GuildMsg_register).
// Generated from the field lists the client code reads and writes; tags follow that order.
namespace game_common.net_msg
{
    [Serializable, ProtoContract(Name = @"MsgRequestGuildData")]
    public partial class MsgRequestGuildData : Msg
    {
        /// <summary>
        /// Each constructor stores its class's message id in the inherited _MsgId, and every class
        /// in this file uses a different value, so a new instance already identifies which message
        /// it is.
        /// </summary>
        public MsgRequestGuildData()
        {
            _MsgId = 2332661665;
        }

        /// <summary>
        /// The field starts as "", which is also the value Write treats as absent. A null or empty
        /// name is never sent, so a freshly created receiver sees "" rather than null.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string name = "";

        /// <summary>
        /// Decodes into this instance in place. A field missing from the stream keeps whatever
        /// value the object already held, because nothing is reset before the loop.
        /// </summary>
        public override void Read(ProtoReader reader)
        {
            int field;
            // ReadFieldHeader returns the next field's tag, or 0 once the end of the message or of
            // the enclosing sub-item is reached, and that 0 ends the loop.
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        // If tag 1 arrives more than once, each read overwrites the last, so the
                        // final occurrence wins.
                        name = reader.ReadString();
                        break;
                    default:
                        // Unrecognised tags are skipped whatever their wire type, so a message
                        // carrying extra fields still decodes.
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// An empty or null name writes nothing at all, so a zero-length body is the valid encoding
        /// of the default request.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (!string.IsNullOrEmpty(name))
            {
                // WireType.String is protobuf's length-delimited type. For name "ab" the bytes are
                // 0x0A (tag 1 shifted left 3, OR 2), the length 2, then the two UTF-8 bytes.
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(name, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgResponseGuildData")]
    public partial class MsgResponseGuildData : Msg
    {
        public MsgResponseGuildData()
        {
            _MsgId = 1098785137;
        }

        [DefaultValue(null)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"guild", DataFormat = ProtoBuf.DataFormat.Default)]
        public GuildData guild = null;

        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        {
                            // StartSubItem reads the length prefix and limits the reader to that
                            // span, so guild.Read stops at the end of the nested record instead of
                            // consuming the outer message's fields. EndSubItem must follow to
                            // restore the outer limit.
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            // An existing guild is reused rather than replaced, so a second tag-1
                            // record merges into the first. For example, two records that each
                            // carry one member leave guild holding two members.
                            if (guild == null)
                            {
                                guild = new GuildData();
                            }
                            guild.Read(reader);
                            ProtoReader.EndSubItem(token, reader);
                            break;
                        }
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        public override void Write(ProtoWriter writer)
        {
            // A null guild is omitted. A non-null but empty GuildData still writes a header and a
            // zero length, so the receiver can tell "no guild" (null) from "empty guild".
            if (guild != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                // StartSubItem and EndSubItem bracket guild.Write so the length prefix covers
                // exactly the bytes the nested record produces.
                SubItemToken token = ProtoWriter.StartSubItem(guild, writer);
                guild.Write(writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgRequestJoinGuild")]
    public partial class MsgRequestJoinGuild : Msg
    {
        public MsgRequestJoinGuild()
        {
            _MsgId = 3898674016;
        }

        [DefaultValue("")]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string name = "";

        /// <summary>
        /// Same decoding pattern as the data request: tag 1 holds the name and anything else is
        /// skipped.
        /// </summary>
        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        name = reader.ReadString();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        public override void Write(ProtoWriter writer)
        {
            // As with the data request, an empty name is not sent.
            if (!string.IsNullOrEmpty(name))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(name, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgResponseJoinGuild")]
    public partial class MsgResponseJoinGuild : Msg
    {
        public MsgResponseJoinGuild()
        {
            _MsgId = 571915696;
        }

        [DefaultValue("")]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"fail_reason", DataFormat = ProtoBuf.DataFormat.Default)]
        public string fail_reason = "";

        /// <summary>
        /// Only tag 1 is understood here, and a missing tag leaves fail_reason at its current
        /// value.
        /// </summary>
        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        fail_reason = reader.ReadString();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        public override void Write(ProtoWriter writer)
        {
            // An empty fail_reason is not written, so a receiver cannot distinguish an empty
            // reason from none being sent.
            if (!string.IsNullOrEmpty(fail_reason))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(fail_reason, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgRequestSetGuild")]
    public partial class MsgRequestSetGuild : Msg
    {
        public MsgRequestSetGuild()
        {
            _MsgId = 1578769458;
        }

        [DefaultValue(null)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"guild", DataFormat = ProtoBuf.DataFormat.Default)]
        public GuildData guild = null;

        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        {
                            // The sub-item limit keeps GuildData.Read, including its repeated
                            // member loop, inside this record's bytes.
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            // As in the data response, a duplicate tag 1 merges into the same
                            // GuildData instead of replacing it.
                            if (guild == null)
                            {
                                guild = new GuildData();
                            }
                            guild.Read(reader);
                            ProtoReader.EndSubItem(token, reader);
                            break;
                        }
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        public override void Write(ProtoWriter writer)
        {
            // Null means no guild field on the wire. An empty GuildData is still sent as a
            // zero-length sub-item.
            if (guild != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(guild, writer);
                guild.Write(writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgRequestSetGuildMember")]
    public partial class MsgRequestSetGuildMember : Msg
    {
        public MsgRequestSetGuildMember()
        {
            _MsgId = 3261896490;
        }

        [DefaultValue(null)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"member", DataFormat = ProtoBuf.DataFormat.Default)]
        public GuildMember member = null;

        /// <summary>
        /// Encoded as a plain varint, not zigzag: 1 takes one byte, but a negative value such as -1
        /// is sign-extended to 64 bits and takes ten bytes.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"kick", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int kick = default(int);

        /// <summary>
        /// Tags may arrive in either order, and member and kick are decoded independently of each
        /// other.
        /// </summary>
        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        {
                            // The member record is decoded inside its own length limit, so a kick
                            // field that follows is read by this loop rather than by
                            // GuildMember.Read.
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            if (member == null)
                            {
                                member = new GuildMember();
                            }
                            member.Read(reader);
                            ProtoReader.EndSubItem(token, reader);
                            break;
                        }
                    case 2:
                        // ReadInt32 accepts the sign-extended form, so a negative kick written by
                        // WriteInt32 reads back unchanged.
                        kick = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        public override void Write(ProtoWriter writer)
        {
            if (member != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(member, writer);
                member.Write(writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            // Zero is never written, so an explicit kick of 0 and an absent field look the same to
            // the receiver; only nonzero values reach the wire.
            if (kick != default(int))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(kick, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgResponseSetGuildMember")]
    public partial class MsgResponseSetGuildMember : Msg
    {
        public MsgResponseSetGuildMember()
        {
            _MsgId = 321632292;
        }

        [DefaultValue(null)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"member", DataFormat = ProtoBuf.DataFormat.Default)]
        public GuildMember member = null;

        [DefaultValue("")]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"fail_reason", DataFormat = ProtoBuf.DataFormat.Default)]
        public string fail_reason = "";

        /// <summary>
        /// A response may carry a member, a fail_reason, both or neither. Each is decoded only when
        /// its tag appears.
        /// </summary>
        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        {
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            // A member already on this instance receives the decoded fields merged
                            // into it, rather than being replaced.
                            if (member == null)
                            {
                                member = new GuildMember();
                            }
                            member.Read(reader);
                            ProtoReader.EndSubItem(token, reader);
                            break;
                        }
                    case 2:
                        fail_reason = reader.ReadString();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        public override void Write(ProtoWriter writer)
        {
            // The member sub-item is written before fail_reason, so the encoded bytes follow tag
            // order 1 then 2.
            if (member != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(member, writer);
                member.Write(writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            // As in the join response, an empty fail_reason is omitted.
            if (!string.IsNullOrEmpty(fail_reason))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(fail_reason, writer);
            }
        }
    }

    /// <summary>A guild: level (rank), icon (flag), free_join <= 0 means approval needed.</summary>
    [Serializable, ProtoContract(Name = @"GuildData")]
    public partial class GuildData : Msg
    {
        public GuildData()
        {
            _MsgId = 4099397758;
        }

        [DefaultValue("")]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string name = "";

        [DefaultValue("")]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"info", DataFormat = ProtoBuf.DataFormat.Default)]
        public string info = "";

        /// <summary>
        /// The uint fields travel as unsigned varints through ReadUInt32 and WriteUInt32. For
        /// example, 300 is encoded as the two bytes 0xAC 0x02: the low seven bits with the
        /// continuation bit set, then 300 &gt;&gt; 7.
        /// </summary>
        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"rank", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint rank = default(uint);

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"score", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint score = default(uint);

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"flag", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint flag = default(uint);

        /// <summary>
        /// Signed and written as a plain varint, so a negative free_join costs ten bytes on the
        /// wire, while 0 is not sent at all.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"free_join", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int free_join = default(int);

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"president", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint president = default(uint);

        /// <summary>
        /// The list reference is readonly and is never cleared here. Read only appends to it, so
        /// decoding into an instance that already holds members adds to them.
        /// </summary>
        [ProtoBuf.ProtoMember(8, Name = @"member", DataFormat = ProtoBuf.DataFormat.Default)]
        public readonly List<GuildMember> member = new List<GuildMember>();

        /// <summary>
        /// Scalar tags overwrite their field, while tag 8 appends to the member list.
        /// </summary>
        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        name = reader.ReadString();
                        break;
                    case 2:
                        info = reader.ReadString();
                        break;
                    case 3:
                        rank = reader.ReadUInt32();
                        break;
                    case 4:
                        score = reader.ReadUInt32();
                        break;
                    case 5:
                        flag = reader.ReadUInt32();
                        break;
                    case 6:
                        free_join = reader.ReadInt32();
                        break;
                    case 7:
                        president = reader.ReadUInt32();
                        break;
                    case 8:
                        {
                            // The current field number is captured so the do-loop can keep
                            // consuming consecutive tag-8 entries without returning to the outer
                            // switch.
                            int fieldNumber = reader.FieldNumber;
                            // Each entry is its own length-delimited sub-item and becomes a new
                            // GuildMember appended in wire order. For example, three tag-8 records
                            // in a row yield member[0], member[1] and member[2] in the order they
                            // were sent.
                            do
                            {
                                SubItemToken token = ProtoReader.StartSubItem(reader);
                                GuildMember item = new GuildMember();
                                item.Read(reader);
                                member.Add(item);
                                ProtoReader.EndSubItem(token, reader);
                            } while (reader.TryReadFieldHeader(fieldNumber));
                            break;
                        }
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Scalars are written first, in tag order and only when non-default, followed by the
        /// member list.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (!string.IsNullOrEmpty(name))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(name, writer);
            }
            if (!string.IsNullOrEmpty(info))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(info, writer);
            }
            if (rank != default(uint))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(rank, writer);
            }
            if (score != default(uint))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(score, writer);
            }
            if (flag != default(uint))
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(flag, writer);
            }
            if (free_join != default(int))
            {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
                ProtoWriter.WriteInt32(free_join, writer);
            }
            if (president != default(uint))
            {
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(president, writer);
            }
            // Each member gets its own tag-8 header and sub-item, which is how protobuf encodes a
            // repeated message field. An empty list writes nothing, and a receiver then keeps an
            // empty list.
            foreach (GuildMember item in member)
            {
                ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(item, writer);
                item.Write(writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    /// <summary>A guild member: post (guild_level, 99 = deputy), offline_time 0 = online.</summary>
    [Serializable, ProtoContract(Name = @"GuildMember")]
    public partial class GuildMember : Msg
    {
        /// <summary>
        /// GuildMember is only ever decoded as a nested sub-item by the classes above, so its Read
        /// loop ends at the limit they set.
        /// </summary>
        public GuildMember()
        {
            _MsgId = 590624384;
        }

        /// <summary>
        /// 0 is never sent, so a playerid of 0 is indistinguishable from a missing one.
        /// </summary>
        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"playerid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint playerid = default(uint);

        [DefaultValue("")]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string name = "";

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint level = default(uint);

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"viplevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint viplevel = default(uint);

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"headtype", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint headtype = default(uint);

        /// <summary>
        /// Signed like free_join: a negative value is sent as a ten-byte varint, and 0 is omitted.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"guild_level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int guild_level = default(int);

        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"offline_time", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int offline_time = default(int);

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"fighting_capacity", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint fighting_capacity = default(uint);

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"contribution", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint contribution = default(uint);

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"score", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint score = default(uint);

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"tank_type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint tank_type = default(uint);

        /// <summary>
        /// Eleven tags are recognised, one per field. Any other tag is skipped, so extra member
        /// fields from a peer do not break decoding.
        /// </summary>
        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        playerid = reader.ReadUInt32();
                        break;
                    case 2:
                        name = reader.ReadString();
                        break;
                    case 3:
                        level = reader.ReadUInt32();
                        break;
                    case 4:
                        viplevel = reader.ReadUInt32();
                        break;
                    case 5:
                        headtype = reader.ReadUInt32();
                        break;
                    case 6:
                        guild_level = reader.ReadInt32();
                        break;
                    case 7:
                        offline_time = reader.ReadInt32();
                        break;
                    case 8:
                        fighting_capacity = reader.ReadUInt32();
                        break;
                    case 9:
                        contribution = reader.ReadUInt32();
                        break;
                    case 10:
                        score = reader.ReadUInt32();
                        break;
                    case 11:
                        tank_type = reader.ReadUInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// A member whose fields are all default encodes as zero bytes. Nested in a parent message,
        /// it still arrives as a non-null GuildMember with every field at its default.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (playerid != default(uint))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(playerid, writer);
            }
            if (!string.IsNullOrEmpty(name))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(name, writer);
            }
            if (level != default(uint))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(level, writer);
            }
            if (viplevel != default(uint))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(viplevel, writer);
            }
            if (headtype != default(uint))
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(headtype, writer);
            }
            if (guild_level != default(int))
            {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
                ProtoWriter.WriteInt32(guild_level, writer);
            }
            // Because offline_time is signed, a negative value is still sent (as a ten-byte
            // varint); only exactly 0 is dropped.
            if (offline_time != default(int))
            {
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
                ProtoWriter.WriteInt32(offline_time, writer);
            }
            if (fighting_capacity != default(uint))
            {
                ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(fighting_capacity, writer);
            }
            if (contribution != default(uint))
            {
                ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(contribution, writer);
            }
            if (score != default(uint))
            {
                ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(score, writer);
            }
            // The last tag follows the same rule as the rest: only a nonzero tank_type is written,
            // so the receiver keeps its own value when this field is absent.
            if (tank_type != default(uint))
            {
                ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(tank_type, writer);
            }
        }
    }
}
