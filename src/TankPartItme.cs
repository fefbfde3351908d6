/*
 * Renders one part tile. From a blueprint and a part it shows the level letter, part name and
 * level sprite, and it toggles effects for max level and for whether the upgrade item count is
 * met. It stores the part and blueprint so that a later click can fire the tank-select and
 * part-select notices. PartLevelToString and LevelList are shared with the part-property widget to
 * turn levels into letter grades.
 */
using UnityEngine;
using System;
using game_config;
using game_common;

public class TankPartItme : MonoBehaviour {
	
	//强化等级描述
	[SerializeField]
	UILabel Level;

	//强化进度条
	[SerializeField]
	UISlider Progress;

	//部位图标
	[SerializeField]
	UISprite PartSprite;

	//部位名字
	[SerializeField]
	UILabel PartName;

	//零件强化特效
	[SerializeField]
	GameObject Effect;

	//零件道具充足
	[SerializeField]
	GameObject EffectEnough;

	//零件道具不足
	[SerializeField]
	GameObject EffectNotEnough;

	TankPartType mType;

	game_common.net_msg.TankBlueprintData mBlueprintData;

	public static string[] LevelList = new string[8] { "D", "C", "B", "A", "S", "SS", "SSS", "R" };

	void Awake()
	{
	}
	public void Set(game_common.net_msg.TankBlueprintData blueprintData, TankPartType type)
	{
		int iLevel = 1;
		int iNeedNum = 0;
		int iHasNum = 0;
		if (blueprintData == null)
			return;
		ConsumeItemConfig _itemConfig = null;
		// Each case reads the row keyed by blueprint type * 100 + that part's level and counts the
		// owned items. When the row is missing, both counts stay 0, which counts as enough.
		switch (type)
		{
			case TankPartType.PaoGuan:
				Level.text = PartLevelToString(blueprintData.level_damage);
				UpDamageConfig config = UpDamageConfig.ReadConfigItem(blueprintData.type * 100 + blueprintData.level_damage);
				Progress.value = 0f;
				if (config != null)
				{
					_itemConfig = ConsumeItemConfig.ReadConfigItem(config.RequireItem);
					iNeedNum = config.ItemNum;
					iHasNum = PlayerData.instance.HasBagItemNum(config.RequireItem);
				}
				iLevel = blueprintData.level_damage;
				PartName.text = Part.PART_NAME[(int)TankPartType.PaoGuan];
				break;
			case TankPartType.PaoTa:
				Level.text = PartLevelToString(blueprintData.level_reload_cd);
				UpReloadConfig config1 = UpReloadConfig.ReadConfigItem(blueprintData.type * 100 + blueprintData.level_reload_cd);
				Progress.value = 0f;
				if (config1 != null)
				{
					_itemConfig = ConsumeItemConfig.ReadConfigItem(config1.RequireItem);
					iNeedNum = config1.ItemNum;
					iHasNum = PlayerData.instance.HasBagItemNum(config1.RequireItem);
				}
				iLevel = blueprintData.level_reload_cd;
				PartName.text = Part.PART_NAME[(int)TankPartType.PaoTa];
				break;
			case TankPartType.ZhuangJia:
				Level.text = PartLevelToString(blueprintData.level_maxhp);
				UpMaxhpConfig config2 = UpMaxhpConfig.ReadConfigItem(blueprintData.type * 100 + blueprintData.level_maxhp);
				Progress.value = 0f;
				if (config2 != null)
				{
					_itemConfig = ConsumeItemConfig.ReadConfigItem(config2.RequireItem);
					iNeedNum = config2.ItemNum;
					iHasNum = PlayerData.instance.HasBagItemNum(config2.RequireItem);
				}
				iLevel = blueprintData.level_maxhp;
				PartName.text = Part.PART_NAME[(int)TankPartType.ZhuangJia];
				break;
			case TankPartType.YingQin:
				Level.text = PartLevelToString(blueprintData.level_speed_move);
				UpSpeedMoveConfig config3 = UpSpeedMoveConfig.ReadConfigItem(blueprintData.type * 100 + blueprintData.level_speed_move);
				Progress.value = 0f;
				if (config3 != null)
				{
					_itemConfig = ConsumeItemConfig.ReadConfigItem(config3.RequireItem);
					iNeedNum = config3.ItemNum;
					iHasNum = PlayerData.instance.HasBagItemNum(config3.RequireItem);
				}
				iLevel = blueprintData.level_speed_move;
				PartName.text = Part.PART_NAME[(int)TankPartType.YingQin];
				break;
		}
		// Part and blueprint are stored only after a non-null blueprint arrives, so OnClick does
		// nothing until one Set has succeeded.
		mType = type;
		mBlueprintData = blueprintData;
		PartSprite.spriteName = "Parts/Level" + iLevel.ToString();
		// Levels above 7 show the Effect object and hide both count effects. Levels up to 7 show
		// one of the two by comparing owned to needed; for example, 3 owned of 5 needed shows
		// EffectNotEnough.
		if (iLevel > 7)
			NGUITools.SetActive(Effect, true);
		else
			NGUITools.SetActive(Effect, false);
		// The two count effects are optional and are only touched when both are assigned.
		if (EffectEnough != null && EffectNotEnough != null)
		{
			if (iLevel <= 7)
			{
				if (iNeedNum <= iHasNum)
				{
					NGUITools.SetActive(EffectEnough, true);
					NGUITools.SetActive(EffectNotEnough, false);
				}
				else
				{
					NGUITools.SetActive(EffectEnough, false);
					NGUITools.SetActive(EffectNotEnough, true);
				}
			}
			else
			{
				NGUITools.SetActive(EffectEnough, false);
				NGUITools.SetActive(EffectNotEnough, false);
			}
		}
	}
	void OnClick()
	{
		if (mBlueprintData != null)
		{
			AudioManager.instance.Play("select");
			Notice.OnSelectTank.Fire((int)mType, PartType.Part);
			Notice.OnSelectSpecialPart.Fire(mType);
		}
	}
	/// <summary>
	/// Clamps the level to 1..8 and returns LevelList[level - 1], so 0 or below gives "D" and 9 or
	/// above gives "R".
	/// </summary>
	public static string PartLevelToString(int Level)
	{
		Level = Mathf.Clamp(Level, 1, 8);
		return LevelList[Level - 1];
	}
}
