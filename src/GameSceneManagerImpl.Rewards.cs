using UnityEngine;
using ProtoBuf.Net;
using SelvaVik.Client;
using game_common.net_msg;

/// <summary>
/// The reward messages of the scene server, handed to the screens that show them: the daily
/// sign-in and the exchange code (the activity panel, view 19).
/// </summary>
public partial class GameSceneManagerImpl
{
    void InitRewards()
    {
        ZalveLor net = ZalveLor.instance;
        net.AddMessageListener<MsgDailySign>(OnResponseDailySign);
        net.AddMessageListener<MsgExchangeCode>(OnResponseExchangeCode);
    }

    void ReleaseRewards()
    {
        ZalveLor net = ZalveLor.instance;
        net.RemoveMessageListener<MsgDailySign>(OnResponseDailySign);
        net.RemoveMessageListener<MsgExchangeCode>(OnResponseExchangeCode);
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
}
