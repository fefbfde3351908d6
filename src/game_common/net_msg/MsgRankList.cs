/*
 * Defines the rank-list wire messages: requests that name a list, responses that carry rows of
 * players, guilds or activity scores, and the row types nested in those responses. Each class sets
 * its message id in its constructor and serializes itself by hand in Read and Write overrides
 * built on protobuf-net's ProtoReader and ProtoWriter; the ProtoMember attributes carry the same
 * tags and names. Read loops over field headers until the enclosing stream or sub-item ends,
 * dispatches on the tag, and skips any tag it does not know. Write emits fields in tag order and
 * leaves out any field still at its default. Rows are nested messages, so a row's Read and Write
 * always run inside a StartSubItem/EndSubItem pair opened by the message that contains it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
using ProtoBuf.Net;

// Rank-list messages (RankListMsg_register).
// Generated from the field lists the client code reads and writes; tags follow that order.
namespace game_common.net_msg
{
    [Serializable, ProtoContract(Name = @"MsgResponseTopList")]
    public partial class MsgResponseTopList : Msg
    {
        /// <summary>
        /// Stores the message id in _MsgId. Every class here assigns a different constant, so a
        /// class copied to make a new one needs a new value. This literal is larger than
        /// int.MaxValue (2147483647), so _MsgId must be at least as wide as uint.
        /// </summary>
        public MsgResponseTopList()
        {
            _MsgId = 2551392895;
        }

        /// <summary>
        /// Repeated field 1 holds one length-delimited entry per row, in list order. The list is
        /// readonly and Read never clears it, so reading twice into the same instance appends the
        /// second batch after the first.
        /// </summary>
        [ProtoBuf.ProtoMember(1, Name = @"list", DataFormat = ProtoBuf.DataFormat.Default)]
        public readonly List<TopListData> list = new List<TopListData>();

        /// <summary>
        /// Consumes fields until ReadFieldHeader returns 0, which happens at the end of the stream
        /// or at the end of the sub-item this message was opened in.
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
                            // Rows arrive as consecutive field-1 entries. After one row is read,
                            // TryReadFieldHeader consumes the next header only if it is field 1
                            // again, so a run of rows is taken without going back to the outer
                            // switch. A header with another tag is left for the outer
                            // ReadFieldHeader, and rows split by other fields still reach the list
                            // because case 1 is entered again.
                            int fieldNumber = reader.FieldNumber;
                            do
                            {
                                // StartSubItem reads the length prefix and limits the reader to
                                // the row's bytes, so the row's own Read loop stops at the row's
                                // end. EndSubItem must follow to restore the outer limit before
                                // the next header is read.
                                SubItemToken token = ProtoReader.StartSubItem(reader);
                                // A new row object per entry, so rows never share field values.
                                TopListData item = new TopListData();
                                item.Read(reader);
                                list.Add(item);
                                ProtoReader.EndSubItem(token, reader);
                            } while (reader.TryReadFieldHeader(fieldNumber));
                            break;
                        }
                    default:
                        // SkipField uses the wire type from the header just read to pass over the
                        // value, so an unknown tag of any wire type is skipped and the next header
                        // is read correctly.
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Writes one field-1 entry per row. An empty list writes nothing, and a reader then sees
        /// an empty list because its list also starts empty.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            foreach (TopListData item in list)
            {
                // The key is tag 1 with wire type String (length-delimited); under the protobuf
                // encoding that key is the byte (1 << 3) | 2 = 0x0A. StartSubItem and EndSubItem
                // frame the row so that its length prefix matches the bytes the row writes in
                // between.
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(item, writer);
                item.Write(writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgResponseGuildTopList")]
    public partial class MsgResponseGuildTopList : Msg
    {
        public MsgResponseGuildTopList()
        {
            _MsgId = 2132857294;
        }

        /// <summary>
        /// Same wire shape as MsgResponseTopList.list, but each entry is decoded as a GuildSummary.
        /// Nothing in the bytes tells the two row types apart; only the message being read decides.
        /// </summary>
        [ProtoBuf.ProtoMember(1, Name = @"list", DataFormat = ProtoBuf.DataFormat.Default)]
        public readonly List<GuildSummary> list = new List<GuildSummary>();

        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        {
                            // Same run-of-rows loop as in MsgResponseTopList.Read: consecutive
                            // tag-1 entries are consumed here, and any other tag returns to the
                            // outer loop.
                            int fieldNumber = reader.FieldNumber;
                            do
                            {
                                SubItemToken token = ProtoReader.StartSubItem(reader);
                                GuildSummary item = new GuildSummary();
                                item.Read(reader);
                                list.Add(item);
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

        public override void Write(ProtoWriter writer)
        {
            foreach (GuildSummary item in list)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(item, writer);
                item.Write(writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgResponseGuildSummary")]
    public partial class MsgResponseGuildSummary : Msg
    {
        public MsgResponseGuildSummary()
        {
            _MsgId = 4052568465;
        }

        /// <summary>
        /// Null means absent. Write skips a null data, and Read creates an object only when field 1
        /// arrives, so a response without field 1 keeps data null.
        /// </summary>
        [DefaultValue(null)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"data", DataFormat = ProtoBuf.DataFormat.Default)]
        public GuildSummary data = null;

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
                            // An existing object is reused rather than replaced. If field 1
                            // appears twice, the second entry is read into the same GuildSummary:
                            // fields it carries overwrite the first entry's values, and fields it
                            // omits keep them. A caller that reuses the message gets the same
                            // merge.
                            if (data == null)
                            {
                                data = new GuildSummary();
                            }
                            data.Read(reader);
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
            if (data != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(data, writer);
                data.Write(writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgResponseTopSummary")]
    public partial class MsgResponseTopSummary : Msg
    {
        public MsgResponseTopSummary()
        {
            _MsgId = 566171611;
        }

        /// <summary>
        /// Defaults to the empty string, and an empty value is not sent, so a response without a
        /// failure reason carries no field 1.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"fail_reason", DataFormat = ProtoBuf.DataFormat.Default)]
        public string fail_reason = "";

        [DefaultValue(null)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"data", DataFormat = ProtoBuf.DataFormat.Default)]
        public PlayerSummary data = null;

        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        // ReadString replaces any earlier value, so when field 1 repeats, the last
                        // entry wins.
                        fail_reason = reader.ReadString();
                        break;
                    case 2:
                        {
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            // Merges into an existing PlayerSummary in the same way as
                            // MsgResponseGuildSummary.data does.
                            if (data == null)
                            {
                                data = new PlayerSummary();
                            }
                            data.Read(reader);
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
            // Fields go out in tag order, fail_reason and then data. IsNullOrEmpty also covers a
            // null fail_reason, which is skipped rather than passed to WriteString.
            if (!string.IsNullOrEmpty(fail_reason))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(fail_reason, writer);
            }
            if (data != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(data, writer);
                data.Write(writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgResponseRank")]
    public partial class MsgResponseRank : Msg
    {
        public MsgResponseRank()
        {
            _MsgId = 3080951845;
        }

        // No fields: the body is empty and anything the peer adds is skipped.
        public override void Read(ProtoReader reader)
        {
            while (reader.ReadFieldHeader() > 0)
            {
                reader.SkipField();
            }
        }

        /// <summary>
        /// Writes nothing, so the encoded body is zero bytes. Any Read in this namespace handed
        /// such a body sees ReadFieldHeader return 0 at once and keeps every default.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
        }
    }

    [Serializable, ProtoContract(Name = @"MsgRequestCommonList")]
    public partial class MsgRequestCommonList : Msg
    {
        public MsgRequestCommonList()
        {
            _MsgId = 3924581871;
        }

        /// <summary>
        /// Names the list to fetch. An empty name is not written, so the peer receives no field 1
        /// at all.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"common_list_name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string common_list_name = "";

        /// <summary>
        /// Encoded as a plain varint (WireType.Variant). Zero is the default and is left out, so a
        /// request for 0 rows cannot be told apart from one that sets no count. For example, 300
        /// goes out as the key 0x10 ((2 &lt;&lt; 3) | 0) followed by the bytes 0xAC 0x02.
        /// </summary>
        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"list_count", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint list_count = default(uint);

        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        common_list_name = reader.ReadString();
                        break;
                    case 2:
                        list_count = reader.ReadUInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Both fields are optional, so a request with an empty name and a count of 0 writes an
        /// empty body.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (!string.IsNullOrEmpty(common_list_name))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(common_list_name, writer);
            }
            if (list_count != default(uint))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(list_count, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgResponseCommonList")]
    public partial class MsgResponseCommonList : Msg
    {
        public MsgResponseCommonList()
        {
            _MsgId = 1878390925;
        }

        /// <summary>
        /// Rows of the requested list, in the order the peer sent them. Read appends to the list
        /// without clearing it first.
        /// </summary>
        [ProtoBuf.ProtoMember(1, Name = @"list", DataFormat = ProtoBuf.DataFormat.Default)]
        public readonly List<CommonListSummary> list = new List<CommonListSummary>();

        /// <summary>The list asked for (MsgRequestCommonList / MsgRequestCommonListSummary.common_list_name).</summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"common_list_name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string common_list_name = "";

        /// <summary>The asked player's own row: set in the answer to MsgRequestCommonListSummary, null in a list.</summary>
        [DefaultValue(null)]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"summary", DataFormat = ProtoBuf.DataFormat.Default)]
        public CommonListSummary summary = null;

        /// <summary>
        /// Tags may arrive in any order. Each case sets only its own member, so the rows, the name
        /// and the summary are filled independently.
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
                            int fieldNumber = reader.FieldNumber;
                            do
                            {
                                SubItemToken token = ProtoReader.StartSubItem(reader);
                                CommonListSummary item = new CommonListSummary();
                                item.Read(reader);
                                list.Add(item);
                                ProtoReader.EndSubItem(token, reader);
                            } while (reader.TryReadFieldHeader(fieldNumber));
                            break;
                        }
                    case 2:
                        common_list_name = reader.ReadString();
                        break;
                    case 3:
                        {
                            // Unlike the data members of MsgResponseGuildSummary and
                            // MsgResponseTopSummary, summary gets a new object on each field-3
                            // entry. If field 3 appears twice, only the last entry's values
                            // survive and nothing is merged from the first.
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            summary = new CommonListSummary();
                            summary.Read(reader);
                            ProtoReader.EndSubItem(token, reader);
                            break;
                        }
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the rows, then the name, then the summary, in tag order. A response with no rows,
        /// an empty name and a null summary writes zero bytes.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            foreach (CommonListSummary item in list)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(item, writer);
                item.Write(writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            if (!string.IsNullOrEmpty(common_list_name))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(common_list_name, writer);
            }
            if (summary != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(summary, writer);
                summary.Write(writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgRequestCommonListSummary")]
    public partial class MsgRequestCommonListSummary : Msg
    {
        public MsgRequestCommonListSummary()
        {
            _MsgId = 37664324;
        }

        [DefaultValue("")]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"common_list_name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string common_list_name = "";

        /// <summary>
        /// Zero is the default and is not sent, so a request for player 0 reaches the peer with no
        /// field 2, exactly like a request that never set playerid.
        /// </summary>
        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"playerid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint playerid = default(uint);

        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        common_list_name = reader.ReadString();
                        break;
                    case 2:
                        playerid = reader.ReadUInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        public override void Write(ProtoWriter writer)
        {
            if (!string.IsNullOrEmpty(common_list_name))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(common_list_name, writer);
            }
            if (playerid != default(uint))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(playerid, writer);
            }
        }
    }

    /// <summary>One row of the player rank list.</summary>
    [Serializable, ProtoContract(Name = @"TopListData")]
    public partial class TopListData : Msg
    {
        /// <summary>
        /// A row is also a Msg and sets its own id, although it travels nested inside
        /// MsgResponseTopList. The nested Read and Write in this namespace do not touch that id.
        /// </summary>
        public TopListData()
        {
            _MsgId = 3615856155;
        }

        /// <summary>
        /// The only field of the row. A row for player 0 writes an empty body, framed in the parent
        /// as 0x0A 0x00; Read turns that back into a row with playerid 0, so the row still counts
        /// in the list.
        /// </summary>
        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"playerid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint playerid = default(uint);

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
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        public override void Write(ProtoWriter writer)
        {
            if (playerid != default(uint))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(playerid, writer);
            }
        }
    }

    /// <summary>One row of the guild rank list.</summary>
    [Serializable, ProtoContract(Name = @"GuildSummary")]
    public partial class GuildSummary : Msg
    {
        public GuildSummary()
        {
            _MsgId = 2099104897;
        }

        [DefaultValue("")]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string name = "";

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"flag", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint flag = default(uint);

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"score", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint score = default(uint);

        /// <summary>
        /// The only signed field of the guild row. With varint encoding, a negative int32 is
        /// sign-extended to 64 bits, so -1 takes ten bytes on the wire while a small positive value
        /// takes one; ReadInt32 reverses this.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"cur_season_rank", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int cur_season_rank = default(int);

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"online_member", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint online_member = default(uint);

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"all_member", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint all_member = default(uint);

        [DefaultValue("")]
        [ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"president_name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string president_name = "";

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"president_level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint president_level = default(uint);

        /// <summary>
        /// Each tag from 1 to 8 maps to one field, and a repeated tag overwrites the earlier value.
        /// Any other tag is skipped, so a peer that sends more row fields still parses.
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
                        flag = reader.ReadUInt32();
                        break;
                    case 3:
                        score = reader.ReadUInt32();
                        break;
                    case 4:
                        cur_season_rank = reader.ReadInt32();
                        break;
                    case 5:
                        online_member = reader.ReadUInt32();
                        break;
                    case 6:
                        all_member = reader.ReadUInt32();
                        break;
                    case 7:
                        president_name = reader.ReadString();
                        break;
                    case 8:
                        president_level = reader.ReadUInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Each field is compared with its type default (0 or the empty string) and left out when
        /// it matches, so a guild row with every field at its default encodes as an empty sub-item.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (!string.IsNullOrEmpty(name))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(name, writer);
            }
            if (flag != default(uint))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(flag, writer);
            }
            if (score != default(uint))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(score, writer);
            }
            // Only 0 is left out; negative ranks are written, using the ten-byte form described at
            // the field.
            if (cur_season_rank != default(int))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteInt32(cur_season_rank, writer);
            }
            if (online_member != default(uint))
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(online_member, writer);
            }
            if (all_member != default(uint))
            {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(all_member, writer);
            }
            if (!string.IsNullOrEmpty(president_name))
            {
                ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
                ProtoWriter.WriteString(president_name, writer);
            }
            if (president_level != default(uint))
            {
                ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(president_level, writer);
            }
        }
    }

    /// <summary>
    /// One row of an activity rank list: rank and score in the list, int3 = the rank the award is
    /// given for, str2 "0" = award not taken ("1" taken); the player it is about (playerid, name,
    /// level, guild_name, guild_flag) and, in the hegemony ladder, win_count and destroy_count.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CommonListSummary")]
    public partial class CommonListSummary : Msg
    {
        public CommonListSummary()
        {
            _MsgId = 575064573;
        }

        /// <summary>
        /// Signed, like score. A negative value is encoded as a ten-byte varint, as with
        /// GuildSummary.cur_season_rank.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"rank", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int rank = default(int);

        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"score", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int score = default(int);

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"int3", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint int3 = default(uint);

        [DefaultValue("")]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"str2", DataFormat = ProtoBuf.DataFormat.Default)]
        public string str2 = "";

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"playerid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint playerid = default(uint);

        [DefaultValue("")]
        [ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string name = "";

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint level = default(uint);

        [DefaultValue("")]
        [ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"guild_name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string guild_name = "";

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"guild_flag", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint guild_flag = default(uint);

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"win_count", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint win_count = default(uint);

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"destroy_count", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint destroy_count = default(uint);

        /// <summary>
        /// Tags 4, 6 and 8 are the only length-delimited fields read as strings; all the other tags
        /// are read as varints. A header whose tag is outside 1 to 11 is skipped.
        /// </summary>
        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        rank = reader.ReadInt32();
                        break;
                    case 2:
                        score = reader.ReadInt32();
                        break;
                    case 3:
                        int3 = reader.ReadUInt32();
                        break;
                    case 4:
                        str2 = reader.ReadString();
                        break;
                    case 5:
                        playerid = reader.ReadUInt32();
                        break;
                    case 6:
                        name = reader.ReadString();
                        break;
                    case 7:
                        level = reader.ReadUInt32();
                        break;
                    case 8:
                        guild_name = reader.ReadString();
                        break;
                    case 9:
                        guild_flag = reader.ReadUInt32();
                        break;
                    case 10:
                        win_count = reader.ReadUInt32();
                        break;
                    case 11:
                        destroy_count = reader.ReadUInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Eleven optional fields are written in tag order, each only when it differs from its type
        /// default. For example, a row with rank 0 and score 0 for playerid 5 and nothing else set
        /// writes only field 5: the key 0x28 ((5 &lt;&lt; 3) | 0) followed by the byte 0x05.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (rank != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(rank, writer);
            }
            if (score != default(int))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(score, writer);
            }
            if (int3 != default(uint))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(int3, writer);
            }
            // IsNullOrEmpty skips both null and the empty string. A str2 of "0" is therefore
            // written as a one-byte length plus one byte of text and read back as "0", while an
            // empty str2 is omitted and comes back as the default empty string.
            if (!string.IsNullOrEmpty(str2))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                ProtoWriter.WriteString(str2, writer);
            }
            if (playerid != default(uint))
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(playerid, writer);
            }
            if (!string.IsNullOrEmpty(name))
            {
                ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
                ProtoWriter.WriteString(name, writer);
            }
            if (level != default(uint))
            {
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(level, writer);
            }
            if (!string.IsNullOrEmpty(guild_name))
            {
                ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
                ProtoWriter.WriteString(guild_name, writer);
            }
            if (guild_flag != default(uint))
            {
                ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(guild_flag, writer);
            }
            // win_count and destroy_count follow the same zero-skipping rule, so rows from lists
            // that leave them at 0 carry neither field.
            if (win_count != default(uint))
            {
                ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(win_count, writer);
            }
            if (destroy_count != default(uint))
            {
                ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(destroy_count, writer);
            }
        }
    }
}
