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
            _MsgId = 2967996528;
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

    /// <summary>The server's answer to a ping; ZalveLor measures latency and the link timeout with it.</summary>
    [Serializable, ProtoContract(Name = @"MsgPongPackage")]
    public partial class MsgPongPackage : Msg
    {
        public MsgPongPackage()
        {
            _MsgId = 3187046455;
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

    /// <summary>Area-server reply: the server areas the player can pick.</summary>
    [Serializable, ProtoContract(Name = @"MsgResponseAreaInfo")]
    public partial class MsgResponseAreaInfo : Msg
    {
        public MsgResponseAreaInfo()
        {
            _MsgId = 1527626193;
        }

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
                            int fieldNumber = reader.FieldNumber;
                            do
                            {
                                SubItemToken token = ProtoReader.StartSubItem(reader);
                                ClientAreaInfo item = new ClientAreaInfo();
                                item.Read(reader);
                                info.Add(item);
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
            foreach (ClientAreaInfo item in info)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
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

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"areaid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint areaid = default(uint);

        [DefaultValue("")]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string name = "";

        [DefaultValue("")]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"ip", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ip = "";

        [DefaultValue(0L)]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"port", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint port = default(uint);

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

        public override void Write(ProtoWriter writer)
        {
            if (areaid != default(uint))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(areaid, writer);
            }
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

    /// <summary>Login-server reply to the choice of a server line.</summary>
    [Serializable, ProtoContract(Name = @"MsgResponseSelectLine")]
    public partial class MsgResponseSelectLine : Msg
    {
        public MsgResponseSelectLine()
        {
            _MsgId = 3934174900;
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

    /// <summary>State of the server line the client is on.</summary>
    [Serializable, ProtoContract(Name = @"ServerStateForClient")]
    public partial class ServerStateForClient : Msg
    {
        public ServerStateForClient()
        {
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

        public override void Write(ProtoWriter writer)
        {
        }
    }
}
