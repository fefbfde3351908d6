/*
 * Defines the friend messages as Msg types that read and write themselves with the protobuf-net
 * reader and writer. Each constructor stamps the type's fixed _MsgId. Read walks the field
 * headers, sets the field whose tag matches and skips unknown tags, while Write emits the fields
 * in tag order. Scalar fields at their default are left out of the output and read back as that
 * default. Nested FriendData entries travel as length-delimited sub-messages between StartSubItem
 * and EndSubItem, and PlayerFriends writes its lists as one field per entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
using ProtoBuf.Net;

// Friend messages (Friends_register).
// Generated from the field lists the client code reads and writes; tags follow that order.
namespace game_common.net_msg
{
    [Serializable, ProtoContract(Name = @"MsgRequestAddFriend")]
    public partial class MsgRequestAddFriend : Msg
    {
        public MsgRequestAddFriend()
        {
            // Fixed id of this type, stamped on every new instance.
            _MsgId = 4115934023;
        }

        /// <summary>
        /// Tag 1, the player the request is about; 0 is the default and is never written.
        /// </summary>
        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"playerid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint playerid = default(uint);

        /// <summary>
        /// Read fills this instance in place, so fields absent from the input keep their current
        /// value.
        /// </summary>
        public override void Read(ProtoReader reader)
        {
            int field;
            // The loop ends once ReadFieldHeader yields no positive tag, at the end of the message
            // or sub-message being read.
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        playerid = reader.ReadUInt32();
                        break;
                    default:
                        // Unknown tags are skipped, so a message carrying fields this class lacks
                        // still reads.
                        reader.SkipField();
                        break;
                }
            }
        }

        public override void Write(ProtoWriter writer)
        {
            // A playerid of 0 writes nothing, and Read then leaves the field at 0, so the value
            // survives the round trip.
            if (playerid != default(uint))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(playerid, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgResponseAddFriend")]
    public partial class MsgResponseAddFriend : Msg
    {
        public MsgResponseAddFriend()
        {
            _MsgId = 1059298711;
        }

        /// <summary>
        /// Tag 1, a nested FriendData; null means absent, and Write then skips the field.
        /// </summary>
        [DefaultValue(null)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"data", DataFormat = ProtoBuf.DataFormat.Default)]
        public FriendData data = null;

        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"fail_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int fail_id = default(int);

        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        {
                            // StartSubItem bounds the reader to the nested message, so data.Read
                            // stops at its end instead of consuming the outer fields; EndSubItem
                            // returns to the outer message.
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            // An existing data object is reused, so a second tag 1 reads into it
                            // and overwrites only the fields it carries.
                            if (data == null)
                            {
                                data = new FriendData();
                            }
                            data.Read(reader);
                            ProtoReader.EndSubItem(token, reader);
                            break;
                        }
                    case 2:
                        fail_id = reader.ReadInt32();
                        break;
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
                // WireType.String is the length-delimited wire type; the sub-item pair around
                // data.Write puts the nested message's length before it.
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(data, writer);
                data.Write(writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            // A fail_id of 0 is left out and reads back as 0, so only a non-zero fail_id appears
            // on the wire.
            if (fail_id != default(int))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(fail_id, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgRequestRemoveFriend")]
    public partial class MsgRequestRemoveFriend : Msg
    {
        public MsgRequestRemoveFriend()
        {
            _MsgId = 2461568563;
        }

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

    [Serializable, ProtoContract(Name = @"MsgResponseRemoveFriend")]
    public partial class MsgResponseRemoveFriend : Msg
    {
        public MsgResponseRemoveFriend()
        {
            _MsgId = 1674532456;
        }

        /// <summary>
        /// Tag 1; together with fail_id at tag 2, each is written only when non-zero.
        /// </summary>
        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"playerid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint playerid = default(uint);

        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"fail_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int fail_id = default(int);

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
                        fail_id = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        public override void Write(ProtoWriter writer)
        {
            // Writes playerid, then fail_id, in tag order; an all-zero response writes no bytes at
            // all.
            if (playerid != default(uint))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(playerid, writer);
            }
            if (fail_id != default(int))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(fail_id, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgRequestAddBlacklist")]
    public partial class MsgRequestAddBlacklist : Msg
    {
        public MsgRequestAddBlacklist()
        {
            _MsgId = 1486962025;
        }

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

    [Serializable, ProtoContract(Name = @"MsgRequestRemoveBlacklist")]
    public partial class MsgRequestRemoveBlacklist : Msg
    {
        public MsgRequestRemoveBlacklist()
        {
            _MsgId = 1905597309;
        }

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

    /// <summary>One entry of the friend, blacklist or recent-contact list: the player and whether it is online.</summary>
    [Serializable, ProtoContract(Name = @"FriendData")]
    public partial class FriendData : Msg
    {
        public FriendData()
        {
            _MsgId = 2603295333;
        }

        /// <summary>
        /// Tag 1. FriendData is itself a Msg with its own _MsgId, so Friends_register registers it
        /// like the messages.
        /// </summary>
        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"playerid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint playerid = default(uint);

        /// <summary>
        /// Tag 2, read and written as a plain uint; 0 is the default and is not written.
        /// </summary>
        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"online", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint online = default(uint);

        /// <summary>
        /// Both tags are plain varints. When FriendData is read as a sub-message, its caller's
        /// StartSubItem bounds the input, so this loop stops at the entry's end.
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
                        online = reader.ReadUInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        public override void Write(ProtoWriter writer)
        {
            // An entry with playerid and online both 0 writes no fields and reads back as an empty
            // FriendData.
            if (playerid != default(uint))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(playerid, writer);
            }
            if (online != default(uint))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(online, writer);
            }
        }
    }

    /// <summary>
    /// The friends block of the player data: the players it follows, the players following it and its
    /// blacklist. Sent empty by the client to ask for its lists, and answered filled by the server.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PlayerFriends")]
    public partial class PlayerFriends : Msg
    {
        public PlayerFriends()
        {
            _MsgId = 2069087202;
        }

        /// <summary>
        /// The lists are readonly and never replaced. Read appends to them, so reading into an
        /// instance that already holds entries keeps the old ones ahead of the new.
        /// </summary>
        [ProtoBuf.ProtoMember(1, Name = @"follows", DataFormat = ProtoBuf.DataFormat.Default)]
        public readonly List<FriendData> follows = new List<FriendData>();

        /// <summary>
        /// Tag 2 holds bare player ids, one uint per field, unlike the FriendData entries of tags 1
        /// and 3.
        /// </summary>
        [ProtoBuf.ProtoMember(2, Name = @"listeners", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public readonly List<uint> listeners = new List<uint>();

        [ProtoBuf.ProtoMember(3, Name = @"blacklists", DataFormat = ProtoBuf.DataFormat.Default)]
        public readonly List<FriendData> blacklists = new List<FriendData>();

        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                    // Tags 1 and 3 share one sub-message path, and the tag picks the list, so
                    // entries keep the order they were received in.
                    case 3:
                        {
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            // A new entry per occurrence, unlike MsgResponseAddFriend, which
                            // reuses its one data object.
                            FriendData data = new FriendData();
                            data.Read(reader);
                            ProtoReader.EndSubItem(token, reader);
                            (field == 1 ? follows : blacklists).Add(data);
                            break;
                        }
                    case 2:
                        // Each tag-2 field adds one id; the ids are not packed into a single
                        // field.
                        listeners.Add(reader.ReadUInt32());
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        public override void Write(ProtoWriter writer)
        {
            // Lists go out in tag order 1, 2, 3, one field per entry. An empty list writes
            // nothing, and Read rebuilds each list in the written order.
            WriteList(1, follows, writer);
            foreach (uint id in listeners)
            {
                // Every id gets its own header, the same unpacked form Read expects.
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(id, writer);
            }
            WriteList(3, blacklists, writer);
        }

        /// <summary>
        /// Shared by tags 1 and 3: each entry becomes its own length-delimited field, the form that
        /// Read's cases 1 and 3 take apart.
        /// </summary>
        static void WriteList(int field, List<FriendData> list, ProtoWriter writer)
        {
            foreach (FriendData data in list)
            {
                ProtoWriter.WriteFieldHeader(field, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(data, writer);
                data.Write(writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
    }
}
