/*
 * Hand-written protobuf encoders and decoders for a set of messages, each a class derived from Msg
 * that stores a fixed id in _MsgId and exposes public fields. Write sends fields in tag order and
 * omits a scalar that equals 0 or a string that is null or empty. Read loops over field headers,
 * assigns known tags and skips unknown ones. Nested TankData and TankBlueprintData entries travel
 * as length-delimited sub-items, and repeated ints are accepted packed or unpacked but always
 * written unpacked. Instances share no state; fill the fields and call Write, or call Read on a
 * reader at the start of a message body.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
using ProtoBuf.Net;

// Garage, blueprint, store and exchange messages (TankMsg_register).
// Generated from the field lists the client code reads and writes; tags follow that order.
namespace game_common.net_msg
{
    /// <summary>Request (type, -1 = all) and reply with the player's tanks.</summary>
    [Serializable, ProtoContract(Name = @"MsgUpdateTankInfo")]
    public partial class MsgUpdateTankInfo : Msg
    {
        /// <summary>
        /// The constructor only stores this class's fixed id in the inherited _MsgId, as every
        /// constructor below does with its own constant. Neither Read nor Write touches _MsgId, so
        /// the id is not among the field bytes they produce.
        /// </summary>
        public MsgUpdateTankInfo()
        {
            _MsgId = 982015953;
        }

        /// <summary>
        /// Tag 1 travels as a plain varint. Write leaves it out at 0, so a decoder that sees no tag
        /// 1 keeps 0. A value of -1 is not the default and goes out as header 0x08 plus ten bytes,
        /// because a negative int32 is sign-extended to 64 bits on the wire.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int type = default(int);

        /// <summary>
        /// Tag 2 holds one length-delimited TankData per entry. The list is readonly and created
        /// here, so it is never null: Write can loop over it without a check, and an empty list
        /// puts nothing on the wire and reads back empty.
        /// </summary>
        [ProtoBuf.ProtoMember(2, Name = @"tankdata", DataFormat = ProtoBuf.DataFormat.Default)]
        public readonly List<TankData> tankdata = new List<TankData>();

        /// <summary>
        /// Tag 3 carries the same TankData type as tankdata, and only the tag number tells the two
        /// lists apart on the wire. Swapping 2 and 3 in either Read or Write alone would put each
        /// decoded entry into the other list.
        /// </summary>
        [ProtoBuf.ProtoMember(3, Name = @"tanksuperdata", DataFormat = ProtoBuf.DataFormat.Default)]
        public readonly List<TankData> tanksuperdata = new List<TankData>();

        /// <summary>
        /// Tag 4 is a varint left out when 0, the same rule as type, so a sender cannot tell a
        /// receiver that the value is explicitly 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"curtanktype", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int curtanktype = default(int);

        /// <summary>
        /// The loop reads headers until ReadFieldHeader returns 0, which marks the end of the
        /// message or the current sub-item. Tags may come in any order. A scalar tag seen twice
        /// keeps the last value, and list entries are only appended, never cleared, so an instance
        /// that already holds entries keeps them ahead of the decoded ones.
        /// </summary>
        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    // ReadInt32 decodes the varint that follows the header. The ten-byte form of a
                    // negative value comes back as the original negative int, for example -1.
                    case 1:
                        type = reader.ReadInt32();
                        break;
                    case 2:
                        {
                            // The current tag, here 2, is saved so the do-while below keeps going
                            // only while the next header has the same tag.
                            int fieldNumber = reader.FieldNumber;
                            do
                            {
                                // StartSubItem reads the entry's length prefix and limits the
                                // reader to that many bytes. Because of that limit, item.Read
                                // stops at the entry's end instead of running into this message's
                                // later fields.
                                SubItemToken token = ProtoReader.StartSubItem(reader);
                                // Each entry gets a fresh TankData, so entries with equal contents
                                // still become separate list items.
                                TankData item = new TankData();
                                item.Read(reader);
                                tankdata.Add(item);
                                // EndSubItem takes the token from the matching StartSubItem and
                                // restores the outer limit, so the loop goes on with this
                                // message's fields. The calls must stay paired one to one.
                                ProtoReader.EndSubItem(token, reader);
                            } while (reader.TryReadFieldHeader(fieldNumber));
                            // When the run ends, a tag 2 that appears later, after some other
                            // field, lands in this case again and is appended. The list order
                            // always follows the order on the wire.
                            break;
                        }
                    // Same steps as tag 2, but filling tanksuperdata.
                    case 3:
                        {
                            int fieldNumber = reader.FieldNumber;
                            do
                            {
                                SubItemToken token = ProtoReader.StartSubItem(reader);
                                TankData item = new TankData();
                                item.Read(reader);
                                tanksuperdata.Add(item);
                                ProtoReader.EndSubItem(token, reader);
                            } while (reader.TryReadFieldHeader(fieldNumber));
                            break;
                        }
                    // Tag 4 is a scalar, so a repeated tag 4 overwrites the earlier value.
                    case 4:
                        curtanktype = reader.ReadInt32();
                        break;
                    default:
                        // SkipField uses the header's wire type to find the length of a field with
                        // an unknown tag and discards it. A sender that adds fields therefore does
                        // not break this decoder; their values are simply dropped.
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Fields go out in tag order 1, 2, 3, 4. Example: type 0, one tank, no super tanks,
        /// curtanktype 5 gives no tag 1, one 0x12 header with its length and TankData bytes,
        /// nothing for tag 3, then 0x20 0x05.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (type != default(int))
            {
                // The header byte is the tag shifted left three bits, ORed with the wire type: for
                // tag 1 and Variant (0) it is 0x08.
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(type, writer);
            }
            foreach (TankData item in tankdata)
            {
                // WireType.String is protobuf's length-delimited type (2), used for strings and
                // nested messages alike. For tag 2 the header is (2 << 3) | 2 = 0x12.
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                // StartSubItem reserves the length prefix and EndSubItem fills it in from the
                // bytes written since. That is why item.Write must run between the two calls and
                // nothing else may write there.
                SubItemToken token = ProtoWriter.StartSubItem(item, writer);
                item.Write(writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            foreach (TankData item in tanksuperdata)
            {
                // For tag 3 the length-delimited header is 0x1A.
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(item, writer);
                item.Write(writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            if (curtanktype != default(int))
            {
                // For tag 4 and Variant the header is 0x20.
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteInt32(curtanktype, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgUpdateBlueprintInfo")]
    public partial class MsgUpdateBlueprintInfo : Msg
    {
        /// <summary>
        /// Stores the fixed id of this class in _MsgId, as in the other constructors.
        /// </summary>
        public MsgUpdateBlueprintInfo()
        {
            _MsgId = 3761952591;
        }

        /// <summary>
        /// Tag 1 varint, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int type = default(int);

        /// <summary>
        /// Tag 2 holds one TankBlueprintData per entry, nested as a length-delimited sub-item whose
        /// bytes come from TankBlueprintData.Write at the end of this file.
        /// </summary>
        [ProtoBuf.ProtoMember(2, Name = @"blueprintdata", DataFormat = ProtoBuf.DataFormat.Default)]
        public readonly List<TankBlueprintData> blueprintdata = new List<TankBlueprintData>();

        /// <summary>
        /// Same header loop as above. Tag 1 is a scalar where the last value wins, tag 2 entries
        /// are appended in wire order, and the list is not cleared first.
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
                        {
                            // Saves tag 2 so TryReadFieldHeader only keeps going through a run of
                            // blueprint entries.
                            int fieldNumber = reader.FieldNumber;
                            do
                            {
                                // Limits the reader to this entry's length prefix, so
                                // TankBlueprintData.Read returns at the entry's end.
                                SubItemToken token = ProtoReader.StartSubItem(reader);
                                TankBlueprintData item = new TankBlueprintData();
                                item.Read(reader);
                                blueprintdata.Add(item);
                                // Restores the outer limit; every StartSubItem here has exactly
                                // one EndSubItem.
                                ProtoReader.EndSubItem(token, reader);
                            } while (reader.TryReadFieldHeader(fieldNumber));
                            break;
                        }
                    default:
                        // Unknown tags are skipped by their wire type, as in every Read in this
                        // file.
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Example: type 0 and one blueprint with type 3 and all other fields 0 gives 0x12 0x02
        /// 0x08 0x03. The nested part is two bytes, because TankBlueprintData.Write leaves out its
        /// zero fields.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (type != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(type, writer);
            }
            foreach (TankBlueprintData item in blueprintdata)
            {
                // Each entry gets its own 0x12 header even when its nested body is empty. An
                // all-zero blueprint is sent as 0x12 0x00 and still adds one entry on read.
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(item, writer);
                item.Write(writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgBlueprintProgress")]
    public partial class MsgBlueprintProgress : Msg
    {
        /// <summary>
        /// Stores this class's fixed id in _MsgId.
        /// </summary>
        public MsgBlueprintProgress()
        {
            _MsgId = 152386634;
        }

        /// <summary>
        /// Tag 1 is a repeated int32. Write sends one header per value, but Read also accepts the
        /// packed form. Zero values inside the list are sent, unlike zero scalars.
        /// </summary>
        [ProtoBuf.ProtoMember(1, Name = @"progress_data", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public readonly List<int> progress_data = new List<int>();

        /// <summary>
        /// Tag 2 is a repeated int32 handled the same way as progress_data.
        /// </summary>
        [ProtoBuf.ProtoMember(2, Name = @"unlock_tank", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public readonly List<int> unlock_tank = new List<int>();

        /// <summary>
        /// Both list tags check the header's wire type first, because packed and unpacked values
        /// share one tag but use different wire types: 2 for a packed block, 0 for a single varint.
        /// </summary>
        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        // Example of the packed form: 0x0A 0x02 0x03 0x05 is tag 1 with wire type
                        // 2, length 2, and the values 3 and 5.
                        if (reader.WireType == WireType.String)
                        {
                            // a length-delimited header carries a packed block of values
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            // HasSubValue stays true while bytes remain inside the block, and each
                            // ReadInt32 takes one varint. A block of length 0 adds nothing, and
                            // the token is still closed after the loop.
                            while (ProtoReader.HasSubValue(WireType.Variant, reader))
                            {
                                progress_data.Add(reader.ReadInt32());
                            }
                            ProtoReader.EndSubItem(token, reader);
                        }
                        else
                        {
                            // Unpacked form: each value has its own header, as in 0x08 0x03 0x08
                            // 0x05, and the do-while takes the whole run.
                            int fieldNumber = reader.FieldNumber;
                            do
                            {
                                // The first ReadInt32 reads the value after the header the outer
                                // loop already consumed. Later passes read the value after the
                                // header that TryReadFieldHeader just matched.
                                progress_data.Add(reader.ReadInt32());
                            } while (reader.TryReadFieldHeader(fieldNumber));
                        }
                        break;
                    case 2:
                        // For tag 2 the packed header is 0x12 and the unpacked one 0x10.
                        if (reader.WireType == WireType.String)
                        {
                            // a length-delimited header carries a packed block of values
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            while (ProtoReader.HasSubValue(WireType.Variant, reader))
                            {
                                // Packed values are appended in block order after any values
                                // already in unlock_tank.
                                unlock_tank.Add(reader.ReadInt32());
                            }
                            ProtoReader.EndSubItem(token, reader);
                        }
                        else
                        {
                            int fieldNumber = reader.FieldNumber;
                            do
                            {
                                // A run of unpacked tag 2 values ends at the first header with a
                                // different tag, which the outer loop then reads.
                                unlock_tank.Add(reader.ReadInt32());
                            } while (reader.TryReadFieldHeader(fieldNumber));
                        }
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Example: progress_data [3, 5] and unlock_tank [7] give 0x08 0x03 0x08 0x05 0x10 0x07.
        /// With both lists empty the body is zero bytes long.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            foreach (int value in progress_data)
            {
                // An unpacked header repeats for every value, and Read's unpacked branch matches
                // this form.
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
            foreach (int value in unlock_tank)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgEquipTank")]
    public partial class MsgEquipTank : Msg
    {
        /// <summary>
        /// Stores this class's fixed id in _MsgId.
        /// </summary>
        public MsgEquipTank()
        {
            _MsgId = 2746995692;
        }

        /// <summary>
        /// Tag 1 varint, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int type = default(int);

        /// <summary>
        /// Tag 2 string. Write leaves out both null and "", and Read keeps the "" initializer when
        /// the tag is absent, so a null sent here comes back as "".
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"reason", DataFormat = ProtoBuf.DataFormat.Default)]
        public string reason = "";

        /// <summary>
        /// Header loop over tags 1 and 2. Any other tag is skipped, and a repeated tag keeps its
        /// last value.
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
                        // ReadString decodes the length-delimited bytes as UTF-8 into a new
                        // string.
                        reason = reader.ReadString();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Example: type 2 and reason "ok" give 0x08 0x02 0x12 0x02 0x6F 0x6B. With type 0 and an
        /// empty reason the body is empty.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (type != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(type, writer);
            }
            if (!string.IsNullOrEmpty(reason))
            {
                // For tag 2 the string header is 0x12, followed by the UTF-8 byte length and the
                // bytes.
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(reason, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgBuyTank")]
    public partial class MsgBuyTank : Msg
    {
        /// <summary>
        /// Stores this class's fixed id in _MsgId.
        /// </summary>
        public MsgBuyTank()
        {
            _MsgId = 2594192832;
        }

        /// <summary>
        /// Tag 1 varint, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int type = default(int);

        /// <summary>
        /// Tag 2 string, left out when null or empty; absent on read means "".
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"reason", DataFormat = ProtoBuf.DataFormat.Default)]
        public string reason = "";

        /// <summary>
        /// Tag 3 varint, header 0x18 when sent. At 0 it is left out, and a receiver cannot tell 0
        /// from absent.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"costtype", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int costtype = default(int);

        /// <summary>
        /// Decodes tags 1 to 3 in any order and skips the rest.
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
                        reason = reader.ReadString();
                        break;
                    case 3:
                        costtype = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Example: type 4 and costtype 2 give 0x08 0x04 0x18 0x02; the empty reason adds no bytes.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (type != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(type, writer);
            }
            if (!string.IsNullOrEmpty(reason))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(reason, writer);
            }
            if (costtype != default(int))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt32(costtype, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgBuyTankSuper")]
    public partial class MsgBuyTankSuper : Msg
    {
        /// <summary>
        /// Stores this class's fixed id in _MsgId. The body layout, type at tag 1 and reason at tag
        /// 2, is the same as MsgEquipTank's, so equal values give identical body bytes and only the
        /// class and its _MsgId differ.
        /// </summary>
        public MsgBuyTankSuper()
        {
            _MsgId = 2927755869;
        }

        /// <summary>
        /// Tag 1 varint, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int type = default(int);

        /// <summary>
        /// Tag 2 string, left out when null or empty.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"reason", DataFormat = ProtoBuf.DataFormat.Default)]
        public string reason = "";

        /// <summary>
        /// Header loop over tags 1 and 2; others skipped.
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
                        reason = reader.ReadString();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Writes tag 1 then tag 2, each only when set.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (type != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(type, writer);
            }
            if (!string.IsNullOrEmpty(reason))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(reason, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgUnlockBlueprint")]
    public partial class MsgUnlockBlueprint : Msg
    {
        /// <summary>
        /// Stores this class's fixed id in _MsgId.
        /// </summary>
        public MsgUnlockBlueprint()
        {
            _MsgId = 1278114579;
        }

        /// <summary>
        /// Tag 1 varint, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int type = default(int);

        /// <summary>
        /// Tag 2 varint, header 0x10, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"ret", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ret = default(int);

        /// <summary>
        /// Tag 3 string, header 0x1A, left out when null or empty.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"reason", DataFormat = ProtoBuf.DataFormat.Default)]
        public string reason = "";

        /// <summary>
        /// Tag 4 varint, header 0x20. Here action sits after reason, while MsgSellTank puts action
        /// at tag 1, so tags must be read from each class and not copied from a neighbour.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"action", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int action = default(int);

        /// <summary>
        /// Decodes tags 1 to 4 in any order. A field that is absent keeps its initializer, 0 or "".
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
                        ret = reader.ReadInt32();
                        break;
                    case 3:
                        reason = reader.ReadString();
                        break;
                    case 4:
                        action = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Example: type 10 and ret 1 give 0x08 0x0A 0x10 0x01. Fields left at 0 or empty are
        /// simply absent.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (type != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(type, writer);
            }
            if (ret != default(int))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(ret, writer);
            }
            if (!string.IsNullOrEmpty(reason))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(reason, writer);
            }
            if (action != default(int))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteInt32(action, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgMakeTank")]
    public partial class MsgMakeTank : Msg
    {
        /// <summary>
        /// Stores this class's fixed id in _MsgId. The type/ret/reason layout at tags 1 to 3 recurs
        /// in seven later classes in this file.
        /// </summary>
        public MsgMakeTank()
        {
            _MsgId = 3131840236;
        }

        /// <summary>
        /// Tag 1 varint, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int type = default(int);

        /// <summary>
        /// Tag 2 varint, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"ret", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ret = default(int);

        /// <summary>
        /// Tag 3 string, left out when null or empty.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"reason", DataFormat = ProtoBuf.DataFormat.Default)]
        public string reason = "";

        /// <summary>
        /// Header loop over tags 1 to 3; unknown tags are skipped.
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
                        ret = reader.ReadInt32();
                        break;
                    case 3:
                        reason = reader.ReadString();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Example: type 7, ret 0 and reason "x" give 0x08 0x07 0x1A 0x01 0x78. The zero ret adds
        /// nothing.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (type != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(type, writer);
            }
            if (ret != default(int))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(ret, writer);
            }
            if (!string.IsNullOrEmpty(reason))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(reason, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgTankTempData")]
    public partial class MsgTankTempData : Msg
    {
        /// <summary>
        /// Stores this class's fixed id in _MsgId.
        /// </summary>
        public MsgTankTempData()
        {
            _MsgId = 2054480893;
        }

        /// <summary>
        /// Tag 1 holds one length-delimited TankData per entry, header 0x0A. The readonly list is
        /// never null, and an empty one sends nothing.
        /// </summary>
        [ProtoBuf.ProtoMember(1, Name = @"tanktempdata", DataFormat = ProtoBuf.DataFormat.Default)]
        public readonly List<TankData> tanktempdata = new List<TankData>();

        /// <summary>
        /// Tag 2 varint, header 0x10, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"gold", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int gold = default(int);

        /// <summary>
        /// The header loop accepts gold before, between or after the tank entries. Entries are
        /// appended in wire order onto whatever tanktempdata already holds.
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
                            // Saves tag 1 so the do-while reads only a run of tank entries.
                            int fieldNumber = reader.FieldNumber;
                            do
                            {
                                // Limits the reader to the entry's length prefix while
                                // TankData.Read runs.
                                SubItemToken token = ProtoReader.StartSubItem(reader);
                                TankData item = new TankData();
                                item.Read(reader);
                                tanktempdata.Add(item);
                                // Restores the outer limit so the loop resumes with this message's
                                // fields.
                                ProtoReader.EndSubItem(token, reader);
                            } while (reader.TryReadFieldHeader(fieldNumber));
                            break;
                        }
                    case 2:
                        gold = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the entries first, each as 0x0A, length and TankData bytes, then gold when
        /// nonzero. Example: no entries and gold 100 give 0x10 0x64.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            foreach (TankData item in tanktempdata)
            {
                // 0x0A is tag 1 with the length-delimited wire type.
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(item, writer);
                item.Write(writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            if (gold != default(int))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(gold, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgSellTank")]
    public partial class MsgSellTank : Msg
    {
        /// <summary>
        /// Stores this class's fixed id in _MsgId.
        /// </summary>
        public MsgSellTank()
        {
            _MsgId = 935805743;
        }

        /// <summary>
        /// Tag 1 varint, left out at 0. Unlike most classes here, tag 1 is action and not type.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"action", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int action = default(int);

        /// <summary>
        /// Tag 2 varint, header 0x10, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int type = default(int);

        /// <summary>
        /// Tag 3 varint, header 0x18, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"ret", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ret = default(int);

        /// <summary>
        /// Tag 4 string, header 0x22, left out when null or empty.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"reason", DataFormat = ProtoBuf.DataFormat.Default)]
        public string reason = "";

        /// <summary>
        /// Decodes tags 1 to 4 in any order and skips others.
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
                        type = reader.ReadInt32();
                        break;
                    case 3:
                        ret = reader.ReadInt32();
                        break;
                    case 4:
                        reason = reader.ReadString();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Example: action 1 and type 5 give 0x08 0x01 0x10 0x05. With every field at its default
        /// the body is empty.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (action != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(action, writer);
            }
            if (type != default(int))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(type, writer);
            }
            if (ret != default(int))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt32(ret, writer);
            }
            if (!string.IsNullOrEmpty(reason))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                ProtoWriter.WriteString(reason, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgRefreshTankAttribute")]
    public partial class MsgRefreshTankAttribute : Msg
    {
        /// <summary>
        /// Stores this class's fixed id in _MsgId. The class has no type field: ret is tag 1 and
        /// reason tag 2.
        /// </summary>
        public MsgRefreshTankAttribute()
        {
            _MsgId = 3270592705;
        }

        /// <summary>
        /// Tag 1 varint, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ret = default(int);

        /// <summary>
        /// Tag 2 string, header 0x12, left out when null or empty.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"reason", DataFormat = ProtoBuf.DataFormat.Default)]
        public string reason = "";

        /// <summary>
        /// Header loop over tags 1 and 2; others skipped.
        /// </summary>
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
                    case 2:
                        reason = reader.ReadString();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Example: ret 1 gives 0x08 0x01.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (ret != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(ret, writer);
            }
            if (!string.IsNullOrEmpty(reason))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(reason, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgPutTankToLibrary")]
    public partial class MsgPutTankToLibrary : Msg
    {
        /// <summary>
        /// Stores this class's fixed id in _MsgId. The ret/reason layout is the same as
        /// MsgRefreshTankAttribute's and MsgAddTankLibraryNum's, so only the class and id differ.
        /// </summary>
        public MsgPutTankToLibrary()
        {
            _MsgId = 3087597716;
        }

        /// <summary>
        /// Tag 1 varint, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ret = default(int);

        /// <summary>
        /// Tag 2 string, left out when null or empty.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"reason", DataFormat = ProtoBuf.DataFormat.Default)]
        public string reason = "";

        /// <summary>
        /// Header loop over tags 1 and 2; others skipped.
        /// </summary>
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
                    case 2:
                        reason = reader.ReadString();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Writes ret then reason, each only when set.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (ret != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(ret, writer);
            }
            if (!string.IsNullOrEmpty(reason))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(reason, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgAddTankLibraryNum")]
    public partial class MsgAddTankLibraryNum : Msg
    {
        /// <summary>
        /// Stores this class's fixed id in _MsgId.
        /// </summary>
        public MsgAddTankLibraryNum()
        {
            _MsgId = 3602550955;
        }

        /// <summary>
        /// Tag 1 varint, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ret = default(int);

        /// <summary>
        /// Tag 2 string, left out when null or empty.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"reason", DataFormat = ProtoBuf.DataFormat.Default)]
        public string reason = "";

        /// <summary>
        /// Header loop over tags 1 and 2; others skipped.
        /// </summary>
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
                    case 2:
                        reason = reader.ReadString();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Writes ret then reason, each only when set.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (ret != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(ret, writer);
            }
            if (!string.IsNullOrEmpty(reason))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(reason, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgUpBlueprintQuality")]
    public partial class MsgUpBlueprintQuality : Msg
    {
        /// <summary>
        /// Stores this class's fixed id in _MsgId. Six fields at tags 1 to 6, with reason last.
        /// </summary>
        public MsgUpBlueprintQuality()
        {
            _MsgId = 1647357497;
        }

        /// <summary>
        /// Tag 1 varint, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int type = default(int);

        /// <summary>
        /// Tag 2 varint, header 0x10, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"pos", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int pos = default(int);

        /// <summary>
        /// Tag 3 varint, header 0x18. Values of 128 and up take more than one byte: 1001 is sent as
        /// 0xE9 0x07, because 1001 = 7 × 128 + 105 and 105 is 0x69 with the continuation bit 0x80
        /// set.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"itemid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int itemid = default(int);

        /// <summary>
        /// Tag 4 varint, header 0x20, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"num", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int num = default(int);

        /// <summary>
        /// Tag 5 varint, header 0x28, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"ret", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ret = default(int);

        /// <summary>
        /// Tag 6 string, header 0x32, left out when null or empty.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"reason", DataFormat = ProtoBuf.DataFormat.Default)]
        public string reason = "";

        /// <summary>
        /// Decodes tags 1 to 6 in any order. An absent field keeps 0 or "".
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
                        pos = reader.ReadInt32();
                        break;
                    case 3:
                        itemid = reader.ReadInt32();
                        break;
                    case 4:
                        num = reader.ReadInt32();
                        break;
                    case 5:
                        ret = reader.ReadInt32();
                        break;
                    case 6:
                        reason = reader.ReadString();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Example: type 3, pos 2, itemid 1001, num 1 give 0x08 0x03 0x10 0x02 0x18 0xE9 0x07 0x20
        /// 0x01, with nothing for the zero ret or the empty reason.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (type != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(type, writer);
            }
            if (pos != default(int))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(pos, writer);
            }
            if (itemid != default(int))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt32(itemid, writer);
            }
            if (num != default(int))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteInt32(num, writer);
            }
            if (ret != default(int))
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
                ProtoWriter.WriteInt32(ret, writer);
            }
            if (!string.IsNullOrEmpty(reason))
            {
                ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
                ProtoWriter.WriteString(reason, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgBuyCoating")]
    public partial class MsgBuyCoating : Msg
    {
        /// <summary>
        /// Stores this class's fixed id in _MsgId. It has the type/ret/reason layout at tags 1 to
        /// 3.
        /// </summary>
        public MsgBuyCoating()
        {
            _MsgId = 2938631627;
        }

        /// <summary>
        /// Tag 1 varint, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int type = default(int);

        /// <summary>
        /// Tag 2 varint, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"ret", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ret = default(int);

        /// <summary>
        /// Tag 3 string, left out when null or empty.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"reason", DataFormat = ProtoBuf.DataFormat.Default)]
        public string reason = "";

        /// <summary>
        /// Header loop over tags 1 to 3; others skipped.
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
                        ret = reader.ReadInt32();
                        break;
                    case 3:
                        reason = reader.ReadString();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Writes 0x08 type, 0x10 ret and 0x1A reason, each only when set.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (type != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(type, writer);
            }
            if (ret != default(int))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(ret, writer);
            }
            if (!string.IsNullOrEmpty(reason))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(reason, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgEquipCoating")]
    public partial class MsgEquipCoating : Msg
    {
        /// <summary>
        /// Stores this class's fixed id in _MsgId. It has the type/ret/reason layout at tags 1 to
        /// 3.
        /// </summary>
        public MsgEquipCoating()
        {
            _MsgId = 3571998200;
        }

        /// <summary>
        /// Tag 1 varint, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int type = default(int);

        /// <summary>
        /// Tag 2 varint, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"ret", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ret = default(int);

        /// <summary>
        /// Tag 3 string, left out when null or empty.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"reason", DataFormat = ProtoBuf.DataFormat.Default)]
        public string reason = "";

        /// <summary>
        /// Header loop over tags 1 to 3; others skipped.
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
                        ret = reader.ReadInt32();
                        break;
                    case 3:
                        reason = reader.ReadString();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Writes type, ret and reason in tag order, each only when set.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (type != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(type, writer);
            }
            if (ret != default(int))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(ret, writer);
            }
            if (!string.IsNullOrEmpty(reason))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(reason, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgBuySign")]
    public partial class MsgBuySign : Msg
    {
        /// <summary>
        /// Stores this class's fixed id in _MsgId. It has the type/ret/reason layout at tags 1 to
        /// 3.
        /// </summary>
        public MsgBuySign()
        {
            _MsgId = 2831948551;
        }

        /// <summary>
        /// Tag 1 varint, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int type = default(int);

        /// <summary>
        /// Tag 2 varint, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"ret", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ret = default(int);

        /// <summary>
        /// Tag 3 string, left out when null or empty.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"reason", DataFormat = ProtoBuf.DataFormat.Default)]
        public string reason = "";

        /// <summary>
        /// Header loop over tags 1 to 3; others skipped.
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
                        ret = reader.ReadInt32();
                        break;
                    case 3:
                        reason = reader.ReadString();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Writes type, ret and reason in tag order, each only when set.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (type != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(type, writer);
            }
            if (ret != default(int))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(ret, writer);
            }
            if (!string.IsNullOrEmpty(reason))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(reason, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgEquipSign")]
    public partial class MsgEquipSign : Msg
    {
        /// <summary>
        /// Stores this class's fixed id in _MsgId. It has the type/ret/reason layout at tags 1 to
        /// 3.
        /// </summary>
        public MsgEquipSign()
        {
            _MsgId = 2446849323;
        }

        /// <summary>
        /// Tag 1 varint, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int type = default(int);

        /// <summary>
        /// Tag 2 varint, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"ret", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ret = default(int);

        /// <summary>
        /// Tag 3 string, left out when null or empty.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"reason", DataFormat = ProtoBuf.DataFormat.Default)]
        public string reason = "";

        /// <summary>
        /// Header loop over tags 1 to 3; others skipped.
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
                        ret = reader.ReadInt32();
                        break;
                    case 3:
                        reason = reader.ReadString();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Writes type, ret and reason in tag order, each only when set.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (type != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(type, writer);
            }
            if (ret != default(int))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(ret, writer);
            }
            if (!string.IsNullOrEmpty(reason))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(reason, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgQuickStrength")]
    public partial class MsgQuickStrength : Msg
    {
        /// <summary>
        /// Stores this class's fixed id in _MsgId. Five fields at tags 1 to 5.
        /// </summary>
        public MsgQuickStrength()
        {
            _MsgId = 4201843826;
        }

        /// <summary>
        /// Tag 1 varint, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int type = default(int);

        /// <summary>
        /// Tag 2 varint, header 0x10, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"strengtype", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int strengtype = default(int);

        /// <summary>
        /// Tag 3 varint, header 0x18. A negative price would take ten bytes and 0 is left out.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"price", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int price = default(int);

        /// <summary>
        /// Tag 4 varint, header 0x20, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"ret", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ret = default(int);

        /// <summary>
        /// Tag 5 string, header 0x2A, left out when null or empty.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"reason", DataFormat = ProtoBuf.DataFormat.Default)]
        public string reason = "";

        /// <summary>
        /// Decodes tags 1 to 5 in any order and skips others.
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
                        strengtype = reader.ReadInt32();
                        break;
                    case 3:
                        price = reader.ReadInt32();
                        break;
                    case 4:
                        ret = reader.ReadInt32();
                        break;
                    case 5:
                        reason = reader.ReadString();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Example: type 1, strengtype 2, price 50 give 0x08 0x01 0x10 0x02 0x18 0x32.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (type != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(type, writer);
            }
            if (strengtype != default(int))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(strengtype, writer);
            }
            if (price != default(int))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt32(price, writer);
            }
            if (ret != default(int))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteInt32(ret, writer);
            }
            if (!string.IsNullOrEmpty(reason))
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                ProtoWriter.WriteString(reason, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgExchangeCoin")]
    public partial class MsgExchangeCoin : Msg
    {
        /// <summary>
        /// Stores this class's fixed id in _MsgId. It has the type/ret/reason layout at tags 1 to
        /// 3.
        /// </summary>
        public MsgExchangeCoin()
        {
            _MsgId = 3391772956;
        }

        /// <summary>
        /// Tag 1 varint, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int type = default(int);

        /// <summary>
        /// Tag 2 varint, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"ret", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ret = default(int);

        /// <summary>
        /// Tag 3 string, left out when null or empty.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"reason", DataFormat = ProtoBuf.DataFormat.Default)]
        public string reason = "";

        /// <summary>
        /// Header loop over tags 1 to 3; others skipped.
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
                        ret = reader.ReadInt32();
                        break;
                    case 3:
                        reason = reader.ReadString();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Writes type, ret and reason in tag order, each only when set.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (type != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(type, writer);
            }
            if (ret != default(int))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(ret, writer);
            }
            if (!string.IsNullOrEmpty(reason))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(reason, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgExchangeCode")]
    public partial class MsgExchangeCode : Msg
    {
        /// <summary>
        /// Stores this class's fixed id in _MsgId. Two strings, at tags 1 and 6, bracket four
        /// varints.
        /// </summary>
        public MsgExchangeCode()
        {
            _MsgId = 3898015449;
        }

        /// <summary>
        /// Tag 1 string, header 0x0A, left out when null or empty; absent on read means "".
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"code", DataFormat = ProtoBuf.DataFormat.Default)]
        public string code = "";

        /// <summary>
        /// Tag 2 varint, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"ret", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ret = default(int);

        /// <summary>
        /// Tag 3 varint, header 0x18, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"gold", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int gold = default(int);

        /// <summary>
        /// Tag 4 varint, header 0x20, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"coin", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int coin = default(int);

        /// <summary>
        /// Tag 5 varint, header 0x28, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"score", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int score = default(int);

        /// <summary>
        /// Tag 6 string, header 0x32, left out when null or empty.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"extend", DataFormat = ProtoBuf.DataFormat.Default)]
        public string extend = "";

        /// <summary>
        /// Decodes tags 1 to 6 in any order; strings use ReadString and the others ReadInt32.
        /// </summary>
        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        code = reader.ReadString();
                        break;
                    case 2:
                        ret = reader.ReadInt32();
                        break;
                    case 3:
                        gold = reader.ReadInt32();
                        break;
                    case 4:
                        coin = reader.ReadInt32();
                        break;
                    case 5:
                        score = reader.ReadInt32();
                        break;
                    case 6:
                        extend = reader.ReadString();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Example: code "abc" and gold 10 give 0x0A 0x03 0x61 0x62 0x63 0x18 0x0A.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (!string.IsNullOrEmpty(code))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(code, writer);
            }
            if (ret != default(int))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(ret, writer);
            }
            if (gold != default(int))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt32(gold, writer);
            }
            if (coin != default(int))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteInt32(coin, writer);
            }
            if (score != default(int))
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
                ProtoWriter.WriteInt32(score, writer);
            }
            if (!string.IsNullOrEmpty(extend))
            {
                ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
                ProtoWriter.WriteString(extend, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgUpdateBuyLimitTime")]
    public partial class MsgUpdateBuyLimitTime : Msg
    {
        /// <summary>
        /// Stores this class's fixed id in _MsgId. Its only field is a repeated int list.
        /// </summary>
        public MsgUpdateBuyLimitTime()
        {
            _MsgId = 4092112344;
        }

        /// <summary>
        /// Tag 1 is a repeated int32. It is sent unpacked, read in either form, and never null.
        /// </summary>
        [ProtoBuf.ProtoMember(1, Name = @"times", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public readonly List<int> times = new List<int>();

        /// <summary>
        /// The header loop dispatches tag 1 to the packed or unpacked branch. Values are appended,
        /// so a list that is not empty keeps its old values first.
        /// </summary>
        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        // Wire type 2 means a packed block: 0x0A 0x02 0x00 0x02 decodes to [0, 2].
                        if (reader.WireType == WireType.String)
                        {
                            // a length-delimited header carries a packed block of values
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            // Reads varints until the block's length runs out; an empty block adds
                            // nothing.
                            while (ProtoReader.HasSubValue(WireType.Variant, reader))
                            {
                                times.Add(reader.ReadInt32());
                            }
                            ProtoReader.EndSubItem(token, reader);
                        }
                        else
                        {
                            // Unpacked run: 0x08 0x00 0x08 0x02 also decodes to [0, 2].
                            int fieldNumber = reader.FieldNumber;
                            do
                            {
                                times.Add(reader.ReadInt32());
                            } while (reader.TryReadFieldHeader(fieldNumber));
                        }
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Each value, zero included, gets its own 0x08 header, so [0, 2] is sent as 0x08 0x00 0x08
        /// 0x02. An empty list sends no bytes.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            foreach (int value in times)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgBuyMaterialInStore")]
    public partial class MsgBuyMaterialInStore : Msg
    {
        /// <summary>
        /// Stores this class's fixed id in _MsgId. It has the type/ret/reason layout at tags 1 to
        /// 3.
        /// </summary>
        public MsgBuyMaterialInStore()
        {
            _MsgId = 75964278;
        }

        /// <summary>
        /// Tag 1 varint, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int type = default(int);

        /// <summary>
        /// Tag 2 varint, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"ret", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ret = default(int);

        /// <summary>
        /// Tag 3 string, left out when null or empty.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"reason", DataFormat = ProtoBuf.DataFormat.Default)]
        public string reason = "";

        /// <summary>
        /// Header loop over tags 1 to 3; others skipped.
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
                        ret = reader.ReadInt32();
                        break;
                    case 3:
                        reason = reader.ReadString();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Writes type, ret and reason in tag order, each only when set.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (type != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(type, writer);
            }
            if (ret != default(int))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(ret, writer);
            }
            if (!string.IsNullOrEmpty(reason))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(reason, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgBuyAmmoInStore")]
    public partial class MsgBuyAmmoInStore : Msg
    {
        /// <summary>
        /// Stores this class's fixed id in _MsgId. It has the type/ret/reason layout at tags 1 to
        /// 3.
        /// </summary>
        public MsgBuyAmmoInStore()
        {
            _MsgId = 684502534;
        }

        /// <summary>
        /// Tag 1 varint, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int type = default(int);

        /// <summary>
        /// Tag 2 varint, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"ret", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ret = default(int);

        /// <summary>
        /// Tag 3 string, left out when null or empty.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"reason", DataFormat = ProtoBuf.DataFormat.Default)]
        public string reason = "";

        /// <summary>
        /// Header loop over tags 1 to 3; others skipped.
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
                        ret = reader.ReadInt32();
                        break;
                    case 3:
                        reason = reader.ReadString();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Writes type, ret and reason in tag order, each only when set.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (type != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(type, writer);
            }
            if (ret != default(int))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(ret, writer);
            }
            if (!string.IsNullOrEmpty(reason))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(reason, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgSellItem")]
    public partial class MsgSellItem : Msg
    {
        /// <summary>
        /// Stores this class's fixed id in _MsgId. Four fields: type, num, ret and reason at tags 1
        /// to 4.
        /// </summary>
        public MsgSellItem()
        {
            _MsgId = 2244923656;
        }

        /// <summary>
        /// Tag 1 varint, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int type = default(int);

        /// <summary>
        /// Tag 2 varint, header 0x10, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"num", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int num = default(int);

        /// <summary>
        /// Tag 3 varint, header 0x18, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"ret", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ret = default(int);

        /// <summary>
        /// Tag 4 string, header 0x22, left out when null or empty.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"reason", DataFormat = ProtoBuf.DataFormat.Default)]
        public string reason = "";

        /// <summary>
        /// Decodes tags 1 to 4 in any order and skips others.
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
                        num = reader.ReadInt32();
                        break;
                    case 3:
                        ret = reader.ReadInt32();
                        break;
                    case 4:
                        reason = reader.ReadString();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Example: type 6 and num 3 give 0x08 0x06 0x10 0x03.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (type != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(type, writer);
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
            if (!string.IsNullOrEmpty(reason))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                ProtoWriter.WriteString(reason, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgMaterialConstitute")]
    public partial class MsgMaterialConstitute : Msg
    {
        /// <summary>
        /// Stores this class's fixed id in _MsgId. Four fields: type, aimnum, ret and reason at
        /// tags 1 to 4.
        /// </summary>
        public MsgMaterialConstitute()
        {
            _MsgId = 509938525;
        }

        /// <summary>
        /// Tag 1 varint, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int type = default(int);

        /// <summary>
        /// Tag 2 varint, header 0x10, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"aimnum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int aimnum = default(int);

        /// <summary>
        /// Tag 3 varint, header 0x18, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"ret", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ret = default(int);

        /// <summary>
        /// Tag 4 string, header 0x22, left out when null or empty.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"reason", DataFormat = ProtoBuf.DataFormat.Default)]
        public string reason = "";

        /// <summary>
        /// Decodes tags 1 to 4 in any order and skips others.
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
                        aimnum = reader.ReadInt32();
                        break;
                    case 3:
                        ret = reader.ReadInt32();
                        break;
                    case 4:
                        reason = reader.ReadString();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Example: type 2 and aimnum 5 give 0x08 0x02 0x10 0x05.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (type != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(type, writer);
            }
            if (aimnum != default(int))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(aimnum, writer);
            }
            if (ret != default(int))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt32(ret, writer);
            }
            if (!string.IsNullOrEmpty(reason))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                ProtoWriter.WriteString(reason, writer);
            }
        }
    }

    /// <summary>Blueprint progress of one tank type: strengthen level and progress of each part.</summary>
    [Serializable, ProtoContract(Name = @"TankBlueprintData")]
    public partial class TankBlueprintData : Msg
    {
        /// <summary>
        /// The constructor sets an id like the top-level messages do, yet this class also appears
        /// nested inside MsgUpdateBlueprintInfo. Its Write emits only tags 1 to 9, so the nested
        /// bytes never include _MsgId.
        /// </summary>
        public TankBlueprintData()
        {
            _MsgId = 3805727805;
        }

        /// <summary>
        /// Tag 1 varint, left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int type = default(int);

        /// <summary>
        /// Tags 2 to 5 hold the level_ values as varints with headers 0x10, 0x18, 0x20 and 0x28,
        /// each left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"level_damage", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int level_damage = default(int);

        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"level_reload_cd", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int level_reload_cd = default(int);

        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"level_maxhp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int level_maxhp = default(int);

        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"level_speed_move", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int level_speed_move = default(int);

        /// <summary>
        /// Tags 6 to 9 hold the update_ values as varints with headers 0x30, 0x38, 0x40 and 0x48,
        /// each left out at 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"update_damage", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int update_damage = default(int);

        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"update_reload_cd", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int update_reload_cd = default(int);

        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"update_maxhp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int update_maxhp = default(int);

        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"update_speed_move", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int update_speed_move = default(int);

        /// <summary>
        /// When nested, this loop ends as ReadFieldHeader returns 0 at the sub-item limit set by
        /// the caller's StartSubItem. Tags 1 to 9 can come in any order, and a field that is absent
        /// keeps 0.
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
                        level_damage = reader.ReadInt32();
                        break;
                    case 3:
                        level_reload_cd = reader.ReadInt32();
                        break;
                    case 4:
                        level_maxhp = reader.ReadInt32();
                        break;
                    case 5:
                        level_speed_move = reader.ReadInt32();
                        break;
                    case 6:
                        update_damage = reader.ReadInt32();
                        break;
                    case 7:
                        update_reload_cd = reader.ReadInt32();
                        break;
                    case 8:
                        update_maxhp = reader.ReadInt32();
                        break;
                    case 9:
                        update_speed_move = reader.ReadInt32();
                        break;
                    // Unknown tags inside a nested entry are skipped within that entry's length,
                    // so they cannot move the outer reader.
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Example: type 3, level_damage 2 and update_damage 40 give 0x08 0x03 0x10 0x02 0x30 0x28.
        /// An all-zero instance writes no bytes at all.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (type != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(type, writer);
            }
            if (level_damage != default(int))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(level_damage, writer);
            }
            if (level_reload_cd != default(int))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt32(level_reload_cd, writer);
            }
            if (level_maxhp != default(int))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteInt32(level_maxhp, writer);
            }
            if (level_speed_move != default(int))
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
                ProtoWriter.WriteInt32(level_speed_move, writer);
            }
            if (update_damage != default(int))
            {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
                ProtoWriter.WriteInt32(update_damage, writer);
            }
            if (update_reload_cd != default(int))
            {
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
                ProtoWriter.WriteInt32(update_reload_cd, writer);
            }
            if (update_maxhp != default(int))
            {
                ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
                ProtoWriter.WriteInt32(update_maxhp, writer);
            }
            if (update_speed_move != default(int))
            {
                ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
                ProtoWriter.WriteInt32(update_speed_move, writer);
            }
        }
    }
}
