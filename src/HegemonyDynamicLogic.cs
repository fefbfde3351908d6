using UnityEngine;
using SelvaVik.Client;
using game_common.net_msg;

/// <summary>
/// The hegemony screen's logic (the ladder event EnrollCommon.ActivityName1), added by name by
/// HegemonyBorderLogicControl to the CommonUI/HegemonyDynamic prefab (view 18) and called by it
/// through reflection. It opens on the match page (MatchPanel): MatchButton enrols
/// (MsgEnrollToMatch action 1) or, while matching, withdraws (action 2), and MatchState shows the
/// enrolment state. SlicedRank opens the ladder page (RankPanel, OnClickRankBorderAction): the
/// ladder list (RankGrid of HegemonyRankItem rows, the leaders' names in RankPlayer) and the
/// player's own row (SelfRankItem), asked as the common list ActivityName1; SlicedMatch goes back.
/// </summary>
public class HegemonyDynamicLogic : MonoBehaviour
{
    /// <summary>How many ladder rows are asked.</summary>
    const uint LIST_COUNT = 50;

    HegemonyBindingParams mBinding;
    GameObject mRankPanel;
    GameObject mMatchPanel;
    GameObject mMatchButton;
    GameObject mMatchState;
    CustomGrid mRankGrid;
    GameObject mSelfRankItem;
    UILabel[] mRankPlayer;

    T Field<T>(string name) where T : class
    {
        return mBinding != null ? mBinding.GetFieldByName(name) as T : null;
    }

    void InitEvent()
    {
        mBinding = GetComponent<HegemonyBindingParams>();
        mRankPanel = Field<GameObject>("RankPanel");
        mMatchPanel = Field<GameObject>("MatchPanel");
        mMatchButton = Field<GameObject>("MatchButton");
        mMatchState = Field<GameObject>("MatchState");
        mRankGrid = Field<CustomGrid>("RankGrid");
        mSelfRankItem = Field<GameObject>("SelfRankItem");
        mRankPlayer = Field<UILabel[]>("RankPlayer");
        GameObject slicedMatch = Field<GameObject>("SlicedMatch");
        GameObject slicedRank = Field<GameObject>("SlicedRank");
        if (mMatchButton != null)
        {
            UIEventListener.Get(mMatchButton).onClick = go => OnClickMatch();
        }
        if (slicedMatch != null)
        {
            UIEventListener.Get(slicedMatch).onClick = go => ShowPage(false);
        }
        if (slicedRank != null)
        {
            UIEventListener.Get(slicedRank).onClick = go => OnClickRankBorderAction(null);
        }
    }

    /// <summary>Called on every show: the match page.</summary>
    void Init()
    {
        if (mBinding == null)
        {
            InitEvent();
        }
        ShowPage(false);
    }

    void ShowPage(bool rank)
    {
        // SetActive of the objects alone: the grid's row prototype stays inactive.
        SetActive(mRankPanel, rank);
        SetActive(mRankGrid != null ? mRankGrid.gameObject : null, rank);
        SetActive(mSelfRankItem, rank);
        SetActive(mMatchPanel, !rank);
        SetActive(mMatchButton, !rank);
        SetActive(mMatchState, !rank);
    }

    public static void SetActive(GameObject go, bool active)
    {
        if (go != null)
        {
            go.SetActive(active);
        }
    }

    /// <summary>The ladder page, its list and the own row asked again.</summary>
    void OnClickRankBorderAction(object info)
    {
        if (mBinding == null)
        {
            InitEvent();
        }
        ShowPage(true);
        Dialog.ShowWaiting(string.Empty, 10f);
        ActivityCommon.RequestCommonList(EnrollCommon.ActivityName1, LIST_COUNT);
        ActivityCommon.RequestCommonListSummary(EnrollCommon.ActivityName1, PlayerData.instance.playerId);
    }

    /// <summary>Enrols, or withdraws while matching; the answer comes back through OnResponseEnrollToMatch.</summary>
    void OnClickMatch()
    {
        AudioManager.instance.Play("checkboxf");
        MsgEnrollToMatch msg = new MsgEnrollToMatch();
        msg.playerid = PlayerData.instance.playerId;
        msg.action = EnrollCommon.mAction == EnrollState.InMatching ? 2u : 1u;
        Dialog.ShowWaiting(string.Empty, 10f);
        ZalveLor.instance.SendMsg(msg);
    }

    void UpdateEnrollState(EnrollState state)
    {
        string text = state == EnrollState.InMatching ? "匹配中..." : state == EnrollState.MatchedSuccess ? "匹配成功" : "未报名";
        PlayerRankItemDynamic.SetText(mMatchState != null ? mMatchState.GetComponentInChildren<UILabel>() : null, text);
        PlayerRankItemDynamic.SetText(mMatchButton != null ? mMatchButton.GetComponentInChildren<UILabel>() : null,
            state == EnrollState.InMatching ? "取消匹配" : "报名");
    }

    void UpdateHegemonyRankList(CommonListSummary[] list)
    {
        if (mRankGrid != null)
        {
            mRankGrid.SetData(list);
        }
        for (int i = 0; mRankPlayer != null && i < mRankPlayer.Length; i++)
        {
            PlayerRankItemDynamic.SetText(mRankPlayer[i], list != null && i < list.Length ? list[i].name : string.Empty);
        }
    }

    void UpdateHegemonyRank(CommonListSummary self)
    {
        HegemonyRankItem item = mSelfRankItem != null ? mSelfRankItem.GetComponent<HegemonyRankItem>() : null;
        if (item != null)
        {
            item.SetData(self);
        }
    }
}
