/*
 * Fills a tank detail panel with name, combat value, level badge, property rows and, for regular
 * tanks, skill entries. Both Set overloads choose the source with TankManager.IsTankSuper. Super
 * tanks read TimeTankBaseInfo config. Other tanks read BlueprintTankBaseInfo plus their live
 * TankData when present.
 */
using System;
using UnityEngine;
using game_common.net_msg;

public class TankBaseProperty : MonoBehaviour
{
    [SerializeField]
	private UILabel Name;
	[SerializeField]
	private UISprite Level;
	[SerializeField]
	private UILabel Combat;
	[SerializeField]
	private PropertyItem[] Propertys;
	[SerializeField]
	private TankSkillItem[] Skills;

    public void Set(Tank kTank)
    {
		if (TankManager.instance.IsTankSuper(kTank.TankType))
		{
			SetTankSuper(kTank);
		}
		else
		{
			SetTank(kTank);
		}
    }

    public void Set(TankData kTankData)
    {

		// Null data, or a type TankManager returns no tank for, leaves the panel unchanged.
		if (kTankData == null)
		{
			return;
		}

		int iTankType = kTankData.type;

		Tank kTank = TankManager.instance.GetTankByType(iTankType);

		if (kTank == null)
		{
			return;
		}

		if (TankManager.instance.IsTankSuper(iTankType))
		{
			SetTankSuper(kTank);
		}

		else
		{
			SetTank(kTank);
		}

    }

	private void SetTank(Tank kTank)
	{
		int iTankType = kTank.TankType;

		BlueprintTankBaseInfo kBaseInfo = BlueprintTankBaseInfo.ReadConfigItem(iTankType);

		if (kBaseInfo == null)
		{
			return;
		}

		TankData kDataItem = kTank.TankData;
		Name.text = kBaseInfo.Name;

		if (kDataItem != null)
		{
			Combat.text = kDataItem.realfighting_value.ToString();
		}

		else
		{
			Combat.text = kBaseInfo.FightingRate.ToString();
		}

		if (Level != null)
		{

			if (kDataItem != null)
			{
				NGUITools.SetActive(Level.gameObject, true);
				// The badge follows quality, so quality 3 gives "Parts/TankLevel3"; the badge is
				// hidden when the tank has no data.
				Level.spriteName = string.Format("Parts/TankLevel{0}", kDataItem.quality);
			}

			else
			{
				NGUITools.SetActive(Level.gameObject, false);
			}
		}

		/****坦克属性值加载****/

		for (int i = 0; i < Propertys.Length; i++)
		{
			// Rows use 1-based property indexes: row 0 shows property 1.
			Propertys[i].SetProp(iTankType, i + 1);
		}

		/***坦克技能信息加载****/
		for (int i = 0; i < Skills.Length; i++)
		{
			// Skill slot i reads pool entry i, so the pool must hold at least as many entries as
			// Skills; null entries are skipped.
			SkillObject kSkillObject = SkillDataPool.SkillData[i];
			if (kSkillObject == null)
			{
				continue;
			}
			if (kDataItem != null)
			{
				// Type 1 receives the miss rate, and every other type receives the crit rate.
				if (kSkillObject.Type == 1)
				{
					kSkillObject.Value = kDataItem.miss_rate;
				}
				else
				{
					kSkillObject.Value = kDataItem.crit_rate;
				}
			}
			else
			{
				kSkillObject.Value = 0;
			}
			Skills[i].Set(kSkillObject);
		}
	}

	private void SetTankSuper(Tank kTank)
	{
		int iTankType = kTank.TankType;
		TimeTankBaseInfo kInfo = TimeTankBaseInfo.ReadConfigItem(iTankType);

		if (kInfo == null)
		{
			return;
		}
		Name.text = kInfo.Name;
		// Super tanks always show configured values and never update Skills.
		Combat.text = kInfo.FightingRate.ToString();

		if (Level != null)
		{
			NGUITools.SetActive(Level.gameObject, true);
			Level.spriteName = string.Format("Parts/TankLevel{0}", kInfo.Level);
		}

		/****坦克属性值加载****/
		
		for (int i = 0; i < Propertys.Length; i++)
		{
			Propertys[i].SetProp(iTankType, i + 1);
		}
	}
}
