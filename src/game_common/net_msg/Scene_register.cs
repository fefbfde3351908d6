/*
 * Registers the five scene message types with the factory through RegCreator: login, map URL,
 * kick, client log and Lua error report.
 */
using ProtoBuf.Net;
using ProtoBuf;

// runtime gen
namespace game_common.net_msg
{
    public class Scene_register
    {
        public static void Register(MsgFactory factory)
        {
            factory.RegCreator<MsgSceneLogin>();
            factory.RegCreator<MsgMapURL>();
            factory.RegCreator<MsgKickPlayer>();
            factory.RegCreator<MsgClientLog>();
            factory.RegCreator<MsgLuaAlarmMsg>();
        }

    }

}
