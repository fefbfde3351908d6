using UnityEngine;
using ProtoBuf.Net;
using SelvaVik.Client;
using game_common.net_msg;

/// <summary>
/// The reward messages of the scene server, handed to the screens that show them: the daily
/// sign-in and the exchange code (the activity panel, view 19), the quests (the task button's red
/// dot through TIPLogicManager, and a claimed reward).
/// </summary>
public partial class GameSceneManagerImpl
{
    void InitRewards()
    {
        ZalveLor net = ZalveLor.instance;
        net.AddMessageListener<MsgDailySign>(OnResponseDailySign);
        net.AddMessageListener<MsgExchangeCode>(OnResponseExchangeCode);
        net.AddMessageListener<MsgUpdateQuestInfo>(OnResponseQuestInfo);
        net.AddMessageListener<MsgGetQuestReward>(OnResponseQuestReward);
    }

    void ReleaseRewards()
    {
        ZalveLor net = ZalveLor.instance;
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
        TaskBorderLogicControl task = FindObjectOfType<TaskBorderLogicControl>();
        if (task != null)
        {
            task.OnResponseReward();
        }
        else
        {
            ZalveLor.instance.SendMsg(new MsgUpdateQuestInfo());
        }
    }
}
