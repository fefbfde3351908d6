/*
 * Defines two single-field messages: one carries an event id, the other carries the id of a player
 * being reported. Each sets a fixed message id in its constructor, writes its uint only when
 * non-zero, and reads it back by field number while skipping any other field. SceneMsg_register
 * registers both.
 */
using ProtoBuf.Net;
using System.ComponentModel;
using System;
using ProtoBuf;

// runtime gen
namespace game_common.net_msg
{
    [Serializable, ProtoContract(Name = @"MsgLogPlayerEvent")]
    public partial class MsgLogPlayerEvent : Msg
    {
        public MsgLogPlayerEvent()
        {
            _MsgId = 3968630221;
        }
        [DefaultValueAttribute(0L)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"eventid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint eventid = default(uint);

        /// <summary>
        /// eventid is assigned only when field 1 is present; otherwise it keeps its current value.
        /// On a fresh instance that is 0, which matches the zero that Write leaves out.
        /// </summary>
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
                            eventid = reader.ReadUInt32();
                            break;

                        // Unknown field numbers are skipped, so a payload with extra fields still
                        // yields eventid.
                        default:
                            reader.SkipField();
                            break;
                    }
            }
        }

        public override void Write(ProtoBuf.ProtoWriter writer)
        {
            if (eventid != default(uint))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(eventid, writer);
            }
        }

    }
    [Serializable, ProtoContract(Name = @"MsgReportPlayer")]
    public partial class MsgReportPlayer : Msg
    {
        public MsgReportPlayer()
        {
            _MsgId = 4041312409;
        }
        [DefaultValueAttribute(0L)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"reportwhoid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint reportwhoid = default(uint);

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
                            reportwhoid = reader.ReadUInt32();
                            break;

                        default:
                            reader.SkipField();
                            break;
                    }
            }
        }

        public override void Write(ProtoBuf.ProtoWriter writer)
        {
            // A reportwhoid of 0 produces an empty body, and the receiver sees 0 either way.
            if (reportwhoid != default(uint))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteUInt32(reportwhoid, writer);
            }
        }

    }

}
