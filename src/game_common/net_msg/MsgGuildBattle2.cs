using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
using ProtoBuf.Net;

// Guild-battle messages registered by GuildBattleMsg_register (msg_guildbattle.cs).
// Generated from the field lists the client code reads and writes; tags follow that order.
namespace game_common.net_msg
{
    [Serializable, ProtoContract(Name = @"MsgGBCityInfo")]
    public partial class MsgGBCityInfo : Msg
    {
        public MsgGBCityInfo()
        {
            _MsgId = 2215878699;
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

    [Serializable, ProtoContract(Name = @"MsgGBGetCityOccupyInfo")]
    public partial class MsgGBGetCityOccupyInfo : Msg
    {
        public MsgGBGetCityOccupyInfo()
        {
            _MsgId = 637207523;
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

    [Serializable, ProtoContract(Name = @"GBTankState")]
    public partial class GBTankState : Msg
    {
        public GBTankState()
        {
            _MsgId = 1238985037;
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

    [Serializable, ProtoContract(Name = @"MsgGBTankState")]
    public partial class MsgGBTankState : Msg
    {
        public MsgGBTankState()
        {
            _MsgId = 1822105952;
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

    [Serializable, ProtoContract(Name = @"MsgJoinGuildBattle2")]
    public partial class MsgJoinGuildBattle2 : Msg
    {
        public MsgJoinGuildBattle2()
        {
            _MsgId = 1237416292;
        }

        /// <summary>The city (GuildBattleCity ID) and its strong point (GuildBattleStrongPoint ID) to attack.</summary>
        [ProtoMember(1, IsRequired = false, Name = @"cityid", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint cityid;
        [ProtoMember(2, IsRequired = false, Name = @"spid", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint spid;

        public override void Read(ProtoReader reader)
        {
            for (int num; (num = reader.ReadFieldHeader()) > 0;)
            {
                switch (num)
                {
                    case 1: cityid = reader.ReadUInt32(); break;
                    case 2: spid = reader.ReadUInt32(); break;
                    default: reader.SkipField(); break;
                }
            }
        }

        public override void Write(ProtoWriter writer)
        {
            if (cityid != default(uint))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(cityid, writer);
            }
            if (spid != default(uint))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteUInt32(spid, writer);
            }
        }
    }

    [Serializable, ProtoContract(Name = @"MsgCancelJoinGB2")]
    public partial class MsgCancelJoinGB2 : Msg
    {
        public MsgCancelJoinGB2()
        {
            _MsgId = 606669716;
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

    [Serializable, ProtoContract(Name = @"MsgNotifyGBListSize")]
    public partial class MsgNotifyGBListSize : Msg
    {
        public MsgNotifyGBListSize()
        {
            _MsgId = 162412606;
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

    [Serializable, ProtoContract(Name = @"MsgGBFixTankCost")]
    public partial class MsgGBFixTankCost : Msg
    {
        public MsgGBFixTankCost()
        {
            _MsgId = 3928430000;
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

    [Serializable, ProtoContract(Name = @"MsgGBFixTank")]
    public partial class MsgGBFixTank : Msg
    {
        public MsgGBFixTank()
        {
            _MsgId = 804543482;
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

    [Serializable, ProtoContract(Name = @"MsgStrongPointLost")]
    public partial class MsgStrongPointLost : Msg
    {
        public MsgStrongPointLost()
        {
            _MsgId = 2643270756;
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

    [Serializable, ProtoContract(Name = @"MsgStrongPointAlert")]
    public partial class MsgStrongPointAlert : Msg
    {
        public MsgStrongPointAlert()
        {
            _MsgId = 1811702254;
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
