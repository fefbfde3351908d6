using UnityEngine;
using SelvaVik.Client;
using game_common.net_msg;

/// <summary>
/// The battle selection's logic, added by name by BattleBorderLogicControl to the
/// CommonUI/BattleSelector prefab and called by it through reflection (Reset, SetButtonEnable,
/// UpdateView, UnVisiable). ButtonMelee asks the scene server to enter a melee
/// (MsgRequestEnterDungeon); the matching view stays up until GameSceneManagerImpl gets the answer.
/// FuleNum shows the player's fuel (energy), which each battle costs; entering without enough asks
/// to buy some (PlayerData.IsEnoughEnergy), as ButtonFuel does. ButtonTeam opens TeamView: the
/// player's online friends in InviteGrid (TeamInviteItem rows, those checked are invited by
/// ButtonInviteTeamer), the team in TeamItems (TeamerItem, the leader kicks a member by clicking it),
/// ButtonEnterDungeon takes the team into a team battle and ButtonExitTeam leaves the team.
/// </summary>
public class BattleSelectorControl : MonoBehaviour
{
    GameObject mNormalView;
    GameObject mMatchingView;
    UIButton mButtonMelee;
    UILabel mFuelNum;
    GameObject mTeamView;
    CustomGrid mInviteGrid;
    TeamerItem[] mTeamItems;
    readonly BetterList<TeamInviteMember> mInviteMembers = new BetterList<TeamInviteMember>();

    void Awake()
    {
        mNormalView = Find("Normalview");
        mMatchingView = Find("Matchingview");
        mButtonMelee = Find<UIButton>("Normalview/ButtonMelee");
        mFuelNum = Find<UILabel>("Normalview/FuleNum");
        if (mButtonMelee != null)
        {
            UIEventListener.Get(mButtonMelee.gameObject).onClick = go => RequestEnter(BattleType.MELEE);
        }
        mTeamView = Find("TeamView");
        mInviteGrid = Find<CustomGrid>("TeamView/InviteGrid");
        mTeamItems = mTeamView != null ? mTeamView.GetComponentsInChildren<TeamerItem>(true) : new TeamerItem[0];
        OnClick("Normalview/ButtonTeam", ShowTeamView);
        OnClick("Normalview/ButtonFuel", () => ZalveLor.instance.SendMsg(new MsgBuyEnergy() { action = 1 }));
        OnClick("TeamView/ButtonInviteTeamer", InviteChecked);
        OnClick("TeamView/ButtonEnterDungeon", () => RequestEnter(BattleType.TEAM));
        OnClick("TeamView/ButtonExitTeam", () => ZalveLor.instance.SendMsg(new MsgRequestQuitTeam()));
        Notice.OnPlayerInfoUpdate.Listen(OnPlayerInfoUpdate);
        Notice.OnRefreshFriendData.Listen(OnRefreshFriendData);
    }

    void OnClick(string path, System.Action action)
    {
        GameObject go = Find(path);
        if (go != null)
        {
            UIEventListener.Get(go).onClick = g => action();
        }
    }

    void OnDestroy()
    {
        Notice.OnPlayerInfoUpdate.Release(OnPlayerInfoUpdate);
        Notice.OnRefreshFriendData.Release(OnRefreshFriendData);
    }

    GameObject Find(string path)
    {
        Transform t = transform.Find(path);
        return t != null ? t.gameObject : null;
    }

    T Find<T>(string path) where T : Component
    {
        GameObject go = Find(path);
        return go != null ? go.GetComponent<T>() : null;
    }

    public void Reset()
    {
        NGUITools.SetActive(mMatchingView, false);
        NGUITools.SetActive(mNormalView, true);
        NGUITools.SetActive(mTeamView, false);
        ShowFuel();
    }

    public void SetButtonEnable(bool enable)
    {
        if (mButtonMelee != null)
        {
            mButtonMelee.isEnabled = enable;
        }
    }

    public void UpdateView(ViewPhase phase)
    {
        NGUITools.SetActive(mNormalView, phase == ViewPhase.Normal);
    }

    public void UnVisiable()
    {
        NGUITools.SetActive(mMatchingView, false);
    }

    void OnPlayerInfoUpdate(PlayerInfo info)
    {
        ShowFuel();
    }

    void ShowFuel()
    {
        PlayerInfo info = PlayerData.instance.playerInfo;
        if (mFuelNum != null && info != null)
        {
            mFuelNum.text = info.energy.ToString();
        }
    }

    void RequestEnter(BattleType type)
    {
        if (!PlayerData.instance.IsEnoughEnergy(GameUtil.BATTLE_ENERGY))
        {
            return;
        }
        SetButtonEnable(false);
        NGUITools.SetActive(mMatchingView, true);
        PlayerData.instance.dungeonInfo.BattleType = (uint)type;
        ZalveLor.instance.SendMsg(new MsgRequestEnterDungeon() { battletype = (uint)type });
    }

    /// <summary>The server refused the entry: the player may choose again.</summary>
    public void OnEnterFailed()
    {
        Reset();
        SetButtonEnable(true);
    }

    void ShowTeamView()
    {
        NGUITools.SetActive(mNormalView, false);
        NGUITools.SetActive(mTeamView, true);
        OnRefreshFriendData();
        ShowTeam();
    }

    /// <summary>The online friends, as rows that may be checked and invited.</summary>
    void OnRefreshFriendData()
    {
        if (mInviteGrid == null || mTeamView == null || !mTeamView.activeSelf)
        {
            return;
        }
        FriendsManager friends = FriendsManager.instance;
        mInviteMembers.Clear();
        foreach (FriendData friend in friends.GetOnlineFriends())
        {
            PlayerSummary summary = friends.GetFriendSummary(friend.playerid);
            if (summary != null && (summary.cur_tank != null || summary.tanks.Count > 0))
            {
                mInviteMembers.Add(new TeamInviteMember()
                {
                    Member = summary,
                    MatchTeam = true,
                    UnCheckable = true,
                    CoolDown = friends.GetInviteCoolTime(summary.playerid) > 0f,
                });
            }
        }
        mInviteGrid.SetData(mInviteMembers.ToArray());
        for (int i = 0; i < mInviteGrid.Count; i++)
        {
            ((TeamInviteItem)mInviteGrid.GetItem(i)).onSelectChanged = (member, value) => member.Invited = value;
        }
    }

    void InviteChecked()
    {
        foreach (TeamInviteMember member in mInviteMembers)
        {
            if (member.Invited && member.AttachItem != null)
            {
                member.AttachItem.InviteMember();
            }
        }
    }

    /// <summary>The team's members in the slots, the rest empty.</summary>
    void ShowTeam()
    {
        BetterList<PlayerSummary> team = FriendsManager.instance.BatterTeamerList;
        for (int i = 0; i < mTeamItems.Length; i++)
        {
            mTeamItems[i].Reset();
            if (team != null && i < team.size)
            {
                mTeamItems[i].Set(team[i]);
            }
        }
    }

    public void OnResponseInviteTeam(PlayerSummary[] summary)
    {
        OnRefreshFriendData();
    }

    public void OnResonseAnswerInviteTeamMember(uint header)
    {
        ShowTeam();
    }

    public void OnResponseResponseQuitTeam()
    {
        ShowTeam();
    }
}
