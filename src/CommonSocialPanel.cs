using UnityEngine;
using game_common.net_msg;

/// <summary>
/// The lobby's friends panel logic (dynamicComponentName of its SocialPanelBinding, in the social
/// border CommonUI/SocialBorderDynamic beside the chat panel; as for the chat panel, the code names
/// no class for it). The friends tab (ToggleF, NormalView) lists FriendsManager's friends, each row
/// opening the friend's profile (a tap on the row), watching an online friend's battle (ButtonWatch),
/// blacklisting (ButtonBlack) or removing (ButtonRemove) the friend; the blacklist tab (ToggleL) lists
/// the blacklisted players, each row taking the player off (ButtonRemove); the nearby tab (ToggleN,
/// FindView) lists the recommended players, asked for when the tab is opened with none and again by
/// ButtonFind, each row adding the player as a friend (ButtonAdd). A row is a copy of PreListItem
/// (PreFindItem in the nearby tab) with the player's name; the rows are drawn again on
/// Notice.OnRefreshFriendData.
/// </summary>
public class CommonSocialPanel : DynamicComponent
{
    UIToggle dynamic_ToggleF;
    UIToggle dynamic_ToggleL;
    UIToggle dynamic_ToggleN;
    UIGrid dynamic_ListTable;
    GameObject dynamic_PreListItem;
    GameObject dynamic_FindView;
    GameObject dynamic_NormalView;
    GameObject dynamic_PreFindItem;
    UITable dynamic_FindTable;
    UIButton dynamic_ButtonFind;

    BetterList<GameObject> mRows = new BetterList<GameObject>();
    UIToggle mTab;

    protected override void Init()
    {
        base.Init();
        NGUITools.SetActive(dynamic_PreListItem, false);
        NGUITools.SetActive(dynamic_PreFindItem, false);
        EventDelegate.Add(dynamic_ToggleF.onChange, OnTab);
        EventDelegate.Add(dynamic_ToggleL.onChange, OnTab);
        EventDelegate.Add(dynamic_ToggleN.onChange, OnTab);
        EventDelegate.Add(dynamic_ButtonFind.onClick, OnClickFind);
        Notice.OnRefreshFriendData.Listen(Redraw);
    }

    void Start()
    {
        OnTab();
    }

    void OnDestroy()
    {
        Notice.OnRefreshFriendData.Release(Redraw);
    }

    void OnTab()
    {
        UIToggle tab = dynamic_ToggleN.value ? dynamic_ToggleN : dynamic_ToggleL.value ? dynamic_ToggleL : dynamic_ToggleF;
        if (tab == mTab)
        {
            return;
        }
        mTab = tab;
        NGUITools.SetActive(dynamic_FindView, tab == dynamic_ToggleN);
        NGUITools.SetActive(dynamic_NormalView, tab != dynamic_ToggleN);
        Redraw();
        if (tab == dynamic_ToggleN && FriendsManager.instance.Foundlists.Length == 0)
        {
            OnClickFind();
        }
    }

    void OnClickFind()
    {
        FriendsManager.instance.ClearFoundList();
        FriendsManager.OnRequestRecommendFriends();
    }

    void Redraw()
    {
        while (mRows.size > 0)
        {
            Destroy(mRows.Pop());
        }
        FriendsManager friends = FriendsManager.instance;
        if (mTab == dynamic_ToggleN)
        {
            foreach (FriendData data in friends.Foundlists)
            {
                uint id = data.playerid;
                GameObject row = AddRow(dynamic_FindTable.gameObject, dynamic_PreFindItem, id);
                OnClick(row, "ButtonAdd", () => FriendsManager.OnRequestAddFriend(id));
            }
            dynamic_FindTable.repositionNow = true;
            return;
        }
        bool blacklist = mTab == dynamic_ToggleL;
        foreach (FriendData data in blacklist ? friends.Blacklists : friends.Follows)
        {
            uint id = data.playerid;
            GameObject row = AddRow(dynamic_ListTable.gameObject, dynamic_PreListItem, id);
            NGUITools.SetActive(row.transform.Find("ButtonBlack").gameObject, !blacklist);
            NGUITools.SetActive(row.transform.Find("ButtonWatch").gameObject, !blacklist && data.online != 0);
            if (!blacklist && PlayerInfoLogicController.onClickPlayerRankItem != null)
            {
                UIEventListener.Get(row).onClick = go => PlayerInfoLogicController.onClickPlayerRankItem(id);
            }
            OnClick(row, "ButtonBlack", () => FriendsManager.OnRequestAddBlacklist(id));
            OnClick(row, "ButtonWatch", () => FriendsManager.OnRequestBattleView(id));
            OnClick(row, "ButtonRemove", () =>
            {
                if (blacklist)
                {
                    FriendsManager.OnRequestRemoveBlacklist(id);
                }
                else
                {
                    FriendsManager.OnRequestRemoveFriend(id);
                }
            });
        }
        dynamic_ListTable.repositionNow = true;
    }

    GameObject AddRow(GameObject parent, GameObject prefab, uint playerid)
    {
        GameObject row = NGUITools.AddChild(parent, prefab);
        row.name = "Player" + mRows.size;
        row.SetActive(true);
        PlayerSummary summary = FriendsManager.instance.GetFriendSummary(playerid);
        row.transform.Find("Name").GetComponent<UILabel>().text = summary != null ? summary.name : playerid.ToString();
        mRows.Add(row);
        return row;
    }

    static void OnClick(GameObject row, string button, System.Action action)
    {
        UIEventListener.Get(row.transform.Find(button).gameObject).onClick = go => action();
    }
}
