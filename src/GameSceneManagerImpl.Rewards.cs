using UnityEngine;
using ProtoBuf.Net;
using SelvaVik.Client;
using game_common.net_msg;

/// <summary>
/// The reward messages of the scene server, handed to the screens that show them: the daily
/// sign-in and the exchange code (the activity panel, view 19), the quests (the task button's red
/// dot through TIPLogicManager, and a claimed reward), a level reached (the level-up popup, which
/// claims the level reward), the offline reward and the lobby guide (both on the first lobby view
/// after a scene login), the seven-day quests (the bottom bar's and the activities' red dot).
/// </summary>
public partial class GameSceneManagerImpl
{
    // The level last seen for the player, so a higher one is a level-up.
    uint mRewardPlayerId;
    uint mRewardLevel;
    // Set by each scene login: the first lobby view then starts the guide and shows the offline reward.
    bool mRewardLobbyPending;
    MsgOffLineReward mOffLineReward;
    // Seven-day quests whose reward can be taken, as last said (it comes before the lobby is made).
    int mSevenQuestCount;

    void InitRewards()
    {
        ZalveLor net = ZalveLor.instance;
        net.AddMessageListener<MsgUpdatePlayer>(OnRewardPlayerUpdate);
        net.AddMessageListener<MsgGetLevelReward>(OnResponseLevelReward);
        net.AddMessageListener<MsgOffLineReward>(OnResponseOffLineReward);
        net.AddMessageListener<MsgPlayerGuideStep>(OnResponseGuideStep);
        net.AddMessageListener<MsgMapURL>(OnRewardSceneLogin);
        net.AddMessageListener<MsgSevenQuestState>(OnResponseSevenQuestState);
        net.AddMessageListener<MsgGetSevenQuestReward>(OnResponseSevenQuestReward);
        ViewManager.instance.OnUpdateViewCallback += OnRewardView;
        net.AddMessageListener<MsgDailySign>(OnResponseDailySign);
        net.AddMessageListener<MsgExchangeCode>(OnResponseExchangeCode);
        net.AddMessageListener<MsgUpdateQuestInfo>(OnResponseQuestInfo);
        net.AddMessageListener<MsgGetQuestReward>(OnResponseQuestReward);
    }

    void ReleaseRewards()
    {
        ZalveLor net = ZalveLor.instance;
        net.RemoveMessageListener<MsgUpdatePlayer>(OnRewardPlayerUpdate);
        net.RemoveMessageListener<MsgGetLevelReward>(OnResponseLevelReward);
        net.RemoveMessageListener<MsgOffLineReward>(OnResponseOffLineReward);
        net.RemoveMessageListener<MsgPlayerGuideStep>(OnResponseGuideStep);
        net.RemoveMessageListener<MsgMapURL>(OnRewardSceneLogin);
        net.RemoveMessageListener<MsgSevenQuestState>(OnResponseSevenQuestState);
        net.RemoveMessageListener<MsgGetSevenQuestReward>(OnResponseSevenQuestReward);
        ViewManager.instance.OnUpdateViewCallback -= OnRewardView;
        net.RemoveMessageListener<MsgDailySign>(OnResponseDailySign);
        net.RemoveMessageListener<MsgExchangeCode>(OnResponseExchangeCode);
        net.RemoveMessageListener<MsgUpdateQuestInfo>(OnResponseQuestInfo);
        net.RemoveMessageListener<MsgGetQuestReward>(OnResponseQuestReward);
    }

    /// <summary>
    /// The once-a-day check (action 1, sent by NewPlayerGuideManager) is remembered for the day and
    /// opens the activity panel while today is not signed; every answer goes to the panel and the
    /// bottom bar.
    /// </summary>
    void OnResponseDailySign(Msg msg, MsgRouter target)
    {
        MsgDailySign sign = msg as MsgDailySign;
        if (sign == null)
        {
            return;
        }
        if (sign.action == ActivityDynamicLogic.SIGN_CHECK)
        {
            LocalData.instance.SetDailyValue(LocalData.DAILY_SIGN, true);
            if (sign.signed == 0 && ViewManager.instance.ViewState != ViewManager.ACTIVITY_VIEW)
            {
                Notice.OnSwitchToView.Fire(ViewManager.ACTIVITY_VIEW);
            }
        }
        if (sign.result == (uint)game_common.ErrorCodes.NO_ERROR)
        {
            ActivityDynamicLogic.SignedToday = sign.signed != 0;
        }
        ActivityBorderLogicControl activity = FindObjectOfType<ActivityBorderLogicControl>();
        if (activity != null)
        {
            activity.UpdateDailySign(sign);
        }
        SlicedBottomLogicControl bottom = FindObjectOfType<SlicedBottomLogicControl>();
        if (bottom != null)
        {
            bottom.UpdateDialySign();
        }
    }

    void OnResponseExchangeCode(Msg msg, MsgRouter target)
    {
        // ExchangeCode waits for this answer.
        Dialog.CloseWaiting();
        ActivityBorderLogicControl activity = FindObjectOfType<ActivityBorderLogicControl>();
        if (activity != null)
        {
            activity.OnResponseExchangeCode(msg as MsgExchangeCode);
        }
    }

    void OnResponseQuestInfo(Msg msg, MsgRouter target)
    {
        MsgUpdateQuestInfo info = msg as MsgUpdateQuestInfo;
        if (info != null)
        {
            TIPLogicManager.instance.UpdateTaskTip(info);
        }
    }

    /// <summary>A refused claim shows the server's reason; a granted one its reward, and the quests are asked for again.</summary>
    void OnResponseQuestReward(Msg msg, MsgRouter target)
    {
        MsgGetQuestReward reward = msg as MsgGetQuestReward;
        if (reward == null)
        {
            return;
        }
        if (reward.result != (uint)game_common.ErrorCodes.NO_ERROR)
        {
            Dialog.AlertServerErrorCode(reward.result);
            return;
        }
        Dialog.ShowCommonAward(new object[] { CommonAwardType.Coin, reward.coin, 0 });
        ZalveLor.instance.SendMsg(new MsgUpdateQuestInfo());
    }

    /// <summary>A higher level than the one last seen for the same player shows the level-up popup.</summary>
    void OnRewardPlayerUpdate(Msg msg, MsgRouter target)
    {
        MsgUpdatePlayer update = msg as MsgUpdatePlayer;
        if (update == null || update.playerinfo == null)
        {
            return;
        }
        bool levelUp = update.playerinfo.playerid == mRewardPlayerId && update.playerinfo.level > mRewardLevel;
        mRewardPlayerId = update.playerinfo.playerid;
        mRewardLevel = update.playerinfo.level;
        if (levelUp)
        {
            UpgradeEFController.instance.ShowLevelUpEffect();
        }
    }

    void OnResponseLevelReward(Msg msg, MsgRouter target)
    {
        MsgGetLevelReward reward = msg as MsgGetLevelReward;
        if (reward != null && reward.result != (uint)game_common.ErrorCodes.NO_ERROR)
        {
            Dialog.AlertServerErrorCode(reward.result);
        }
    }

    void OnResponseOffLineReward(Msg msg, MsgRouter target)
    {
        mOffLineReward = msg as MsgOffLineReward;
    }

    void OnResponseGuideStep(Msg msg, MsgRouter target)
    {
        // NewPlayerGuideManager.OnRequestStartStep waits for the first step.
        Dialog.CloseWaiting();
    }

    void OnRewardSceneLogin(Msg msg, MsgRouter target)
    {
        MsgMapURL mapUrl = msg as MsgMapURL;
        mRewardLobbyPending = mapUrl != null && string.IsNullOrEmpty(mapUrl.failreason);
    }

    /// <summary>
    /// Each lobby view shows the seven-day count (the lobby is also loaded again, after the tutorial);
    /// the first after a scene login also shows the offline reward, and the guide asks for its step.
    /// </summary>
    void OnRewardView(int view)
    {
        if (view != ViewManager.MAIN_VIEW || Application.loadedLevelName != GameUtil.SCENE_MAIN)
        {
            return;
        }
        ShowSevenQuestCount();
        if (!mRewardLobbyPending)
        {
            return;
        }
        mRewardLobbyPending = false;
        if (mOffLineReward != null)
        {
            GameObject window = Instantiate(PrefabPool.instance.GetPrefabByKeyName("CommonUI/OffLineReward")) as GameObject;
            Dialog.ShowWindow(window, true, true);
            OffLineReward reward = window.GetComponent<OffLineReward>();
            reward.IsShow = true;
            reward.Set(mOffLineReward);
            mOffLineReward = null;
        }
        NewPlayerGuideManager.instance.OnRequestStartStep();
    }

    /// <summary>The count of seven-day quests whose reward can be taken goes to the bottom bar and the activities (view 20).</summary>
    void OnResponseSevenQuestState(Msg msg, MsgRouter target)
    {
        MsgSevenQuestState state = msg as MsgSevenQuestState;
        if (state == null)
        {
            return;
        }
        mSevenQuestCount = state.quest.FindAll(q => q.state == MissionDynamicLogic.QUEST_DONE).Count;
        ShowSevenQuestCount();
    }

    void ShowSevenQuestCount()
    {
        int count = mSevenQuestCount;
        SlicedBottomLogicControl bottom = FindObjectOfType<SlicedBottomLogicControl>();
        if (bottom != null)
        {
            bottom.UpdateSevenQuestState(count);
        }
        CommonActivityBorderLogic activities = FindObjectOfType<CommonActivityBorderLogic>();
        if (activities != null)
        {
            activities.UpdateSevenQuestState(count);
        }
    }

    void OnResponseSevenQuestReward(Msg msg, MsgRouter target)
    {
        MsgGetSevenQuestReward reward = msg as MsgGetSevenQuestReward;
        if (reward == null)
        {
            return;
        }
        if (reward.result != (uint)game_common.ErrorCodes.NO_ERROR)
        {
            Dialog.AlertServerErrorCode(reward.result);
            return;
        }
        Dialog.ShowCommonAward(new object[] { CommonAwardType.Gold, reward.gold, 0 });
    }
}
