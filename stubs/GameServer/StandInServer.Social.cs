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
        }

        /// <summary>A created player by id, or null.</summary>
        Player PlayerById(uint playerId)
        {
            lock (m_players)
            {
                foreach (Player p in m_players.Values)
                {
                    if (p.created && p.id == playerId)
                    {
                        return p;
                    }
                }
            }
            return null;
        }

        FriendData FriendEntry(uint playerId)
        {
            return new FriendData() { playerid = playerId, online = SessionOf(playerId) != null ? 1u : 0u };
        }

        #region friends (J21)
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
        /// Follows another created player (leaving the blacklist); refused for oneself, an unknown
        /// player, a friend already, or a full list. The followed player, if online, is told with
        /// MsgNotifyFollowed.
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
                session.Send(new MsgResponseAddFriend() { fail_id = (int)result });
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

        #region chat (J20)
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
    
        #region legions (J13)
        /// <summary>A legion of the run: its name, notice, flag, level, president and members (by id, with their rank: 100 president, 99 deputy, 0 member).</summary>
        public sealed class Guild
        {
            public string name;
            public string info = "";
            public uint flag;
            public uint level = 1;
            public uint president;
            public readonly List<uint> members = new List<uint>();
            public readonly Dictionary<uint, int> ranks = new Dictionary<uint, int>();
        }

        /// <summary>The legions of the run, in creation order (the guild store).</summary>
        public readonly List<Guild> guilds = new List<Guild>();

        Guild GuildOf(Player player)
        {
            lock (guilds)
            {
                return string.IsNullOrEmpty(player.info.guild_name) ? null : guilds.Find(g => g.name == player.info.guild_name);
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
