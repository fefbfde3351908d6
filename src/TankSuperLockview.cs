/*
 * Drives a garage panel for a time-limited tank. Set fills the price, lock progress, remaining
 * time, properties and grade from the tank's config, and the buy button runs CheckLocalData before
 * ActionTank sends the purchase message. A daily local flag decides whether a confirm dialog comes
 * first; on Ok that dialog stores the user's choice and calls ActionTank itself. The detail button
 * toggles bDetail and slides InfoPanel and LockPanel between two fixed positions with a generated
 * clip, while GarageConst.DetailShow keeps that state so VisiableChange can snap the panels into
 * place when the view reappears.
 */
using UnityEngine;
using game_common;
using Oz.Bundle;
using game_common.net_msg;
using SelvaVik.Client;
using Welvitia.Utility;
using System;


public class TankSuperLockview : BaseUIControl
{
    [SerializeField]
    private UILabel LockCondition;

    [SerializeField]
    private UISlider LockProgress;

    [SerializeField]
    private UIButton UnLockCondition;
    [SerializeField]
    private UIButton UnLockCondition2;

    [SerializeField]
    private UIToggle ToggleButtonLock;

    [SerializeField]
    private UILableSprite UnlockCost;

    [SerializeField]
    private UILabel LockProgressValue;

    [SerializeField]
    private TankBaseProperty TankProperty;

    [SerializeField]
    private UILabel LockAndBuy;

    [SerializeField]
    private UISprite CostType;

    [SerializeField]
    private GameObject LockPanel;

    [SerializeField]
    private GameObject EffectUnlock;

    [SerializeField]
    private GameObject EffectBreakLock;

    [SerializeField]
    private UISprite LockLeft;

    [SerializeField]
    private UISprite LockRight;

    [SerializeField]
    private PropertyItem[] Property;

    [SerializeField]
    private GameObject InfoPanel;

    [SerializeField]
    private UIButton ButtonDetail;

    [SerializeField]
    private UILabel TankGrade;

    [SerializeField]
    private UIButton ButtonGotoNormal;
    [SerializeField]
    private UIButton ButtonBuyTank;

    [SerializeField]
    private UILabel AvailableTime;

    /// <summary>
    /// Tank type from the last Set; every handler looks the tank up again by this value, so clicks
    /// before any Set use type 0.
    /// </summary>
    private int m_iTankType = 0;

    /// <summary>
    /// True when the panels sit in the detail position (InfoPanel at x 285, LockPanel at x -170);
    /// OnMoveDetailInfo flips it after starting the slide.
    /// </summary>
    private bool bDetail;

    private void Awake()
    {
        base.Awake();
        EventDelegate.Add(ButtonBuyTank.onClick, OnClickBuyTank);
        EventDelegate.Add(ButtonDetail.onClick, OnClickDetailInfo);
        EventDelegate.Add(ButtonGotoNormal.onClick, OnClickGotoNormal);
    }

    private void OnClickGotoNormal()
    {
        // Sends a tank-info update with type -1 under a waiting dialog and queues the tank view
        // through ViewNextState rather than switching at once.
        Dialog.ShowWaiting(string.Empty, 10);
        MsgUpdateTankInfo info = new MsgUpdateTankInfo();
        info.type = -1;
        ZalveLor.instance.SendMsg(info);
        ViewManager.instance.ViewNextState = ViewManager.TANK_VIEW;
        AudioManager.instance.Play("checkboxf", false);
    }

    private void OnClickBuyTank()
    {
        // CheckLocalData also returns false when it has opened the confirm dialog, which calls
        // ActionTank itself on Ok, so the purchase is sent once either way.
        if (!CheckLocalData())
        {
            return;
        }
        ActionTank();
    }

    /// <summary>
    /// 购买坦克或者解锁坦克
    /// </summary>
    private void ActionTank()
    {
        //判断钻石数量
        Tank mTankData = TankManager.instance.GetTankByType(m_iTankType);
        if (mTankData == null) return;

        // A tank with Display false stops here with an alert and no message is sent.
        if (!mTankData.Display)
        {
            Dialog.Alert("该坦克已下架，目前无法购买");
            return;
        }

        TimeTankBaseInfo mInfo = (mTankData.GetConfig() as TimeTankBaseInfo);
        if (mInfo == null) return;

        // PriceType picks the currency: 2 checks coins, 3 guild points, any other value gold; a
        // failed check returns without sending. Set uses the same mapping for the cost icon and
        // the red price.
        switch (mInfo.PriceType)
        {
            case 2:
                if (!PlayerData.instance.IsEnoughCoin(mInfo.Fortune))
                {
                    return;
                }
                break;
            case 3:
                if (!PlayerData.instance.IsEnoughGuildPoint(mInfo.Fortune))
                {
                    return;
                }
                break;
            default:
                if (!PlayerData.instance.IsEnoughGold(mInfo.Fortune))
                {
                    return;
                }
                break;
        }

        // The waiting dialog and the buy message go out only after the currency check passes.
        Dialog.ShowWaiting(string.Empty,10);
        MsgBuyTankSuper mBuyInfo = new MsgBuyTankSuper();
        mBuyInfo.type = m_iTankType;
        ZalveLor.instance.SendMsg(mBuyInfo);
        AudioManager.instance.Play("Buy_Signs", false);
    }

    /// <summary>
    /// 坦克信息展示
    /// </summary>
    void OnClickDetailInfo()
    {
        // The button is mirrored on x to point the other way; DetailShow gets the state after the
        // toggle, before OnMoveDetailInfo flips bDetail to match it.
        if(bDetail)
        {
            ButtonDetail.transform.localScale = Vector3.one;
        }
        else
        {
            ButtonDetail.transform.localScale = new Vector3(-1,1,1);
        }
        GarageConst.DetailShow = !bDetail;
        OnMoveDetailInfo();
    }

    /// <summary>
    /// 显示属性和右边界面
    /// </summary>
    void OnMoveDetailInfo()
    {
        Vector3 MoveFrom, MoveTo;
        Vector3 MoveFrom2, MoveTo2;

        // With bDetail true the panels slide back out (InfoPanel 285 to 455, LockPanel -170 to 0);
        // with false they slide the reverse way.
        if (bDetail)
        {
            MoveFrom = new Vector3(285, 40, 0);
            MoveTo = new Vector3(455, 40, 0);
            MoveFrom2 = new Vector3(-170, 0, 0);
            MoveTo2 = new Vector3(0, 0, 0);
        }
        else
        {
            MoveTo = new Vector3(285, 40, 0);
            MoveFrom = new Vector3(455, 40, 0);

            MoveTo2 = new Vector3(-170, 0, 0);
            MoveFrom2 = new Vector3(0, 0, 0);

        }
        OnMoveAnimation(MoveFrom, MoveTo, InfoPanel);
        OnMoveAnimation(MoveFrom2, MoveTo2, LockPanel);
        // Flipped only after both animations start, so the branch above reads the state before the
        // toggle.
        bDetail = !bDetail;
    }

    protected override void VisiableChange(bool value)
    {
        if (value)
        {
            // On show the panels are placed directly without animation from the stored DetailShow,
            // and bDetail is synced so the next click slides the right way.
            if (!GarageConst.DetailShow)
            {
                bDetail = GarageConst.DetailShow;
                InfoPanel.transform.localPosition = new Vector3(455, 40, 0);
                LockPanel.transform.localPosition = new Vector3(0, 0, 0);
                ButtonDetail.transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                bDetail = GarageConst.DetailShow;
                InfoPanel.transform.localPosition = new Vector3(285, 40, 0);
                LockPanel.transform.localPosition = new Vector3(-170, 0, 0);
                ButtonDetail.transform.localScale = new Vector3(-1, 1, 1);
            }
        }
    }

    void OnMoveAnimation(Vector3 vMoveFrom, Vector3 vMoveTo,GameObject go)
    {
        // A new clip is built on each call with ease-in-out curves on local x and y only over 0.3
        // seconds; an Animation component is added when the object lacks one, and the clip is
        // played under a fixed name.
        AnimationClip clip = new AnimationClip();
        clip.ClearCurves();

        float fMoveTime = 0.3f;
        float aniLengthTime = 0.3f;

        AnimationCurve curveX = AnimationCurve.EaseInOut(0, vMoveFrom.x, aniLengthTime, vMoveTo.x);
        AnimationCurve curveY = AnimationCurve.EaseInOut(0, vMoveFrom.y, aniLengthTime, vMoveTo.y);

        clip.SetCurve("", typeof(Transform), "localPosition.x", curveX);
        clip.SetCurve("", typeof(Transform), "localPosition.y", curveY);

        Animation anim = go.GetComponent<Animation>();
       
        if (anim == null)
        {
            anim = go.AddComponent<Animation>();
        }

        anim.AddClip(clip, "MoveInfoAnimation");
        go.GetComponent<Animation>().Play("MoveInfoAnimation");
    }

    void ResetView()
    {
        // Forcing bDetail true makes OnMoveDetailInfo slide the panels to the collapsed positions
        // and leave bDetail false.
        bDetail = true;
        ButtonDetail.transform.localScale = Vector3.one;
        OnMoveDetailInfo();
       
    }

    public void Set(GarageSuper tank)
    {
        // The type is stored before the lookups, so the buttons use the new type even when Set
        // returns early on a missing tank or config.
        m_iTankType = tank.Type;
        Tank mTankData = TankManager.instance.GetTankByType(m_iTankType);

        if (mTankData == null) return;

        TimeTankBaseInfo mInfo = (mTankData.GetConfig() as TimeTankBaseInfo);
        if (mInfo == null) return;

        BlueprintUnLockConfig config = BlueprintUnLockConfig.ReadConfigItem(mInfo.Unlock);

        // Both panels follow the config's Display flag here; the lock branch below may switch
        // LockPanel on or off again.
        NGUITools.SetActive(LockPanel, mInfo.Display>0);
        NGUITools.SetActive(InfoPanel, mInfo.Display > 0);

        NGUITools.SetActive(EffectBreakLock, false);
               
       // The format is price then unit suffix; it is wrapped in red markup when the player holds
       // less than the price in the chosen currency.
       string sColorString = "{0}{1}"; 

        int fPrice = mInfo.Fortune;

        switch (mInfo.PriceType)
        {
            case 2:
                CostType.spriteName = "Common/GoldSmall";
                if (fPrice > PlayerData.instance.playerInfo.coinnum)
                {
                    sColorString = "[FF0000]{0}{1}[-]";
                }
                break;
            case 3:
                CostType.spriteName = "Common/ScoreSmall";
                if (fPrice > PlayerData.instance.playerInfo.guild_point)
                {
                    sColorString = "[FF0000]{0}{1}[-]";
                }
                break;
            default:
                CostType.spriteName = "Common/DiamondSmall";
                if (fPrice > PlayerData.instance.playerInfo.goldnum)
                {
                    sColorString = "[FF0000]{0}{1}[-]";
                }
                break;
        }

        CostType.MakePixelPerfect();

        // Prices of 100000 or more are shown in units of 10000 with integer division, so 123456
        // becomes 12 plus StringUtil.MONEY_WAN; lower prices show in full with no suffix.
        if (fPrice >= 100000)
        {
            UnlockCost.text = string.Format(sColorString, fPrice / 10000, StringUtil.MONEY_WAN);
        }
        else
        {
            UnlockCost.text = string.Format(sColorString, fPrice, string.Empty);
        }
        

        if (mTankData.IsDataLocked)
        {
            NGUITools.SetActive(LockPanel, true);

            ToggleButtonLock.value = true;

            // The ratio is LockProgress over ConNum, as the 1000 and 0.001 cancel, clamped to
            // 0..1; 30 of 50 shows 0.6.
            LockProgress.value = Mathf.Clamp01((float)mTankData.LockProgress * 1000.0f / (float)config.ConNum * 0.001f);
            
            LockProgressValue.text = string.Format("{0}/{1}", mTankData.LockProgress, config.ConNum);
            
            // IsLocked picks the met or unmet state, and the label, toggle, unlock effect and both
            // lock sprites all follow it.
            if (!mTankData.IsLocked)
            {
                LockCondition.text = config.ItemName + "(达到)";
                ToggleButtonLock.value = true;
                NGUITools.SetActive(EffectUnlock, true);
               
                LockLeft.spriteName = "Tank/Lock2";
                LockRight.spriteName = "Tank/Lock5";
            }
            else
            {
                LockCondition.text = config.ItemName + "(未达到)";
                ToggleButtonLock.value = false;
               
                NGUITools.SetActive(EffectUnlock, false);

                LockLeft.spriteName = "Tank/Lock3";
                LockRight.spriteName = "Tank/Lock4";
            }
           
        }
        else
        {
            ToggleButtonLock.value = false;
            NGUITools.SetActive(LockPanel, false);
        }

        //时间限制
        AvailableTime.text = string.Format("{0}{1}", StringUtil.AVAILABLE_TIME, FormatTime((uint)mInfo.LimitValue));
        
        TankProperty.Set(mTankData);
       
        // The first six PropertyItems get indexes 5 to 10 for this tank type, so Property must
        // hold at least six entries.
        for (int i = 0; i < 6; i++)
        {
            Property[i].SetProp(m_iTankType, i + 5);
        }

        TankGrade.text = string.Format("[Lv{0}]", GameUtil.NumberFormat(mInfo.FightingValue));
    }

    /// <summary>
    /// 购买坦克本地数据检测
    /// </summary>
    /// <returns></returns>
    bool CheckLocalData()
    {
        Tank kTank = TankManager.instance.GetTankByType(m_iTankType);

        if (kTank == null) return false;

        // Locked data stops the purchase with an alert.
        if (kTank.IsDataLocked)
        {
            Dialog.Alert(StringUtil.BUY_UNLOCK_TANK_SUPER);
            return false;

        }

        // The daily flag decides the path: true lets OnClickBuyTank call ActionTank at once, false
        // opens the confirm dialog and returns false.
        bool bIsCheck = true;

       
        if (kTank.IsDataLocked)
        {
            bIsCheck = LocalData.instance.GetDaylyValue("Tank_Unlock");
        }
        else
        {
            bIsCheck = LocalData.instance.GetDaylyValue("Tank_Buy");
        }

        if (!bIsCheck)
        {
            TimeTankBaseInfo mInfo = (kTank.GetConfig() as TimeTankBaseInfo);
            if (mInfo == null) return false;

            // The dialog logic is attached by class name: a type found through AssemblyManager is
            // added directly, otherwise AddComponent by string, with GetComponent as the last try;
            // its Set and IsCheck are then invoked by reflection.
            GameObject DialogObj = GameObject.Instantiate(PrefabPool.instance.GetPrefabByKeyName("CommonUI/DialogComfirm")) as GameObject;
            string sClassName = "TankOperateNotice";
            GameUtil.RefreshShader(DialogObj);
            object comp = null;
            Type typeLogic = AssemblyManager.Instance.GetClassTypeByName(sClassName);
            if (typeLogic != null)
            {
                comp = DialogObj.AddComponent(typeLogic);
            }
            else
            {
                comp = DialogObj.AddComponent(sClassName);
            }

            if (comp == null)
            {
                comp = DialogObj.GetComponent(sClassName);
            }

            typeLogic = comp.GetType();
            // Arguments to the dialog's Set, in order: price, confirm text with the tank name, an
            // empty string and the price type.
            object[] parameters = new object[] { mInfo.Fortune, string.Format("确认购买坦克[FFFF00]{0}[-]",mInfo.Name),string.Empty, mInfo.PriceType };

            typeLogic.InvokeMember("Set", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public |
                                     System.Reflection.BindingFlags.Instance, null, comp, parameters);
            Dialog.ShowWindow(DialogObj, true, true, DialogFadeType.FromCenter, (state) =>
            {
                // On Ok the dialog's IsCheck result is stored under the daily key, so a true value
                // skips the dialog on later buys, and then the purchase goes through ActionTank.
                if (state == DialogState.Ok)
                {
                    bool bVaule = (bool)typeLogic.InvokeMember("IsCheck", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public |
                                                  System.Reflection.BindingFlags.Instance, null, comp, null);

                    if (kTank.IsDataLocked)
                    {
                        LocalData.instance.SetDailyValue("Tank_Unlock", bVaule);
                    }
                    else
                    {
                        LocalData.instance.SetDailyValue("Tank_Buy", bVaule);
                    }
                    ActionTank();
                }
            });
        }
        // The click sound plays on both paths, whether the dialog was opened or not.
        AudioManager.instance.Play("checkboxf", false);
        return bIsCheck;
    }

    /// <summary>
    /// ConverTimeString gives days, hours and minutes in slots 0 to 2 and zero parts are left out,
    /// so slots 1, 0, 5 give 1天5分; a value below 60 is always replaced by the text for one minute.
    /// </summary>
    string FormatTime(uint value)
    {
        uint[] times = TimerTicker.ConverTimeString(value);

        string mTimeString = string.Empty;

        if (times[0] > 0)
        {
            mTimeString += string.Format("{0}天", times[0]);

        }
        if (times[1] > 0)
        {
            mTimeString += string.Format("{0}小时", times[1]);
        }

        if (times[2] > 0)
        {
            mTimeString += string.Format("{0}分", times[2]);
        }

        if (value < 60)
        {
            mTimeString = string.Format("{0}分", 1);
        }
        return mTimeString;
    }
}
