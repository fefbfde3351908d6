/*
 * Passes the event-log, player-report and MsgClientDeviceInfo message types to the factory's
 * RegCreator, one call per type.
 */
using ProtoBuf.Net;
using ProtoBuf;

// runtime gen
namespace game_common.net_msg
{
    public class SceneMsg_register
    {
        public static void Register(MsgFactory factory)
        {
            factory.RegCreator<MsgLogPlayerEvent>();
            factory.RegCreator<MsgReportPlayer>();
            factory.RegCreator<MsgClientDeviceInfo>();
        }

    }

}
