using System;
using UnityEngine;
using SelvaVik.Client;
using game_common.net_msg;

/// <summary>
/// The activity panel's logic (view 19), added by name by ActivityBorderLogicControl to the
/// CommonUI/ActivityDynamic prefab and called by it through reflection (Init on every show,
/// UpdateDailySign, OnResponseExchangeCode). Two tabs from ActivityBindingParams: the daily sign-in
/// calendar, one cell per DailySignIn day cloned from DailySignBindingParams.prefab, and the
/// exchange code. Every show asks the server for the sign-in state (MsgDailySign action 0); the
/// claim button of the day that can be signed sends action 2.
/// </summary>
public class ActivityDynamicLogic : MonoBehaviour
{
    /// <summary>MsgDailySign actions: ask the state, the once-a-day check at login, sign today.</summary>
    public const int SIGN_QUERY = 0;
    public const int SIGN_CHECK = 1;
    public const int SIGN_CLAIM = 2;

    /// <summary>Whether today is signed, as the server last said.</summary>
    public static bool SignedToday = false;

    GameObject mDailySign;
    ExchangeCode mExchange;
    UIToggle mToggleSign;
    UIToggle mToggleExchange;
    UILabel mTimeReset;
    UITable mTable;
    DailySignIn[] mDays = new DailySignIn[0];
    SignItemBinding[] mItems = new SignItemBinding[0];
    bool mInit = false;

    public void Init()
    {
        if (!mInit)
        {
            mInit = true;
            BindingParams pars = GetComponent<BindingParams>();
            UIToggle toggleSign = mToggleSign = pars.GetFieldByName("ToggleDailySign") as UIToggle;
            UIToggle toggleExchange = mToggleExchange = pars.GetFieldByName("ToggleExchange") as UIToggle;
            mDailySign = pars.GetFieldByName("DailySign") as GameObject;
            mExchange = pars.GetFieldByName("Exchange") as ExchangeCode;
            if (toggleSign != null)
            {
                UIEventListener.Get(toggleSign.gameObject).onClick = go => ShowTab(true);
            }
            if (toggleExchange != null)
            {
                UIEventListener.Get(toggleExchange.gameObject).onClick = go => ShowTab(false);
            }
            BuildCalendar();
        }
        ShowTab(true);
        ZalveLor.instance.SendMsg(new MsgDailySign() { action = SIGN_QUERY });
    }

    void ShowTab(bool dailySign)
    {
        if (mToggleSign != null && mToggleExchange != null)
        {
            mToggleSign.value = dailySign;
            mToggleExchange.value = !dailySign;
        }
        if (mDailySign != null)
        {
            NGUITools.SetActive(mDailySign, dailySign);
        }
        if (mExchange != null)
        {
            NGUITools.SetActive(mExchange.gameObject, !dailySign);
            mExchange.Clear();
        }
    }

    /// <summary>One cell per day of the DailySignIn table, in day order: the day, the reward icon and amount.</summary>
    void BuildCalendar()
    {
        BindingParams pars = mDailySign != null ? mDailySign.GetComponent<BindingParams>() : null;
        if (pars == null)
        {
            return;
        }
        GameObject prefab = pars.GetFieldByName("prefab") as GameObject;
        GameObject parent = pars.GetFieldByName("Parent") as GameObject;
        mTable = pars.GetFieldByName("Table") as UITable;
        mTimeReset = pars.GetFieldByName("TimeReset") as UILabel;
        mDays = DailySignIn.ToArray() ?? new DailySignIn[0];
        Array.Sort(mDays, (a, b) => a.Day.CompareTo(b.Day));
        mItems = new SignItemBinding[mDays.Length];
        for (int i = 0; i < mDays.Length && prefab != null; i++)
        {
            GameObject cell = NGUITools.AddChild(parent, prefab);
            cell.name = "Day" + mDays[i].Day;
            NGUITools.SetActive(cell, true);
            SignItemBinding item = cell.GetComponent<SignItemBinding>();
            mItems[i] = item;
            SetLabel(item, "ReNum", "第" + mDays[i].Day + "天");
            SetLabel(item, "Cost", "x" + mDays[i].Num);
            UISprite icon = item.GetFieldByName("Icon") as UISprite;
            if (icon != null)
            {
                icon.spriteName = AwardIcon(mDays[i].Type);
            }
            UIButton button = item.GetFieldByName("RewardButton") as UIButton;
            if (button != null)
            {
                UIEventListener.Get(button.gameObject).onClick = OnClickSign;
            }
            SetDayState(item, false, false);
        }
        if (mTable != null)
        {
            mTable.Reposition();
        }
    }

    static string AwardIcon(int type)
    {
        switch (type)
        {
            case CommonAwardType.Gold:
                return "Icon/GoldIcon";
            case CommonAwardType.Coin:
                return "Icon/CoinIcon";
            case CommonAwardType.Energy:
                return "Icon/EnergyIcon";
            default:
                return "Icon/ScoreIcon";
        }
    }

    static void SetLabel(BindingParams item, string field, string text)
    {
        UILabel label = item != null ? item.GetFieldByName(field) as UILabel : null;
        if (label != null)
        {
            label.text = text;
        }
    }

    /// <summary>A signed day shows its Extra mark; the day that can be signed now is lit and its button enabled.</summary>
    static void SetDayState(SignItemBinding item, bool signed, bool canSign)
    {
        if (item == null)
        {
            return;
        }
        NGUITools.SetActive(item.GetFieldByName("Extra") as GameObject, signed);
        NGUITools.SetActive(item.GetFieldByName("SelectLight") as GameObject, canSign);
        NGUITools.SetActive(item.GetFieldByName("SelectEffect") as GameObject, canSign);
        UIButton button = item.GetFieldByName("RewardButton") as UIButton;
        if (button != null)
        {
            button.isEnabled = canSign;
        }
    }

    void OnClickSign(GameObject go)
    {
        ZalveLor.instance.SendMsg(new MsgDailySign() { action = SIGN_CLAIM });
    }

    /// <summary>
    /// The server's sign-in state: days signed in this round, and whether today is signed. A
    /// refused claim shows the server's reason; a granted one shows the day's reward.
    /// </summary>
    public void UpdateDailySign(MsgDailySign dailySign)
    {
        if (dailySign == null)
        {
            return;
        }
        if (dailySign.result != (uint)game_common.ErrorCodes.NO_ERROR)
        {
            Dialog.AlertServerErrorCode(dailySign.result);
            return;
        }
        for (int i = 0; i < mItems.Length; i++)
        {
            int day = mDays[i].Day;
            SetDayState(mItems[i], day <= dailySign.days, dailySign.signed == 0 && day == dailySign.days + 1);
        }
        if (mTimeReset != null)
        {
            TimeSpan left = DateTime.Today.AddDays(1) - DateTime.Now;
            mTimeReset.text = string.Format("{0:D2}:{1:D2}后刷新", left.Hours, left.Minutes);
        }
        if (dailySign.action == SIGN_CLAIM)
        {
            DailySignIn reward = DailySignIn.ReadConfigItem(dailySign.days);
            if (reward != null)
            {
                Dialog.ShowCommonAward(new object[] { reward.Type, reward.Num, 0 });
            }
        }
    }

    public void OnResponseExchangeCode(MsgExchangeCode response)
    {
        if (mExchange != null)
        {
            mExchange.OnResponseExchangeCode(response);
        }
        if (response != null && response.ret == 1)
        {
            Dialog.ShowCommonAward(new object[] { CommonAwardType.Gold, response.gold, 0, CommonAwardType.Coin, response.coin, 0 });
        }
    }
}
