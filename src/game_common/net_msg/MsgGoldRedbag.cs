/*
 * Defines the red-bread messages: a RedBreadData record for one player's entry, a list message
 * with a gold total, an auto-send flag and two lists of such records, and messages that carry one
 * record, a result, a gold value or the flag. RedBreadMsg_register passes each type to the
 * factory's RegCreator. Each class sets its message id in the constructor and encodes its own
 * protobuf fields: Write emits non-default fields in field-number order, and Read fills known
 * fields by number and skips others. Nested RedBreadData values are framed as length-delimited
 * sub-items, so the inner Read stops at the end of its own bytes.
 */
using ProtoBuf.Net;
using System.ComponentModel;
using System;
using ProtoBuf;
using System.Collections.Generic;

// runtime gen
namespace game_common.net_msg
{
    public class RedBreadMsg_register
    {
        /// <summary>
        /// Seven types are registered, including RedBreadData, which also travels nested inside the
        /// list and single-record messages.
        /// </summary>
        public static void Register(MsgFactory factory)
        {
            factory.RegCreator<RedBreadData>();
            factory.RegCreator<MsgGetRedBreadData>();
            factory.RegCreator<MsgSendRedBread>();
            factory.RegCreator<MsgSendRedBreadRecved>();
            factory.RegCreator<MsgRecvRedBread>();
            factory.RegCreator<MsgRedBreadGoldChanged>();
            factory.RegCreator<MsgSetAutoSendState>();
        }
    }
    [Serializable, ProtoContract(Name = @"RedBreadData")]
    public partial class RedBreadData : Msg
    {
        public RedBreadData()
        {
            _MsgId = 2225149307;
        }
        [DefaultValueAttribute(0L)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"playerid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint playerid = default(uint);

        [DefaultValueAttribute(0L)]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"headtype", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint headtype = default(uint);

        [DefaultValueAttribute(0L)]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"guild_flag", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint guild_flag = default(uint);

        [DefaultValueAttribute(0L)]
        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"viplevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint viplevel = default(uint);

        [DefaultValueAttribute(0L)]
        [ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"time", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint time = default(uint);

        [DefaultValueAttribute(0L)]
        [ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"gold", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint gold = default(uint);

        [DefaultValueAttribute(0L)]
        [ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"playerlevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint playerlevel = default(uint);

        [DefaultValue("")]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"playername", DataFormat = ProtoBuf.DataFormat.Default)]
        public string playername = "";

        /// <summary>
        /// Fields may arrive in any order because the switch assigns by field number. Only fields
        /// that are present get assigned, so absent ones keep their current values; on a fresh
        /// instance those are the zero and empty initializers that Write leaves out.
        /// </summary>
        public override void Read(ProtoBuf.ProtoReader reader)
        {
            while (true)
            {
                // When this record is read as a sub-item, the 0 that ends the loop comes at the
                // sub-item's length limit, which the caller set with StartSubItem, and not at the
                // end of the outer message.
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
                            playername = reader.ReadString();
                            break;
                        case 3:
                            headtype = reader.ReadUInt32();
                            break;
                        case 4:
                            guild_flag = reader.ReadUInt32();
                            break;
                        case 5:
                            viplevel = reader.ReadUInt32();
                            break;
                        case 6:
                            time = reader.ReadUInt32();
                            break;
                        case 7:
                            gold = reader.ReadUInt32();
                            break;
                        case 8:
                            playerlevel = reader.ReadUInt32();
                            break;

                        // Unknown field numbers are skipped rather than rejected, so a payload
                        // with extra fields still decodes into the known ones.
                        default:
                            reader.SkipField();
                            break;
                    }
            }
        }

        /// <summary>
        /// Fields go out in ascending field number, so playername, declared last, is written
        /// second. Example: playerid 42, playername "", gold 100 and everything else 0 produce only
        /// field 1 and field 7.
        /// </summary>
        public override void Write(ProtoBuf.ProtoWriter writer)
        {
            if (playerid != default(uint))
            {
                // Under the protobuf tag rule (field number shifted left by three, plus wire
                // type), field 1 as a varint has header byte 0x08. A uint such as 300 then takes
                // two varint bytes.
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(playerid, writer);
            }
            if (playername != "")
            {
                // Strings use the length-delimited wire type, so field 2's header byte is 0x12,
                // followed by the byte length and then the UTF-8 text.
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(playername, writer);
            }
            if (headtype != default(uint))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(headtype, writer);
            }
            if (guild_flag != default(uint))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(guild_flag, writer);
            }
            if (viplevel != default(uint))
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(viplevel, writer);
            }
            if (time != default(uint))
            {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(time, writer);
            }
            if (gold != default(uint))
            {
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(gold, writer);
            }
            if (playerlevel != default(uint))
            {
                ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(playerlevel, writer);
            }
        }

    }
    [Serializable, ProtoContract(Name = @"MsgGetRedBreadData")]
    public partial class MsgGetRedBreadData : Msg
    {
        public MsgGetRedBreadData()
        {
            _MsgId = 2490603973;
        }
        [DefaultValueAttribute(0L)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"gold", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint gold = default(uint);

        [DefaultValue(false)]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"autosend", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool autosend = default(bool);

        /// <summary>
        /// Both lists are readonly and start empty, so Read appends to them and never replaces
        /// them. Reading into an instance that already holds entries adds to those entries.
        /// </summary>
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"senddata", DataFormat = ProtoBuf.DataFormat.Default)]
        public readonly List<RedBreadData> senddata = new List<RedBreadData>();

        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"recvdata", DataFormat = ProtoBuf.DataFormat.Default)]
        public readonly List<RedBreadData> recvdata = new List<RedBreadData>();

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
                            gold = reader.ReadUInt32();
                            break;
                        case 2:
                            // The field number is saved so the do/while can keep taking entries as
                            // long as the next header is again field 2. Each repeated entry
                            // arrives with its own header and length prefix.
                            int _index_2 = reader.FieldNumber;
                            do
                            {
                                // StartSubItem limits the reader to this entry's length prefix, so
                                // Item.Read stops at the end of the entry and does not consume the
                                // outer message's remaining fields. EndSubItem has to follow to
                                // restore the outer limit before the next header is read.
                                ProtoBuf.SubItemToken senddataSubToken = ProtoReader.StartSubItem(reader);
                                RedBreadData Item;
                                Item = new RedBreadData();
                                Item.Read(reader);
                                senddata.Add(Item);
                                ProtoReader.EndSubItem(senddataSubToken, reader);
                            } while (reader.TryReadFieldHeader(_index_2));
                            break;
                        case 3:
                            // recvdata uses the same run-reading and sub-item framing as senddata,
                            // under field 3.
                            int _index_3 = reader.FieldNumber;
                            do
                            {
                                ProtoBuf.SubItemToken recvdataSubToken = ProtoReader.StartSubItem(reader);
                                RedBreadData recvItem;
                                recvItem = new RedBreadData();
                                recvItem.Read(reader);
                                recvdata.Add(recvItem);
                                ProtoReader.EndSubItem(recvdataSubToken, reader);
                            } while (reader.TryReadFieldHeader(_index_3));
                            break;
                        case 4:
                            autosend = reader.ReadBoolean();
                            break;

                        default:
                            reader.SkipField();
                            break;
                    }
            }
        }

        /// <summary>
        /// Each list element becomes its own field header plus sub-item, which matches the
        /// one-entry-per-header loop in Read. An empty list writes nothing and decodes back as an
        /// empty list.
        /// </summary>
        public override void Write(ProtoBuf.ProtoWriter writer)
        {
            if (gold != default(uint))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(gold, writer);
            }
            if (senddata != null)
            {
                foreach (var Item in senddata)
                {
                    ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                    // The header has to come before StartSubItem. Item.Write then produces the
                    // entry's bytes, and EndSubItem completes the length prefix that frames them.
                    ProtoBuf.SubItemToken senddataSubToken = ProtoBuf.ProtoWriter.StartSubItem(Item, writer);
                    Item.Write(writer);
                    ProtoBuf.ProtoWriter.EndSubItem(senddataSubToken, writer);
                }
            }
            if (recvdata != null)
            {
                foreach (var Item in recvdata)
                {
                    ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                    ProtoBuf.SubItemToken recvdataSubToken = ProtoBuf.ProtoWriter.StartSubItem(Item, writer);
                    Item.Write(writer);
                    ProtoBuf.ProtoWriter.EndSubItem(recvdataSubToken, writer);
                }
            }
            // A false autosend is never written, so a reader sees false both when false was sent
            // and when the field was omitted.
            if (autosend != default(bool))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteBoolean(autosend, writer);
            }
        }

    }
    [Serializable, ProtoContract(Name = @"MsgSendRedBread")]
    public partial class MsgSendRedBread : Msg
    {
        public MsgSendRedBread()
        {
            _MsgId = 3466270898;
        }
        [DefaultValueAttribute(0L)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint result = default(uint);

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
                            result = reader.ReadUInt32();
                            break;

                        default:
                            reader.SkipField();
                            break;
                    }
            }
        }

        public override void Write(ProtoBuf.ProtoWriter writer)
        {
            // A zero result produces an empty body, which decodes back to result 0.
            if (result != default(uint))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(result, writer);
            }
        }

    }
    [Serializable, ProtoContract(Name = @"MsgSendRedBreadRecved")]
    public partial class MsgSendRedBreadRecved : Msg
    {
        public MsgSendRedBreadRecved()
        {
            _MsgId = 2081305884;
        }
        /// <summary>
        /// data starts null and is written only when set. A message without field 1 decodes with
        /// data still null, so code reading this field has to handle null.
        /// </summary>
        [DefaultValue(null)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"data", DataFormat = ProtoBuf.DataFormat.Default)]
        public RedBreadData data = null;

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
                            ProtoBuf.SubItemToken dataSubToken = ProtoReader.StartSubItem(reader);
                            // A new RedBreadData is created only when data is null. If the
                            // instance already holds a record, the incoming fields are read into
                            // that record, and fields missing from this payload keep their earlier
                            // values.
                            if (null == data)
                                data = new RedBreadData();
                            data.Read(reader);
                            ProtoReader.EndSubItem(dataSubToken, reader);
                            break;

                        default:
                            reader.SkipField();
                            break;
                    }
            }
        }

        public override void Write(ProtoBuf.ProtoWriter writer)
        {
            if (data != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                // The record is framed as a length-delimited sub-item in the same way as the list
                // entries in MsgGetRedBreadData.
                ProtoBuf.SubItemToken dataSubToken = ProtoBuf.ProtoWriter.StartSubItem(data, writer);
                data.Write(writer);
                ProtoBuf.ProtoWriter.EndSubItem(dataSubToken, writer);
            }
        }

    }
    [Serializable, ProtoContract(Name = @"MsgRecvRedBread")]
    public partial class MsgRecvRedBread : Msg
    {
        public MsgRecvRedBread()
        {
            _MsgId = 586593690;
        }
        [DefaultValueAttribute(0L)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint result = default(uint);

        [DefaultValue(null)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"data", DataFormat = ProtoBuf.DataFormat.Default)]
        public RedBreadData data = null;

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
                            result = reader.ReadUInt32();
                            break;
                        case 2:
                            ProtoBuf.SubItemToken dataSubToken = ProtoReader.StartSubItem(reader);
                            // The record is reused in the same way as in MsgSendRedBreadRecved, so
                            // a second read merges into the first record rather than replacing it.
                            if (null == data)
                                data = new RedBreadData();
                            data.Read(reader);
                            ProtoReader.EndSubItem(dataSubToken, reader);
                            break;

                        default:
                            reader.SkipField();
                            break;
                    }
            }
        }

        public override void Write(ProtoBuf.ProtoWriter writer)
        {
            // result and data are written independently: a zero result with a record present
            // writes only field 2, and the reader then leaves result at 0.
            if (result != default(uint))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(result, writer);
            }
            if (data != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoBuf.SubItemToken dataSubToken = ProtoBuf.ProtoWriter.StartSubItem(data, writer);
                data.Write(writer);
                ProtoBuf.ProtoWriter.EndSubItem(dataSubToken, writer);
            }
        }

    }
    [Serializable, ProtoContract(Name = @"MsgRedBreadGoldChanged")]
    public partial class MsgRedBreadGoldChanged : Msg
    {
        public MsgRedBreadGoldChanged()
        {
            _MsgId = 2025028576;
        }
        [DefaultValueAttribute(0L)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"gold", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint gold = default(uint);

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
                            gold = reader.ReadUInt32();
                            break;

                        default:
                            reader.SkipField();
                            break;
                    }
            }
        }

        public override void Write(ProtoBuf.ProtoWriter writer)
        {
            // A gold of 0 is omitted, so a receiver gets 0 either from an explicit zero or from an
            // empty body.
            if (gold != default(uint))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(gold, writer);
            }
        }

    }
    [Serializable, ProtoContract(Name = @"MsgSetAutoSendState")]
    public partial class MsgSetAutoSendState : Msg
    {
        public MsgSetAutoSendState()
        {
            _MsgId = 3695946527;
        }
        [DefaultValue(false)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"autosend", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool autosend = default(bool);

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
                            autosend = reader.ReadBoolean();
                            break;

                        default:
                            reader.SkipField();
                            break;
                    }
            }
        }

        public override void Write(ProtoBuf.ProtoWriter writer)
        {
            // Only true is written; an empty body decodes to false, so turning the flag off sends
            // no fields at all.
            if (autosend != default(bool))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteBoolean(autosend, writer);
            }
        }

    }

}
