using game_common.net_msg;
using UnityEngine;

/// <summary>
/// The logic of the award dialog CommonUI/DialogAwardTank, added by name by
/// ArsenalBorderLogicControl.UpdateTankTempData when the server hands the player a tank: Set shows
/// the tank's name (from its blueprint or timed-tank table), its icon and its combat value.
/// </summary>
public class TankAwardLogic : MonoBehaviour
{
    public void Set(TankData tank)
    {
        if (tank == null)
        {
            return;
        }
        string name = string.Empty;
        BlueprintTankBaseInfo info = BlueprintTankBaseInfo.ReadConfigItem(tank.type);
        if (info != null)
        {
            name = info.Name;
        }
        else
        {
            TimeTankBaseInfo timeInfo = TimeTankBaseInfo.ReadConfigItem(tank.type);
            if (timeInfo != null)
            {
                name = timeInfo.Name;
            }
        }
        Transform part = transform.Find("Name");
        UILabel label = part != null ? part.GetComponent<UILabel>() : null;
        if (label != null)
        {
            label.text = name;
        }
        part = transform.Find("Combat");
        label = part != null ? part.GetComponent<UILabel>() : null;
        if (label != null)
        {
            label.text = tank.realfighting_value.ToString();
        }
        part = transform.Find("Icon");
        UISprite icon = part != null ? part.GetComponent<UISprite>() : null;
        if (icon != null)
        {
            icon.atlas = ProtypePool.instance.GetAtlas(ProtypePool.AtlasType.IconAtlas);
            icon.spriteName = "Icon/Tank_" + tank.type;
        }
    }
}
