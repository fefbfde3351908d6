/*
 * Drives the garage panel for one tank type, which is either unlocked through a trial paid with
 * the unlock config's Gold or bought with the tank config's Coin, and slides an info panel and a
 * lock panel between two layouts. Set must run first: it stores the tank type and fills the
 * labels, costs, sprites and property rows. Every click handler then looks the Tank and its config
 * up again by that type. Unlock requests go through the UnlockBlueprint coroutine with an action
 * code, while buying sends MsgBuyTank directly. The detail layout state lives in bDetail and is
 * mirrored into the shared GarageConst.DetailShow, so the layout comes back when the view is shown
 * again.
 */
using UnityEngine;
using System.Collections;
//解锁试炼界面的操作
public class TankLockview : BaseUIControl
{
	/// <summary>
	/// Tank type stored by Set; every handler looks the tank up by this value, so a handler that
	/// runs before Set uses the default 0.
	/// </summary>
	private int m_iTankType;
	/// <summary>
	/// True while the panels sit in the detail layout (info panel at x 285, lock panel at x -170);
	/// only OnMoveDetailInfo and VisiableChange change it.
	/// </summary>
	private bool bDetail;
	[SerializeField] private UILabel LockCondition;//试炼条件
	[SerializeField] private UISlider LockProgress;//解锁条件进度
	[SerializeField] private UIButton UnLockCondition;//解锁试炼
	[SerializeField] private UIButton UnLockCondition2;//解锁试炼
	[SerializeField] private UIButton UnLockIndeDirect;//直接购买
	[SerializeField] private UIToggle ToggleButtonLock;//解锁按钮状态改变
	[SerializeField] private UILableSprite UnlockCost;//解锁金币
	[SerializeField] private UILabel LockProgressValue;//击杀数量
	[SerializeField] private TankBaseProperty TankProperty;//属性界面
	[SerializeField] private UILabel LockAndBuy;//解锁还是购买
	[SerializeField] private UISprite CostType;//消耗类型
	[SerializeField] private GameObject LockPanel;//解锁的界面
	[SerializeField] private GameObject EffectUnlock;
	[SerializeField] private GameObject EffectBreakLock;
	[SerializeField] private UISprite LockLeft;
	[SerializeField] private UISprite LockRight;
	[SerializeField] private PropertyItem[] Property;//属性列表
	[SerializeField] private GameObject InfoPanel;//切换的
	[SerializeField] private UIButton ButtonDetail;
	[SerializeField] private UILabel TankGrade;
	[SerializeField] private UIButton ButtonTry;//试驾
	[SerializeField] private UIButton ButtonGotoSuper;//前往超技能
	void Awake()
	{
        base.Awake();
		// Both trial buttons share one handler, so they behave identically.
		EventDelegate.Add(this.UnLockCondition.onClick, new EventDelegate.Callback(this.OnClickUnLockAction));
		EventDelegate.Add(this.UnLockCondition2.onClick, new EventDelegate.Callback(this.OnClickUnLockAction));
		EventDelegate.Add(this.UnLockIndeDirect.onClick, new EventDelegate.Callback(this.OnClickUnLockIndeDirect));

		EventDelegate.Add(this.ButtonDetail.onClick, new EventDelegate.Callback(this.OnClickDetailInfo));
		EventDelegate.Add(this.ButtonTry.onClick, new EventDelegate.Callback(this.OnClickTryTank));
		EventDelegate.Add(this.ButtonGotoSuper.onClick, new EventDelegate.Callback(this.OnClickGotoSuper));
	}
	/// <summary>
	/// 出战
	/// </summary>
	void OnClickTryTank()
	{
		// Set once the player ticks the checkbox in the dialog below; after that the trial request
		// is sent at once, with no dialog.
		bool noHint = LocalData.instance.GetBoolValue("Tank_Try_On");
		if(noHint)
		{
			game_common.net_msg.MsgRequestEnterDungeon req = new game_common.net_msg.MsgRequestEnterDungeon();
			// Battle type 3 with the tank type as the practice tank; the same request is built
			// again inside the dialog callback.
			req.battletype = 3;
			req.prac_tanktype = (uint)m_iTankType;
			SelvaVik.Client.ZalveLor.instance.SendMsg(req);
		}
		else
		{
			Dialog.ShowCheckMessage("试驾只用于体验指定坦克（R级+专属涂装），不扣除燃油、同时也无收益", "系统提示",
			(DialogState state, bool isCheck) => {
				if(state == DialogState.Ok)
				{
					if(isCheck)
					{
						LocalData.instance.SetBoolValue("Tank_Try_On", true);
					}
					game_common.net_msg.MsgRequestEnterDungeon req2 = new game_common.net_msg.MsgRequestEnterDungeon();
					req2.battletype = 3;
					req2.prac_tanktype = (uint)m_iTankType;
					SelvaVik.Client.ZalveLor.instance.SendMsg(req2);
				}
			}, "确定", "取消");
		}
	}
	void OnClickGotoSuper()
	{
		Dialog.ShowWaiting(string.Empty, 10);
		// Requests a tank info refresh with -1 and then switches the next view state, showing a
		// waiting dialog meanwhile.
		TankUpdater.UpdateTankInfo(-1);
		ViewManager.instance.ViewNextState = MonoState.STATE_GARAGE_COOPERATION;
		AudioManager.instance.Play("checkboxf");
	}
	void OnClickDetailInfo()
	{
		// The button is mirrored on x to point the other way, and DetailShow gets the new state
		// before the move so that VisiableChange restores it later.
		if (bDetail)
		{
			ButtonDetail.transform.localScale = Vector3.one;
		}
		else
		{
			ButtonDetail.transform.localScale = new Vector3(-1, 1, 1);
		}
		GarageConst.DetailShow = !bDetail;
		OnMoveDetailInfo();
	}
	void OnMoveDetailInfo()
	{
		Vector3 vInfoMoveFrom, vInfoMoveTo, vLockMoveFrom, vLockMoveTo;
		// The two branches use the same points with from and to swapped; e.g. with bDetail true
		// the info panel goes from 285 to 455 and the lock panel from -170 to 0. bDetail flips
		// only after both animations start, so the next call reverses the move.
		if (bDetail)
		{
			vInfoMoveFrom = new Vector3(285, 40, 0);
			vInfoMoveTo = new Vector3(455, 40, 0);
			vLockMoveFrom = new Vector3(-170, 0, 0);
			vLockMoveTo = new Vector3(0, 0, 0);
		}
		else
		{
			vInfoMoveTo = new Vector3(285, 40, 0);
			vInfoMoveFrom = new Vector3(455, 40, 0);
			vLockMoveTo = new Vector3(-170, 0, 0);
			vLockMoveFrom = new Vector3(0, 0, 0);
		}
		OnMoveAnimation(vInfoMoveFrom, vInfoMoveTo, InfoPanel);
		OnMoveAnimation(vLockMoveFrom, vLockMoveTo, LockPanel);
		bDetail = !bDetail;
	}
	protected override void VisiableChange(bool value)
	{
		// Snaps the panels into place without animation and copies DetailShow into bDetail, so the
		// next toggle starts from the layout the player last chose; hiding changes nothing.
		if (value)
		{
			if(!GarageConst.DetailShow)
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
	/// <summary>
	/// A new clip is built on each call, with ease-in-out curves over 0.3 s for x and y only, so z
	/// keeps its value; an Animation component is added the first time a panel is moved.
	/// </summary>
	void OnMoveAnimation(Vector3 vMoveFrom, Vector3 vMoveTo, GameObject go)
    {
        // create new animation clip
        AnimationClip clip = new AnimationClip();
        // 动画必须要清除缓存，不可以跳帧
        clip.ClearCurves();
        float fAnimationTime = 0.3f;
        float fAnimationSpeed = 0.3f;
        AnimationCurve localPositionX = AnimationCurve.EaseInOut(0.0f, vMoveFrom.x, fAnimationSpeed, vMoveTo.x);
        AnimationCurve localPositionY = AnimationCurve.EaseInOut(0.0f, vMoveFrom.y, fAnimationSpeed, vMoveTo.y);
        clip.SetCurve("", typeof(Transform), "localPosition.x", localPositionX);
        clip.SetCurve("", typeof(Transform), "localPosition.y", localPositionY);
        Animation ImageAnimation = go.GetComponent<Animation>();
        if (ImageAnimation == null)
            ImageAnimation = go.AddComponent<Animation>();
        ImageAnimation.AddClip(clip, "MoveInfoAnimation");
        go.GetComponent<Animation>().Play("MoveInfoAnimation");
	}
	void ResetView()
	{
		// Forcing bDetail to true makes the toggle below animate into the non-detail layout
		// whatever the current state; GarageConst.DetailShow is left unchanged.
		bDetail = true;
		ButtonDetail.transform.localScale = Vector3.one;
		OnMoveDetailInfo();
	}
	void OnClickUnLockAction()
	{
        Tank kTank = TankManager.instance.GetTankByType(m_iTankType);
        if (kTank == null) return;
        // Only a tank whose condition is met (IsLocked false) but which is still data-locked can
        // be trial-unlocked here, with action 2; unlike ActionTank, no gold check is made.
        if (!kTank.IsLocked && kTank.IsDataLocked)
        {
            Dialog.ShowWaiting(string.Empty, 10);
            StartCoroutine("UnlockBlueprint", 2);
        }
	}
	void OnClickUnLockIndeDirect()
	{
		// CheckLocalData returns false whenever it opens the confirm dialog, and the dialog's OK
		// calls ActionTank itself, so the action never runs twice.
		if (!CheckLocalData())
			return;
		ActionTank();
	}
    //坦克的解锁或者购买
	void ActionTank()
	{
		Tank kTank = TankManager.instance.GetTankByType(m_iTankType);
		if (kTank == null) return;
		BlueprintTankBaseInfo bpTankBaseInfo = kTank.GetConfig() as BlueprintTankBaseInfo;
		if (bpTankBaseInfo == null) return;
		// A data-locked tank is unlocked with gold and action 1; any other tank is bought with
		// coin and cost type 1. When funds are short, both branches do nothing.
		if (kTank.IsDataLocked)
		{
			// 试炼
			BlueprintUnLockConfig kUnlockConfig = BlueprintUnLockConfig.ReadConfigItem(bpTankBaseInfo.Unlock);
			if (kUnlockConfig == null) return;
			if (PlayerData.instance.IsEnoughGold(kUnlockConfig.Gold))
			{
				Dialog.ShowWaiting(string.Empty, 10);
				StartCoroutine("UnlockBlueprint", 1);
			}
		}
		else
		{
			// 购买
			if (PlayerData.instance.IsEnoughCoin(bpTankBaseInfo.Coin))
			{
				Dialog.ShowWaiting(string.Empty, 10);
				game_common.net_msg.MsgBuyTank msg = new game_common.net_msg.MsgBuyTank();
				msg.type = m_iTankType;
				msg.costtype = 1;
				SelvaVik.Client.ZalveLor.instance.SendMsg(msg);
                AudioManager.instance.Play("Buy_Signs");
                TankUpdater.UpdateTankUnlockInfo();
            }
		}
	}

	/// <summary>
	/// Started by name, so the action code travels as an object argument. The lock panel hides and
	/// the break-lock effect plays for 0.6 s before the request goes out; the waiting dialog is
	/// shown again after the delay.
	/// </summary>
	IEnumerator UnlockBlueprint(int iAction)
	{
		NGUITools.SetActive(EffectBreakLock, true);
        NGUITools.SetActive(LockPanel, false);
        AudioManager.instance.Play("UnlockTank");
        yield return new WaitForSeconds(0.6f);
		Dialog.ShowWaiting(string.Empty, 10);
		SelvaVik.Client.ZalveLor client = SelvaVik.Client.ZalveLor.instance;

        game_common.net_msg.MsgUnlockBlueprint lockmsg = new game_common.net_msg.MsgUnlockBlueprint();
        lockmsg.action = iAction;
        lockmsg.type = m_iTankType;

        client.SendMsg(lockmsg);
	}

	/// <summary>
	/// Public wrappers that expose the base class show and hide calls.
	/// </summary>
	public void Visiable()
	{
		base.Visiable();
	}

	public void UnVisiable()
	{
		base.UnVisiable();
	}

	public void Set(Garage tank)
	{
		m_iTankType = tank.Type;
		Tank kTank = TankManager.instance.GetTankByType(m_iTankType);
		// Any missing tank, config or unlock config ends Set early and leaves the previous labels
		// on screen.
		if (kTank == null) return;

		BlueprintTankBaseInfo bpTankBaseInfo = kTank.GetConfig() as BlueprintTankBaseInfo;
		if (bpTankBaseInfo == null) return;

		BlueprintUnLockConfig kUnlockConfig = BlueprintUnLockConfig.ReadConfigItem(bpTankBaseInfo.Unlock);
		if (kUnlockConfig == null) return;

		// Display > 0 decides both panels first, but the branches below override LockPanel: active
		// for a trial, inactive for a purchase.
		NGUITools.SetActive(LockPanel, bpTankBaseInfo.Display > 0);
		NGUITools.SetActive(InfoPanel, bpTankBaseInfo.Display > 0);
		NGUITools.SetActive(EffectBreakLock, false);

		// Turned into the NGUI red colour tag [FF0000]...[-] when the player cannot afford the
		// cost.
		string strColor = "{0}{1}";
		if (kTank.IsDataLocked)
		{
			NGUITools.SetActive(LockPanel, true);
			LockAndBuy.text = "解锁";
			CostType.spriteName = "Common/DiamondSmall";
			CostType.MakePixelPerfect();
			// The factors 1000 and 0.001 cancel, so the value is LockProgress / ConNum clamped to
			// 0..1; e.g. 3 of 10 gives 0.3.
			LockProgress.value = Mathf.Clamp01((kTank.LockProgress * 1000.0f) / (kUnlockConfig.ConNum) * 0.001f);
			LockProgressValue.text = string.Format("{0}/{1}", kTank.LockProgress, kUnlockConfig.ConNum);
			int iGold = kUnlockConfig.Gold;
			if (iGold > PlayerData.instance.playerInfo.goldnum)
			{
				strColor = "[FF0000]{0}{1}[-]";
			}
			// Amounts of 100000 or more are shown in units of ten thousand with integer division
			// plus the MONEY_WAN suffix, e.g. 125000 becomes 12 followed by the suffix; smaller
			// amounts are shown exactly.
			if (iGold >= 100000)
			{
				UnlockCost.text = string.Format(strColor, iGold / 10000, StringUtil.MONEY_WAN);
			}
			else
			{
				UnlockCost.text = string.Format(strColor, iGold, string.Empty);
			}
			// IsLocked false means the condition is reached, which sets the toggle on, shows the
			// unlock effect and uses the open lock sprites.
			if (!kTank.IsLocked)
			{
				LockCondition.text = kUnlockConfig.ItemName + "(达到)";
                ToggleButtonLock.value = true;
                NGUITools.SetActive(EffectUnlock, true);
                LockLeft.spriteName = "Tank/Lock2";
				LockRight.spriteName = "Tank/Lock5";
			}
			else
			{
				LockCondition.text = kUnlockConfig.ItemName + "(未达到)";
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
			LockAndBuy.text = "购买";
			CostType.spriteName = "Common/GoldSmall";
			CostType.MakePixelPerfect();
			int iCoin = bpTankBaseInfo.Coin;
			if (iCoin > PlayerData.instance.playerInfo.coinnum)
			{
				strColor = "[FF0000]{0}{1}[-]";
			}
			if (iCoin >= 100000)
			{
				UnlockCost.text =  string.Format(strColor, iCoin / 10000, StringUtil.MONEY_WAN);
			}
			else
			{
				UnlockCost.text =  string.Format(strColor, iCoin, string.Empty);
			}
		}
		TankProperty.Set(kTank);
		// 属性
		for (int i = 0; i < 6; i++)
		{
			// Six rows with property indexes 5 to 10, so Property needs at least six entries.
			Property[i].SetProp(m_iTankType, i + 5);
		}
		// 评分
		TankGrade.text = string.Format("[Lv{0}]", GameUtil.NumberFormat(bpTankBaseInfo.FightingValue));
	}

	bool CheckLocalData()
	{
		Tank kTank = TankManager.instance.GetTankByType(m_iTankType);
		if (kTank == null) return false;
		BlueprintTankBaseInfo bpTankBaseInfo = kTank.GetConfig() as BlueprintTankBaseInfo;
		if (bpTankBaseInfo == null) return false;
		BlueprintUnLockConfig kUnlockConfig = BlueprintUnLockConfig.ReadConfigItem(bpTankBaseInfo.Unlock);
		if (kUnlockConfig == null) return false;

		// The daily "don't ask again" flag is chosen by action: unlock for data-locked tanks, buy
		// for the rest.
		bool noHint = true;
		if (kTank.IsDataLocked)
		{
			noHint = LocalData.instance.GetDaylyValue("Tank_Unlock");
		}
		else
		{
			noHint = LocalData.instance.GetDaylyValue("Tank_Buy");
		}
		if (!noHint)
		{
			// The logic component is resolved by type lookup, then added by name, then fetched by
			// name, and every later call on it goes through reflection.
			GameObject go = GameObject.Instantiate(PrefabPool.instance.GetPrefabByKeyName("CommonUI/DialogComfirm")) as GameObject;
            string logicscriptName = "TankOperateNotice";
            GameUtil.RefreshShader(go);
            object objLogic = null;
            System.Type typeLogic = AssemblyManager.Instance.GetClassTypeByName(logicscriptName);
            if (typeLogic != null)
                objLogic = go.AddComponent(typeLogic);
            else
                objLogic = go.AddComponent(logicscriptName);
            if (objLogic == null)
                objLogic = go.GetComponent(logicscriptName);
            typeLogic = objLogic.GetType();

            object[] passObj = new object[] { }; ;
            if (kTank.IsDataLocked)
			{
                // Arguments to the dialog's Set are the cost, the title text with the tank name in
                // yellow, an empty string and mode 1 for unlock or 2 for purchase.
                passObj = new object[] { kUnlockConfig.Gold, string.Format("确认解锁坦克[FFFF00]{0}[-]", bpTankBaseInfo.Name), string.Empty, 1 };
            }
			else
			{
                passObj = new object[] { bpTankBaseInfo.Coin, string.Format("确认购买坦克[FFFF00]{0}[-]", bpTankBaseInfo.Name), string.Empty, 2 };
            }

            typeLogic.InvokeMember("Set", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.InvokeMethod, null, objLogic, passObj);
            Dialog.ShowWindow(go, true, true, DialogFadeType.FromCenter, (DialogState state) => {
				if(state == DialogState.Ok)
				{
                    // IsCheck is read at confirm time and saved as the daily flag for the matching
                    // action before ActionTank runs; IsDataLocked is checked again when OK is
                    // pressed, not when the dialog opened.
                    bool isCheck = (bool)typeLogic.InvokeMember("IsCheck", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.InvokeMethod, null, objLogic, null);
					if (kTank.IsDataLocked)
					{
						LocalData.instance.SetDailyValue("Tank_Unlock", isCheck);
					}
					else
					{
						LocalData.instance.SetDailyValue("Tank_Buy", isCheck);
					}
					ActionTank();
				}
			});
		}
		// The click sound plays on both paths, whether or not the dialog opened.
		AudioManager.instance.Play("checkboxf");
		return noHint;
	}
}
