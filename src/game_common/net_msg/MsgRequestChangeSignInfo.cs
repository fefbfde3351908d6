using ProtoBuf;
using ProtoBuf.Net;

namespace game_common.net_msg
{
    /// <summary>
    /// Request to set the own signature (PlayerSummary.info); the server answers MsgChangeSignInfo
    /// (ret 1 = set). Not named in src: MsgChangeSignInfo carries only the answer's ret, so the text
    /// goes in this request. Its id is the CRC-32 of its full name, as for every message.
    /// </summary>
    [System.Serializable, ProtoContract(Name = @"MsgRequestChangeSignInfo")]
    public partial class MsgRequestChangeSignInfo : Msg
    {
        public MsgRequestChangeSignInfo()
        {
            _MsgId = 3444280064;
        }

        [ProtoMember(1, IsRequired = false, Name = @"info", DataFormat = DataFormat.Default)]
        public string info = "";

        public override void Read(ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        info = reader.ReadString();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
        }

        public override void Write(ProtoWriter writer)
        {
            if (!string.IsNullOrEmpty(info))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(info, writer);
            }
        }
    }
}
