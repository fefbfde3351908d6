using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
using ProtoBuf.Net;

// Decal ownership record; global because SignManager.cs does not import game_common.net_msg (its id still follows the game_common.net_msg name).
// Generated from the field lists the client code reads and writes; tags follow that order.
/// <summary>A decal (sign) owned by the player.</summary>
[Serializable, ProtoContract(Name = @"SignData")]
public partial class SignData : Msg
{
    public SignData()
    {
        _MsgId = 1352568288;
    }

    [DefaultValue(0)]
    [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int type = default(int);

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
                default:
                    reader.SkipField();
                    break;
            }
        }
    }

    public override void Write(ProtoWriter writer)
    {
        if (type != default(int))
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(type, writer);
        }
    }
}
