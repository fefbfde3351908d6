using UnityEngine;
using game_common.net_msg;

/// <summary>
/// The rank screen's logic, added by name by RankLogicController to the CommonUI/RankInfoDynamic
/// prefab (views 13, players, and 14, guilds) and called by it through reflection. The player panel
/// (RankPlayerBinding) lists the day, week or season list of its tab (ActivityCommon.ActivityName of
/// the tab's 1-based index), asked with MsgRequestCommonList, and the player's own row, asked with
/// MsgRequestCommonListSummary; a list is asked again once its timer (ActivityCommon.PlayerRankTimer)
/// has run a minute, else the cached one is shown. The guild panel (RankGuildBinding) lists the
/// guilds (the list GUILD_LIST, answered with MsgResponseGuildTopList and MsgResponseGuildSummary).
/// ButtonSwitch switches between the two views, ButtonRule opens the award rules.
/// </summary>
public class RankInfoDynamicLogic : DynamicComponent
{
    /// <summary>The common-list name of the guild rank list.</summary>
    public const string GUILD_LIST = "guild";
    /// <summary>How many rows a list asks for.</summary>
    public const uint LIST_COUNT = 50;
    /// <summary>Seconds a cached list is shown before it is asked again.</summary>
    const float REFRESH_SECONDS = 60f;

    private GameObject dynamic_PlayerRank;
    private GameObject dynamic_GuildRank;

    RankPlayerBinding mPlayerBinding;
    RankGuildBinding mGuildBinding;
    CustomGrid mPlayerGrid;
    CustomGrid mGuildGrid;
    PlayerMyRankItem mMyItem;
    GuildMyRankItem mMyGuild;
    UIToggle[] mTabs;
    GameObject[] mTipCount;
    bool mEventInit;

    /// <summary>1 day, 2 week, 3 season.</summary>
    int mTabIndex = 1;

    void InitEvent()
    {
        mEventInit = true;
        if (!bInit)
        {
            Init();
        }
        mPlayerBinding = dynamic_PlayerRank != null ? dynamic_PlayerRank.GetComponent<RankPlayerBinding>() : null;
        mGuildBinding = dynamic_GuildRank != null ? dynamic_GuildRank.GetComponent<RankGuildBinding>() : null;
        if (mPlayerBinding != null)
        {
            mPlayerGrid = mPlayerBinding.GetFieldByName("mGrid") as CustomGrid;
            mMyItem = mPlayerBinding.GetFieldByName("myItem") as PlayerMyRankItem;
            mTabs = mPlayerBinding.GetFieldByName("Tabs") as UIToggle[];
            mTipCount = mPlayerBinding.GetFieldByName("TipCount") as GameObject[];
            OnClick(mPlayerBinding.GetFieldByName("ButtonSwitch") as UIButton, () => Notice.OnSwitchToView.Fire((int)ConstInt.ViewType.VT_RANK_GUID));
            OnClick(mPlayerBinding.GetFieldByName("ButtonRule") as UIButton, () => { if (mMyItem != null) mMyItem.OnClickMyRankItem(); });
            for (int i = 0; mTabs != null && i < mTabs.Length; i++)
            {
                int index = i + 1;
                UIEventListener.Get(mTabs[i].gameObject).onClick = go => OnSelectTab(index);
            }
        }
        if (mGuildBinding != null)
        {
            mGuildGrid = mGuildBinding.GetFieldByName("mGrid") as CustomGrid;
            mMyGuild = mGuildBinding.GetFieldByName("mMyGuid") as GuildMyRankItem;
            OnClick(mGuildBinding.GetFieldByName("ButtonSwitch") as UIButton, () => Notice.OnSwitchToView.Fire((int)ConstInt.ViewType.VT_RANK_PLAYER));
        }
    }

    static void OnClick(UIButton button, EventDelegate.Callback callback)
    {
        if (button != null)
        {
            EventDelegate.Add(button.onClick, callback);
        }
    }

    /// <summary>Called on every show: the panel of the current view is shown and its list asked.</summary>
    void Initilize()
    {
        if (!mEventInit)
        {
            InitEvent();
        }
        bool guild = ViewManager.instance.ViewState == (int)ConstInt.ViewType.VT_RANK_GUID;
        HegemonyDynamicLogic.SetActive(dynamic_PlayerRank, !guild);
        HegemonyDynamicLogic.SetActive(dynamic_GuildRank, guild);
        if (guild)
        {
            RequestRankGuildInfo();
        }
        else
        {
            RequestRankPlayerInfo();
        }
    }

    void OnSelectTab(int index)
    {
        AudioManager.instance.Play("checkboxf");
        mTabIndex = index;
        RequestRankPlayerInfo();
    }

    /// <summary>Shows the cached list of the tab while it is fresh, else asks the server for the list and the own row.</summary>
    void RequestRankPlayerInfo()
    {
        for (int i = 0; mTabs != null && i < mTabs.Length; i++)
        {
            mTabs[i].value = i + 1 == mTabIndex;
        }
        string name = ActivityCommon.ActivityName(mTabIndex);
        int timer = mTabIndex - 1;
        CommonListSummary[] cached = ActivityCommon.GetCacheRankData(name);
        if (cached != null && ActivityCommon.PlayerRankTimer[timer] < REFRESH_SECONDS)
        {
            UpdateRankPlayerInfo(cached, ActivityCommon.SelfSummary[timer]);
            if (ActivityCommon.SelfSummary[timer] == null)
            {
                ActivityCommon.RequestCommonListSummary(name, PlayerData.instance.playerId);
            }
            return;
        }
        ActivityCommon.PlayerRankTimer[timer] = 0f;
        Dialog.ShowWaiting(string.Empty, 10f);
        ActivityCommon.RequestCommonList(name, LIST_COUNT);
        ActivityCommon.RequestCommonListSummary(name, PlayerData.instance.playerId);
    }

    void RequestRankGuildInfo()
    {
        Dialog.ShowWaiting(string.Empty, 10f);
        ActivityCommon.RequestCommonList(GUILD_LIST, LIST_COUNT);
    }

    /// <summary>A list (CommonListSummary[]) and/or the own row (CommonListSummary) of the current tab.</summary>
    void UpdateRankPlayerInfo(object list, object summary)
    {
        int timer = mTabIndex - 1;
        CommonListSummary[] rows = list as CommonListSummary[];
        if (rows != null)
        {
            ActivityCommon.UpdateCacheRankData(ActivityCommon.ActivityName(mTabIndex), rows);
            if (mPlayerGrid != null)
            {
                mPlayerGrid.SetData(rows);
            }
        }
        CommonListSummary self = summary as CommonListSummary;
        if (self != null)
        {
            ActivityCommon.SelfSummary[timer] = self;
            ActivityCommon.RANK_TIP[timer] = self.int3 > 0 && self.str2 == "0";
            if (mMyItem != null)
            {
                mMyItem.SetData(self, mTabIndex);
            }
            for (int i = 0; mTipCount != null && i < mTipCount.Length && i < ActivityCommon.RANK_TIP.Length; i++)
            {
                NGUITools.SetActive(mTipCount[i], ActivityCommon.RANK_TIP[i]);
            }
        }
    }

    /// <summary>The guild list (GuildSummary[]) or the player's own guild (MsgResponseGuildSummary).</summary>
    void UpdateRankGuildInfo(object list, object summary)
    {
        GuildSummary[] rows = list as GuildSummary[];
        if (rows != null && mGuildGrid != null)
        {
            mGuildGrid.SetData(rows);
        }
        MsgResponseGuildSummary self = summary as MsgResponseGuildSummary;
        if (self != null && mMyGuild != null)
        {
            mMyGuild.SetData(self);
        }
    }

    /// <summary>The award was given: it is shown, and the own row asked again (now taken).</summary>
    void ResponseRankReward()
    {
        if (mMyItem != null)
        {
            mMyItem.ResponseRankReward();
        }
        ActivityCommon.RequestCommonListSummary(ActivityCommon.ActivityName(mTabIndex), PlayerData.instance.playerId);
    }
}
