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
            _MsgId = 4115934023;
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

    [Serializable, ProtoContract(Name = @"MsgResponseAddFriend")]
    public partial class MsgResponseAddFriend : Msg
    {
        public MsgResponseAddFriend()
        {
            _MsgId = 1059298711;
        }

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
                            SubItemToken token = ProtoReader.StartSubItem(reader);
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
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(data, writer);
                data.Write(writer);
                ProtoWriter.EndSubItem(token, writer);
            }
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

    /// <summary>One entry of the friend, blacklist or recent-contact list.</summary>
    [Serializable, ProtoContract(Name = @"FriendData")]
    public partial class FriendData : Msg
    {
        public FriendData()
        {
            _MsgId = 2603295333;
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

    /// <summary>The friends block of the player data.</summary>
    [Serializable, ProtoContract(Name = @"PlayerFriends")]
    public partial class PlayerFriends : Msg
    {
        public PlayerFriends()
        {
            _MsgId = 2069087202;
        }

        // No fields: the body is empty and anything the peer adds is skipped.
        public override void Read(ProtoReader reader)
        {
            while (reader.ReadFieldHeader() > 0)
            {
                reader.SkipField();
            }
        }

        public override void Write(ProtoWriter writer)
        {
        }
    }
}
