// Stand-in game server, the lobby's part: the money/level update after a charge (MsgResponCriticalEle)
// and the scrolling notice (MsgNotice, with a link) sent to every logged-in player when a new player takes a name.
using game_common.net_msg;

namespace GameServer
{
    public sealed partial class StandInServer
    {
        /// <summary>The link in the welcome notice (the new player's guide); a click on it opens it.</summary>
        public const string WelcomeLink = "http://localhost/guide";

        /// <summary>The notice every logged-in player gets when a new player has chosen a name, with its link.</summary>
        public const string WelcomeNotice = "欢迎新指挥官{0}加入战场! [url=" + WelcomeLink + "]新手指南[/url]";

        /// <summary>The player's money, level, energy and VIP as they stand now.</summary>
        static MsgResponCriticalEle CriticalEle(Player player)
        {
            PlayerInfo info = player.info;
            return new MsgResponCriticalEle()
            {
                goldnum = info.goldnum,
                coinnum = info.coinnum,
                score = info.score,
                energy = info.energy,
                cal_energy_time = info.cal_energy_time,
                experience = info.experience,
                level = info.level,
                guild_point = info.guild_point,
                viplevel = info.viplevel,
                vipexp = info.vipexp,
            };
        }

        /// <summary>
        /// After a rename the sender gets its money as charged; the first name of a new player is
        /// announced to everyone logged in (a VIP player's name carries its [VIPn] tag).
        /// </summary>
        void OnNameChanged(Session session, Player player)
        {
            session.Send(CriticalEle(player));
            if (player.renames == 1)
            {
                string name = player.info.viplevel > 0 ? "[VIP" + player.info.viplevel + "]" + player.info.name : player.info.name;
                Broadcast(new MsgNotice() { notice = string.Format(WelcomeNotice, name) });
            }
        }
    }
}
