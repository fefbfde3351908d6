using UnityEngine;
using game_common.net_msg;

/// <summary>
/// The medal tooltip, added by name by TooltipLogicControl.ShowMedalItemTip to the
/// CommonUI/MedalToolTip prefab (ToolTipBinding) and given the medal (TimeData: type is the
/// MedalConfig id, time how many the player holds, 0 when not counted) through Set: its icon and
/// name, its description, and how it is won and what it gives.
/// </summary>
public class AccountMedalTip : DynamicComponent
{
    private UISprite dynamic_Icon;
    private UILabel dynamic_Name;
    private UILabel dynamic_Description1;
    private UILabel dynamic_Description2;

    public void Set(TimeData data)
    {
        if (!bInit)
        {
            Init();
        }
        MedalConfig medal = data != null ? MedalConfig.ReadConfigItem(data.type) : null;
        if (medal == null)
        {
            return;
        }
        if (dynamic_Icon != null)
        {
            dynamic_Icon.spriteName = "Medal/" + medal.Id;
        }
        PlayerRankItemDynamic.SetText(dynamic_Name, data.time > 0 ? string.Format("{0} x{1}", medal.Name, data.time) : medal.Name);
        PlayerRankItemDynamic.SetText(dynamic_Description1, medal.Description);
        PlayerRankItemDynamic.SetText(dynamic_Description2, string.Format("获得条件: {0}\n奖励: {1}", medal.Condition, medal.Reward));
    }
}
