/*
 * Fills one tank row from a TankSummary, looking up the tank's name and icon in the
 * BlueprintTankBaseInfo config. The row is hidden for a null summary or a type with no config
 * entry.
 */
using UnityEngine;

public class PlayerInfoTankItem : MonoBehaviour
{
    [SerializeField]
    private UILabel tankName;

    [SerializeField]
    private UISprite tankIcon;

    [SerializeField]
    private UILabel tankFightingValue;

    [SerializeField]
    private UISprite tankQualityIcon;

    public void SetData(game_common.net_msg.TankSummary data)
    {
        if (data == null)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            // Fighting value and quality icon are written before the config check, so they are set
            // even when the row ends up hidden; quality 3 gives "Parts/TankLevel3".
            BlueprintTankBaseInfo tankBase = BlueprintTankBaseInfo.ReadConfigItem(data.type);
            tankFightingValue.text = data.realfighting_value.ToString();
            tankQualityIcon.spriteName = "Parts/TankLevel" + data.quality;

            if (tankBase != null)
            {
                this.gameObject.SetActive(true);
                tankName.text = tankBase.Name;
                tankIcon.spriteName = "Icon/Tank_" + tankBase.Type;
                // Resizes the icon widget to the sprite's native pixel size.
                tankIcon.MakePixelPerfect();
            }
            else
            {
                this.gameObject.SetActive(false);
            }
        }
    }
}
