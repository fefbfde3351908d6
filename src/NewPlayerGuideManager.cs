/*
 * Drives the new-player guide from server step messages. A MsgPlayerGuideStep reply sets
 * GuideCommon.iCurrentStep and is routed by step and by current view. On the main view many steps
 * redirect to an entry step through OnRequestSpecialStep, a few complete at once, and the rest are
 * looked up in NewPlayerGuideInfo config. Showing a guide fires OnResponseGuideStep for
 * NewPlayerGuideLoginc highlights. Completing it, by a modal click or the unlock effect's timer,
 * fires OnResponseGuildStepComplete, which advances the step and reports it to the server with
 * action 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SelvaVik.Client;
using ProtoBuf.Net;
using game_common.net_msg;


public class NewPlayerGuideManager : MonoBehaviour
{

    private static NewPlayerGuideManager mInstance;

    /// <summary>
    /// Parent for spawned guide windows and the unlock effect; Awake publishes its transform as
    /// ParentTrans.
    /// </summary>
    [SerializeField]
    private GameObject mParent;
    /// <summary>
    /// Blocker object toggled with each guide; when a step's Click value is 1, clicking it
    /// completes the current step.
    /// </summary>
    [SerializeField]
    private GameObject mModal;

    private GuideMessageDialog mMessageWindow;
    private GuideMessageTip mMessageTipLeft;
    private GuideMessageTip mMessageTipRight;

    /// <summary>
    /// NewPlayerGuideLoginc reparents highlighted objects under this transform and spawns its hand
    /// tip here; it stays null when mParent is unassigned.
    /// </summary>
    [HideInInspector]
    public Transform ParentTrans;
    /// <summary>
    /// Set true after a modal click and false whenever a completion is handled.
    /// </summary>
    private bool bContinueStep = false;


    /// <summary>
    /// Resolves lazily: an existing scene instance is preferred, otherwise a new persistent
    /// GameObject hosts one, and that component has no mParent or mModal assigned.
    /// </summary>
    public static NewPlayerGuideManager instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = GameObject.FindObjectOfType<NewPlayerGuideManager>();
            }

            if (mInstance == null)
            {
                GameObject go = new GameObject("_NewPlayerGuideManager");
                DontDestroyOnLoad(go);
                mInstance = go.AddComponent<NewPlayerGuideManager>();
            }
            return mInstance;
        }
    }

    void Awake()
    {
		ZalveLor.instance.AddMessageListener<MsgPlayerGuideStep>(OnResponsePlayerGuideStep);
        Notice.OnResponseGuildStepComplete.Listen(OnResponseGuideStepComplete);
        Notice.OnRequestSpecialStep.Listen(OnShowSpecialGuide);
        if (mParent != null)
        {
            ParentTrans = mParent.transform;
        }
    }

    /// <summary>
    /// Registers itself only when no instance is known, so the first enabled manager wins over
    /// later ones.
    /// </summary>
    void OnEnable()
    {
        if (mInstance == null)
        {
            mInstance = this;
        }
    }

    void OnDestroy()
    {
        // Hides the windows with the modal left active, drops all three listeners and forgets the
        // singleton, so the next instance access searches again.
        ClearGuide(true);
        ZalveLor.instance.RemoveMessageListener<MsgPlayerGuideStep>(OnResponsePlayerGuideStep);
        Notice.OnResponseGuildStepComplete.Release(OnResponseGuideStepComplete);
        Notice.OnRequestSpecialStep.Release(OnShowSpecialGuide);
        mInstance = null;
        
    }

    /// <summary>
    /// 响应步骤完成
    /// </summary>
    private void OnResponseGuideStepComplete(int step)
    {
        // Every completion resets the click flag and hides the message windows, leaving the modal
        // on.
        bContinueStep = false;
        ClearGuide(true);

        // Outside step 13, the guide advances only when the completed step is not behind
        // iCurrentStep and no redirect is pending (iTempStep is 0). Example: with iCurrentStep 5,
        // completing step 5 gives iCurrentStep 6 and a server message with step 5 and action 1.
        if (step != GuideCommon.BATLE_TEAM_MSG)
        {
            if (step >= GuideCommon.iCurrentStep && GuideCommon.iTempStep == 0)
            {
                GuideCommon.iCurrentStep += 1;
                OnRequestStep(step, 1);
            }
        }

        // Step 13 advances nothing here and turns the modal off instead.
        if (step == GuideCommon.BATLE_TEAM_MSG)
        {
            ClearGuide(false);
        }
    }

    public void ClearGuide(bool modal = true)
    {
        // The modal's click handler is detached first, and only while the modal is active; then
        // every window is hidden and the modal's active state is set to the argument.
        if (mModal != null && NGUITools.GetActive(mModal))
        {
            UIEventListener.Get(mModal).onClick = null;
        }

        if (mMessageWindow != null)
            NGUITools.SetActive(mMessageWindow.cacheGameObj, false);

        NGUITools.SetActive(mModal, modal);

        if (mMessageTipLeft != null)
            NGUITools.SetActive(mMessageTipLeft.cacheGameObj, false);

        if (mMessageTipRight != null)
            NGUITools.SetActive(mMessageTipRight.cacheGameObj, false);
    }

    
    public void OnRequestStartStep()
    {
        // Entry point: it shows a waiting indicator with a float.MaxValue duration and, after 0.1
        // s, requests the guide state with step 0 and action 0.
        Dialog.ShowWaiting(string.Empty, float.MaxValue);
        StartCoroutine(RequestStartStep());
    }

    IEnumerator RequestStartStep()
    {
        yield return new WaitForSeconds(0.1f);
        OnRequestStep();
    }

	/// <summary>
	/// 向服务器发送协议
	/// </summary>
	public void OnRequestStep(int st = 0,int act = 0)
	{
        // Builds and sends one MsgPlayerGuideStep, whose reply arrives in
        // OnResponsePlayerGuideStep. It is used here with action 1 after a step completes and with
        // action 0 for the start request.
        ZalveLor oz = ZalveLor.instance;
        MsgPlayerGuideStep msg = new MsgPlayerGuideStep();
        msg.step = st;
        msg.action = act;
        oz.SendMsg(msg);
	}
	
	/// <summary>
	/// 响应指引 step:大步骤id
	/// </summary>
	private void OnResponsePlayerGuideStep(Msg msg, MsgRouter target)
	{
		MsgPlayerGuideStep gs = msg as MsgPlayerGuideStep;

		bool bGuidePlyer = LocalData.instance.GetBoolValue("New_Guide_Player");
		//完成指引
		if (gs.step > GuideCommon.MAX_STEP)
		{
			// Any step beyond MAX_STEP (26) ends the guide: the modal is turned off and the local
			// New_Guide_Player flag is set.
			ClearGuide(false);
            LocalData.instance.SetBoolValue("New_Guide_Player", true);
            return;
		}

        // Players above level 5 also get the local flag set, but unlike the end case their step is
        // still processed below.
        if (PlayerData.instance.playerInfo.level > 5)
        {
            bGuidePlyer = LocalData.instance.GetBoolValue("New_Guide_Player");
            if (!bGuidePlyer)
            {
                LocalData.instance.SetBoolValue("New_Guide_Player", true);
            }
        }
		// The server step becomes the shared current step before routing; the checks below run in
		// order, and each one that matches returns.
		GuideCommon.iCurrentStep = gs.step;
		ViewManager mViewManager = ViewManager.instance;
		// On the main view these seven steps (1, 2, 3, 4, 19, 24, 26) are shown directly as
		// special steps.
		if (GuideCommon.iCurrentStep == GuideCommon.PLAYER_NAME_TIP || GuideCommon.iCurrentStep == GuideCommon.PLAYER_NAME_MSG || GuideCommon.iCurrentStep == GuideCommon.STRENGTH_MSG
            || GuideCommon.iCurrentStep == GuideCommon.STRENGTH_TIP || GuideCommon.iCurrentStep == GuideCommon.TANK_GARAGE_MSG || GuideCommon.iCurrentStep == GuideCommon.SELECT_FIGHT_TIP
            || GuideCommon.iCurrentStep == GuideCommon.GUIDE_END_MSG)
        {
            if (mViewManager.ViewState == ViewManager.MAIN_VIEW)
            {
                Notice.OnRequestSpecialStep.Fire(GuideCommon.iCurrentStep);
                return;
            }
        }

        // Steps 5 to 10 on the main view restart from step 4, since step 4 itself was caught
        // above. iTempStep records the redirect, which blocks advancement in
        // OnResponseGuideStepComplete. Example: step 7 fires special step 4.
        if (gs.step >= GuideCommon.STRENGTH_TIP && gs.step <= GuideCommon.STRENGTH_SECOND_MSG && mViewManager.ViewState == ViewManager.MAIN_VIEW)
		{
            GuideCommon.iTempStep = GuideCommon.STRENGTH_TIP;

			Notice.OnRequestSpecialStep.Fire(GuideCommon.STRENGTH_TIP);
			return;
		}

        // Steps 12 and 13 on the main view redirect to entry step 24.
        if (gs.step >= GuideCommon.BATLE_SELECT_TIP && gs.step <= GuideCommon.BATLE_TEAM_MSG && mViewManager.ViewState == ViewManager.MAIN_VIEW)
        {
            GuideCommon.iTempStep = GuideCommon.SELECT_FIGHT_TIP;
            Notice.OnRequestSpecialStep.Fire(GuideCommon.SELECT_FIGHT_TIP);
            return;
        }

        // Steps 14 to 16 on the main view redirect back to step 4.
        if (gs.step >= GuideCommon.BATLE_ACCOUNT_MSG && gs.step <= GuideCommon.STRENGTH_THREE_MSG && mViewManager.ViewState == ViewManager.MAIN_VIEW)
        {
            GuideCommon.iTempStep = GuideCommon.STRENGTH_TIP;
            Notice.OnRequestSpecialStep.Fire(GuideCommon.STRENGTH_TIP);
            return;
        }

        // Steps 20 and 21 on the main view redirect to step 19.
        if (GuideCommon.iCurrentStep >= GuideCommon.TANK_LOCKBREAK_MSG && GuideCommon.iCurrentStep <= GuideCommon.TANK_BUY_MSG && mViewManager.ViewState == ViewManager.MAIN_VIEW)
        {
            GuideCommon.iTempStep = GuideCommon.TANK_GARAGE_MSG;
            Notice.OnRequestSpecialStep.Fire(GuideCommon.TANK_GARAGE_MSG);
            return;
        }

        // Step 25 on the main view redirects to step 24.
        if (gs.step == GuideCommon.SELECT_MELLE_MSG && mViewManager.ViewState == ViewManager.MAIN_VIEW)
        {
            GuideCommon.iTempStep = GuideCommon.SELECT_FIGHT_TIP;
            Notice.OnRequestSpecialStep.Fire(GuideCommon.SELECT_FIGHT_TIP);
            return;
        }

        // Steps 17 and 18 on the main view count as finished at once, and they advance through the
        // completion handler.
        if (gs.step >= GuideCommon.TANK_UNLOCK_MSG && gs.step <= GuideCommon.RETURN_MAIN_UI && mViewManager.ViewState == ViewManager.MAIN_VIEW)
        {
            Notice.OnResponseGuildStepComplete.Fire(gs.step);
            return;
        }

        // Steps 22 and 23 likewise complete at once, but only on the main view.
        if (gs.step == GuideCommon.TANK_BUY_BACK || gs.step == GuideCommon.RETURN_MAIN_UI2)
        {
            if (mViewManager.ViewState == ViewManager.MAIN_VIEW)
            {
                Notice.OnResponseGuildStepComplete.Fire(gs.step);
                return;
            }
        }

        // Step 14 on the ACCOUT_VIEW view is shown directly as a special step.
        if (GuideCommon.iCurrentStep == GuideCommon.BATLE_ACCOUNT_MSG && mViewManager.ViewState == ViewManager.ACCOUT_VIEW)
        {
            Notice.OnRequestSpecialStep.Fire(GuideCommon.iCurrentStep);
            return;
        }

        // Step 1 off the main view is ignored, and on the main view it was handled above, so step
        // 1 never reaches the config lookup.
        if (gs.step == GuideCommon.PLAYER_NAME_MSG && mViewManager.ViewState != ViewManager.MAIN_VIEW)
        {
            return;
        }
		// Steps not routed above reach this lookup, for example step 11 on any view or step 17 off
		// the main view.
		NewPlayerGuideInfo guideInfo = NewPlayerGuideInfo.ReadConfigItem(GuideCommon.iCurrentStep);
        if (null != guideInfo)
        {
            // Step 17 plays the unlock effect, whose coroutine completes the step later.
            if (gs.step == GuideCommon.TANK_UNLOCK_MSG)
            {
                GameObject go = (GameObject)GameObject.Instantiate(PrefabPool.instance.GetPrefabByKeyName("CommonUI/GuideNewTankEffect"));
                ShowEffect(go);
                
            }
            else if (guideInfo.Trigger == 1)
            {
                OnShowSpecialGuide(gs.step);
            }
            else if(gs.step != GuideCommon.GUIDE_END_MSG && gs.step != GuideCommon.STRENGTH_FIRST_MSG 
                && gs.step != GuideCommon.STRENGTH_THREE_MSG) 
            {
                // Other configured steps without Trigger 1, except 9, 16 and 26, turn the modal
                // off and show nothing.
                ClearGuide(false);

            }
		}
        else
        {
            // Without a config entry no guide is shown; if the Tank_3D_Dayly_Sign daily value is
            // false, a MsgDailySign with action 1 is sent instead.
            bool isFirst = LocalData.instance.GetDaylyValue("Tank_3D_Dayly_Sign");

            if (!isFirst)
            {
                ZalveLor oz = ZalveLor.instance;
                MsgDailySign dailySign = new MsgDailySign();
                dailySign.action = 1;
                oz.SendMsg(dailySign);
            }
        }
	}

    private void ShowEffect(GameObject effect)
    {
        // Shows a waiting indicator with a 10 s duration and parents the effect under mParent with
        // an identity local transform.
        Dialog.ShowWaiting(string.Empty, 10f);

        effect.transform.parent = mParent.transform;
        NGUITools.SetActive(effect, true);
        effect.transform.localPosition = Vector3.zero;
        effect.transform.localScale = Vector3.one;
        effect.transform.localRotation = Quaternion.identity;
        // The string form of StartCoroutine passes effect as the coroutine's one argument.
        this.StartCoroutine("DestroyEffct", effect);
    }

    IEnumerator DestroyEffct(GameObject go)
    {
        // After 2 s the indicator closes and step 17 is reported complete, and only then is the
        // effect destroyed.
        yield return new WaitForSeconds(2);
        Dialog.CloseWaiting();
        Notice.OnResponseGuildStepComplete.Fire(GuideCommon.TANK_UNLOCK_MSG);
        GameObject.Destroy(go);
    }

    private void OnShowSpecialGuide(int step)
    {
        // The config Type picks the presentation: 1 is a dialog, 2 a left tip, 3 a right tip, and
        // any other value shows only the modal. Each branch then fires OnResponseGuideStep for
        // matching NewPlayerGuideLoginc objects. A step missing from config shows and fires
        // nothing.
        NewPlayerGuideInfo guideInfo = NewPlayerGuideInfo.ReadConfigItem(step);
        if (null != guideInfo)
        {
            if (guideInfo.Type == 1)
            {
                ShowDialogInfo(guideInfo);
                Notice.OnResponseGuideStep.Fire(step);
            }
            else if (guideInfo.Type == 2)
            {
                ShowLeftTipInfo(guideInfo);
                Notice.OnResponseGuideStep.Fire(step);
            }
            else if (guideInfo.Type == 3)
            {
                ShowRightTipInfo(guideInfo);
                Notice.OnResponseGuideStep.Fire(step);
            }
            else
            {
                NGUITools.SetActive(mModal, true);
                // With Click set to 1, a modal click completes the current step through
                // OnClickModalTrue.
                if (mModal != null && guideInfo.Click == 1)
                {
                    //隐藏单击、任意位置下一步说明
                    UIEventListener.Get(mModal).onClick = OnClickModalTrue;
                }

                Notice.OnResponseGuideStep.Fire(step);
            }
        }
    }
    /// <summary>
    /// 显示对话框说明
    /// </summary>
    private void ShowDialogInfo(NewPlayerGuideInfo guildeInfo)
    {
        // The dialog is the only view whose modal is optional; Modal 1 turns it on.
        NGUITools.SetActive(mModal, guildeInfo.Modal == 1);
        if (mModal != null && guildeInfo.Click == 1)
        {
            //隐藏单击、任意位置下一步说明
            UIEventListener.Get(mModal).onClick = OnClickModalTrue;
        }

        // Created once under mParent and reused by later steps.
        if (mMessageWindow == null)
        {
            var go1 = NGUITools.AddChild(mParent, PrefabPool.instance.GetPrefabByKeyName("CommonUI/GuideMessageDialog"));
            mMessageWindow = go1.GetComponent<GuideMessageDialog>();
        }
        // Position is an "x,y" integer string, so "120,-40" gives local position (120, -40, 0).
        // Extra parts are ignored, and non-integer text makes int.Parse throw.
        string[] strPosi = guildeInfo.Position.Split(',');
        mMessageWindow.cacheTrans.localPosition = new Vector3(int.Parse(strPosi[0]), int.Parse(strPosi[1]),0);
        NGUITools.SetActive(mMessageWindow.cacheGameObj, true);
        mMessageWindow.Set(guildeInfo.Title, guildeInfo.Tip);
    }

    private void OnClickModalTrue(GameObject go)
    {
        // Completes whatever step is current. The completion handler then hides the windows,
        // detaches this handler because the modal is active, and may advance the step.
        Notice.OnResponseGuildStepComplete.Fire(GuideCommon.iCurrentStep);
        bContinueStep = true;
    }

    /// <summary>
    /// 显示左边提示说明
    /// </summary>
    private void ShowLeftTipInfo(NewPlayerGuideInfo guildeInfo)
    {
        // Tips always turn the modal on, and no click handler is attached here.
        NGUITools.SetActive(mModal, true);

        // Created once and reused, like the dialog.
        if (mMessageTipLeft == null)
        {
            var go1 = NGUITools.AddChild(mParent, PrefabPool.instance.GetPrefabByKeyName("CommonUI/GuideMessageTipRight"));
            mMessageTipLeft = go1.GetComponent<GuideMessageTip>();
        }
        string[] strPosi = guildeInfo.Position.Split(',');
        mMessageTipLeft.cacheTrans.localPosition = new Vector3(int.Parse(strPosi[0]), int.Parse(strPosi[1]), 0);
        NGUITools.SetActive(mMessageTipLeft.cacheGameObj, true);
        mMessageTipLeft.Set(guildeInfo.Tip);
    }

    /// <summary>
    /// 显示右边提示说明
    /// </summary>
    private void ShowRightTipInfo(NewPlayerGuideInfo guildeInfo)
    {
        NGUITools.SetActive(mModal, true);

        // Created once and reused, like the other message views.
        if (mMessageTipRight == null)
        {
            var go1 = NGUITools.AddChild(mParent, PrefabPool.instance.GetPrefabByKeyName("CommonUI/GuideMessageTipLeft"));
            mMessageTipRight = go1.GetComponent<GuideMessageTip>();
        }

        string[] strPosi = guildeInfo.Position.Split(',');
        mMessageTipRight.cacheTrans.localPosition = new Vector3(int.Parse(strPosi[0]), int.Parse(strPosi[1]), 0);
        NGUITools.SetActive(mMessageTipRight.cacheGameObj, true);
        mMessageTipRight.Set(guildeInfo.Tip);
    }

}
