/*
 * Defines the login-phase messages (heartbeat, area list, login, player creation, line selection,
 * server state) as Msg subclasses that encode and decode themselves by hand with protobuf-net's
 * ProtoReader and ProtoWriter. Each constructor stores only the type's fixed _MsgId. Read loops
 * over field headers until the reader returns 0, assigning the tags it knows and skipping any
 * others. Write emits fields in tag order and leaves out every value equal to its default.
 * MsgResponseAreaInfo nests ClientAreaInfo entries as length-delimited sub-messages by calling
 * each item's Read and Write between StartSubItem and EndSubItem. Because defaults are never
 * written, a receiver cannot tell a zero or empty value from an absent one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
using ProtoBuf.Net;

// Login, area-server and heartbeat messages (Artemis_register, Login_register).
// Generated from the field lists the client code reads and writes; tags follow that order.
namespace game_common.net_msg
{
    /// <summary>Heartbeat the client sends every 5 s of Update time while connected.</summary>
    [Serializable, ProtoContract(Name = @"MsgPingPackage")]
    public partial class MsgPingPackage : Msg
    {
        public MsgPingPackage()
        {
            // The constructor only stores this type's fixed _MsgId. Every type in this file does
            // the same with its own value, and no two of them share one. Fields of the other types
            // get their values from their declarations, not from the constructor.
            _MsgId = 2967996528;
        }

        // No fields: the body is empty and anything the peer adds is skipped.
        public override void Read(ProtoReader reader)
        {
            // ReadFieldHeader yields the next tag, or 0 at the end of the body. SkipField uses
            // that header's wire type to drop exactly the field's bytes, so even an unexpected
            // payload is consumed up to the message boundary without changing the instance.
            while (reader.ReadFieldHeader() > 0)
            {
                reader.SkipField();
            }
        }

        /// <summary>
        /// Nothing is written, so a serialized ping has a zero-length body, which Read accepts by
        /// ending its loop on the first call.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
        }
    }

    /// <summary>The server's answer to a ping; ZalveLor measures latency and the link timeout with it.</summary>
    [Serializable, ProtoContract(Name = @"MsgPongPackage")]
    public partial class MsgPongPackage : Msg
    {
        public MsgPongPackage()
        {
            // Apart from this _MsgId value the type is identical to MsgPingPackage: it has no
            // fields, writes nothing and skips everything it reads.
            _MsgId = 3187046455;
        }

        // No fields: the body is empty and anything the peer adds is skipped.
        public override void Read(ProtoReader reader)
        {
            // Any fields the server sends are consumed and dropped, so after Read the instance is
            // exactly as the constructor left it.
            while (reader.ReadFieldHeader() > 0)
            {
                reader.SkipField();
            }
        }

        /// <summary>
        /// Writes zero bytes, mirroring MsgPingPackage.Write.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
        }
    }

    /// <summary>Area-server reply: the server areas the player can pick.</summary>
    [Serializable, ProtoContract(Name = @"MsgResponseAreaInfo")]
    public partial class MsgResponseAreaInfo : Msg
    {
        public MsgResponseAreaInfo()
        {
            _MsgId = 1527626193;
        }

        /// <summary>
        /// Repeated tag 1, with one length-delimited ClientAreaInfo per area, kept in the order the
        /// areas appear on the wire. The list is readonly and created with the instance, so it is
        /// never null. Read only appends and never clears it, so decoding twice into the same
        /// instance leaves both sets of areas in the list.
        /// </summary>
        [ProtoBuf.ProtoMember(1, Name = @"info", DataFormat = ProtoBuf.DataFormat.Default)]
        public readonly List<ClientAreaInfo> info = new List<ClientAreaInfo>();

        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        {
                            // The tag just read is kept so the inner loop can take further area
                            // entries under the same number without going back through the outer
                            // switch.
                            int fieldNumber = reader.FieldNumber;
                            // The do-while handles the entry whose header the outer loop already
                            // consumed. TryReadFieldHeader then takes the next header only if it
                            // is tag 1 again; any other tag is left unread for the outer loop.
                            // Entries split up by other fields still all reach the list in wire
                            // order, because the outer loop comes back to this case for each run.
                            do
                            {
                                // StartSubItem reads the entry's length prefix and limits the
                                // reader to that many bytes. item.Read therefore sees
                                // ReadFieldHeader return 0 at the entry's end instead of running
                                // on into the next area.
                                SubItemToken token = ProtoReader.StartSubItem(reader);
                                ClientAreaInfo item = new ClientAreaInfo();
                                item.Read(reader);
                                info.Add(item);
                                // EndSubItem checks that the entry was read up to its limit and
                                // restores the outer limit. It has to be called after item.Read,
                                // with the token from the matching StartSubItem.
                                ProtoReader.EndSubItem(token, reader);
                            } while (reader.TryReadFieldHeader(fieldNumber));
                            break;
                        }
                    default:
                        // Tags other than 1 are skipped, so a server that adds fields to this
                        // message does not break decoding here.
                        reader.SkipField();
                        break;
                }
            }
        }

        public override void Write(ProtoWriter writer)
        {
            // Each area goes out as its own tag-1 entry with header 0x0A ((1<<3)|2). An empty list
            // writes nothing and decodes back to an empty list. An area whose fields are all
            // default still produces 0A 00, which the reader turns into one default
            // ClientAreaInfo.
            foreach (ClientAreaInfo item in info)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                // StartSubItem reserves the length prefix and EndSubItem fills it in after
                // item.Write, so the prefix always equals the number of bytes written in between.
                SubItemToken token = ProtoWriter.StartSubItem(item, writer);
                item.Write(writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    /// <summary>One server area and the address of its login server.</summary>
    [Serializable, ProtoContract(Name = @"ClientAreaInfo")]
    public partial class ClientAreaInfo : Msg
    {
        public ClientAreaInfo()
        {
            _MsgId = 4260979468;
        }

        /// <summary>
        /// Varint on the wire. 0 is the default and is never sent, so an area id of 0 reads back
        /// the same as a missing one.
        /// </summary>
        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"areaid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint areaid = default(uint);

        [DefaultValue("")]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string name = "";

        /// <summary>
        /// Kept as the text received; nothing here checks that it is a valid address.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"ip", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ip = "";

        /// <summary>
        /// Declared uint, so any 32-bit value decodes; nothing here limits it to the 0–65535 range
        /// of a port number.
        /// </summary>
        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"port", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint port = default(uint);

        /// <summary>
        /// Fields may arrive in any order. A tag seen twice overwrites the earlier value, because
        /// each case only assigns. Tags that are not present keep their initializers, 0 or the
        /// empty string.
        /// </summary>
        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        areaid = reader.ReadUInt32();
                        break;
                    case 2:
                        name = reader.ReadString();
                        break;
                    case 3:
                        ip = reader.ReadString();
                        break;
                    case 4:
                        port = reader.ReadUInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Fields go out in tag order, each only when non-default. Example: areaid 5 and port 8080,
        /// with name and ip empty, encode as 08 05 20 90 3F. That is header (1&lt;&lt;3|0)=0x08 and
        /// the value 5, then header (4&lt;&lt;3|0)=0x20 and 8080 as the varint 0x90 0x3F (8080 = 16
        /// + 63·128).
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (areaid != default(uint))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(areaid, writer);
            }
            // IsNullOrEmpty covers both a null set by a caller and the empty initializer. Neither
            // is written, and both read back as an empty string.
            if (!string.IsNullOrEmpty(name))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(name, writer);
            }
            if (!string.IsNullOrEmpty(ip))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(ip, writer);
            }
            if (port != default(uint))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(port, writer);
            }
        }
    }

    /// <summary>Login-server request: the platform sign-in (LoginParam) and the chosen area.</summary>
    [Serializable, ProtoContract(Name = @"MsgRequestLogin")]
    public partial class MsgRequestLogin : Msg
    {
        public MsgRequestLogin()
        {
            _MsgId = 2252058586;
        }

        /// <summary>
        /// suid, username, timestamp and verifytoken are all strings written only when non-empty. A
        /// null assigned by a caller is sent the same way as the empty initializer, that is, not at
        /// all.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"suid", DataFormat = ProtoBuf.DataFormat.Default)]
        public string suid = "";

        [DefaultValue("")]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"username", DataFormat = ProtoBuf.DataFormat.Default)]
        public string username = "";

        /// <summary>
        /// A string, not a number, so whatever text the caller puts here is sent unchanged; no
        /// parsing or range check happens in this class.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"timestamp", DataFormat = ProtoBuf.DataFormat.Default)]
        public string timestamp = "";

        [DefaultValue("")]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"verifytoken", DataFormat = ProtoBuf.DataFormat.Default)]
        public string verifytoken = "";

        /// <summary>
        /// Tag 5 in this message. Tag numbers are local to each message, so this does not clash
        /// with areaid at tag 1 of ClientAreaInfo. It is sent only when non-zero.
        /// </summary>
        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"areaid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint areaid = default(uint);

        /// <summary>
        /// The last tag. A reader without a case for tag 6 would skip it, and a message without it
        /// leaves game_version empty on the receiving side.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"game_version", DataFormat = ProtoBuf.DataFormat.Default)]
        public string game_version = "";

        /// <summary>
        /// Cases 1 to 6 pair each tag with the reader call for its field's type. Swapping a number,
        /// or a ReadString/ReadUInt32 pairing, would make this side read bytes meant for another
        /// field or hit a wire-type mismatch.
        /// </summary>
        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        suid = reader.ReadString();
                        break;
                    case 2:
                        username = reader.ReadString();
                        break;
                    case 3:
                        timestamp = reader.ReadString();
                        break;
                    case 4:
                        verifytoken = reader.ReadString();
                        break;
                    case 5:
                        areaid = reader.ReadUInt32();
                        break;
                    case 6:
                        game_version = reader.ReadString();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// Written in tag order 1 to 6, with strings as length-delimited (wire type 2) and areaid
        /// as a varint (wire type 0). With only username "ab" and areaid 3 set, the body is 12 02
        /// 61 62 28 03. That is header 0x12 ((2&lt;&lt;3)|2), length 2 and the two bytes, then
        /// header 0x28 ((5&lt;&lt;3)|0) and 3.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (!string.IsNullOrEmpty(suid))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(suid, writer);
            }
            if (!string.IsNullOrEmpty(username))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(username, writer);
            }
            if (!string.IsNullOrEmpty(timestamp))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(timestamp, writer);
            }
            if (!string.IsNullOrEmpty(verifytoken))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                ProtoWriter.WriteString(verifytoken, writer);
            }
            if (areaid != default(uint))
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(areaid, writer);
            }
            if (!string.IsNullOrEmpty(game_version))
            {
                ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
                ProtoWriter.WriteString(game_version, writer);
            }
        }
    }

    /// <summary>Login-server reply (result 0 = accepted): the account's player id and verify code; hasplayer 0 means a player must be created first.</summary>
    [Serializable, ProtoContract(Name = @"MsgResponseLogin")]
    public partial class MsgResponseLogin : Msg
    {
        public MsgResponseLogin()
        {
            _MsgId = 827577296;
        }

        /// <summary>
        /// Signed varint. 0 is both the default and a value the reply can carry, so a reply with
        /// result 0 spends no bytes on it. A negative code is sign-extended and takes ten bytes
        /// after the header.
        /// </summary>
        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int result = default(int);

        /// <summary>
        /// playerid and verifycode are unsigned varints sent only when non-zero; an absent tag
        /// reads back as 0.
        /// </summary>
        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"playerid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint playerid = default(uint);

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"verifycode", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint verifycode = default(uint);

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"hasplayer", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint hasplayer = default(uint);

        /// <summary>
        /// Free text. An empty reason is not written and reads back as empty, the same as a reply
        /// that never set it.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"failreason", DataFormat = ProtoBuf.DataFormat.Default)]
        public string failreason = "";

        /// <summary>
        /// A reply with every field at its default has an empty body. It decodes to 0 for all
        /// numbers and an empty failreason.
        /// </summary>
        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        result = reader.ReadInt32();
                        break;
                    case 2:
                        playerid = reader.ReadUInt32();
                        break;
                    case 3:
                        verifycode = reader.ReadUInt32();
                        break;
                    case 4:
                        hasplayer = reader.ReadUInt32();
                        break;
                    case 5:
                        failreason = reader.ReadString();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        public override void Write(ProtoWriter writer)
        {
            // For result -1 this writes 08 and then FF FF FF FF FF FF FF FF FF 01, eleven bytes in
            // all. For result 1 it writes just 08 01.
            if (result != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(result, writer);
            }
            if (playerid != default(uint))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(playerid, writer);
            }
            if (verifycode != default(uint))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(verifycode, writer);
            }
            if (hasplayer != default(uint))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(hasplayer, writer);
            }
            if (!string.IsNullOrEmpty(failreason))
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                ProtoWriter.WriteString(failreason, writer);
            }
        }
    }

    /// <summary>Creates the account's player with a name (empty: the server picks one).</summary>
    [Serializable, ProtoContract(Name = @"MsgRequestCreatePlayer")]
    public partial class MsgRequestCreatePlayer : Msg
    {
        public MsgRequestCreatePlayer()
        {
            _MsgId = 3591353591;
        }

        /// <summary>
        /// The only field; when it is empty the request body has zero bytes.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string name = "";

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

        /// <summary>
        /// With name "Tom" the body is 0A 03 54 6F 6D: header 0x0A, length 3, then the UTF-8 bytes.
        /// With an empty or null name nothing is written.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (!string.IsNullOrEmpty(name))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(name, writer);
            }
        }
    }

    /// <summary>Reply to MsgRequestCreatePlayer (result 0 = created).</summary>
    [Serializable, ProtoContract(Name = @"MsgResponseCreatePlayer")]
    public partial class MsgResponseCreatePlayer : Msg
    {
        public MsgResponseCreatePlayer()
        {
            _MsgId = 662203564;
        }

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int result = default(int);

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"playerid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint playerid = default(uint);

        /// <summary>
        /// Tag 3 here, against tag 1 in MsgRequestCreatePlayer. Each message numbers its fields on
        /// its own, so the two name fields are not interchangeable on the wire.
        /// </summary>
        [DefaultValue("")]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string name = "";

        [DefaultValue("")]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"failreason", DataFormat = ProtoBuf.DataFormat.Default)]
        public string failreason = "";

        /// <summary>
        /// Same header loop as the other replies: tags 1 to 4 assign, others are skipped, and
        /// absent tags leave their fields at the initial 0 or empty string.
        /// </summary>
        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        result = reader.ReadInt32();
                        break;
                    case 2:
                        playerid = reader.ReadUInt32();
                        break;
                    case 3:
                        name = reader.ReadString();
                        break;
                    case 4:
                        failreason = reader.ReadString();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// result is written with WriteInt32 and playerid with WriteUInt32, matching the ReadInt32
        /// and ReadUInt32 calls in Read. For a non-negative value both give the same varint, so 300
        /// goes out as AC 02 either way.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (result != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(result, writer);
            }
            if (playerid != default(uint))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(playerid, writer);
            }
            if (!string.IsNullOrEmpty(name))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(name, writer);
            }
            if (!string.IsNullOrEmpty(failreason))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                ProtoWriter.WriteString(failreason, writer);
            }
        }
    }

    /// <summary>Asks the login server for a line (scene server) to play on.</summary>
    [Serializable, ProtoContract(Name = @"MsgRequestSelectLine")]
    public partial class MsgRequestSelectLine : Msg
    {
        public MsgRequestSelectLine()
        {
            _MsgId = 1818696662;
        }

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"lineid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint lineid = default(uint);

        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        lineid = reader.ReadUInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// The body is either empty or 08 followed by lineid as a varint; lineid 2 gives 08 02.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (lineid != default(uint))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(lineid, writer);
            }
        }
    }

    /// <summary>Login-server reply to the choice of a server line: the scene server to connect to, or the place in the queue (waitnum > 0: wait for the next reply).</summary>
    [Serializable, ProtoContract(Name = @"MsgResponseSelectLine")]
    public partial class MsgResponseSelectLine : Msg
    {
        public MsgResponseSelectLine()
        {
            _MsgId = 3934174900;
        }

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int result = default(int);

        /// <summary>
        /// Sent only when non-zero, so a reply without tag 2 decodes as waitnum 0.
        /// </summary>
        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"waitnum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint waitnum = default(uint);

        [DefaultValue("")]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"ip", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ip = "";

        /// <summary>
        /// The same unsigned port field as ClientAreaInfo.port, but at tag 4 of this message,
        /// alongside ip at tag 3.
        /// </summary>
        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"port", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint port = default(uint);

        [DefaultValue("")]
        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"failreason", DataFormat = ProtoBuf.DataFormat.Default)]
        public string failreason = "";

        /// <summary>
        /// Tags may come in any order. Cases 1 to 5 each assign one field, and the default branch
        /// skips the rest.
        /// </summary>
        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        result = reader.ReadInt32();
                        break;
                    case 2:
                        waitnum = reader.ReadUInt32();
                        break;
                    case 3:
                        ip = reader.ReadString();
                        break;
                    case 4:
                        port = reader.ReadUInt32();
                        break;
                    case 5:
                        failreason = reader.ReadString();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        /// <summary>
        /// A reply with waitnum 12 and nothing else encodes as 10 0C: header 0x10 ((2&lt;&lt;3)|0),
        /// then 12. An ip with no port writes tag 3 only, and the receiver's port stays 0.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
            if (result != default(int))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(result, writer);
            }
            if (waitnum != default(uint))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(waitnum, writer);
            }
            if (!string.IsNullOrEmpty(ip))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(ip, writer);
            }
            if (port != default(uint))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(port, writer);
            }
            if (!string.IsNullOrEmpty(failreason))
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                ProtoWriter.WriteString(failreason, writer);
            }
        }
    }

    /// <summary>State of the server line the client is on.</summary>
    [Serializable, ProtoContract(Name = @"ServerStateForClient")]
    public partial class ServerStateForClient : Msg
    {
        public ServerStateForClient()
        {
            // Has no fields, like the heartbeat types, so only its _MsgId sets it apart from them.
            _MsgId = 1883308089;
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
        /// Writes nothing, so the serialized body is always empty whatever the instance holds.
        /// </summary>
        public override void Write(ProtoWriter writer)
        {
        }
    }
}
