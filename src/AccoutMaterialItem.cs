/*
 * Shows one material entry as a count label and an icon tinted by the item's priority, or hides
 * both when no config is given.
 */
using UnityEngine;

public class AccoutMaterialItem : MonoBehaviour {

    [SerializeField] UISprite ItemIcon;
    [SerializeField] UILabel ItemNum;

	public void Set(string materialNum, ConsumeItemConfig configItem=null)
	{
        // Returns silently when either serialized reference is unassigned.
        if (ItemNum == null || ItemIcon == null)
        {
            return;
        }

        if(configItem == null)
        {
            NGUITools.SetActive(ItemIcon.gameObject, false);
            NGUITools.SetActive(ItemNum.gameObject, false);
            return;
        }
        NGUITools.SetActive(ItemIcon.gameObject, true);
        NGUITools.SetActive(ItemNum.gameObject, true);

        ItemNum.text = materialNum;

        if (configItem != null)
        {
            ItemIcon.spriteName = string.Format("Icon/Part{0}", configItem.ItemIcon);
            // ItemPriority indexes GameUtil.TANK_LEVEL directly, so it must lie within that
            // array's range.
            NGUITools.ApplySpriteColor(ItemIcon.gameObject, GameUtil.TANK_LEVEL[configItem.ItemPriority]);
        }
	}
}
