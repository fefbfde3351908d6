using UnityEngine;

/// <summary>
/// The bag item tooltip, added by name by TooltipLogicControl.ShowComsumeItemTip to its tip window
/// (CommonUI/ToolTip with its ToolTipBinding) and given the item's ConsumeItemConfig through Set: icon,
/// name in its quality colour, description and sell price; Extra shows for an item that can be used.
/// </summary>
public class BagpackTooltip : MonoBehaviour
{
    public void Set(object config)
    {
        ConsumeItemConfig item = config as ConsumeItemConfig;
        ToolTipBinding binding = GetComponent<ToolTipBinding>();
        if (item == null || binding == null) return;
        UISprite icon = binding.GetFieldByName("Icon") as UISprite;
        if (icon != null) icon.spriteName = "Icon/" + item.ItemIcon;
        UILabel name = binding.GetFieldByName("Name") as UILabel;
        if (name != null)
        {
            name.text = item.ItemName;
            name.color = GameUtil.TANK_LEVEL[item.ItemPriority];
        }
        UILabel desc = binding.GetFieldByName("Description1") as UILabel;
        if (desc != null) desc.text = item.ItemDesc;
        UILabel price = binding.GetFieldByName("Description2") as UILabel;
        if (price != null) price.text = item.Coin > 0 ? "出售单价: " + item.Coin + "军费" : "不可出售";
        GameObject extra = binding.GetFieldByName("Extra") as GameObject;
        NGUITools.SetActive(extra, !string.IsNullOrEmpty(item.Action) && System.Array.IndexOf(item.Action.Split(','), "1") >= 0);
    }
}
