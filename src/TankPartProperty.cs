/*
 * Shows progress toward the next level of one part: the part icon tinted by its current level, the
 * letter of the next level, and a progress bar with its percentage. Set reads the blueprint from
 * the tank and picks that part's level and progress counter.
 */
using UnityEngine;
using System;
using game_config;
using game_common;

public class TankPartProperty : MonoBehaviour
{
	//部位图标
	[SerializeField]
	UISprite PartIcon;

	//下一级名字
	[SerializeField]
	UILabel NextLevel;

	//进度条
	[SerializeField]
	UISlider Progress;

	//等级为完成度
	[SerializeField]
	UILabel ProgressText;

	public void Set(Tank tank, TankPartType type)
	{
		if (tank == null)
			return;
		game_common.net_msg.TankBlueprintData kData = tank.GetNetObject() as game_common.net_msg.TankBlueprintData;
		if (kData == null)
			return;
		PartIcon.spriteName = "Parts/Part" + ((int)(type)).ToString();

		int Level = 0;
		// Each case keys the config row by blueprint type * 100 + current level. The next level is
		// the current one plus one, and "--" is shown once that passes LevelList's eight entries.
		switch (type)
		{
			case TankPartType.PaoGuan:
				Level = kData.level_damage + 1;
				if (Level <= TankPartItme.LevelList.Length)
				{
					NextLevel.text = TankPartItme.PartLevelToString(Level);
				}
				else
				{
					NextLevel.text = "--";
				}
				UpDamageConfig config = UpDamageConfig.ReadConfigItem(kData.type * 100 + kData.level_damage);
				if (config != null && config.RequireNum != 0)
				{
					// The *10f and *0.1f cancel, so progress is the counter over RequireNum; 3 of
					// 10 gives 0.3. A missing row or a RequireNum of 0 shows a full bar instead of
					// dividing by zero.
					Progress.value = kData.update_damage*10f / config.RequireNum*0.1f;
				}
				else
					Progress.value = 1f;
				// The current level indexes TANK_LEVEL for the icon tint.
				NGUITools.ApplySpriteColor(PartIcon.gameObject, GameUtil.TANK_LEVEL[kData.level_damage]);
				break;
			case TankPartType.PaoTa:
				Level = kData.level_reload_cd + 1;
				if (Level <= TankPartItme.LevelList.Length)
				{
					NextLevel.text = TankPartItme.PartLevelToString(Level);
				}
				else
				{
					NextLevel.text = "--";
				}
				UpReloadConfig config1 = UpReloadConfig.ReadConfigItem(kData.type * 100 + kData.level_reload_cd);
				if (config1 != null && config1.RequireNum != 0)
				{
					Progress.value = kData.update_reload_cd*10f / config1.RequireNum*0.1f;
				}
				else
					Progress.value = 1f;
				NGUITools.ApplySpriteColor(PartIcon.gameObject, GameUtil.TANK_LEVEL[kData.level_reload_cd]);
				break;
			case TankPartType.ZhuangJia:
				Level = kData.level_maxhp + 1;
				if (Level <= TankPartItme.LevelList.Length)
				{
					NextLevel.text = TankPartItme.PartLevelToString(Level);
				}
				else
				{
					NextLevel.text = "--";
				}
				UpMaxhpConfig config2 = UpMaxhpConfig.ReadConfigItem(kData.type * 100 + kData.level_maxhp);
				if (config2 != null && config2.RequireNum != 0)
				{
					Progress.value = kData.update_maxhp*10f / config2.RequireNum*0.1f;
				}
				else
					Progress.value = 1f;
				NGUITools.ApplySpriteColor(PartIcon.gameObject, GameUtil.TANK_LEVEL[kData.level_maxhp]);
				break;
			case TankPartType.YingQin:
				Level = kData.level_speed_move + 1;
				if (Level <= TankPartItme.LevelList.Length)
				{
					NextLevel.text = TankPartItme.PartLevelToString(Level);
				}
				else
				{
					NextLevel.text = "--";
				}
				UpSpeedMoveConfig config3 = UpSpeedMoveConfig.ReadConfigItem(kData.type * 100 + kData.level_speed_move);
				if (config3 != null && config3.RequireNum != 0)
				{
					float value = kData.update_speed_move*10f / config3.RequireNum*0.1f;
					Progress.value = (float)value;
				}
				else
					Progress.value = 1f;
				NGUITools.ApplySpriteColor(PartIcon.gameObject, GameUtil.TANK_LEVEL[kData.level_speed_move]);
				break;
		}
		// The label shows the bar value as a percentage with two decimals, so 0.3 becomes
		// "30.00%".
		ProgressText.text = (Progress.value*100).ToString("0.00") + "%";
	}
}
