using UnityEngine;

/// <summary>
/// The logic of the garage's confirm dialog (CommonUI/DialogComfirm), added by name by TankLockview,
/// TankSuperLockview and TimeBuyUpdater before an unlock or a purchase: Set shows the cost, the
/// question and a note, with the cost's icon after its price type (2 coin, otherwise diamonds, as
/// the callers' own checks read it); IsCheck tells whether the player ticked "don't ask again
/// today", which the caller keeps when the dialog is confirmed.
/// </summary>
public class TankOperateNotice : MonoBehaviour
{
    public void Set(int cost, string title, string content, int priceType)
    {
        UILableSprite price = Part<UILableSprite>("Cost");
        if (price != null)
        {
            price.text = cost.ToString();
        }
        UISprite icon = Part<UISprite>("CostType");
        if (icon != null)
        {
            icon.spriteName = priceType == 2 ? "Common/GoldSmall" : "Common/DiamondSmall";
        }
        UILabel label = Part<UILabel>("Title");
        if (label != null)
        {
            label.text = title;
        }
        label = Part<UILabel>("Content");
        if (label != null)
        {
            label.text = content;
        }
    }

    public bool IsCheck()
    {
        UIToggle check = Part<UIToggle>("Check");
        return check != null && check.value;
    }

    T Part<T>(string path) where T : Component
    {
        Transform part = transform.Find(path);
        return part != null ? part.GetComponent<T>() : null;
    }
}
