/*
 * Drives the upgrade panel for one part of one tank blueprint. Set stores the tank type and part,
 * reads the blueprint levels, fills the name, description and icons, and passes the tank to the
 * part-item, overview and part-property widgets. UpdateMaterial caches the next upgrade's item,
 * needed and owned counts and coin cost in fields, and the click handler later reads them. Both
 * buttons share one handler, which checks max level, then materials, then coins before it sends
 * the upgrade request. A bag-refresh notice reruns UpdateMaterial while the panel is visible, and
 * mOldLevel lets a later Set detect a level rise and play the level-up effect.
 */
using UnityEngine;
using System;
using System.Reflection;
using game_config;
using game_common;

public class TankMakeview : BaseUIControl
{
	[SerializeField]
	UILabel TankName;

	[SerializeField]
	UILabel TankDescription;

	[SerializeField]
	UILableSprite UnlockCost;

	[SerializeField]
	UISprite PartIcon;

	[SerializeField]
	UISprite PartSelect;

	[SerializeField]
	UISprite TartgetIcon;

	[SerializeField]
	UIButton ButtonMakeTank;

	[SerializeField]
	UIButton ButtonUpgrade;

	[SerializeField]
	UILabel MaterialNum;

	[SerializeField]
	UILabel MaterialName;

	[SerializeField]
	TankPartItme PartItem;

	[SerializeField]
	TankOverviewProperty TankProperty;

	[SerializeField]
	TankPartProperty PartProperty;

	[SerializeField]
	UIToggle ToggleStrenght;

	[SerializeField]
	GameObject EffectLight;

	//记录显示五界面的坦克类型
	int mTankType;

	//记录当前的部位
	TankPartType mPartType;

	//记录下次强化需要消耗的道具配置
	ConsumeItemConfig mConsumeItem;

	//记录下次强化需要消耗的道具数量
	int iNeedNum;

	//记录当前拥有道具的数量
	int iHasNum;

	//记录强化需要的金币
	int iStrenghtCoin;

	//判断这个部位是否已经到达满级
	bool bIsMax;

	//记录之前的强化值，用于判断该部位是否完成强化
	int mOldLevel;

	void Awake()
	{
		base.Awake();
		EventDelegate.Add(ButtonMakeTank.onClick, OnClickMakeTankAction);
		EventDelegate.Add(ButtonUpgrade.onClick, OnClickUpgradePartAction);
		// The bag-refresh listener added here is paired with the Release of the same delegate in
		// OnDestroy.
		Notice.OnBagDataRefresh.Listen(OnBagItemUpdate);
	}

	void OnDestroy()
	{
		Notice.OnBagDataRefresh.Release(OnBagItemUpdate);
	}
	//强化零件
	void OnClickMakeTankAction()
	{
		// At max level mConsumeItem is null, so this check has to come before any use of it.
		if (bIsMax)
			return;
		//判断强化道具是否充足,不充足就跳转到主界面
		if (!PlayerData.instance.IsEnoughMaterial(mConsumeItem.ItemId, iNeedNum))
		{
			// The missing item may be craftable: its ConstituteConfig names a MixItem, and itemMix
			// stays 0 when there is no such config, which later rules out the mix dialog.
			ConstituteConfig consConfig = ConstituteConfig.ReadConfigItem(mConsumeItem.ItemId);
			int itemMix = 0;
			if (consConfig != null)
			{
				itemMix = consConfig.MixItem;
			}
			ConsumeItemConfig itemConfig = ConsumeItemConfig.ReadConfigItem(itemMix);
			ConstituteConfig constConfig = ConstituteConfig.ReadConfigItem(itemMix);
			if (constConfig != null && itemConfig != null)
			{
				string action = itemConfig.Action;
				// The mix item's Action is a comma-separated list, and mixing is offered only when
				// some entry is exactly "2". For example "1,2" enables it, while "" or ",2" does
				// not, because of the empty first entry.
				string[] action_param = action.Split(',');
				bool bCanMix = false;
				if (!String.IsNullOrEmpty(action) && !String.IsNullOrEmpty(action_param[0]))
				{
					for (int i = 0; i < action_param.Length; i++)
					{
						if (action_param[i] == "2")
						{
							bCanMix = true;
							break;
						}
					}
				}
				game_common.net_msg.BagData data = PlayerData.instance.GetBagItem(itemMix);
				// The mix dialog also needs a known item id and more than ConsumNum of the mix
				// item in the bag. The test is strictly greater, so holding exactly ConsumNum
				// falls through to the shop dialog.
				if (bCanMix && itemMix != 0 && data != null && data.num > constConfig.ConsumNum)
				{
					// In this dialog Ok jumps to the mission view and Cancel opens the mix window
					// for itemMix, and the return skips the shop dialog below.
					Dialog.ShowMessage(string.Format("强化所需的[00FF00]{0}[-]不足,\n可通过以下途径获得", mConsumeItem.ItemName), "系统提示", delegate (DialogState state)
					{
						if (state == DialogState.Ok)  //战斗
						{
							Notice.OnSwitchToView.Fire((int)HubPanel.HubView.MissionView);
							AudioManager.instance.Play("Hub_Click");
						}
						else if (state == DialogState.Cancel)    //合成
						{
							OnMixItem(itemMix);
						}
					}, "战斗", "合成");
					return;
				}
			}
			// This is the fallback when mixing is not offered: Cancel switches to the mission view
			// and Ok opens the shop on its DICE tab.
			Dialog.ShowMessage(string.Format("强化所需的[00FF00]{0}[-]不足,\n可通过以下途径获得", mConsumeItem.ItemName), "系统提示", delegate (DialogState state)
			{
				if (state == DialogState.Cancel)    //战斗
				{
					Notice.OnSwitchToView.Fire((int)HubPanel.HubView.MissionView);
					AudioManager.instance.Play("Hub_Click");
				}
				else if (state == DialogState.Ok)  //商城
				{
					Notice.OnShowShopView.Fire(true, (int)ShopPanel.SHOPTYPE.DICE);
					AudioManager.instance.Play("Hub_Click");
				}
			}, "商城", "战斗");
			return;
		}
		//判断是否可以强化
		if (PlayerData.instance.IsEnoughCoin(iStrenghtCoin))
		{
			Dialog.ShowWaiting(string.Empty);
			// A waiting dialog goes up first. The request carries the tank type, the part as an
			// int position, the cached item id and a count of one.
			SelvaVik.Client.ZalveLor.instance.SendMsg(new game_common.net_msg.MsgUpBlueprintQuality()
			{
				type = mTankType,
				pos = (int)mPartType,
				itemid = mConsumeItem.ItemId,
				num = 1
			});
			AudioManager.instance.Play("Eq_Strengthen");
		}
	}
	//显示合成界面
	void OnMixItem(int item)
	{
		// Builds the mix dialog from a prefab and attaches its logic component by class name. The
		// type is looked up through AssemblyManager first, otherwise the component is added by its
		// name string, and if that add yields null the existing component is fetched.
		GameObject viewObject = Instantiate(PrefabPool.instance.GetPrefabByKeyName("CommonUI/DialogMix")) as GameObject;
		GameUtil.RefreshShader(viewObject);
		String className = "BagItemMixLogic";
		Type type = AssemblyManager.Instance.GetClassTypeByName(className);
		System.Object logic = null;
		if (type != null)
		{
			logic = viewObject.AddComponent(type);
		}
		else
		{
			type = Type.GetType(className);
			logic = viewObject.AddComponent(className);
		}
		if (logic == null)
		{
			logic = viewObject.GetComponent(className);
		}
		type = logic.GetType();
		game_common.net_msg.BagData data = PlayerData.instance.GetBagItem(item);
		object[] parameters = new object[1] { data };
		// Set is invoked by reflection on whichever component was obtained, passing the bag entry
		// for the mix item.
		ReflectionUtil.InvokeMember(type, "Set", logic, parameters);
		Dialog.ShowWindow(viewObject, true, true, DialogFadeType.FromCenter, delegate (DialogState state)
		{
		}, false, true);
	}
	//强化零件
	void OnClickUpgradePartAction()
	{
		// The upgrade button shares the make-tank handler, so both buttons run the same checks and
		// send the same request.
		OnClickMakeTankAction();
	}
	//蓝图道具更新的时候要重新显示强化详情
	void OnBagItemUpdate()
	{
		// Only the material counts are refreshed, and only while the panel is visible; the other
		// widgets wait for the next Set.
		if (IsVisiable)
		{
			Tank kTank = TankManager.instance.GetTankByType(mTankType);
			if (kTank == null)
				return;
			UpdateMaterial(kTank, mPartType);
		}
	}
	//用于更新强化的材料和材料数量
	void UpdateMaterial(Tank tank, TankPartType type)
	{
		if (tank == null)
			return;
		// Each case reads the config row keyed by tank type * 100 + current part level and caches
		// its item, needed count, owned count and coin cost. For example, tank type 3 at level 2
		// reads row 302.
		game_common.net_msg.TankBlueprintData kData = tank.GetNetObject() as game_common.net_msg.TankBlueprintData;
		if (kData == null)
			return;
		int iLevel = 1;
		string sMaterialNumColor = "{0}";
		// bIsMax is reset on each call that gets past the null checks, so a part below
		// TANK_MAX_STRE clears a stale max flag. When a config row is missing, the previous call's
		// cached values remain.
		bIsMax = false;
		switch (type)
		{
			case TankPartType.PaoGuan:
				if (kData.level_damage < GameUtil.TANK_MAX_STRE)
				{
					UpDamageConfig config = UpDamageConfig.ReadConfigItem(tank.TankType * 100 + kData.level_damage);
					if (config != null)
					{
						mConsumeItem = ConsumeItemConfig.ReadConfigItem(config.RequireItem);
						iNeedNum = config.ItemNum;
						iHasNum = PlayerData.instance.HasBagItemNum(config.RequireItem);
						iStrenghtCoin = config.MakeCoin;
					}
				}
				else
				{
					// At max level the counts and cost are zeroed. The 0 <= 0 test below then
					// turns the light on briefly, and the null-item branch turns it off again.
					MaterialNum.text = string.Empty;
					MaterialName.text = string.Empty;
					iHasNum = 0;
					iNeedNum = 0;
					iStrenghtCoin = 0;
					bIsMax = true;
				}
				iLevel = kData.level_damage;
				break;
			case TankPartType.PaoTa:
				if (kData.level_reload_cd < GameUtil.TANK_MAX_STRE)
				{
					UpReloadConfig config = UpReloadConfig.ReadConfigItem(tank.TankType * 100 + kData.level_reload_cd);
					if (config != null)
					{
						mConsumeItem = ConsumeItemConfig.ReadConfigItem(config.RequireItem);
						iNeedNum = config.ItemNum;
						iHasNum = PlayerData.instance.HasBagItemNum(config.RequireItem);
						iStrenghtCoin = config.MakeCoin;
					}
				}
				else
				{
					MaterialNum.text = string.Empty;
					MaterialName.text = string.Empty;
					iHasNum = 0;
					iNeedNum = 0;
					iStrenghtCoin = 0;
					bIsMax = true;
				}
				iLevel = kData.level_reload_cd;
				break;
			case TankPartType.ZhuangJia:
				if (kData.level_maxhp < GameUtil.TANK_MAX_STRE)
				{
					UpMaxhpConfig config = UpMaxhpConfig.ReadConfigItem(tank.TankType * 100 + kData.level_maxhp);
					if (config != null)
					{
						mConsumeItem = ConsumeItemConfig.ReadConfigItem(config.RequireItem);
						iNeedNum = config.ItemNum;
						iHasNum = PlayerData.instance.HasBagItemNum(config.RequireItem);
						iStrenghtCoin = config.MakeCoin;
					}
				}
				else
				{
					MaterialNum.text = string.Empty;
					MaterialName.text = string.Empty;
					iHasNum = 0;
					iNeedNum = 0;
					iStrenghtCoin = 0;
					bIsMax = true;
				}
				iLevel = kData.level_maxhp;
				break;
			case TankPartType.YingQin:
				if (kData.level_speed_move < GameUtil.TANK_MAX_STRE)
				{
					UpSpeedMoveConfig config = UpSpeedMoveConfig.ReadConfigItem(tank.TankType * 100 + kData.level_speed_move);
					if (config != null)
					{
						mConsumeItem = ConsumeItemConfig.ReadConfigItem(config.RequireItem);
						iNeedNum = config.ItemNum;
						iHasNum = PlayerData.instance.HasBagItemNum(config.RequireItem);
						iStrenghtCoin = config.MakeCoin;
					}
				}
				else
				{
					MaterialNum.text = string.Empty;
					MaterialName.text = string.Empty;
					iHasNum = 0;
					iNeedNum = 0;
					iStrenghtCoin = 0;
					bIsMax = true;
				}
				iLevel = kData.level_speed_move;
				break;
		}
		// The click handler's bIsMax guard relies on this cleared item, and it is also what makes
		// the name label show the max text.
		if (bIsMax)
			mConsumeItem = null;
		PartSelect.spriteName = "Parts/PLevel" + iLevel.ToString();
		//如果数量足够，显示特效
		if (iNeedNum <= iHasNum)
		{
			NGUITools.SetActive(EffectLight, true);
			MaterialNum.effectStyle = UILabel.Effect.Outline;               
		}
		else
		{
			NGUITools.SetActive(EffectLight, false);
			// Short materials wrap the count in red NGUI color markup. For example, 2 owned of 5
			// needed renders "[FF0000]2/5[-]".
			sMaterialNumColor = "[FF0000]{0}[-]";
			MaterialNum.effectStyle = UILabel.Effect.None;  
		}
		MaterialNum.text = string.Format(sMaterialNumColor, iHasNum.ToString() + "/" + iNeedNum.ToString());
		if (mConsumeItem != null)
		{
			MaterialName.text = mConsumeItem.ItemName;
		}
		else
		{
			MaterialName.text = "强化 MAX";
			MaterialNum.text = string.Empty;
			NGUITools.SetActive(EffectLight, false);
		}
		// The coin label turns red only when playerInfo is loaded and the cost exceeds coinnum; an
		// exactly equal amount stays plain.
		if (PlayerData.instance.playerInfo != null && iStrenghtCoin > PlayerData.instance.playerInfo.coinnum)
		{
			sMaterialNumColor = "[FF0000]{0}[-]";
		}
		else
		{
			sMaterialNumColor = "{0}";
		}
		UnlockCost.text = string.Format(sMaterialNumColor, iStrenghtCoin.ToString());
		// The toggle stays on while the part can still be upgraded.
		ToggleStrenght.value = !bIsMax;
	}
	public void Set(int iTankType, TankPartType iPartType)
	{
		// The tank and part fields are overwritten before the null checks below. A failed lookup
		// therefore still changes which tank and part later refreshes and clicks use.
		TankPartType oldPartType = mPartType;
		mPartType = iPartType;
		int oldTankType = mTankType;
		mTankType = iTankType;

		Tank kTank = TankManager.instance.GetTankByType(mTankType);
		if (kTank == null)
			return;
		BlueprintTankBaseInfo config = kTank.GetConfig() as BlueprintTankBaseInfo;
		if (config == null)
			return;
		game_common.net_msg.TankBlueprintData kData = kTank.BlueprintData;
		if (kData == null)
			return;
		TankName.text = config.Name;
		EqInfo equipConfig = EqInfo.ReadConfigItem((int)mPartType);
		FieldInfo field = null;
		int upValue = 0;
		//更新强化材料信息
		UpdateMaterial(kTank, mPartType);
		//更新零件显示信息
		PartItem.Set(kData, mPartType);
		//更新整体属性
		TankProperty.Set(kTank, mPartType);
		//更新部位属性
		PartProperty.Set(kTank, mPartType);
		//零件详细描述
		int iLevel = 1;
		// The description comes from an EqInfo field named "P" plus the current level, read by
		// reflection; level 3, for example, reads field P3. At TANK_MAX_STRE no field is looked
		// up, so the max-level sentence is shown instead. upValue is the UpAttribute of the
		// current level's row.
		switch (mPartType)
		{
			case TankPartType.PaoGuan:
				if (kData.level_damage < GameUtil.TANK_MAX_STRE)
					field = typeof(EqInfo).GetField("P" + kData.level_damage);
				UpDamageConfig cfgDamage = UpDamageConfig.ReadConfigItem(mTankType * 100 + kData.level_damage);
				if (cfgDamage != null)
					upValue = cfgDamage.UpAttribute;
				iLevel = kData.level_damage;
				break;
			case TankPartType.ZhuangJia:
				if (kData.level_maxhp < GameUtil.TANK_MAX_STRE)
					field = typeof(EqInfo).GetField("P" + kData.level_maxhp);
				UpMaxhpConfig cfgMaxhp = UpMaxhpConfig.ReadConfigItem(mTankType * 100 + kData.level_maxhp);
				if (cfgMaxhp != null)
					upValue = cfgMaxhp.UpAttribute;
				iLevel = kData.level_maxhp;
				break;
			case TankPartType.YingQin:
				if (kData.level_speed_move < GameUtil.TANK_MAX_STRE)
					field = typeof(EqInfo).GetField("P" + kData.level_speed_move);
				UpSpeedMoveConfig cfgSpeed = UpSpeedMoveConfig.ReadConfigItem(mTankType * 100 + kData.level_speed_move);
				if (cfgSpeed != null)
					upValue = cfgSpeed.UpAttribute;
				iLevel = kData.level_speed_move;
				break;
			case TankPartType.PaoTa:
				if (kData.level_reload_cd < GameUtil.TANK_MAX_STRE)
					field = typeof(EqInfo).GetField("P" + kData.level_reload_cd);
				UpReloadConfig cfgReload = UpReloadConfig.ReadConfigItem(mTankType * 100 + kData.level_reload_cd);
				if (cfgReload != null)
					upValue = cfgReload.UpAttribute;
				iLevel = kData.level_reload_cd;
				break;
		}
		if (equipConfig != null && field != null)
		{
			// PropertyNameIndex is indexed by part type minus one.
			TankDescription.text = field.GetValue(equipConfig) + "[00FF00]( " +
				PropertyItem.PropertyNameIndex[(int)(mPartType - 1)] + "+" + upValue + ")[-]";
		}
		else
		{
			TankDescription.text = string.Format("部位[00FF00]{0}[-]已强化到最强性能.", Part.PART_NAME[(int)mPartType]);
		}

		PartIcon.spriteName = "Icon/Part" + ((int)mPartType).ToString();
		TartgetIcon.spriteName = "Parts/SPart" + ((int)mPartType).ToString();
		// The part level also serves as the index into TANK_LEVEL for the icon tint.
		PartIcon.color = GameUtil.TANK_LEVEL[iLevel];

		int value = GetTankPartLevel(kData);
		// The level-up effect plays only when this call shows the same tank and part as the
		// previous call and the level has risen since mOldLevel was stored. mOldLevel is then
		// updated, so the effect plays once per rise.
		if (oldTankType == mTankType && oldPartType == mPartType && mOldLevel < value)
		{
			EffectManager.instance.ShowTankLevelUp(mOldLevel, value);
		}
		mOldLevel = value;
	}
	/// <summary>
	/// Shows a floating "+ value" text effect in a per-part color, using the current level's
	/// UpAttribute. It first syncs mOldLevel to the current level, so a following Set on the same
	/// part sees no rise and skips the level-up effect.
	/// </summary>
	public void UpdateBlueprintInfo()
	{
		// mTankType is 0 until Set assigns it, and any non-positive type skips the effect.
		if (mTankType <= 0)
			return;
		Tank kTank = TankManager.instance.GetTankByType(mTankType);
		if (kTank == null)
			return;
		game_common.net_msg.TankBlueprintData kData = kTank.BlueprintData;
		if (kData == null)
			return;
		mOldLevel = GetTankPartLevel(kData);
		int upValue = 0;
		Color color = Color.white;
		int iPart = Mathf.Clamp((int)mPartType - 1, 0, 3);
		string path = "Parts/SEffect" + ((int)mPartType).ToString();
		switch (mPartType)
		{
			case TankPartType.PaoGuan:
				UpDamageConfig cfgDamage = UpDamageConfig.ReadConfigItem(mTankType * 100 + kData.level_damage);
				if (cfgDamage != null)
					upValue = cfgDamage.UpAttribute;
				color = new Color(224 / 255.0f, 126 / 255.0f, 0 / 255.0f, 255 / 255.0f);
				break;
			case TankPartType.ZhuangJia:
				UpMaxhpConfig cfgMaxhp = UpMaxhpConfig.ReadConfigItem(mTankType * 100 + kData.level_maxhp);
				if (cfgMaxhp != null)
					upValue = cfgMaxhp.UpAttribute;
				color = new Color(0 / 255.0f, 204 / 255.0f, 255 / 255.0f, 255 / 255.0f);
				break;
			case TankPartType.YingQin:
				UpSpeedMoveConfig cfgSpeed = UpSpeedMoveConfig.ReadConfigItem(mTankType * 100 + kData.level_speed_move);
				if (cfgSpeed != null)
					upValue = cfgSpeed.UpAttribute;
				color = new Color(0 / 255.0f, 255 / 255.0f, 72 / 255.0f, 255 / 255.0f);
				break;
			case TankPartType.PaoTa:
				UpReloadConfig cfgReload = UpReloadConfig.ReadConfigItem(mTankType * 100 + kData.level_reload_cd);
				if (cfgReload != null)
					upValue = cfgReload.UpAttribute;
				color = new Color(255 / 255.0f, 54 / 255.0f, 0 / 255.0f, 255 / 255.0f);
				break;
		}
		// No text is shown when the config row is missing or its UpAttribute is zero or negative.
		if (upValue > 0 && path != null)
		{
			EffectManager.instance.ShowTextEffect(path, string.Format("+ {0}", upValue), color);
		}
	}
	/// <summary>
	/// Maps the current part type to its level field on the blueprint, and any other part type
	/// yields 0.
	/// </summary>
	int GetTankPartLevel(game_common.net_msg.TankBlueprintData kData)
	{
		switch (mPartType)
		{
			case TankPartType.PaoGuan:
				return kData.level_damage;
			case TankPartType.ZhuangJia:
				return kData.level_maxhp;
			case TankPartType.PaoTa:
				return kData.level_reload_cd;
			case TankPartType.YingQin:
				return kData.level_speed_move;
		}
		return 0;
	}
}
