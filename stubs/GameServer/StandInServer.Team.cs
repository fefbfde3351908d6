// Stand-in game server, battle team part: invitations to a battle team, answers, kicks and quits.
using System.Collections.Generic;
using game_common.net_msg;
using ProtoBuf.Net;

namespace GameServer
{
    /// <summary>
    /// A battle team is its members' ids, the leader first, shared by the members. MsgRequestInviteTeamMember
    /// (by a player without a team, or by its leader) is passed to the online guest as
    /// MsgNotifyInviteTeamMember; the guest's MsgRequestAnswerInviteTeamMember (answer 1) puts it in the
    /// inviter's team, which then counts up to TeamSize; the leader learns the answer
    /// (MsgNotifyAnswerInviteTeamMember). The leader kicks a member (MsgRequestKickTeamMember, who gets
    /// MsgNotifyKickTeamMember); MsgRequestQuitTeam leaves it (MsgResponseQuitTeam), the next member leading.
    /// Every change sends the members the team (MsgNotifyInviteList); a team of one is no more. The
    /// leader's MsgRequestEnterDungeon of a team battle takes the team in (StandInServer.Battle).
    /// </summary>
    public sealed partial class StandInServer
    {
        public sealed partial class Player
        {
            public List<uint> team;
            public readonly List<uint> invitedBy = new List<uint>();
        }

        public const int TeamSize = 3;
        readonly object m_teamLock = new object();

        void RegisterTeam()
        {
            sceneHandlers[typeof(MsgRequestInviteTeamMember)] = OnRequestInviteTeamMember;
            sceneHandlers[typeof(MsgRequestAnswerInviteTeamMember)] = OnRequestAnswerInviteTeamMember;
            sceneHandlers[typeof(MsgRequestKickTeamMember)] = OnRequestKickTeamMember;
            sceneHandlers[typeof(MsgRequestQuitTeam)] = OnRequestQuitTeam;
        }

        void OnRequestInviteTeamMember(Session session, Msg msg)
        {
            Player host = session.player;
            Session guest = SessionOf(((MsgRequestInviteTeamMember)msg).guest_id);
            if (host == null || guest == null || guest.player == host)
            {
                return;
            }
            lock (m_teamLock)
            {
                if (host.team != null && (host.team[0] != host.id || host.team.Count >= TeamSize) || guest.player.team != null)
                {
                    return;
                }
                if (!guest.player.invitedBy.Contains(host.id))
                {
                    guest.player.invitedBy.Add(host.id);
                }
            }
            guest.Send(new MsgNotifyInviteTeamMember() { host_id = host.id, host_name = host.info.name });
        }

        void OnRequestAnswerInviteTeamMember(Session session, Msg msg)
        {
            MsgRequestAnswerInviteTeamMember answer = (MsgRequestAnswerInviteTeamMember)msg;
            Player guest = session.player;
            Session host = SessionOf(answer.host_id);
            if (guest == null || host == null)
            {
                return;
            }
            List<uint> team = null;
            lock (m_teamLock)
            {
                if (!guest.invitedBy.Remove(host.player.id))
                {
                    return;
                }
                if (answer.answer == 1 && guest.team == null && (host.player.team == null || host.player.team.Count < TeamSize))
                {
                    if (host.player.team == null)
                    {
                        host.player.team = new List<uint>() { host.player.id };
                    }
                    team = host.player.team;
                    team.Add(guest.id);
                    guest.team = team;
                }
            }
            host.Send(new MsgNotifyAnswerInviteTeamMember() { guest_id = guest.id, answer = team != null ? 1u : 0u });
            if (team != null)
            {
                SendTeam(team);
            }
        }

        void OnRequestKickTeamMember(Session session, Msg msg)
        {
            Player leader = session.player;
            uint kicked = ((MsgRequestKickTeamMember)msg).team_id;
            List<uint> team;
            lock (m_teamLock)
            {
                team = leader != null ? leader.team : null;
                if (team == null || team[0] != leader.id || kicked == leader.id || !team.Contains(kicked))
                {
                    return;
                }
            }
            Session other = SessionOf(kicked);
            LeaveTeam(other != null ? other.player : FindPlayer(kicked));
            if (other != null)
            {
                other.Send(new MsgNotifyKickTeamMember());
            }
        }

        void OnRequestQuitTeam(Session session, Msg msg)
        {
            if (session.player == null)
            {
                return;
            }
            LeaveTeam(session.player);
            session.Send(new MsgResponseQuitTeam());
        }

        Player FindPlayer(uint id)
        {
            lock (m_players)
            {
                foreach (Player p in m_players.Values)
                {
                    if (p.id == id)
                    {
                        return p;
                    }
                }
            }
            return null;
        }

        /// <summary>Out of its team; the others get the team left, or none when one is left.</summary>
        void LeaveTeam(Player player)
        {
            List<uint> team;
            List<uint> alone = new List<uint>();
            lock (m_teamLock)
            {
                team = player != null ? player.team : null;
                if (team == null)
                {
                    return;
                }
                team.Remove(player.id);
                player.team = null;
                if (team.Count == 1)
                {
                    alone.Add(team[0]);
                    Player last = FindPlayer(team[0]);
                    if (last != null)
                    {
                        last.team = null;
                    }
                    team = null;
                }
            }
            if (team != null)
            {
                SendTeam(team);
            }
            foreach (uint id in alone)
            {
                Session s = SessionOf(id);
                if (s != null)
                {
                    s.Send(new MsgNotifyInviteList());
                }
            }
        }

        void SendTeam(List<uint> team)
        {
            MsgNotifyInviteList list = new MsgNotifyInviteList();
            lock (m_teamLock)
            {
                list.team_id.AddRange(team);
            }
            foreach (uint id in list.team_id)
            {
                Session s = SessionOf(id);
                if (s != null)
                {
                    s.Send(list);
                }
            }
        }
    }
}
