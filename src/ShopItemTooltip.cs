using UnityEngine;

/// <summary>
/// The shop's tooltip, added by name by TooltipLogicControl to the CommonUI/ShopNormalToolTip prefab
/// (Set with the tile's ShopInfo) and to CommonUI/ShopMonthToolTip (held down on the month card's
/// tile, Set with null: the month card row of GoldStoreConfig): the tile's icon, what it gives and
/// its price, as the tile shows them.
/// </summary>
public class ShopItemTooltip : DynamicComponent
{
    private UISprite dynamic_Icon;
    private UILabel dynamic_Name;
    private UILabel dynamic_Description1;

    public void Set(object shop)
    {
        if (!bInit)
        {
            Init();
        }
        ShopInfo info = shop as ShopInfo;
        if (info == null)
        {
            for (int i = 1; i <= GoldStoreConfig.Size && info == null; i++)
            {
                GoldStoreConfig config = GoldStoreConfig.ReadConfigItem(i);
                if (config != null && config.Month == 1)
                {
                    info = new ShopInfo() { Id = config.Type - 1, ReType = ShopType.Gold, Num = config.Gold, Cost = config.Money, Month = true };
                }
            }
        }
        if (info == null)
        {
            return;
        }
        if (dynamic_Icon != null)
        {
            dynamic_Icon.spriteName = (info.ReType == ShopType.Coin ? "Icon/ShopIcon" : "Icon/ShopCoin") + Mathf.Min(info.Id, 5);
        }
        PlayerRankItemDynamic.SetText(dynamic_Name, info.Month ? string.Format(StringUtil.SHOP_MONTH, info.Num) : "x" + info.Num);
        PlayerRankItemDynamic.SetText(dynamic_Description1, info.Cost.ToString());
    }
}
