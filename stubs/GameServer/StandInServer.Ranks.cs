// Stand-in game server, part "Ranks": the rank lists (players by day/week/season, guilds), the rank
// award, and the hegemony ladder with its enrolment and match offer.
using System;
using System.Collections.Generic;
using System.Globalization;
using game_common;
using game_common.net_msg;
using ProtoBuf.Net;

namespace GameServer
{
    /// <summary>
    /// MsgRequestCommonList / MsgRequestCommonListSummary name a list: "day", "week" and "season"
    /// rank every created player by score, then level, then id (answered with MsgResponseCommonList,
    /// the list or the asker's own row); "guild" ranks the guilds the server holds by score (answered
    /// with MsgResponseGuildTopList and MsgResponseGuildSummary); EnrollCommon.ActivityName1 is the
    /// hegemony ladder, the players who have entered a ladder bout. The stand-in closes each period at
    /// once: the award rank (int3) is the current rank, and MsgRequestRankReward gives its award
    /// (StringUtil.RANK_AWARD, in diamonds) once per list and period (UTC day, ISO week, quarter).
    /// MsgEnrollToMatch (action 1 enrol, 2 withdraw) needs MatchEnergy fuel; the stand-in offers a
    /// bout at once (MsgEnterOrNotToMatch), and answer 1 takes the fuel and enters the ladder.
    /// </summary>
    public sealed partial class StandInServer
    {
        public sealed partial class Player
        {
            /// <summary>List name -> the period whose award was taken.</summary>
            public readonly Dictionary<string, string> rankAwardTaken = new Dictionary<string, string>();
            /// <summary>The open enrolment's id, 0 when not enrolled.</summary>
            public uint enrollId;
            /// <summary>In the hegemony ladder (has entered a bout).</summary>
            public bool ladder;
        }

        /// <summary>Fuel (energy) a ladder bout takes; the client's offer text names the same amount.</summary>
        public const int MatchEnergy = 3;

        uint m_nextEnrollId = 1;

        partial void RegisterRanks()
        {
            sceneHandlers[typeof(MsgRequestCommonList)] = OnRequestCommonList;
            sceneHandlers[typeof(MsgRequestCommonListSummary)] = OnRequestCommonListSummary;
            sceneHandlers[typeof(MsgRequestRankReward)] = OnRequestRankReward;
            sceneHandlers[typeof(MsgEnrollToMatch)] = OnEnrollToMatch;
            sceneHandlers[typeof(MsgEnterOrNotToMatch)] = OnEnterOrNotToMatch;
        }

        /// <summary>
        /// The guilds the server holds, as rank rows (name, flag, score, members, president); the
        /// guild part fills it. With no guild part, the guild list is empty.
        /// </summary>
        partial void ListGuildsForRank(List<GuildSummary> guilds);

        static int PlayerListIndex(string list)
        {
            return Array.IndexOf(new string[] { "day", "week", "season" }, list);
        }

        static string PeriodKey(string list, DateTime now)
        {
            switch (PlayerListIndex(list))
            {
                case 0: return now.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                case 1: return ISOWeek.GetYear(now) + "W" + ISOWeek.GetWeekOfYear(now);
                default: return now.Year + "Q" + ((now.Month - 1) / 3 + 1);
            }
        }

        /// <summary>The award of a rank in a list (row of StringUtil.RANK_AWARD), as the client counts it.</summary>
        public static long RankAward(string list, uint rank)
        {
            int row = PlayerListIndex(list);
            if (row < 0 || rank == 0)
            {
                return 0;
            }
            if (rank <= 3)
            {
                return StringUtil.RANK_AWARD[row, rank - 1];
            }
            if (rank <= 100)
            {
                return (long)StringUtil.RANK_AWARD[row, 3] * (2100 - rank);
            }
            if (rank <= 2000)
            {
                return (long)StringUtil.RANK_AWARD[row, 4] * (2100 - rank);
            }
            return StringUtil.RANK_AWARD[row, 5];
        }

        /// <summary>The rows of a player list or of the ladder, ranked; caller holds m_players.</summary>
        List<CommonListSummary> RankRows(string list)
        {
            bool ladder = list == EnrollCommon.ActivityName1;
            List<Player> players = new List<Player>();
            foreach (Player p in m_players.Values)
            {
                if (p.created && (!ladder || p.ladder))
                {
                    players.Add(p);
                }
            }
            players.Sort((a, b) =>
            {
                int c = b.info.score.CompareTo(a.info.score);
                if (c == 0 && !ladder) c = b.info.level.CompareTo(a.info.level);
                return c != 0 ? c : a.id.CompareTo(b.id);
            });
            string period = PeriodKey(list, DateTime.UtcNow);
            List<CommonListSummary> rows = new List<CommonListSummary>();
            for (int i = 0; i < players.Count; i++)
            {
                Player p = players[i];
                string taken;
                p.rankAwardTaken.TryGetValue(list, out taken);
                rows.Add(new CommonListSummary()
                {
                    rank = i + 1,
                    score = p.info.score,
                    int3 = ladder ? 0u : (uint)(i + 1),
                    str2 = taken == period ? "1" : "0",
                    playerid = p.id,
                    name = p.info.name,
                    level = p.info.level,
                    guild_name = p.info.guild_name,
                });
            }
            return rows;
        }

        /// <summary>The guilds ranked by score, cur_season_rank set.</summary>
        List<GuildSummary> GuildRows()
        {
            List<GuildSummary> guilds = new List<GuildSummary>();
            ListGuildsForRank(guilds);
            guilds.Sort((a, b) => b.score != a.score ? b.score.CompareTo(a.score) : string.CompareOrdinal(a.name, b.name));
            for (int i = 0; i < guilds.Count; i++)
            {
                guilds[i].cur_season_rank = i + 1;
            }
            return guilds;
        }

        void OnRequestCommonList(Session session, Msg msg)
        {
            MsgRequestCommonList request = (MsgRequestCommonList)msg;
            Player player = session.player;
            if (player == null)
            {
                return;
            }
            int count = (int)Math.Min(request.list_count, int.MaxValue);
            if (request.common_list_name == RankInfoDynamicLogic.GUILD_LIST)
            {
                List<GuildSummary> guilds = GuildRows();
                MsgResponseGuildTopList top = new MsgResponseGuildTopList();
                top.list.AddRange(guilds.GetRange(0, Math.Min(count, guilds.Count)));
                session.Send(top);
                MsgResponseGuildSummary own = new MsgResponseGuildSummary();
                own.data = string.IsNullOrEmpty(player.info.guild_name) ? null : guilds.Find(g => g.name == player.info.guild_name);
                session.Send(own);
                return;
            }
            MsgResponseCommonList response = new MsgResponseCommonList() { common_list_name = request.common_list_name };
            if (PlayerListIndex(request.common_list_name) >= 0 || request.common_list_name == EnrollCommon.ActivityName1)
            {
                lock (m_players)
                {
                    List<CommonListSummary> rows = RankRows(request.common_list_name);
                    response.list.AddRange(rows.GetRange(0, Math.Min(count, rows.Count)));
                }
            }
            session.Send(response);
        }

        /// <summary>The asked player's row of the list; a player not in it gets rank 0.</summary>
        void OnRequestCommonListSummary(Session session, Msg msg)
        {
            MsgRequestCommonListSummary request = (MsgRequestCommonListSummary)msg;
            if (session.player == null)
            {
                return;
            }
            CommonListSummary own = null;
            lock (m_players)
            {
                if (PlayerListIndex(request.common_list_name) >= 0 || request.common_list_name == EnrollCommon.ActivityName1)
                {
                    own = RankRows(request.common_list_name).Find(r => r.playerid == request.playerid);
                }
            }
            session.Send(new MsgResponseCommonList()
            {
                common_list_name = request.common_list_name,
                summary = own ?? new CommonListSummary() { playerid = request.playerid, str2 = "0" },
            });
        }

        /// <summary>Gives the award of the sender's rank in the list, once per period: fail_id RANK_REWARD_TAKEN after that, RANK_REWARD_NONE with no rank.</summary>
        void OnRequestRankReward(Session session, Msg msg)
        {
            MsgRequestRankReward request = (MsgRequestRankReward)msg;
            Player player = session.player;
            if (player == null)
            {
                return;
            }
            MsgResponseRankReward response = new MsgResponseRankReward() { ranklist_name = request.ranklist_name };
            lock (m_players)
            {
                CommonListSummary own = PlayerListIndex(request.ranklist_name) >= 0
                    ? RankRows(request.ranklist_name).Find(r => r.playerid == player.id) : null;
                long award = own == null ? 0 : RankAward(request.ranklist_name, own.int3);
                if (own != null && own.str2 == "1")
                {
                    response.fail_id = (uint)ErrorCodes.RANK_REWARD_TAKEN;
                }
                else if (award <= 0)
                {
                    response.fail_id = (uint)ErrorCodes.RANK_REWARD_NONE;
                }
                else
                {
                    player.info.goldnum = (uint)Math.Min(uint.MaxValue, player.info.goldnum + award);
                    player.rankAwardTaken[request.ranklist_name] = PeriodKey(request.ranklist_name, DateTime.UtcNow);
                }
            }
            session.Send(response);
            if (response.fail_id == 0)
            {
                session.Send(new MsgUpdatePlayer() { playerinfo = player.info });
            }
        }

        /// <summary>Action 1 enrols (refused with MATCH_NOT_ENOUGH_ENERGY below MatchEnergy fuel) and is offered a bout at once; any other action withdraws.</summary>
        void OnEnrollToMatch(Session session, Msg msg)
        {
            MsgEnrollToMatch request = (MsgEnrollToMatch)msg;
            Player player = session.player;
            if (player == null)
            {
                return;
            }
            MsgEnrollToMatch response = new MsgEnrollToMatch() { playerid = player.id, action = request.action, context = request.context };
            lock (m_players)
            {
                if (request.action != 1)
                {
                    response.enrollid = player.enrollId;
                    player.enrollId = 0;
                }
                else if (player.info.energy < MatchEnergy)
                {
                    response.state = (uint)ErrorCodes.MATCH_NOT_ENOUGH_ENERGY;
                }
                else
                {
                    if (player.enrollId == 0)
                    {
                        player.enrollId = m_nextEnrollId++;
                    }
                    response.enrollid = player.enrollId;
                }
            }
            session.Send(response);
            if (request.action == 1 && response.state == 0)
            {
                session.Send(new MsgEnterOrNotToMatch() { enrollid = response.enrollid, playerid = player.id, context = request.context });
            }
        }

        /// <summary>Answer 1 to the open enrolment takes the fuel and enters the ladder; any answer ends the enrolment.</summary>
        void OnEnterOrNotToMatch(Session session, Msg msg)
        {
            MsgEnterOrNotToMatch request = (MsgEnterOrNotToMatch)msg;
            Player player = session.player;
            if (player == null)
            {
                return;
            }
            bool entered = false;
            lock (m_players)
            {
                if (player.enrollId == 0 || request.enrollid != player.enrollId)
                {
                    return;
                }
                player.enrollId = 0;
                if (request.answer == EnrollCommon.ACCEPT_TRUE && player.info.energy >= MatchEnergy)
                {
                    player.info.energy -= MatchEnergy;
                    player.ladder = true;
                    entered = true;
                }
            }
            if (entered)
            {
                session.Send(new MsgUpdatePlayer() { playerinfo = player.info });
            }
        }
    }
}
