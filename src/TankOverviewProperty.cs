/*
 * Draws a tank's four stats as two diamond shapes and highlights the label of the selected part.
 * One diamond comes from the blueprint config values and the other from the tank's current data.
 * Set is called with a tank and a part. Clicking a stat name fires the same tank-select and
 * part-select notices that a part tile fires.
 */
using UnityEngine;
using System;
using game_common;
using game_config;

public class TankOverviewProperty : MonoBehaviour
{
	[SerializeField]
	DiamondSprite MaxValue;

	[SerializeField]
	DiamondSprite RealValue;

	[SerializeField]
	UILabel[] PropertyText;

	[SerializeField]
	UILabel TankLevel;

	[SerializeField]
	GameObject[] ButtonName;

	TankPartType mType;

	void Awake()
	{
		// Clicks are routed by GameObject name, so each button must be named "Name" followed by a
		// part type number.
		foreach (GameObject go in ButtonName)
		{
			if (go != null)
				UIEventListener.Get(go).onClick = OnClickPropertyName;
		}
	}

	void OnClickPropertyName(GameObject go)
	{
		// For example, a button named Name3 parses to part type 3, and any other suffix makes
		// int.Parse throw.
		int nType = int.Parse(go.name.Replace("Name", string.Empty));
		TankPartType type = (TankPartType)(nType);
		// The notices fire only when the clicked part differs from mType.
		if (type != mType)
		{
			Notice.OnSelectTank.Fire((int)type, PartType.Part);
			Notice.OnSelectSpecialPart.Fire(type);
		}
	}

	public void Set(Tank tank, TankPartType type)
	{
		if (tank == null)
			return;
		game_common.net_msg.TankBlueprintData kData = tank.GetNetObject() as game_common.net_msg.TankBlueprintData;
		if (kData == null)
			return;
		game_common.net_msg.TankData kTankData = TankManager.instance.GetTankDataByType(kData.type);
		BlueprintTankBaseInfo config = BlueprintTankBaseInfo.ReadConfigItem(kData.type);
		if (config == null || kTankData == null)
			return;
		string[] str;
		int config_value = 0;
		int data_value = 0;
		// Both vectors start at 85 per axis, but every component is overwritten below.
		Vector4 value = new Vector4(85f, 85f, 85f, 85f);
		Vector4 value1 = new Vector4(85f, 85f, 85f, 85f);
		// Each config stat is a comma-separated string, and its second entry is read. An axis
		// length is value * 85 / the stat's maximum, so 50 against a maximum of 100 gives 42.5.
		// The first vector uses config values, the second the tank's current values.
		str = config.SpeedMove.Split(',');
		config_value = int.Parse(str[1]);
		data_value = kTankData.speed_move;
		value.x = config_value * 85 * 100f / GameUtil.MAX_SPEEDMOVE * 0.01f;
		value1.x = data_value * 85 * 100f / GameUtil.MAX_SPEEDMOVE * 0.01f;

		str = config.ReloadCd.Split(',');
		config_value = int.Parse(str[1]);
		data_value = kTankData.reload_cd;
		value.y = config_value * 85 * 100f / GameUtil.MAX_RELOADCD * 0.01f;
		value1.y = data_value * 85 * 100f / GameUtil.MAX_RELOADCD * 0.01f;

		str = config.MaxHp.Split(',');
		config_value = int.Parse(str[1]);
		data_value = kTankData.maxhp;
		value.z = config_value * 85 * 100f / GameUtil.MAX_HP * 0.01f;
		value1.z = data_value * 85 * 100f / GameUtil.MAX_HP * 0.01f;

		str = config.Damage.Split(',');
		config_value = int.Parse(str[1]);
		data_value = kTankData.damage;
		value.w = config_value * 85 * 100f / GameUtil.MAX_DAMAGE * 0.01f;
		value1.w = data_value * 85 * 100f / GameUtil.MAX_DAMAGE * 0.01f;

		MaxValue.SetRect = value;
		RealValue.SetRect = value1;

		// quality indexes TANK_LEVEL_S directly.
		TankLevel.text = GameUtil.TANK_LEVEL_S[kTankData.quality];
		// The selected part's label takes the highlight color and the other three the plain color.
		// PropertyText needs at least four labels, in the order PaoGuan, ZhuangJia, YingQin, PaoTa
		// to match the cases.
		switch (type)
		{
			case TankPartType.PaoGuan:
				PropertyText[0].color = new Color(254 / 255.0f, 190 / 255.0f, 83 / 255.0f);
				PropertyText[1].color = new Color(147 / 255.0f, 203 / 255.0f, 218.0f / 255.0f);
				PropertyText[2].color = new Color(147 / 255.0f, 203 / 255.0f, 218.0f / 255.0f);
				PropertyText[3].color = new Color(147 / 255.0f, 203 / 255.0f, 218.0f / 255.0f);
				break;
			case TankPartType.ZhuangJia:
				PropertyText[0].color = new Color(147 / 255.0f, 203 / 255.0f, 218.0f / 255.0f);
				PropertyText[1].color = new Color(254 / 255.0f, 190 / 255.0f, 83 / 255.0f);
				PropertyText[2].color = new Color(147 / 255.0f, 203 / 255.0f, 218.0f / 255.0f);
				PropertyText[3].color = new Color(147 / 255.0f, 203 / 255.0f, 218.0f / 255.0f);
				break;
			case TankPartType.YingQin:
				PropertyText[0].color = new Color(147 / 255.0f, 203 / 255.0f, 218.0f / 255.0f);
				PropertyText[1].color = new Color(147 / 255.0f, 203 / 255.0f, 218.0f / 255.0f);
				PropertyText[2].color = new Color(254 / 255.0f, 190 / 255.0f, 83 / 255.0f);
				PropertyText[3].color = new Color(147 / 255.0f, 203 / 255.0f, 218.0f / 255.0f);
				break;
			case TankPartType.PaoTa:
				PropertyText[0].color = new Color(147 / 255.0f, 203 / 255.0f, 218.0f / 255.0f);
				PropertyText[1].color = new Color(147 / 255.0f, 203 / 255.0f, 218.0f / 255.0f);
				PropertyText[2].color = new Color(147 / 255.0f, 203 / 255.0f, 218.0f / 255.0f);
				PropertyText[3].color = new Color(254 / 255.0f, 190 / 255.0f, 83 / 255.0f);
				break;
		}
	}
}
