// Part of the stand-in game server: the new-player tutorial. A new player's scene login sends
// MsgNewbieGuild action 1 (InitialPlayer.NewbieGuild), which offers the tutorial; the client's
// MsgNewbieGuild (2 finished or quit, 3 skipped) is kept as the player's value, so the next login
// sends it back and the tutorial is not offered again.
using game_common.net_msg;
using ProtoBuf.Net;

namespace GameServer
{
    public sealed partial class StandInServer
    {
        partial void RegisterTutorial()
        {
            sceneHandlers[typeof(MsgNewbieGuild)] = OnNewbieGuild;
        }

        void OnNewbieGuild(Session session, Msg msg)
        {
            int action = ((MsgNewbieGuild)msg).action;
            if (session.player != null && (action == 2 || action == 3))
            {
                session.player.newbieGuild = action;
            }
        }
    }
}
