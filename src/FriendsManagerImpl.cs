/*
 * Keeps the friend lists in step with the server through a request and reply cycle. OnInit
 * subscribes to the friend messages once and sends an empty PlayerFriends. The reply replaces the
 * follows, followers and blacklist, and a single MsgRequestSummaryList then fetches summaries for
 * the follows and the blacklist. Add and remove replies edit one list in place, ask for the
 * affected player's summary when one is added, and fire Notice.OnRefreshFriendData so screens
 * redraw. Unread private-message counts sit in two dictionaries, chosen by whether the sender is
 * followed when the message arrives.
 */
using System.Collections.Generic;
using SelvaVik.Client;
using ProtoBuf.Net;
using game_common.net_msg;

/// <summary>
/// The friends manager that FriendsManager.instance adds by name: keeps the player's friends (the
/// players it follows), followers, blacklist, recent contacts and found (recommended) players with
/// their summaries, from the server's answers. OnInit (once the player is in the game) listens to
/// the friend messages and asks the server for the lists (an empty PlayerFriends) and then for the
/// summaries of the players on them (MsgRequestSummaryList).
/// </summary>
public partial class FriendsManagerImpl : FriendsManager
{
    public override void OnInit()
    {
        // Collections and listeners are made only on the first call, so a later OnInit, such as
        // one after Reset, just asks for the lists again without registering the handlers twice.
        if (!bInit)
        {
            bInit = true;
            mFollows = new List<FriendData>();
            mListeners = new List<uint>();
            mBlacklists = new List<FriendData>();
            mRecentlyContact = new List<FriendData>();
            mFoundlists = new List<FriendData>();
            mFriendNotifyCount = new Dictionary<uint, uint>();
            mRecentNotifyCount = new Dictionary<uint, uint>();
            mFriendSummary = new Dictionary<uint, PlayerSummary>();
            mNotifyFollowedList = new BetterList<PlayerSummary>();
            MessageBoxDic = new Dictionary<uint, MessageBox>();
            BatterInviterList = new BetterList<PlayerSummary>();
            BatterTeamerList = new BetterList<PlayerSummary>();
            TeamersInBattleResponse = new List<uint>();
            Listen(true);
        }
        // The server answers with a PlayerFriends of its own, which OnResponseContact handles.
        ZalveLor.instance.SendMsg(new PlayerFriends());
    }

    /// <summary>
    /// A true flag adds every handler and a false flag removes them; OnDestroy calls it with false.
    /// </summary>
    void Listen(bool listen)
    {
        ZalveLor net = ZalveLor.instance;
        net.AddOrRemoveListener<PlayerFriends>(OnResponseContact, listen);
        net.AddOrRemoveListener<MsgNotifyFollowed>(OnNotifyFollowed, listen);
        net.AddOrRemoveListener<MsgResponseAddFriend>(OnResponseAddFriend, listen);
        net.AddOrRemoveListener<MsgResponseRemoveFriend>(OnResponseRemoveFriend, listen);
        net.AddOrRemoveListener<MsgRequestAddBlacklist>(OnResponseAddBlacklist, listen);
        net.AddOrRemoveListener<MsgRequestRemoveBlacklist>(OnResponseRemoveBlacklist, listen);
        net.AddOrRemoveListener<MsgResponseSummaryList>(OnResponseSummaryList, listen);
        net.AddOrRemoveListener<MsgResponseFriendSummary>(OnResponseFriendSummary, listen);
        ListenTeam(listen);
    }

    void OnDestroy()
    {
        // Handlers exist only if OnInit ran, so there is nothing to remove otherwise.
        if (bInit)
        {
            Listen(false);
        }
    }

    /// <summary>
    /// Only the lists, the summaries and the battle team data are emptied; the unread counts and
    /// MessageBoxDic are left as they are, and the handlers stay subscribed.
    /// </summary>
    public override void Reset()
    {
        if (!bInit)
        {
            return;
        }
        mFollows.Clear();
        mListeners.Clear();
        mBlacklists.Clear();
        mRecentlyContact.Clear();
        mFoundlists.Clear();
        mFriendSummary.Clear();
        mNotifyFollowedList.Clear();
        ClearBattleTeamInfo();
    }

    /// <summary>The player's lists; the summaries of the players on them are asked for.</summary>
    protected override void OnResponseContact(Msg msg, MsgRouter target)
    {
        PlayerFriends friends = (PlayerFriends)msg;
        UpdateNotifyFriends(friends);
        MsgRequestSummaryList request = new MsgRequestSummaryList();
        // Follows come first and blacklisted players second; followers in mListeners get no
        // summary request here.
        foreach (FriendData data in mFollows)
        {
            request.playerid.Add(data.playerid);
        }
        foreach (FriendData data in mBlacklists)
        {
            request.playerid.Add(data.playerid);
        }
        // Nothing is sent when both lists are empty.
        if (request.playerid.Count > 0)
        {
            ZalveLor.instance.SendMsg(request);
        }
        Notice.OnRefreshFriendData.Fire();
    }

    /// <summary>
    /// The three lists are replaced wholesale, and recent contacts and the found list are not
    /// touched.
    /// </summary>
    public override void UpdateNotifyFriends(PlayerFriends friends)
    {
        mFollows.Clear();
        mFollows.AddRange(friends.follows);
        mListeners.Clear();
        mListeners.AddRange(friends.listeners);
        mBlacklists.Clear();
        mBlacklists.AddRange(friends.blacklists);
    }

    /// <summary>Another player began to follow this one: it is kept as a follower and announced.</summary>
    protected override void OnNotifyFollowed(Msg msg, MsgRouter target)
    {
        PlayerSummary summary = ((MsgNotifyFollowed)msg).summary;
        if (summary == null)
        {
            return;
        }
        // The follower id is stored once even if the notice repeats, but every notice is queued in
        // mNotifyFollowedList, so a player can sit there twice until GetNotifyFollowedList drains
        // it.
        if (!mListeners.Contains(summary.playerid))
        {
            mListeners.Add(summary.playerid);
        }
        UpdateFriendSummary(summary);
        mNotifyFollowedList.Add(summary);
        Notice.OnNotifyNewFriend.Fire();
    }

    /// <summary>A friend was added (data), or the server refused (fail_id, an error code).</summary>
    protected override void OnResponseAddFriend(Msg msg, MsgRouter target)
    {
        Dialog.CloseWaiting();
        MsgResponseAddFriend response = (MsgResponseAddFriend)msg;
        // A response with fail_id 0 but no data also counts as a failure, and the alert then shows
        // code 0.
        if (response.fail_id != 0 || response.data == null)
        {
            Dialog.AlertServerErrorCode((uint)response.fail_id);
            return;
        }
        // The check keeps a repeated response from listing the friend twice.
        if (IsFollow(response.data.playerid) == null)
        {
            mFollows.Add(response.data);
        }
        // A player who has just been added stops being offered as a found candidate.
        RemoveFrom(mFoundlists, response.data.playerid);
        RequestSummary(response.data.playerid);
        Notice.OnRefreshFriendData.Fire();
    }

    protected override void OnResponseRemoveFriend(Msg msg, MsgRouter target)
    {
        Dialog.CloseWaiting();
        MsgResponseRemoveFriend response = (MsgResponseRemoveFriend)msg;
        if (response.fail_id != 0)
        {
            Dialog.AlertServerErrorCode((uint)response.fail_id);
            return;
        }
        // Only the follow entry goes; the player's summary stays in mFriendSummary.
        RemoveFrom(mFollows, response.playerid);
        Notice.OnRefreshFriendData.Fire();
    }

    /// <summary>The server echoes the request once the player is on the blacklist (and no more a friend).</summary>
    protected override void OnResponseAddBlacklist(Msg msg, MsgRouter target)
    {
        Dialog.CloseWaiting();
        uint playerid = ((MsgRequestAddBlacklist)msg).playerid;
        // The player leaves the follows before joining the blacklist, so this path never leaves
        // one id on both lists.
        RemoveFrom(mFollows, playerid);
        if (IsBlackList(playerid) == null)
        {
            mBlacklists.Add(new FriendData() { playerid = playerid });
        }
        RequestSummary(playerid);
        Notice.OnRefreshFriendData.Fire();
    }

    protected override void OnResponseRemoveBlacklist(Msg msg, MsgRouter target)
    {
        Dialog.CloseWaiting();
        RemoveFrom(mBlacklists, ((MsgRequestRemoveBlacklist)msg).playerid);
        Notice.OnRefreshFriendData.Fire();
    }

    /// <summary>
    /// Summaries of listed players, or of recommended ones (MsgRecommendFriends): a player on no
    /// list, other than this one, goes to the found list.
    /// </summary>
    void OnResponseSummaryList(Msg msg, MsgRouter target)
    {
        Dialog.CloseWaiting();
        foreach (PlayerSummary summary in ((MsgResponseSummaryList)msg).summary)
        {
            UpdateFriendSummary(summary);
            // Every summary is stored, but only an unknown id joins the found list. For example,
            // the reply to OnResponseContact's request holds only follows and blacklisted ids, so
            // it adds nothing, while a recommended id 57 on no list is added once.
            if (summary.playerid != PlayerData.instance.playerId && IsFollow(summary.playerid) == null
                && IsBlackList(summary.playerid) == null && Find(mFoundlists, summary.playerid) == null)
            {
                AddFoundList(new FriendData() { playerid = summary.playerid });
            }
        }
        Notice.OnRefreshFriendData.Fire();
    }

    void OnResponseFriendSummary(Msg msg, MsgRouter target)
    {
        MsgResponseFriendSummary response = (MsgResponseFriendSummary)msg;
        // Summaries of players not seen before are ignored; only known entries are refreshed.
        if (response.summary != null && mFriendSummary.ContainsKey(response.summary.playerid))
        {
            UpdateFriendSummary(response.summary);
        }
    }

    void RequestSummary(uint playerid)
    {
        MsgRequestSummaryList request = new MsgRequestSummaryList();
        request.playerid.Add(playerid);
        ZalveLor.instance.SendMsg(request);
    }

    /// <summary>
    /// This is a linear search for the first entry with the id, and a null list gives null.
    /// </summary>
    static FriendData Find(List<FriendData> list, uint playerid)
    {
        if (list != null)
        {
            foreach (FriendData data in list)
            {
                if (data.playerid == playerid)
                {
                    return data;
                }
            }
        }
        return null;
    }

    static void RemoveFrom(List<FriendData> list, uint playerid)
    {
        // Only the first entry with that id is removed.
        FriendData data = Find(list, playerid);
        if (data != null)
        {
            list.Remove(data);
        }
    }

    public override void ClearFoundList()
    {
        mFoundlists.Clear();
    }

    public override void AddFoundList(FriendData data)
    {
        mFoundlists.Add(data);
    }

    public override List<FriendData> GetOnlineFriends()
    {
        // Any nonzero online value counts as online.
        return mFollows.FindAll(data => data.online != 0);
    }

    public override PlayerSummary[] GetNotifyFollowedList()
    {
        // Reading drains the queue, so a second call returns an empty array until new follow
        // notices arrive.
        PlayerSummary[] list = mNotifyFollowedList.ToArray();
        mNotifyFollowedList.Clear();
        return list;
    }

    public override void RemoveFromFriend(FriendData data)
    {
        // This takes the entry object instead of an id, and no message is sent to the server here.
        mFollows.Remove(data);
    }

    public override void RemoveFromBackList(FriendData data)
    {
        mBlacklists.Remove(data);
    }

    public override void UpdateFriendSummary(PlayerSummary player)
    {
        if (player != null && mFriendSummary != null)
        {
            // The indexer overwrites, so the latest summary for an id wins.
            mFriendSummary[player.playerid] = player;
        }
    }

    public override PlayerSummary GetFriendSummary(uint playerid)
    {
        PlayerSummary summary;
        return mFriendSummary != null && mFriendSummary.TryGetValue(playerid, out summary) ? summary : null;
    }

    public override FriendData IsFollow(uint playerid)
    {
        return Find(mFollows, playerid);
    }

    public override FriendData IsBlackList(uint playerid)
    {
        return Find(mBlacklists, playerid);
    }

    public override FriendData IsRecently(uint playerid)
    {
        return Find(mRecentlyContact, playerid);
    }

    /// <summary>One more unread private message from the player, who becomes a recent contact.</summary>
    public override void UpdateNotifyCount(uint playerid)
    {
        // Before OnInit the collections are null, so the message is not counted.
        if (!bInit)
        {
            return;
        }
        if (IsRecently(playerid) == null)
        {
            mRecentlyContact.Add(new FriendData() { playerid = playerid });
        }
        // The dictionary is chosen when the message arrives. If followed player 42 sends two
        // messages, mFriendNotifyCount[42] becomes 2 and 42 joins the recent contacts; following
        // someone later does not move a count already kept in mRecentNotifyCount.
        Dictionary<uint, uint> counts = IsFollow(playerid) != null ? mFriendNotifyCount : mRecentNotifyCount;
        uint count;
        // On a player's first message TryGetValue leaves count at 0, so the stored value becomes
        // 1.
        counts.TryGetValue(playerid, out count);
        counts[playerid] = count + 1;
    }

    public override void ClearNotifyCount(uint playerid)
    {
        if (bInit)
        {
            // The player is dropped from both dictionaries, since the count may sit in either.
            mFriendNotifyCount.Remove(playerid);
            mRecentNotifyCount.Remove(playerid);
        }
    }

    public override uint FriendNotifyCount(uint playerid)
    {
        // Before OnInit the count stays 0.
        uint count = 0;
        if (bInit)
        {
            mFriendNotifyCount.TryGetValue(playerid, out count);
        }
        return count;
    }

    public override uint RecentlyNotifyCount(uint playerid)
    {
        uint count = 0;
        if (bInit)
        {
            mRecentNotifyCount.TryGetValue(playerid, out count);
        }
        return count;
    }

    public override FriendData[] Follows
    {
        // Each property returns a new array, so callers cannot change the lists through it, and an
        // empty array before OnInit.
        get { return mFollows == null ? new FriendData[0] : mFollows.ToArray(); }
    }

    public override uint[] Listeners
    {
        get { return mListeners == null ? new uint[0] : mListeners.ToArray(); }
    }

    public override FriendData[] Foundlists
    {
        get { return mFoundlists == null ? new FriendData[0] : mFoundlists.ToArray(); }
    }

    public override FriendData[] Blacklists
    {
        get { return mBlacklists == null ? new FriendData[0] : mBlacklists.ToArray(); }
    }

    public override FriendData[] RecentlyContact
    {
        get { return mRecentlyContact == null ? new FriendData[0] : mRecentlyContact.ToArray(); }
    }

    public override void ClearBattleTeamInfo()
    {
        // BatterInviterList stands in for all three team lists, which OnInit creates together.
        if (BatterInviterList != null)
        {
            BatterInviterList.Clear();
            BatterTeamerList.Clear();
            TeamersInBattleResponse.Clear();
        }
        // The team header and the invite cooldown are reset even when the lists do not exist yet.
        BattleTeamHeader = 0;
        ClearInviteCoolTime();
    }
}
