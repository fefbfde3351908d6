/*
 * Handles the server's battle-team messages for the friends manager. ListenTeam attaches or
 * detaches every handler together, so it must be called with true to start and false to stop.
 * mTeamIds is the state shared by the handlers: the team-list handler stores it and asks for
 * summaries, and the summary handler rebuilds the team only when the answer matches it. Every way
 * out of the team ends in OnTeamLeft, which empties mTeamIds so that later summary lists are
 * ignored.
 */
using SelvaVik.Client;
using ProtoBuf.Net;
using game_common.net_msg;

/// <summary>
/// FriendsManager's battle-team part: an invitation (MsgNotifyInviteTeamMember) asks the player, who
/// answers with MsgRequestAnswerInviteTeamMember; the team (MsgNotifyInviteList, its leader first) fills
/// BattleTeamHeader and BatterTeamerList from the members' summaries; a kick or a quit clears it. The
/// battle selection hears of each change through BattleBorderLogicControl. The leader's team battle
/// invites the members in (MsgNotifyInviteEnterDungeon), who enter that dungeon.
/// </summary>
public partial class FriendsManagerImpl
{
    /// <summary>
    /// Ids of the current team, leader first; empty when the player is in no team.
    /// </summary>
    uint[] mTeamIds = new uint[0];

    void ListenTeam(bool listen)
    {
        ZalveLor net = ZalveLor.instance;
        net.AddOrRemoveListener<MsgNotifyInviteTeamMember>(OnNotifyInviteTeamMember, listen);
        net.AddOrRemoveListener<MsgNotifyAnswerInviteTeamMember>(OnNotifyAnswerInviteTeamMember, listen);
        net.AddOrRemoveListener<MsgNotifyInviteList>(OnNotifyInviteList, listen);
        net.AddOrRemoveListener<MsgResponseSummaryList>(OnTeamSummaries, listen);
        net.AddOrRemoveListener<MsgNotifyKickTeamMember>(OnNotifyKickTeamMember, listen);
        net.AddOrRemoveListener<MsgResponseQuitTeam>(OnResponseQuitTeam, listen);
        net.AddOrRemoveListener<MsgNotifyInviteEnterDungeon>(OnNotifyInviteEnterDungeon, listen);
    }

    void OnNotifyInviteTeamMember(Msg msg, MsgRouter target)
    {
        MsgNotifyInviteTeamMember invite = (MsgNotifyInviteTeamMember)msg;
        // The inviter is added to BatterInviterList before the player answers, whatever the answer
        // turns out to be.
        BatterInviterList.Add(new PlayerSummary() { playerid = invite.host_id, name = invite.host_name });
        Dialog.ShowMessage(string.Format("指挥官[FFFF00]{0}[-]邀请你加入战场队伍", invite.host_name), "组队邀请", delegate(DialogState state)
        {
            ZalveLor.instance.SendMsg(new MsgRequestAnswerInviteTeamMember()
            {
                host_id = invite.host_id,
                answer = state == DialogState.Ok ? 1u : 0u,
            });
        }, "接受", "拒绝");
    }

    void OnNotifyAnswerInviteTeamMember(Msg msg, MsgRouter target)
    {
        // Only a refusal is shown; an answer of 1 shows nothing here.
        if (((MsgNotifyAnswerInviteTeamMember)msg).answer != 1)
        {
            Dialog.Alert("对方拒绝了你的邀请");
        }
    }

    /// <summary>The team's ids; their summaries are asked for, and the team shows when they come.</summary>
    void OnNotifyInviteList(Msg msg, MsgRouter target)
    {
        MsgNotifyInviteList list = (MsgNotifyInviteList)msg;
        // An empty team list means the player is no longer in a team, which is handled like a kick
        // or a quit.
        if (list.team_id.Count == 0)
        {
            OnTeamLeft();
            return;
        }
        // Kept so that the summaries, which come back in a separate MsgResponseSummaryList, can be
        // matched to this team and put in its order.
        mTeamIds = list.team_id.ToArray();
        BattleTeamHeader = mTeamIds[0];
        MsgRequestSummaryList request = new MsgRequestSummaryList();
        request.playerid.AddRange(list.team_id);
        ZalveLor.instance.SendMsg(request);
    }

    void OnTeamSummaries(Msg msg, MsgRouter target)
    {
        MsgResponseSummaryList response = (MsgResponseSummaryList)msg;
        // Every summary list reaches this handler; one is ignored while mTeamIds is empty or when
        // it lacks the leader's summary.
        if (mTeamIds.Length == 0 || !response.summary.Exists(s => s.playerid == mTeamIds[0]))
        {
            return;
        }
        BatterTeamerList.Clear();
        // Walking mTeamIds rather than the response keeps the leader first and drops ids that have
        // no summary: ids {7, 3, 9} with summaries for 7 and 9 give the list 7, 9.
        foreach (uint id in mTeamIds)
        {
            PlayerSummary summary = response.summary.Find(s => s.playerid == id);
            if (summary != null)
            {
                BatterTeamerList.Add(summary);
            }
        }
        BattleBorderLogicControl border = FindObjectOfType<BattleBorderLogicControl>();
        if (border != null)
        {
            border.OnResonseAnswerInviteTeamMember(BattleTeamHeader);
        }
    }

    void OnNotifyKickTeamMember(Msg msg, MsgRouter target)
    {
        Dialog.Alert("你已被移出战场队伍");
        OnTeamLeft();
    }

    void OnResponseQuitTeam(Msg msg, MsgRouter target)
    {
        MsgResponseQuitTeam response = (MsgResponseQuitTeam)msg;
        // A non-empty failreason leaves the team as it was.
        if (!string.IsNullOrEmpty(response.failreason))
        {
            Dialog.Alert(response.failreason);
            return;
        }
        OnTeamLeft();
    }

    void OnTeamLeft()
    {
        mTeamIds = new uint[0];
        ClearBattleTeamInfo();
        BattleBorderLogicControl border = FindObjectOfType<BattleBorderLogicControl>();
        if (border != null)
        {
            border.OnResponseResponseQuitTeam();
        }
    }

    /// <summary>The leader took the team into a battle: this member follows.</summary>
    void OnNotifyInviteEnterDungeon(Msg msg, MsgRouter target)
    {
        PlayerData.instance.dungeonInfo.BattleType = (uint)BattleType.TEAM;
        ZalveLor.instance.SendMsg(new MsgRequestEnterDungeon()
        {
            battletype = (uint)BattleType.TEAM,
            invite_dungeonid = ((MsgNotifyInviteEnterDungeon)msg).dungeonid,
        });
    }
}
