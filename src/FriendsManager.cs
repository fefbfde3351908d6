/*
 * Manages friend, blacklist and battle-invite state for the player. The static accessor attaches a
 * component named "FriendsManagerImpl" and casts it to this type, and most queries and network
 * responses are virtual hooks that are empty or return null in this type. The static OnRequest
 * methods check the list limits, show a waiting dialog and send the matching request message
 * through the ZalveLor client. The invite cooldown table is kept in full here. It is created
 * lazily, and every reader treats a missing table as holding no cooldowns.
 */
using System.Collections.Generic;
using UnityEngine;
using SelvaVik.Client;
using ProtoBuf;
using ProtoBuf.Net;
using game_common.net_msg;

public class FriendsManager : MonoBehaviour
{
    private static FriendsManager _instance;
    public static int MAX_SIZE = 30; //缓存保存科

    /// <summary>
    /// This value is static, so every instance and every caller shares one battle state.
    /// </summary>
    public static MatchState BattleState;

    public static FriendsManager instance
    {
        get
        {
            if (_instance == null)
            {
                // The "as" cast yields null if the added component is not a FriendsManager, and
                // the next access then tries again.
                _instance = AssemblyManager.AddDynamicComponent(OzSingleton.SingletonGameObject, "FriendsManagerImpl") as FriendsManager;
            }
            return _instance;
        }
    }

    protected bool bInit;

    protected List<FriendData> mFollows;
    protected List<uint> mListeners;
    protected List<FriendData> mBlacklists;

    protected List<FriendData> mRecentlyContact;

    protected List<FriendData> mFoundlists; //附近的人,如果清空后，需要重新搜索


    /// <summary>
    /// Counts of unread notifications, keyed by player id, kept separately for friends and for
    /// recent contacts.
    /// </summary>
    protected Dictionary<uint, uint> mFriendNotifyCount;
    protected Dictionary<uint, uint> mRecentNotifyCount;


    /// <summary>
    /// Player summaries for friends, keyed by player id.
    /// </summary>
    protected Dictionary<uint, PlayerSummary> mFriendSummary;


    protected BetterList<PlayerSummary> mNotifyFollowedList; //好友上线的通知列表


    //消息框对象
    public Dictionary<uint, MessageBox> MessageBoxDic;
    //战斗邀请列表
    public BetterList<PlayerSummary> BatterInviterList;
    //战斗队员列表
    public BetterList<PlayerSummary> BatterTeamerList;
    //战斗队员响应列表
    public List<uint> TeamersInBattleResponse;
    //战斗邀请冷却时间
    protected Dictionary<uint, float> mInviteCoolTime;


    public uint BattleTeamHeader; //我方队长
    /// <summary>
    /// An int used as a flag for a pending request to jump to a dungeon, with 0 meaning none.
    /// </summary>
    public int IsRequestBattleAction = 0; //已经有收到 请求跳转到副本的消息

    public bool IsLegionTeamTime
    {
        get
        {
            // Returns the backing flag that the setter writes.
            return bIsLegionTeam && bIsLegionTeam;
        }
        set
        {
            bIsLegionTeam = value;
        }
    }
    private bool bIsLegionTeam = false;

    /// <summary>
    /// Counts only the players whose cooldown is above zero. For example, {1: 3.5, 2: 0, 3: -1}
    /// gives 1.
    /// </summary>
    public int InviteCoolTimeCount
    {
        get
        {
            if (mInviteCoolTime == null || mInviteCoolTime.Count == 0)
                return 0;
            int count = 0;

            foreach (var value in mInviteCoolTime.Values)
            {
                float tValue = (float)value;
                if (tValue > 0)
                {
                    count += 1;
                }
            }
            return count;
        }
    }

    public void ClearInviteCoolTime()
    {
        if (mInviteCoolTime != null)
            mInviteCoolTime.Clear();
    }

    /// <summary>
    /// Returns 0 both for an unknown player and when no table exists yet.
    /// </summary>
    public float GetInviteCoolTime(uint playerid)
    {
        float cool = 0;
        if (mInviteCoolTime != null && mInviteCoolTime.ContainsKey(playerid))
        {
            cool = mInviteCoolTime[playerid];
        }
        return cool;
    }

    public void SetInviteCoolTime(uint playerid, float time)
    {
        if (mInviteCoolTime == null)
        {
            mInviteCoolTime = new Dictionary<uint, float>();
        }
        // A time of 0 removes an existing entry. A time of 0 for a player not in the table falls
        // through and stores a 0 entry, which InviteCoolTimeCount does not count.
        if (time == 0 && mInviteCoolTime.ContainsKey(playerid))
        {
            mInviteCoolTime.Remove(playerid);
            return;
        }
        // Any other value, including a negative one, replaces the stored time or adds a new entry.
        if (mInviteCoolTime.ContainsKey(playerid))
        {
            mInviteCoolTime[playerid] = time;
        }
        else
        {
            mInviteCoolTime.Add(playerid, time);
        }
    }

    public virtual void OnInit()
    {
    }

    public virtual void Reset()
    {
    }

    protected virtual void OnResponseContact(Msg msg, MsgRouter target)
    {
    }

    protected virtual void OnNotifyFollowed(Msg msg, MsgRouter target)
    {
    }

    protected virtual void OnResponseAddFriend(Msg msg, MsgRouter target)
    {
    }

    protected virtual void OnResponseRemoveFriend(Msg msg, MsgRouter target)
    {
    }

    protected virtual void OnResponseAddBlacklist(Msg msg, MsgRouter target)
    {
    }

    protected virtual void OnResponseRemoveBlacklist(Msg msg, MsgRouter target)
    {
    }

    /// <summary>
    /// The limit is checked against the length of Follows. When the list is full, an alert is shown
    /// and no request is sent.
    /// </summary>
    public static void OnRequestAddFriend(uint playerid)
    {
        if (instance.Follows.Length >= MAX_SIZE)
        {
            Dialog.Alert("好友数达到上限，请先删除部分好友!");
            return;
        }
        // The waiting dialog is shown before the message is sent, and the request carries only the
        // target player id.
        Dialog.ShowWaiting(string.Empty, 10f);
        var client = ZalveLor.instance;
        MsgRequestAddFriend msg = new MsgRequestAddFriend();
        msg.playerid = playerid;
        client.SendMsg(msg);
    }

    /// <summary>
    /// Removal has no limit check, and the blacklist removal below has none either.
    /// </summary>
    public static void OnRequestRemoveFriend(uint playerid)
    {
        Dialog.ShowWaiting(string.Empty, 10f);
        var client = ZalveLor.instance;
        MsgRequestRemoveFriend msg = new MsgRequestRemoveFriend();
        msg.playerid = playerid;
        client.SendMsg(msg);
    }

    public static void OnRequestAddBlacklist(uint playerid)
    {
        // Uses the same MAX_SIZE cap as the friend list.
        if (instance.Blacklists.Length >= MAX_SIZE)
        {
            Dialog.Alert("黑名单数达到上限，请先删除部分黑名单!");
            return;
        }
        Dialog.ShowWaiting(string.Empty, 10f);
        var client = ZalveLor.instance;
        MsgRequestAddBlacklist msg = new MsgRequestAddBlacklist();
        msg.playerid = playerid;
        client.SendMsg(msg);
    }

    public static void OnRequestRemoveBlacklist(uint playerid)
    {
        Dialog.ShowWaiting(string.Empty, 10f);
        var client = ZalveLor.instance;
        MsgRequestRemoveBlacklist msg = new MsgRequestRemoveBlacklist();
        msg.playerid = playerid;
        client.SendMsg(msg);
    }

    /// <summary>
    /// Sends a MsgRequestFindDungeon request for the given player after showing the same waiting
    /// dialog.
    /// </summary>
    public static void OnRequestBattleView(uint playerid)
    {
        Dialog.ShowWaiting(string.Empty, 10f);
        var msg = new MsgRequestFindDungeon();
        msg.playerid = playerid;
        SelvaVik.Client.ZalveLor.instance.SendMsg(msg);
    }

    /// <summary>
    /// This request carries no fields.
    /// </summary>
    public static void OnRequestRecommendFriends()
    {
        Dialog.ShowWaiting(string.Empty, 10f);
        var msg = new MsgRecommendFriends();
        SelvaVik.Client.ZalveLor.instance.SendMsg(msg);
    }

    public virtual void ClearFoundList()
    {
    }

    public virtual void AddFoundList(FriendData data)
    {
    }

    public virtual List<FriendData> GetOnlineFriends()
    {
        return null;
    }

    public virtual PlayerSummary[] GetNotifyFollowedList()
    {
        return null;
    }

    public virtual void RemoveFromFriend(FriendData data)
    {
    }

    public virtual void RemoveFromBackList(FriendData data)
    {
    }

    public virtual void UpdateFriendSummary(PlayerSummary player)
    {
    }

    public virtual PlayerSummary GetFriendSummary(uint playerid)
    {
        return null;
    }

    public virtual void UpdateNotifyFriends(PlayerFriends friends)
    {
    }

    public virtual FriendData IsFollow(uint playerid)
    {
        return null;
    }

    public virtual FriendData IsBlackList(uint playerid)
    {
        return null;
    }

    public virtual FriendData IsRecently(uint playerid)
    {
        return null;
    }

    public virtual void UpdateNotifyCount(uint playerid)
    {
    }

    public virtual void ClearNotifyCount(uint playerid)
    {
    }

    public virtual uint FriendNotifyCount(uint playerid)
    {
        return 0;
    }

    public virtual uint RecentlyNotifyCount(uint playerid)
    {
        return 0;
    }

    /// <summary>
    /// Returns null in this type, so reading Length from it, as the request methods do, needs an
    /// override that returns an array.
    /// </summary>
    public virtual FriendData[] Follows
    {
        get { return null; }
    }

    public virtual uint[] Listeners
    {
        get { return null; }
    }

    public virtual FriendData[] Foundlists
    {
        get { return null; }
    }

    public virtual FriendData[] Blacklists
    {
        get { return null; }
    }

    public virtual FriendData[] RecentlyContact
    {
        get { return null; }
    }

    public virtual void ClearBattleTeamInfo()
    {
    }



    public virtual void OnUpdate()
    {

    }
}
