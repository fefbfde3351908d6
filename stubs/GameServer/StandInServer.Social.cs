// Stand-in game server, social part: friends and blacklists, chat relayed to each channel's members,
// and the legions (guilds) of the run, all kept in memory across the players it serves.
using System;
using System.Collections.Generic;
using game_common;
using game_common.net_msg;
using ProtoBuf.Net;

namespace GameServer
{
    public sealed partial class StandInServer
    {
        public sealed partial class Player
        {
            /// <summary>The players this one follows (its friends) and its blacklist, by id.</summary>
            public readonly List<uint> follows = new List<uint>();
            public readonly List<uint> blacklist = new List<uint>();
        }

        /// <summary>MsgChat.chattype of the channels (as ChatManagerImpl reads them).</summary>
        public const int ChatWorld = 0, ChatSystem = 1, ChatLegion = 2, ChatPrivate = 3;

        /// <summary>Most friends (and blacklisted players) a player keeps, as FriendsManager.MAX_SIZE.</summary>
        public const int MaxFriends = 30;

        /// <summary>Players offered by MsgRecommendFriends, and recent world messages sent on MsgClientChatLog.</summary>
        public const int RecommendCount = 5, ChatLogCount = 20;

        readonly List<MsgChat> m_worldChat = new List<MsgChat>();

        partial void RegisterSocial()
        {
            sceneHandlers[typeof(PlayerFriends)] = OnRequestFriends;
            sceneHandlers[typeof(MsgRequestAddFriend)] = OnRequestAddFriend;
            sceneHandlers[typeof(MsgRequestRemoveFriend)] = OnRequestRemoveFriend;
            sceneHandlers[typeof(MsgRequestAddBlacklist)] = OnRequestAddBlacklist;
            sceneHandlers[typeof(MsgRequestRemoveBlacklist)] = OnRequestRemoveBlacklist;
            sceneHandlers[typeof(MsgRequestSummaryList)] = OnRequestSummaryList;
            sceneHandlers[typeof(MsgRecommendFriends)] = OnRecommendFriends;
            sceneHandlers[typeof(MsgChat)] = OnChat;
            sceneHandlers[typeof(MsgClientChatLog)] = OnClientChatLog;
            m_extraMessages.Add(f => f.RegCreator<MsgRecommendFriends>());
            m_extraMessages.Add(f => f.RegCreator<MsgChat>());
            m_extraMessages.Add(f => f.RegCreator<MsgClientChatLog>());
            sceneHandlers[typeof(MsgRequestSetGuild)] = OnRequestSetGuild;
            sceneHandlers[typeof(MsgRequestGuildData)] = OnRequestGuildData;
            sceneHandlers[typeof(MsgRequestJoinGuild)] = OnRequestJoinGuild;
            sceneHandlers[typeof(MsgRequestSetGuildMember)] = OnRequestSetGuildMember;
            m_onSceneLogin.Add(session =>
            {
                GuildData data = GuildDataOf(session.player);
                if (data != null)
                {
                    session.Send(new MsgResponseGuildData() { guild = data });
                }
            });
        }

        FriendData FriendEntry(uint playerId)
        {
            return new FriendData() { playerid = playerId, online = SessionOf(playerId) != null ? 1u : 0u };
        }

        #region friends
        /// <summary>An empty PlayerFriends asks for the lists: the players followed, the followers and the blacklist.</summary>
        void OnRequestFriends(Session session, Msg msg)
        {
            Player player = session.player;
            if (player == null)
            {
                return;
            }
            PlayerFriends friends = new PlayerFriends();
            lock (m_players)
            {
                foreach (uint id in player.follows)
                {
                    friends.follows.Add(FriendEntry(id));
                }
                foreach (uint id in player.blacklist)
                {
                    friends.blacklists.Add(FriendEntry(id));
                }
                foreach (Player p in m_players.Values)
                {
                    if (p.follows.Contains(player.id))
                    {
                        friends.listeners.Add(p.id);
                    }
                }
            }
            session.Send(friends);
        }

        /// <summary>
        /// Follows another created player (leaving the blacklist); refused (fail_id, an error code,
        /// with the asked player in data) for oneself, an unknown player, a friend already, or a full
        /// list. The followed player, if online, is told with MsgNotifyFollowed.
        /// </summary>
        void OnRequestAddFriend(Session session, Msg msg)
        {
            Player player = session.player;
            uint id = ((MsgRequestAddFriend)msg).playerid;
            if (player == null)
            {
                return;
            }
            ErrorCodes result = ErrorCodes.NO_ERROR;
            lock (m_players)
            {
                if (id == player.id || PlayerById(id) == null)
                {
                    result = ErrorCodes.FRIEND_NOT_FOUND;
                }
                else if (player.follows.Contains(id))
                {
                    result = ErrorCodes.FRIEND_ALREADY;
                }
                else if (player.follows.Count >= MaxFriends)
                {
                    result = ErrorCodes.FRIEND_LIST_FULL;
                }
                else
                {
                    player.follows.Add(id);
                    player.blacklist.Remove(id);
                }
            }
            if (result != ErrorCodes.NO_ERROR)
            {
                session.Send(new MsgResponseAddFriend() { data = new FriendData() { playerid = id }, fail_id = (int)result });
                return;
            }
            session.Send(new MsgResponseAddFriend() { data = FriendEntry(id) });
            Session other = SessionOf(id);
            if (other != null)
            {
                other.Send(new MsgNotifyFollowed() { summary = GetPlayerSummary(player.id) });
            }
        }

        void OnRequestRemoveFriend(Session session, Msg msg)
        {
            Player player = session.player;
            uint id = ((MsgRequestRemoveFriend)msg).playerid;
            if (player == null)
            {
                return;
            }
            bool removed;
            lock (m_players)
            {
                removed = player.follows.Remove(id);
            }
            session.Send(removed ? new MsgResponseRemoveFriend() { playerid = id }
                : new MsgResponseRemoveFriend() { playerid = id, fail_id = (int)ErrorCodes.FRIEND_NOT_FOLLOWED });
        }

        /// <summary>Blacklists a created player (no more a friend); answered by echoing the request. Its private messages are no more delivered.</summary>
        void OnRequestAddBlacklist(Session session, Msg msg)
        {
            Player player = session.player;
            uint id = ((MsgRequestAddBlacklist)msg).playerid;
            if (player == null)
            {
                return;
            }
            lock (m_players)
            {
                if (id == player.id || PlayerById(id) == null || player.blacklist.Count >= MaxFriends)
                {
                    return;
                }
                player.follows.Remove(id);
                if (!player.blacklist.Contains(id))
                {
                    player.blacklist.Add(id);
                }
            }
            session.Send(new MsgRequestAddBlacklist() { playerid = id });
        }

        void OnRequestRemoveBlacklist(Session session, Msg msg)
        {
            Player player = session.player;
            uint id = ((MsgRequestRemoveBlacklist)msg).playerid;
            if (player == null)
            {
                return;
            }
            lock (m_players)
            {
                player.blacklist.Remove(id);
            }
            session.Send(new MsgRequestRemoveBlacklist() { playerid = id });
        }

        /// <summary>The summaries of the asked players that exist.</summary>
        void OnRequestSummaryList(Session session, Msg msg)
        {
            if (session.player == null)
            {
                return;
            }
            MsgResponseSummaryList response = new MsgResponseSummaryList();
            foreach (uint id in ((MsgRequestSummaryList)msg).playerid)
            {
                PlayerSummary summary = GetPlayerSummary(id);
                if (summary != null)
                {
                    response.summary.Add(summary);
                }
            }
            session.Send(response);
        }

        /// <summary>Up to RecommendCount other players that are neither friends nor blacklisted, online ones first.</summary>
        void OnRecommendFriends(Session session, Msg msg)
        {
            Player player = session.player;
            if (player == null)
            {
                return;
            }
            List<Player> candidates = new List<Player>();
            lock (m_players)
            {
                foreach (Player p in m_players.Values)
                {
                    if (p.created && p != player && !player.follows.Contains(p.id) && !player.blacklist.Contains(p.id))
                    {
                        candidates.Add(p);
                    }
                }
            }
            candidates.Sort((a, b) => (SessionOf(b.id) != null).CompareTo(SessionOf(a.id) != null));
            MsgResponseSummaryList response = new MsgResponseSummaryList();
            for (int i = 0; i < candidates.Count && i < RecommendCount; i++)
            {
                response.summary.Add(GetPlayerSummary(candidates[i].id));
            }
            session.Send(response);
        }
        #endregion

        #region chat
        /// <summary>
        /// Relays a chat line, stamped with the sender's name, level, VIP level, portrait and the time:
        /// a world line to every online player, a legion line to the online members of the sender's
        /// legion, a private line (friend_id) to that player and back to the sender. A player does not
        /// get the lines of a player it blacklisted. An empty line, a system line, a legion line
        /// without a legion and a private line to an unknown player are refused. A line starting with
        /// '@' is a GM command (the GM panel's) and is not relayed: the sender gets it back on the
        /// system channel.
        /// </summary>
        void OnChat(Session session, Msg msg)
        {
            MsgChat request = (MsgChat)msg;
            Player player = session.player;
            string text = (request.chatdata ?? "").Trim();
            if (player == null || text.Length == 0 || (request.chattype == ChatSystem && request.friend_id == 0))
            {
                return;
            }
            MsgChat chat = new MsgChat()
            {
                chatdata = text,
                playerid = player.id,
                friend_id = request.friend_id,
                chattype = request.friend_id != 0 ? ChatPrivate : request.chattype,
                playername = player.info.name,
                viplevel = player.info.viplevel,
                level = player.info.level,
                headtype = player.info.headtype,
                time = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
            };
            List<Session> to = new List<Session>();
            if (text.StartsWith("@"))
            {
                chat.chattype = ChatSystem;
                chat.friend_id = 0;
                to.Add(session);
            }
            else if (chat.chattype == ChatPrivate)
            {
                if (PlayerById((uint)chat.friend_id) == null)
                {
                    return;
                }
                to.Add(session);
                Session other = SessionOf((uint)chat.friend_id);
                if (other != null && other != session)
                {
                    to.Add(other);
                }
            }
            else if (chat.chattype == ChatLegion)
            {
                List<uint> members = GuildMembersOf(player);
                if (members == null)
                {
                    return;
                }
                foreach (uint id in members)
                {
                    Session s = SessionOf(id);
                    if (s != null)
                    {
                        to.Add(s);
                    }
                }
            }
            else
            {
                chat.chattype = ChatWorld;
                to.AddRange(SceneSessions());
                lock (m_worldChat)
                {
                    m_worldChat.Add(chat);
                    if (m_worldChat.Count > ChatLogCount)
                    {
                        m_worldChat.RemoveAt(0);
                    }
                }
            }
            UnityEngine.Debug.Log(string.Format("StandInServer: chat of {0} on channel {1} to {2} player(s): {3}", player.info.name, chat.chattype, to.Count, text));
            foreach (Session s in to)
            {
                bool blocked;
                lock (m_players)
                {
                    blocked = s.player.blacklist.Contains(player.id);
                }
                if (!blocked)
                {
                    s.Send(chat);
                }
            }
        }

        /// <summary>The recent world lines, oldest first, but those of players the asker blacklisted.</summary>
        void OnClientChatLog(Session session, Msg msg)
        {
            if (session.player == null)
            {
                return;
            }
            List<MsgChat> log;
            lock (m_worldChat)
            {
                log = new List<MsgChat>(m_worldChat);
            }
            foreach (MsgChat chat in log)
            {
                if (!session.player.blacklist.Contains(chat.playerid))
                {
                    session.Send(chat);
                }
            }
        }
        #endregion
    
        #region legions
        /// <summary>A legion of the run: its name, notice, flag, level, president and members (by id, with their rank: 100 president, 99 deputy, 0 member).</summary>
        public sealed class Guild
        {
            public string name;
            public string info = "";
            public uint flag;
            public int freeJoin;
            public uint level = 1;
            public uint president;
            public readonly List<uint> members = new List<uint>();
            public readonly Dictionary<uint, int> ranks = new Dictionary<uint, int>();
        }

        /// <summary>The legions of the run, in creation order (the guild store).</summary>
        public readonly List<Guild> guilds = new List<Guild>();

        /// <summary>A row for each legion, for the guild rank list: its score is the sum of its members' scores.</summary>
        partial void ListGuildsForRank(List<GuildSummary> guilds)
        {
            lock (this.guilds)
            {
                foreach (Guild guild in this.guilds)
                {
                    GuildSummary row = new GuildSummary() { name = guild.name, flag = guild.flag, all_member = (uint)guild.members.Count };
                    foreach (uint id in guild.members)
                    {
                        Player member = PlayerById(id);
                        if (member == null)
                        {
                            continue;
                        }
                        row.score += (uint)Math.Max(0, member.info.score);
                        row.online_member += SessionOf(id) != null ? 1u : 0u;
                        if (id == guild.president)
                        {
                            row.president_name = member.info.name;
                            row.president_level = member.info.level;
                        }
                    }
                    guilds.Add(row);
                }
            }
        }

        Guild GuildOf(Player player)
        {
            lock (guilds)
            {
                return string.IsNullOrEmpty(player.info.guild_name) ? null : guilds.Find(g => g.name == player.info.guild_name);
            }
        }

        /// <summary>Level a player needs to create a legion (as LegionOperatorControl checks), and the ranks of a legion's posts (LegionPosts).</summary>
        public const uint CreateGuildLevel = 10;
        public const int President = 100, Deputy = 99, Deputies = 2;

        /// <summary>Seconds a player who left (or was put out of) a legion waits before joining one (as LegionOperatorControl counts).</summary>
        public const uint JoinCoolDown = 24 * 3600;

        /// <summary>The legion with its members' rows (online ones with offline_time 0), or null without one.</summary>
        GuildData GuildDataOf(Player player)
        {
            return player == null ? null : MakeGuildData(GuildOf(player));
        }

        GuildData MakeGuildData(Guild guild)
        {
            if (guild == null)
            {
                return null;
            }
            lock (guilds)
            {
                GuildData data = new GuildData() { name = guild.name, info = guild.info, rank = guild.level, flag = guild.flag, free_join = guild.freeJoin, president = guild.president };
                foreach (uint id in guild.members)
                {
                    Player p = PlayerById(id);
                    if (p == null)
                    {
                        continue;
                    }
                    data.member.Add(new GuildMember()
                    {
                        playerid = id,
                        name = p.info.name,
                        level = p.info.level,
                        viplevel = p.info.viplevel,
                        headtype = p.info.headtype,
                        guild_level = guild.ranks[id],
                        offline_time = SessionOf(id) != null ? 0 : 1,
                        score = (uint)Math.Max(0, p.info.score),
                        tank_type = (uint)p.info.curtanktype,
                    });
                    data.score += (uint)Math.Max(0, p.info.score);
                }
                return data;
            }
        }

        /// <summary>Sends the legion's data to its online members, and each changed player its own data first.</summary>
        void SendGuild(Guild guild, params Player[] changed)
        {
            foreach (Player p in changed)
            {
                Session s = SessionOf(p.id);
                if (s != null)
                {
                    s.Send(new MsgUpdatePlayer() { playerinfo = p.info });
                }
            }
            GuildData data = MakeGuildData(guild);
            List<uint> members;
            lock (guilds)
            {
                members = new List<uint>(guild.members);
            }
            foreach (uint id in members)
            {
                Session s = SessionOf(id);
                if (s != null)
                {
                    s.Send(new MsgResponseGuildData() { guild = data });
                }
            }
        }

        /// <summary>Most members of a legion of that level: MaxPlayerNum of the GuildConfig table (by Rank), else of its last row.</summary>
        static int MaxMembers(uint level)
        {
            int max = 0;
            foreach (string[] row in ReadTable("GuildConfig"))
            {
                if (row.Length > 3 && uint.Parse(row[0]) <= level)
                {
                    max = int.Parse(row[3]);
                }
            }
            return max;
        }

        /// <summary>
        /// Without a legion: creates one with the asked name, notice, flag and free join, the sender
        /// its president; refused below CreateGuildLevel, for an empty or taken name, answered then
        /// with MsgResponseJoinGuild's fail_reason. With a legion: its president sets the notice, flag
        /// and free join.
        /// </summary>
        void OnRequestSetGuild(Session session, Msg msg)
        {
            GuildData asked = ((MsgRequestSetGuild)msg).guild;
            Player player = session.player;
            if (player == null || asked == null)
            {
                return;
            }
            Guild guild = GuildOf(player);
            if (guild != null)
            {
                lock (guilds)
                {
                    if (guild.ranks[player.id] != President)
                    {
                        return;
                    }
                    guild.info = asked.info ?? "";
                    guild.flag = asked.flag;
                    guild.freeJoin = asked.free_join;
                }
                SendGuild(guild);
                return;
            }
            string name = (asked.name ?? "").Trim();
            string fail = "";
            lock (guilds)
            {
                if (player.info.level < CreateGuildLevel)
                {
                    fail = "指挥官等级达到" + CreateGuildLevel + "级才能创建军团";
                }
                else if (name.Length == 0)
                {
                    fail = "军团名字不能为空";
                }
                else if (guilds.Exists(g => g.name == name))
                {
                    fail = "军团名字已被使用";
                }
                else
                {
                    guild = new Guild() { name = name, info = asked.info ?? "", flag = asked.flag, freeJoin = asked.free_join, president = player.id };
                    guild.members.Add(player.id);
                    guild.ranks[player.id] = President;
                    guilds.Add(guild);
                    player.info.guild_name = name;
                    player.info.apply_guild = "";
                    player.info.joinguild = Now();
                }
            }
            if (fail.Length > 0)
            {
                session.Send(new MsgResponseJoinGuild() { fail_reason = fail });
                return;
            }
            SendGuild(guild, player);
        }

        /// <summary>A legion's data by its name (the sender's own with no name); an unknown name is refused with MsgResponseJoinGuild's fail_reason.</summary>
        void OnRequestGuildData(Session session, Msg msg)
        {
            string name = ((MsgRequestGuildData)msg).name;
            if (session.player == null)
            {
                return;
            }
            Guild guild;
            lock (guilds)
            {
                guild = string.IsNullOrEmpty(name) ? GuildOf(session.player) : guilds.Find(g => g.name == name);
            }
            if (guild == null && !string.IsNullOrEmpty(name))
            {
                session.Send(new MsgResponseJoinGuild() { fail_reason = "没有这个军团" });
                return;
            }
            session.Send(new MsgResponseGuildData() { guild = MakeGuildData(guild) });
        }

        /// <summary>
        /// Joins a legion that takes members freely; for one that does not, the request is kept
        /// (apply_guild) until its president or a deputy takes the player in. Refused in a legion
        /// already, within JoinCoolDown of leaving one, and when it is full (GuildConfig).
        /// </summary>
        void OnRequestJoinGuild(Session session, Msg msg)
        {
            string name = ((MsgRequestJoinGuild)msg).name;
            Player player = session.player;
            if (player == null)
            {
                return;
            }
            string fail = "";
            Guild guild;
            bool joined = false;
            lock (guilds)
            {
                guild = guilds.Find(g => g.name == name);
                if (guild == null)
                {
                    fail = "没有这个军团";
                }
                else if (!string.IsNullOrEmpty(player.info.guild_name))
                {
                    fail = "已经加入军团";
                }
                else if (player.info.canjoinguildtime != 0 && Now() < player.info.canjoinguildtime + JoinCoolDown)
                {
                    fail = "退出军团后需要等待一天才能加入军团";
                }
                else if (guild.members.Count >= MaxMembers(guild.level))
                {
                    fail = "军团人数已满";
                }
                else if (guild.freeJoin > 0)
                {
                    AddMember(guild, player);
                    joined = true;
                }
                else
                {
                    player.info.apply_guild = name;
                }
            }
            session.Send(new MsgResponseJoinGuild() { fail_reason = fail });
            if (joined)
            {
                SendGuild(guild, player);
            }
            else if (fail.Length == 0)
            {
                session.Send(new MsgUpdatePlayer() { playerinfo = player.info });
            }
        }

        void AddMember(Guild guild, Player player)
        {
            guild.members.Add(player.id);
            guild.ranks[player.id] = 0;
            player.info.guild_name = guild.name;
            player.info.apply_guild = "";
            player.info.joinguild = Now();
            player.info.canjoinguildtime = 0;
        }

        /// <summary>
        /// The president or a deputy puts out (kick) a member of a lower post, or takes in a player
        /// who asked to join; the president appoints (guild_level 99, at most Deputies) or relieves a
        /// deputy. A player put out waits JoinCoolDown before joining a legion again.
        /// </summary>
        void OnRequestSetGuildMember(Session session, Msg msg)
        {
            MsgRequestSetGuildMember request = (MsgRequestSetGuildMember)msg;
            Player player = session.player;
            Guild guild = player == null ? null : GuildOf(player);
            if (guild == null || request.member == null)
            {
                return;
            }
            Player target = PlayerById(request.member.playerid);
            string fail = "";
            lock (guilds)
            {
                int own = guild.ranks[player.id];
                bool member = target != null && guild.members.Contains(target.id);
                int rank = member ? guild.ranks[target.id] : 0;
                if (own < Deputy || target == null || target == player)
                {
                    fail = "没有权限";
                }
                else if (!member)
                {
                    if (request.kick != 0 || target.info.apply_guild != guild.name || !string.IsNullOrEmpty(target.info.guild_name))
                    {
                        fail = "不是军团成员";
                    }
                    else if (guild.members.Count >= MaxMembers(guild.level))
                    {
                        fail = "军团人数已满";
                    }
                    else
                    {
                        AddMember(guild, target);
                    }
                }
                else if (request.kick != 0)
                {
                    if (rank >= own)
                    {
                        fail = "没有权限";
                    }
                    else
                    {
                        guild.members.Remove(target.id);
                        guild.ranks.Remove(target.id);
                        target.info.guild_name = "";
                        target.info.canjoinguildtime = Now();
                    }
                }
                else if (own != President)
                {
                    fail = "没有权限";
                }
                else if (request.member.guild_level == Deputy && rank != Deputy)
                {
                    int deputies = 0;
                    foreach (int r in guild.ranks.Values)
                    {
                        deputies += r == Deputy ? 1 : 0;
                    }
                    if (deputies >= Deputies)
                    {
                        fail = "副团长已满";
                    }
                    else
                    {
                        guild.ranks[target.id] = Deputy;
                    }
                }
                else if (request.member.guild_level == 0)
                {
                    guild.ranks[target.id] = 0;
                }
            }
            GuildMember answer = request.member;
            if (fail.Length == 0)
            {
                answer = MakeGuildData(guild).member.Find(m => m.playerid == target.id) ?? request.member;
            }
            session.Send(new MsgResponseSetGuildMember() { member = answer, fail_reason = fail });
            if (fail.Length == 0)
            {
                SendGuild(guild, target);
                Session out_ = request.kick != 0 ? SessionOf(target.id) : null;
                if (out_ != null)
                {
                    out_.Send(new MsgResponseGuildData());
                }
            }
        }

        /// <summary>The member ids of the player's legion, or null without one.</summary>
        List<uint> GuildMembersOf(Player player)
        {
            Guild guild = GuildOf(player);
            if (guild == null)
            {
                return null;
            }
            lock (guilds)
            {
                return new List<uint>(guild.members);
            }
        }
        #endregion
    }
}
