/*
 * Defines the in-game player messages (chat, profile, quests, rewards, mail, bag, store, sign-in,
 * tank parts) as Msg subclasses with hand-written protobuf-net codecs. Each constructor stores
 * only a fixed _MsgId. Read loops over field headers until the reader returns 0, assigning the
 * tags it knows and skipping others. Write emits fields in tag order and leaves out any value
 * equal to its default, so zero, empty and absent all read back alike. Container types hold
 * readonly lists and hand each element to its own Read and Write (QuestData, MailData, BagData,
 * SevenQuestData) inside StartSubItem/EndSubItem; MailData itself nests BagData.
 * MsgResponseStoreInfo, the one list of plain numbers, accepts both packed and unpacked input.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
using ProtoBuf.Net;

// Player, mail, bag, quest, chat and shop messages (PlayerMsg_register in proto_common.cs).
// Generated from the field lists the client code reads and writes; tags follow that order.
namespace game_common.net_msg
{
    [Serializable, ProtoContract(Name = @"MsgNewHand")]
    public partial class MsgNewHand : Msg
    {
        public MsgNewHand()
        {
            // As in every type here, the constructor sets only this type's own _MsgId. Within this
            // file no two types use the same value.
            _MsgId = 1805000440;
        }

        // No fields: the body is empty and anything the peer adds is skipped.
        public override void Read(ProtoReader reader)
        {
            // Ends at the first 0 from ReadFieldHeader, which for a zero-length body is the first
            // call.
            while (reader.ReadFieldHeader() > 0)
            {
                reader.SkipField();
            }
        }

        /// <summary>
        /// Writes nothing; the serialized body is always zero bytes.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
        }
    }

    /// <summary>A chat line, sent by the client and relayed by the server.</summary>
    [Serializable, ProtoContract(Name = @"MsgChat")]
    public partial class MsgChat : Msg
    {
        public MsgChat()
        {
            _MsgId = 1647682110;
        }

        /// <summary>
        /// The message text at tag 1, written as a UTF-8 string with a varint length prefix. An
        /// empty chat line is left out and reads back as empty.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"chatdata", DataFormat = ProtoBuf.DataFormat.Default)]
        public string chatdata = "";

        /// <summary>
        /// Unsigned, and sent only when non-zero.
        /// </summary>
        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"playerid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint playerid = default(uint);

        /// <summary>
        /// Signed, unlike playerid at tag 2. A negative value would be sign-extended to a ten-byte
        /// varint, while 0 is not sent at all.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"friend_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int friend_id = default(int);

        /// <summary>
        /// 0 is the default and is never written, so a chat of type 0 and one with no type decode
        /// the same.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"chattype", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int chattype = default(int);

        /// <summary>
        /// The sender details in tags 5 to 8 travel with a chat message only as far as they are
        /// set; each one is omitted when it is empty or 0.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"playername", DataFormat = ProtoBuf.DataFormat.Default)]
        public string playername = "";

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"viplevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint viplevel = default(uint);

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint level = default(uint);

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"headtype", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint headtype = default(uint);

        /// <summary>
        /// An unsigned 32-bit value sent only when non-zero; nothing in this class converts or
        /// checks it.
        /// </summary>
        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"time", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint time = default(uint);

        /// <summary>
        /// Nine tags, each assigned by its own case with the reader call that matches the field's
        /// type (ReadString, ReadUInt32 or ReadInt32). A tag repeated on the wire overwrites the
        /// earlier value.
        /// </summary>
        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        chatdata = reader.ReadString();
                        break;
                    case 2:
                        playerid = reader.ReadUInt32();
                        break;
                    case 3:
                        friend_id = reader.ReadInt32();
                        break;
                    case 4:
                        chattype = reader.ReadInt32();
                        break;
                    case 5:
                        playername = reader.ReadString();
                        break;
                    case 6:
                        viplevel = reader.ReadUInt32();
                        break;
                    case 7:
                        level = reader.ReadUInt32();
                        break;
                    case 8:
                        headtype = reader.ReadUInt32();
                        break;
                    case 9:
                        time = reader.ReadUInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Fields are written in tag order. With chatdata "hi", chattype 1 and all else default,
        /// the body is 0A 02 68 69 20 01. That is header 0x0A, length 2 and the two bytes, then
        /// header 0x20 ((4&lt;&lt;3)|0) and 1.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (!string.IsNullOrEmpty(chatdata))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(chatdata, writer);
            }
            if (playerid != default(uint))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(playerid, writer);
            }
            if (friend_id != default(int))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt32(friend_id, writer);
            }
            if (chattype != default(int))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteInt32(chattype, writer);
            }
            if (!string.IsNullOrEmpty(playername))
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                ProtoWriter.WriteString(playername, writer);
            }
            if (viplevel != default(uint))
            {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(viplevel, writer);
            }
            if (level != default(uint))
            {
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(level, writer);
            }
            if (headtype != default(uint))
            {
                ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(headtype, writer);
            }
            if (time != default(uint))
            {
                ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(time, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgClientChatLog")]
    public partial class MsgClientChatLog : Msg
    {
        public MsgClientChatLog()
        {
            _MsgId = 60768985;
        }

        // No fields: the body is empty and anything the peer adds is skipped.
        public override void Read(ProtoReader reader)
        {
            // Drains the body to its end without assigning anything; an empty body ends the loop
            // at once.
            while (reader.ReadFieldHeader() > 0)
            {
                reader.SkipField();
            }
        }

        /// <summary>
        /// No bytes are produced for this message.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
        }
    }

    /// <summary>The player's profile as the scene server sends it after MsgSceneLogin and on changes.</summary>
    [Serializable, ProtoContract(Name = @"MsgUpdatePlayer")]
    public partial class MsgUpdatePlayer : Msg
    {
        public MsgUpdatePlayer()
        {
            _MsgId = 3130617186;
        }

        /// <summary>
        /// Starts null and stays null after Read when tag 1 is absent, so callers have to check it
        /// before use.
        /// </summary>
        [DefaultValue(null)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"playerinfo", DataFormat = ProtoBuf.DataFormat.Default)]
        public PlayerInfo playerinfo;

        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        {
                            // StartSubItem bounds the reader to the nested PlayerInfo's length, so
                            // its Read stops at the end of that entry.
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            // An existing PlayerInfo is read into rather than replaced. When an
                            // instance is reused, fields the new bytes leave out keep their old
                            // values. A fresh MsgUpdatePlayer always builds a new PlayerInfo here.
                            if (playerinfo == null)
                            {
                                playerinfo = new PlayerInfo();
                            }
                            playerinfo.Read(reader);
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
            // A null playerinfo writes no tag 1, which leaves the receiver's field null. Any
            // non-null value is written as a length-delimited entry even if its own Write emits
            // nothing, and the receiver then gets a non-null PlayerInfo.
            if (playerinfo != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(playerinfo, writer);
                playerinfo.Write(writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgPayNotice")]
    public partial class MsgPayNotice : Msg
    {
        public MsgPayNotice()
        {
            _MsgId = 4208531356;
        }

        // No fields: the body is empty and anything the peer adds is skipped.
        public override void Read(ProtoReader reader)
        {
            // Reads past whatever the body holds and assigns nothing.
            while (reader.ReadFieldHeader() > 0)
            {
                reader.SkipField();
            }
        }

        /// <summary>
        /// Writes zero bytes.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
        }
    }

    /// <summary>Rename request (newname) and its reply (result 0 = done, else an error code).</summary>
    [Serializable, ProtoContract(Name = @"MsgChangeName")]
    public partial class MsgChangeName : Msg
    {
        public MsgChangeName()
        {
            _MsgId = 1361778222;
        }

        /// <summary>
        /// Unsigned here, unlike the int results of the login replies. It is read and written with
        /// the UInt32 calls, so it never holds a negative code.
        /// </summary>
        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint result = default(uint);

        /// <summary>
        /// Sent only when non-empty, so an empty newname and an absent one read back the same.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"newname", DataFormat = ProtoBuf.DataFormat.Default)]
        public string newname = "";

        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        result = reader.ReadUInt32();
                        break;
                    case 2:
                        newname = reader.ReadString();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// newname "Al" alone encodes as 12 02 41 6C: header 0x12 ((2&lt;&lt;3)|2), length 2, then
        /// the bytes. A result of 0 adds nothing.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (result != default(uint))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(result, writer);
            }
            if (!string.IsNullOrEmpty(newname))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(newname, writer);
            }
        }
    }

    /// <summary>Portrait change request (headtype) and its reply (result 0 = done, else an error code).</summary>
    [Serializable, ProtoContract(Name = @"MsgChangeHeadType")]
    public partial class MsgChangeHeadType : Msg
    {
        public MsgChangeHeadType()
        {
            _MsgId = 1714726796;
        }

        /// <summary>
        /// Unsigned like MsgChangeName.result, and omitted when 0.
        /// </summary>
        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint result = default(uint);

        /// <summary>
        /// Portrait index 0 is not sent, so a request for portrait 0 has an empty body.
        /// </summary>
        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"headtype", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint headtype = default(uint);

        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        result = reader.ReadUInt32();
                        break;
                    case 2:
                        headtype = reader.ReadUInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// With result 0 and headtype 0 nothing is written at all; headtype 4 alone gives 10 04.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (result != default(uint))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(result, writer);
            }
            if (headtype != default(uint))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(headtype, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgChangeNameNeedMoney")]
    public partial class MsgChangeNameNeedMoney : Msg
    {
        public MsgChangeNameNeedMoney()
        {
            _MsgId = 1745506494;
        }

        // The request is empty; the answer carries the rename price in diamonds.
        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"money", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint money = default(uint);

        /// <summary>
        /// Only tag 1 is recognized; anything else in the body is skipped.
        /// </summary>
        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        money = reader.ReadUInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// An empty request and a reply with money 0 produce the same empty body; only the
        /// direction of travel distinguishes them.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (money != default(uint))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(money, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgExchangePrize")]
    public partial class MsgExchangePrize : Msg
    {
        public MsgExchangePrize()
        {
            _MsgId = 1351399689;
        }

        // No fields: the body is empty and anything the peer adds is skipped.
        public override void Read(ProtoReader reader)
        {
            // Nothing to assign: every field present is skipped until the body ends.
            while (reader.ReadFieldHeader() > 0)
            {
                reader.SkipField();
            }
        }

        /// <summary>
        /// Writes zero bytes.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
        }
    }

    [Serializable, ProtoContract(Name = @"MsgServerReturn")]
    public partial class MsgServerReturn : Msg
    {
        public MsgServerReturn()
        {
            _MsgId = 1174120579;
        }

        // No fields: the body is empty and anything the peer adds is skipped.
        public override void Read(ProtoReader reader)
        {
            // Skips every field until the body ends.
            while (reader.ReadFieldHeader() > 0)
            {
                reader.SkipField();
            }
        }

        /// <summary>
        /// Writes zero bytes.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
        }
    }

    [Serializable, ProtoContract(Name = @"MsgClientReturn")]
    public partial class MsgClientReturn : Msg
    {
        public MsgClientReturn()
        {
            // Same shape as MsgServerReturn; only the _MsgId differs.
            _MsgId = 1175934525;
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
        /// Writes zero bytes, like MsgServerReturn.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
        }
    }

    [Serializable, ProtoContract(Name = @"MsgOldInfo")]
    public partial class MsgOldInfo : Msg
    {
        public MsgOldInfo()
        {
            _MsgId = 558225934;
        }

        // No fields: the body is empty and anything the peer adds is skipped.
        public override void Read(ProtoReader reader)
        {
            // Skips every field until the body ends.
            while (reader.ReadFieldHeader() > 0)
            {
                reader.SkipField();
            }
        }

        /// <summary>
        /// Writes zero bytes.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
        }
    }

    [Serializable, ProtoContract(Name = @"MsgRefresh")]
    public partial class MsgRefresh : Msg
    {
        public MsgRefresh()
        {
            _MsgId = 4163749470;
        }

        // No fields: the body is empty and anything the peer adds is skipped.
        public override void Read(ProtoReader reader)
        {
            // Skips every field until the body ends.
            while (reader.ReadFieldHeader() > 0)
            {
                reader.SkipField();
            }
        }

        /// <summary>
        /// The request has no body.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
        }
    }

    [Serializable, ProtoContract(Name = @"MsgResponseRefresh")]
    public partial class MsgResponseRefresh : Msg
    {
        public MsgResponseRefresh()
        {
            // The reply is as empty as the request; the two types differ only in _MsgId.
            _MsgId = 3088544952;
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

    [Serializable, ProtoContract(Name = @"MsgReconnect")]
    public partial class MsgReconnect : Msg
    {
        public MsgReconnect()
        {
            _MsgId = 1045783342;
        }

        // No fields: the body is empty and anything the peer adds is skipped.
        public override void Read(ProtoReader reader)
        {
            // Skips every field until the body ends.
            while (reader.ReadFieldHeader() > 0)
            {
                reader.SkipField();
            }
        }

        /// <summary>
        /// Writes zero bytes.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
        }
    }

    /// <summary>The quests with the progress the server computed; sent empty by the client to ask for them.</summary>
    [Serializable, ProtoContract(Name = @"MsgUpdateQuestInfo")]
    public partial class MsgUpdateQuestInfo : Msg
    {
        public MsgUpdateQuestInfo()
        {
            _MsgId = 444618378;
        }

        /// <summary>
        /// Repeated tag 1, with one QuestData entry per quest in wire order. The list is readonly
        /// and created with the instance, so it is never null. Read appends without clearing, so
        /// decode into a fresh instance.
        /// </summary>
        [ProtoBuf.ProtoMember(1, Name = @"quest", DataFormat = ProtoBuf.DataFormat.Default)]
        public readonly List<QuestData> quest = new List<QuestData>();

        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        {
                            // Keeps tag 1 so the inner loop can gather a run of quest entries
                            // without going back to the switch.
                            int fieldNumber = reader.FieldNumber;
                            // Each pass brackets QuestData.Read with StartSubItem/EndSubItem so
                            // the entry's length prefix bounds it. TryReadFieldHeader continues
                            // only while the next header is tag 1 again.
                            do
                            {
                                SubItemToken token = ProtoReader.StartSubItem(reader);
                                QuestData item = new QuestData();
                                item.Read(reader);
                                quest.Add(item);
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
            // An empty list writes nothing, which is also how an empty request goes out. Each
            // quest becomes one 0x0A entry whose length prefix is filled in by EndSubItem.
            foreach (QuestData item in quest)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(item, writer);
                item.Write(writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    /// <summary>Claims a done quest's reward (type); the answer has the result (0 or an ErrorCodes value) and the reward.</summary>
    [Serializable, ProtoContract(Name = @"MsgGetQuestReward")]
    public partial class MsgGetQuestReward : Msg
    {
        public MsgGetQuestReward()
        {
            _MsgId = 2009405668;
        }

        /// <summary>
        /// Signed id of the quest; 0 is not sent.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int type = default(int);

        /// <summary>
        /// Unsigned, matching ReadUInt32 and WriteUInt32 below; 0 is omitted.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint result = default(uint);

        /// <summary>
        /// coin and exp are signed amounts, each sent only when non-zero.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"coin", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int coin = default(int);

        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"exp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int exp = default(int);

        /// <summary>
        /// Tags 1 to 4 map to type, result, coin and exp. Absent tags leave the fields at 0.
        /// </summary>
        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        type = reader.ReadInt32();
                        break;
                    case 2:
                        result = reader.ReadUInt32();
                        break;
                    case 3:
                        coin = reader.ReadInt32();
                        break;
                    case 4:
                        exp = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// With type 7 and coin 100 set, the body is 08 07 18 64: header 0x08 and 7, then header
        /// 0x18 ((3&lt;&lt;3)|0) and 100.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (type != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(type, writer);
            }
            if (result != default(uint))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(result, writer);
            }
            if (coin != default(int))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt32(coin, writer);
            }
            if (exp != default(int))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteInt32(exp, writer);
            }
        }
    }

    /// <summary>Tutorial state: the server's value at login, and the client's progress (action 2, 3).</summary>
    [Serializable, ProtoContract(Name = @"MsgNewbieGuild")]
    public partial class MsgNewbieGuild : Msg
    {
        public MsgNewbieGuild()
        {
            _MsgId = 2799324775;
        }

        /// <summary>
        /// Signed; 0 is not written, so a message with action 0 has an empty body.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"action", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int action = default(int);

        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        action = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// action 2 encodes as 08 02, action 3 as 08 03.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (action != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(action, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgReqCriticalEle")]
    public partial class MsgReqCriticalEle : Msg
    {
        public MsgReqCriticalEle()
        {
            _MsgId = 3530891174;
        }

        // No fields: the body is empty and anything the peer adds is skipped.
        public override void Read(ProtoReader reader)
        {
            // Skips every field until the body ends.
            while (reader.ReadFieldHeader() > 0)
            {
                reader.SkipField();
            }
        }

        /// <summary>
        /// The request has no body.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
        }
    }

    /// <summary>The player's changing numbers (money, energy, experience, level, VIP).</summary>
    [Serializable, ProtoContract(Name = @"MsgResponCriticalEle")]
    public partial class MsgResponCriticalEle : Msg
    {
        public MsgResponCriticalEle()
        {
            _MsgId = 3439173979;
        }

        /// <summary>
        /// goldnum and coinnum are unsigned counters. 0 is not sent, so a player with none of
        /// either gets no tag for it.
        /// </summary>
        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"goldnum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint goldnum = default(uint);

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"coinnum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint coinnum = default(uint);

        /// <summary>
        /// Signed, unlike the counters around it; a negative score costs ten bytes after the
        /// header.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"score", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int score = default(int);

        /// <summary>
        /// Signed; a value of 0 is omitted like the others.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"energy", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int energy = default(int);

        /// <summary>
        /// An unsigned 32-bit value sent as a varint when non-zero; nothing in this class
        /// interprets it.
        /// </summary>
        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"cal_energy_time", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint cal_energy_time = default(uint);

        /// <summary>
        /// A double. Read takes it with ReadDouble, and Write sends it as eight fixed bytes under
        /// wire type Fixed64 (header 0x31), so unlike the varint fields its size does not depend on
        /// the value. An exact 0.0 is left out.
        /// </summary>
        [DefaultValue(0d)]
        [ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"experience", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public double experience = default(double);

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint level = default(uint);

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"guild_point", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint guild_point = default(uint);

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"viplevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint viplevel = default(uint);

        /// <summary>
        /// Tag 10, the highest in this message. Headers for tags up to 15 fit in one byte, so this
        /// costs no more header space than tag 1.
        /// </summary>
        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"vipexp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint vipexp = default(uint);

        /// <summary>
        /// Nine varint cases and one fixed64 case (tag 6). ReadDouble has to stay paired with the
        /// Fixed64 header that Write uses for experience.
        /// </summary>
        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        goldnum = reader.ReadUInt32();
                        break;
                    case 2:
                        coinnum = reader.ReadUInt32();
                        break;
                    case 3:
                        score = reader.ReadInt32();
                        break;
                    case 4:
                        energy = reader.ReadInt32();
                        break;
                    case 5:
                        cal_energy_time = reader.ReadUInt32();
                        break;
                    case 6:
                        experience = reader.ReadDouble();
                        break;
                    case 7:
                        level = reader.ReadUInt32();
                        break;
                    case 8:
                        guild_point = reader.ReadUInt32();
                        break;
                    case 9:
                        viplevel = reader.ReadUInt32();
                        break;
                    case 10:
                        vipexp = reader.ReadUInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        public override void Write(ProtoWriter writer)
        {
            if (goldnum != default(uint))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(goldnum, writer);
            }
            if (coinnum != default(uint))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(coinnum, writer);
            }
            if (score != default(int))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt32(score, writer);
            }
            if (energy != default(int))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteInt32(energy, writer);
            }
            if (cal_energy_time != default(uint))
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(cal_energy_time, writer);
            }
            // An exact comparison with 0.0. Negative zero also compares equal and is left out, so
            // it reads back as positive zero; NaN compares unequal and is written.
            if (experience != default(double))
            {
                ProtoWriter.WriteFieldHeader(6, WireType.Fixed64, writer);
                ProtoWriter.WriteDouble(experience, writer);
            }
            if (level != default(uint))
            {
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(level, writer);
            }
            if (guild_point != default(uint))
            {
                ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(guild_point, writer);
            }
            if (viplevel != default(uint))
            {
                ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(viplevel, writer);
            }
            // With only vipexp 200 set the body is 50 C8 01: header 0x50 ((10<<3)|0), then 200 as
            // the varint C8 01.
            if (vipexp != default(uint))
            {
                ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(vipexp, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgBuyEnergy")]
    public partial class MsgBuyEnergy : Msg
    {
        public MsgBuyEnergy()
        {
            _MsgId = 1593999081;
        }

        /// <summary>
        /// Signed; 0 is not sent, so action 0 yields an empty body.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"action", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int action = default(int);

        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        action = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// action 1 encodes as 08 01.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (action != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(action, writer);
            }
        }
    }

    /// <summary>Claims the reward of the level reached; the answer has the level, the result and the reward.</summary>
    [Serializable, ProtoContract(Name = @"MsgGetLevelReward")]
    public partial class MsgGetLevelReward : Msg
    {
        public MsgGetLevelReward()
        {
            _MsgId = 1319208049;
        }

        /// <summary>
        /// The level whose reward is claimed, at tag 1; 0 is omitted.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int level = default(int);

        /// <summary>
        /// Unsigned and omitted when 0, like the other result fields of this file.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint result = default(uint);

        /// <summary>
        /// coin and energy are signed amounts, sent only when non-zero.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"coin", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int coin = default(int);

        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"energy", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int energy = default(int);

        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        level = reader.ReadInt32();
                        break;
                    case 2:
                        result = reader.ReadUInt32();
                        break;
                    case 3:
                        coin = reader.ReadInt32();
                        break;
                    case 4:
                        energy = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Level 10 with coin 500 and result 0 encodes as 08 0A 18 F4 03: header 0x08 and 10, then
        /// header 0x18 and 500 as F4 03.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (level != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(level, writer);
            }
            if (result != default(uint))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(result, writer);
            }
            if (coin != default(int))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt32(coin, writer);
            }
            if (energy != default(int))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteInt32(energy, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgNewMail")]
    public partial class MsgNewMail : Msg
    {
        public MsgNewMail()
        {
            _MsgId = 500363327;
        }

        // No fields: the body is empty and anything the peer adds is skipped.
        public override void Read(ProtoReader reader)
        {
            // Skips every field until the body ends.
            while (reader.ReadFieldHeader() > 0)
            {
                reader.SkipField();
            }
        }

        /// <summary>
        /// Writes zero bytes.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
        }
    }

    /// <summary>Takes the attachments of the mail with this id.</summary>
    [Serializable, ProtoContract(Name = @"MsgGetMailReward")]
    public partial class MsgGetMailReward : Msg
    {
        public MsgGetMailReward()
        {
            _MsgId = 1924251544;
        }

        /// <summary>
        /// Sent only when non-zero; an id of 0 gives an empty request body.
        /// </summary>
        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint id = default(uint);

        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        id = reader.ReadUInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// id 25 encodes as 08 19.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (id != default(uint))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(id, writer);
            }
        }
    }

    /// <summary>The player's mailbox.</summary>
    [Serializable, ProtoContract(Name = @"MsgMailInfo")]
    public partial class MsgMailInfo : Msg
    {
        public MsgMailInfo()
        {
            _MsgId = 2632930296;
        }

        /// <summary>
        /// Repeated tag 1, one MailData entry per mail in wire order. The list is readonly and
        /// never null, and Read appends without clearing, so decode into a fresh instance.
        /// </summary>
        [ProtoBuf.ProtoMember(1, Name = @"mail", DataFormat = ProtoBuf.DataFormat.Default)]
        public readonly List<MailData> mail = new List<MailData>();

        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        {
                            // Keeps tag 1 so a run of mail entries is read by the inner loop
                            // alone.
                            int fieldNumber = reader.FieldNumber;
                            // StartSubItem bounds each MailData.Read to its entry's length, which
                            // matters here because MailData itself contains nested BagData
                            // entries. TryReadFieldHeader continues only on tag 1.
                            do
                            {
                                SubItemToken token = ProtoReader.StartSubItem(reader);
                                MailData item = new MailData();
                                item.Read(reader);
                                mail.Add(item);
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
            // Each mail becomes one tag-1 entry, whose length is filled in after MailData.Write
            // has written the mail's own fields and attachments. An empty mailbox writes nothing.
            foreach (MailData item in mail)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(item, writer);
                item.Write(writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    /// <summary>What the player earned while offline.</summary>
    [Serializable, ProtoContract(Name = @"MsgOffLineReward")]
    public partial class MsgOffLineReward : Msg
    {
        public MsgOffLineReward()
        {
            _MsgId = 1659979491;
        }

        /// <summary>
        /// coin and score are signed amounts, each sent only when non-zero.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"coin", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int coin = default(int);

        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"score", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int score = default(int);

        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        coin = reader.ReadInt32();
                        break;
                    case 2:
                        score = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// With nothing earned both fields are 0 and the body is empty; coin 50 alone encodes as 08
        /// 32.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (coin != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(coin, writer);
            }
            if (score != default(int))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(score, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgClientReady")]
    public partial class MsgClientReady : Msg
    {
        public MsgClientReady()
        {
            _MsgId = 2942611428;
        }

        // No fields: the body is empty and anything the peer adds is skipped.
        public override void Read(ProtoReader reader)
        {
            // Skips every field until the body ends.
            while (reader.ReadFieldHeader() > 0)
            {
                reader.SkipField();
            }
        }

        /// <summary>
        /// Writes zero bytes.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
        }
    }

    /// <summary>Daily sign-in: action 0 asks the state, 1 is the once-a-day check, 2 signs today; the answer has the result, the days signed in this round and whether today is signed.</summary>
    [Serializable, ProtoContract(Name = @"MsgDailySign")]
    public partial class MsgDailySign : Msg
    {
        public MsgDailySign()
        {
            _MsgId = 129291579;
        }

        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"action", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int action = default(int);

        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint result = default(uint);

        /// <summary>
        /// Signed count; 0 is not sent.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"days", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int days = default(int);

        /// <summary>
        /// A signed int; any non-zero value is written as it is, and 0 is omitted.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"signed", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int signed = default(int);

        /// <summary>
        /// Tags 1 to 4 map to action, result, days and signed. The same type serves both
        /// directions, so fields the sender leaves at 0 read back as 0.
        /// </summary>
        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        action = reader.ReadInt32();
                        break;
                    case 2:
                        result = reader.ReadUInt32();
                        break;
                    case 3:
                        days = reader.ReadInt32();
                        break;
                    case 4:
                        signed = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// An action 0 request is empty on the wire, the same as a default reply; action 2 alone
        /// encodes as 08 02.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (action != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(action, writer);
            }
            if (result != default(uint))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(result, writer);
            }
            if (days != default(int))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt32(days, writer);
            }
            if (signed != default(int))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteInt32(signed, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgServerTime")]
    public partial class MsgServerTime : Msg
    {
        public MsgServerTime()
        {
            _MsgId = 2406520874;
        }

        /// <summary>The server's clock (seconds since 1970, UTC) in the reply; empty in the request.</summary>
        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"time", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint time = default(uint);

        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                // Uses an if in place of a switch, with the same effect: tag 1 is read and every
                // other tag is skipped.
                if (field == 1)
                {
                    time = reader.ReadUInt32();
                }
                else
                {
                    reader.SkipField();
                }
            }
        }

        public override void Write(ProtoWriter writer)
        {
            // A time of 0 is not written, so the request body is empty. A reply is 08 followed by
            // the value as a varint, at most five bytes for a 32-bit number.
            if (time != default(uint))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(time, writer);
            }
        }
    }

    /// <summary>An error logged on the client, reported to the server.</summary>
    [Serializable, ProtoContract(Name = @"MsgClientError")]
    public partial class MsgClientError : Msg
    {
        public MsgClientError()
        {
            _MsgId = 3660355130;
        }

        /// <summary>
        /// The text of the error; empty or null text is not sent.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"error", DataFormat = ProtoBuf.DataFormat.Default)]
        public string error = "";

        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        error = reader.ReadString();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Written as UTF-8 with a varint byte-length prefix, so a long text costs its byte length
        /// plus one to five prefix bytes.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (!string.IsNullOrEmpty(error))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(error, writer);
            }
        }
    }

    /// <summary>The player's whole bag: one entry per item held.</summary>
    [Serializable, ProtoContract(Name = @"MsgUpdateBagInfo")]
    public partial class MsgUpdateBagInfo : Msg
    {
        public MsgUpdateBagInfo()
        {
            _MsgId = 3175522769;
        }

        /// <summary>
        /// Repeated tag 1, one BagData per item held. The list is readonly and never null, and Read
        /// appends without clearing, so a reused instance would keep the previous bag's entries.
        /// </summary>
        [ProtoBuf.ProtoMember(1, Name = @"bagdata", DataFormat = ProtoBuf.DataFormat.Default)]
        public readonly List<BagData> bagdata = new List<BagData>();

        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        {
                            // Keeps tag 1 so a run of bag entries is read by the inner loop alone.
                            int fieldNumber = reader.FieldNumber;
                            // Each entry is read inside its own length limit via
                            // StartSubItem/EndSubItem; TryReadFieldHeader continues only on tag 1.
                            do
                            {
                                SubItemToken token = ProtoReader.StartSubItem(reader);
                                BagData item = new BagData();
                                item.Read(reader);
                                bagdata.Add(item);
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
            // One 0x0A entry per item; an empty bag writes nothing and reads back as an empty
            // list.
            foreach (BagData item in bagdata)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(item, writer);
                item.Write(writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    /// <summary>Use num of an item (itemid); the reply carries ret (0 = used, else an error code).</summary>
    [Serializable, ProtoContract(Name = @"MsgUseItem")]
    public partial class MsgUseItem : Msg
    {
        public MsgUseItem()
        {
            _MsgId = 4187591737;
        }

        /// <summary>
        /// Signed item id; 0 is not sent.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"itemid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int itemid = default(int);

        /// <summary>
        /// Signed count. A negative count is not rejected here and would be sent as ten varint
        /// bytes.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"num", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int num = default(int);

        /// <summary>
        /// Signed result, omitted when 0, so a reply with ret 0 carries only itemid and num if they
        /// are set.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"ret", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ret = default(int);

        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        itemid = reader.ReadInt32();
                        break;
                    case 2:
                        num = reader.ReadInt32();
                        break;
                    case 3:
                        ret = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// itemid 5 with num 2 encodes as 08 05 10 02.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (itemid != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(itemid, writer);
            }
            if (num != default(int))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(num, writer);
            }
            if (ret != default(int))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt32(ret, writer);
            }
        }
    }

    /// <summary>Step of the new-player guide.</summary>
    [Serializable, ProtoContract(Name = @"MsgPlayerGuideStep")]
    public partial class MsgPlayerGuideStep : Msg
    {
        public MsgPlayerGuideStep()
        {
            _MsgId = 191430206;
        }

        /// <summary>
        /// step and action are signed and each is sent only when non-zero.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"step", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int step = default(int);

        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"action", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int action = default(int);

        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        step = reader.ReadInt32();
                        break;
                    case 2:
                        action = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// step 3 with action 1 encodes as 08 03 10 01; step 0 with action 0 writes nothing.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (step != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(step, writer);
            }
            if (action != default(int))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(action, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgRequestStoreInfo")]
    public partial class MsgRequestStoreInfo : Msg
    {
        public MsgRequestStoreInfo()
        {
            _MsgId = 3080272151;
        }

        // No fields: the body is empty and anything the peer adds is skipped.
        public override void Read(ProtoReader reader)
        {
            // Skips every field until the body ends.
            while (reader.ReadFieldHeader() > 0)
            {
                reader.SkipField();
            }
        }

        /// <summary>
        /// The request has no body.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
        }
    }

    /// <summary>The diamond amounts of the gold store the player has already bought (their first-purchase bonus is spent).</summary>
    [Serializable, ProtoContract(Name = @"MsgResponseStoreInfo")]
    public partial class MsgResponseStoreInfo : Msg
    {
        public MsgResponseStoreInfo()
        {
            _MsgId = 2112786375;
        }

        /// <summary>
        /// Repeated unsigned numbers at tag 1. Write sends each one as its own varint, zeros
        /// included. Read accepts that form and the packed form, appending in wire order either
        /// way.
        /// </summary>
        [ProtoBuf.ProtoMember(1, Name = @"golds", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public readonly List<uint> golds = new List<uint>();

        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        // Wire type 2 under tag 1 means the packed form: one length prefix
                        // followed by bare varints, for example 0A 03 3C AC 02 for 60 and 300.
                        if (reader.WireType == WireType.String)
                        {
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            // HasSubValue reports whether another varint remains before the
                            // sub-item's limit, so the loop stops exactly at the end of the packed
                            // block. An empty block adds nothing.
                            while (ProtoReader.HasSubValue(WireType.Variant, reader))
                            {
                                golds.Add(reader.ReadUInt32());
                            }
                            ProtoReader.EndSubItem(token, reader);
                        }
                        else
                        {
                            // Otherwise each value came with its own tag-1 header. The do-while
                            // reads this one, and TryReadFieldHeader takes the next only if it is
                            // tag 1 again.
                            int fieldNumber = reader.FieldNumber;
                            do
                            {
                                golds.Add(reader.ReadUInt32());
                            } while (reader.TryReadFieldHeader(fieldNumber));
                        }
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        public override void Write(ProtoWriter writer)
        {
            // Unpacked output: 60 and 300 give 08 3C 08 AC 02. An empty list writes nothing and
            // reads back empty.
            foreach (uint value in golds)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(value, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgChangeSignInfo")]
    public partial class MsgChangeSignInfo : Msg
    {
        public MsgChangeSignInfo()
        {
            _MsgId = 1543208263;
        }

        /// <summary>
        /// Signed result; 0 is omitted, so a ret of 0 has an empty body.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ret = default(int);

        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        ret = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// ret 1 encodes as 08 01.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (ret != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(ret, writer);
            }
        }
    }

    /// <summary>Asks whether buying diamonds is locked; the reply carries state (0 = open).</summary>
    [Serializable, ProtoContract(Name = @"MsgRequestGoldLock")]
    public partial class MsgRequestGoldLock : Msg
    {
        public MsgRequestGoldLock()
        {
            _MsgId = 4126565192;
        }

        /// <summary>
        /// Signed; 0 is not sent, so a request and a reply with state 0 are both empty.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"state", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int state = default(int);

        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        state = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// state 1 encodes as 08 01.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (state != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(state, writer);
            }
        }
    }

    /// <summary>Days left on the month card.</summary>
    [Serializable, ProtoContract(Name = @"MsgMonthCardState")]
    public partial class MsgMonthCardState : Msg
    {
        public MsgMonthCardState()
        {
            _MsgId = 1058464036;
        }

        /// <summary>
        /// Signed; 0 days is not sent and reads back as 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"days", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int days = default(int);

        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        days = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// days 30 encodes as 08 1E.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (days != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(days, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgRecommendFriends")]
    public partial class MsgRecommendFriends : Msg
    {
        public MsgRecommendFriends()
        {
            _MsgId = 2084494180;
        }

        // No fields: the body is empty and anything the peer adds is skipped.
        public override void Read(ProtoReader reader)
        {
            // Skips every field until the body ends.
            while (reader.ReadFieldHeader() > 0)
            {
                reader.SkipField();
            }
        }

        /// <summary>
        /// Writes zero bytes.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
        }
    }

    /// <summary>One seven-day quest (SevenActivityInfo type): under way (0), done (1) or rewarded (2).</summary>
    [Serializable, ProtoContract(Name = @"SevenQuestData")]
    public partial class SevenQuestData : Msg
    {
        public SevenQuestData()
        {
            _MsgId = 306127982;
        }

        /// <summary>
        /// Signed quest type; 0 is not sent.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int type = default(int);

        /// <summary>
        /// State 0 is not sent, so a quest under way has only its type on the wire.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"state", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int state = default(int);

        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        type = reader.ReadInt32();
                        break;
                    case 2:
                        state = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// type 3 with state 1 encodes as 08 03 10 01.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (type != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(type, writer);
            }
            if (state != default(int))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(state, writer);
            }
        }
    }

    /// <summary>The seven-day quests of the player.</summary>
    [Serializable, ProtoContract(Name = @"MsgSevenQuestState")]
    public partial class MsgSevenQuestState : Msg
    {
        public MsgSevenQuestState()
        {
            _MsgId = 2013737162;
        }

        /// <summary>
        /// Repeated tag 1, one SevenQuestData per quest. The list is readonly and never null, and
        /// Read appends without clearing.
        /// </summary>
        [ProtoBuf.ProtoMember(1, Name = @"quest", DataFormat = ProtoBuf.DataFormat.Default)]
        public readonly List<SevenQuestData> quest = new List<SevenQuestData>();

        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        {
                            // Keeps tag 1 so a run of entries is read by the inner loop alone.
                            int fieldNumber = reader.FieldNumber;
                            // Each entry is bounded by StartSubItem/EndSubItem around
                            // SevenQuestData.Read; TryReadFieldHeader continues only on tag 1.
                            do
                            {
                                SubItemToken token = ProtoReader.StartSubItem(reader);
                                SevenQuestData item = new SevenQuestData();
                                item.Read(reader);
                                quest.Add(item);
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
            // One 0x0A entry per quest. An entry with type 0 and state 0 is written as 0A 00 and
            // read back as a default SevenQuestData.
            foreach (SevenQuestData item in quest)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(item, writer);
                item.Write(writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    /// <summary>Claims a done seven-day quest's reward; the answer has the result and the diamonds given.</summary>
    [Serializable, ProtoContract(Name = @"MsgGetSevenQuestReward")]
    public partial class MsgGetSevenQuestReward : Msg
    {
        public MsgGetSevenQuestReward()
        {
            _MsgId = 1492359185;
        }

        /// <summary>
        /// Signed quest type at tag 1; 0 is omitted.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int type = default(int);

        /// <summary>
        /// Unsigned and omitted when 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint result = default(uint);

        /// <summary>
        /// Signed amount; 0 is not sent.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"gold", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int gold = default(int);

        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        type = reader.ReadInt32();
                        break;
                    case 2:
                        result = reader.ReadUInt32();
                        break;
                    case 3:
                        gold = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// type 2 with gold 20 encodes as 08 02 18 14.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (type != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(type, writer);
            }
            if (result != default(uint))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(result, writer);
            }
            if (gold != default(int))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt32(gold, writer);
            }
        }
    }

    /// <summary>One bag entry: an item id and how many the player has.</summary>
    [Serializable, ProtoContract(Name = @"BagData")]
    public partial class BagData : Msg
    {
        public BagData()
        {
            _MsgId = 302870670;
        }

        /// <summary>
        /// itemid and num are signed, each sent only when non-zero.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"itemid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int itemid = default(int);

        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"num", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int num = default(int);

        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        itemid = reader.ReadInt32();
                        break;
                    case 2:
                        num = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// itemid 1001 with num 3 encodes as 08 E9 07 10 03; 1001 needs two varint bytes, E9 07.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (itemid != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(itemid, writer);
            }
            if (num != default(int))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(num, writer);
            }
        }
    }

    /// <summary>One mail: title, text, send time (seconds), state (0 = unread) and attachments.</summary>
    [Serializable, ProtoContract(Name = @"MailData")]
    public partial class MailData : Msg
    {
        public MailData()
        {
            _MsgId = 1250611854;
        }

        /// <summary>
        /// Unsigned id, omitted when 0.
        /// </summary>
        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint id = default(uint);

        /// <summary>
        /// label and text are strings sent only when non-empty.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"label", DataFormat = ProtoBuf.DataFormat.Default)]
        public string label = "";

        [DefaultValue("")]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"text", DataFormat = ProtoBuf.DataFormat.Default)]
        public string text = "";

        /// <summary>
        /// Unsigned, omitted when 0.
        /// </summary>
        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"time", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint time = default(uint);

        /// <summary>
        /// Signed; state 0 is not sent and reads back as 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"state", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int state = default(int);

        /// <summary>
        /// The attachments: repeated tag 6, one BagData each. The list is readonly and never null,
        /// and Read appends without clearing.
        /// </summary>
        [ProtoBuf.ProtoMember(6, Name = @"itemdata", DataFormat = ProtoBuf.DataFormat.Default)]
        public readonly List<BagData> itemdata = new List<BagData>();

        /// <summary>
        /// Tags 1 to 5 assign plain fields, and tag 6 adds one attachment per entry. Each mail
        /// arrives bounded by the parent's StartSubItem, so ReadFieldHeader returns 0 at this
        /// mail's end.
        /// </summary>
        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        id = reader.ReadUInt32();
                        break;
                    case 2:
                        label = reader.ReadString();
                        break;
                    case 3:
                        text = reader.ReadString();
                        break;
                    case 4:
                        time = reader.ReadUInt32();
                        break;
                    case 5:
                        state = reader.ReadInt32();
                        break;
                    case 6:
                        {
                            // Keeps tag 6 so consecutive attachments are read by the inner loop
                            // without going back to the switch.
                            int fieldNumber = reader.FieldNumber;
                            // Each attachment is read inside its own length limit;
                            // TryReadFieldHeader continues only on tag 6, so the next mail's
                            // fields are never taken as attachments.
                            do
                            {
                                SubItemToken token = ProtoReader.StartSubItem(reader);
                                BagData item = new BagData();
                                item.Read(reader);
                                itemdata.Add(item);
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
        /// The scalar fields go out in tag order, then every attachment under tag 6 with header
        /// 0x32 ((6&lt;&lt;3)|2).
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (id != default(uint))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(id, writer);
            }
            if (!string.IsNullOrEmpty(label))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(label, writer);
            }
            if (!string.IsNullOrEmpty(text))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(text, writer);
            }
            if (time != default(uint))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(time, writer);
            }
            if (state != default(int))
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
                ProtoWriter.WriteInt32(state, writer);
            }
            // A mail without attachments writes no tag 6 and reads back with an empty itemdata
            // list.
            foreach (BagData item in itemdata)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(item, writer);
                item.Write(writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    /// <summary>Progress of one quest.</summary>
    [Serializable, ProtoContract(Name = @"QuestData")]
    public partial class QuestData : Msg
    {
        public QuestData()
        {
            _MsgId = 2119020093;
        }

        /// <summary>
        /// type, progress, target and state are signed and each is sent only when non-zero.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int type = default(int);

        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"progress", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int progress = default(int);

        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"target", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int target = default(int);

        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"state", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int state = default(int);

        /// <summary>
        /// Tags 1 to 4 assign in declaration order; absent tags leave 0.
        /// </summary>
        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        type = reader.ReadInt32();
                        break;
                    case 2:
                        progress = reader.ReadInt32();
                        break;
                    case 3:
                        target = reader.ReadInt32();
                        break;
                    case 4:
                        state = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// type 1 with progress 3 and target 5 encodes as 08 01 10 03 18 05; progress 0 would drop
        /// its pair of bytes.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (type != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(type, writer);
            }
            if (progress != default(int))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(progress, writer);
            }
            if (target != default(int))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt32(target, writer);
            }
            if (state != default(int))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteInt32(state, writer);
            }
        }
    }

    /// <summary>A paint owned by the player.</summary>
    [Serializable, ProtoContract(Name = @"CoatData")]
    public partial class CoatData : Msg
    {
        public CoatData()
        {
            _MsgId = 3019695567;
        }

        // No fields: the body is empty and anything the peer adds is skipped.
        public override void Read(ProtoReader reader)
        {
            // Skips every field until the body ends, so an instance always keeps its defaults.
            while (reader.ReadFieldHeader() > 0)
            {
                reader.SkipField();
            }
        }

        /// <summary>
        /// Writes zero bytes, so inside a parent list each entry appears as 0A 00.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
        }
    }

    /// <summary>One tank part.</summary>
    [Serializable, ProtoContract(Name = @"PartData")]
    public partial class PartData : Msg
    {
        public PartData()
        {
            _MsgId = 2494945391;
        }

        /// <summary>
        /// Type, Level, CostType and TankType are signed, each sent only when non-zero.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"Type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Type = default(int);

        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"Level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Level = default(int);

        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"CostType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int CostType = default(int);

        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"TankType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int TankType = default(int);

        /// <summary>
        /// Tags 1 to 4 assign Type, Level, CostType and TankType; absent tags leave 0.
        /// </summary>
        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        Type = reader.ReadInt32();
                        break;
                    case 2:
                        Level = reader.ReadInt32();
                        break;
                    case 3:
                        CostType = reader.ReadInt32();
                        break;
                    case 4:
                        TankType = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Type 2 with Level 5 encodes as 08 02 10 05.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (Type != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(Type, writer);
            }
            if (Level != default(int))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(Level, writer);
            }
            if (CostType != default(int))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt32(CostType, writer);
            }
            if (TankType != default(int))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteInt32(TankType, writer);
            }
        }
    }

    /// <summary>One player record of a PlayerRecordSet.</summary>
    [Serializable, ProtoContract(Name = @"PlayerRecord")]
    public partial class PlayerRecord : Msg
    {
        public PlayerRecord()
        {
            _MsgId = 592973679;
        }

        // No fields: the body is empty and anything the peer adds is skipped.
        public override void Read(ProtoReader reader)
        {
            // Skips every field until the body ends.
            while (reader.ReadFieldHeader() > 0)
            {
                reader.SkipField();
            }
        }

        /// <summary>
        /// Writes zero bytes.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
        }
    }
}
