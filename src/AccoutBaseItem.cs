/*
 * Shows one reward or bag entry as an icon plus a count. It picks the icon by index and reads the
 * count either from a DungeonPlayerInfo field, found by reflection, or from a BagData item. The
 * widgets are found in Awake. An optional double badge is cloned under this object and shown only
 * for the coin field when the first reward type is 1. When showZero is false, the whole entry is
 * hidden for counts of zero or below.
 */
using UnityEngine;
using System.Reflection;
using game_common.net_msg;

public class AccoutBaseItem : MonoBehaviour
{
    private UILabel mInfoValue;
    private UISprite mInfoSprite;
    private GameObject mDoubleSprite;
    /// <summary>
    /// Indexed with the same index as ProperName, so one index picks both the icon and the
    /// DungeonPlayerInfo field to read.
    /// </summary>
    private string[] spriteName = new string[] { 
        "Icon/CoinIcon", "Icon/GoldIcon", "Icon/EnergyIcon", "Icon/ScoreIcon"
    };

    private string[] ProperName = new string[]{
        "add_gold", "add_coin", "add_energy", "add_score"
    };

    /// <summary>
    /// Takes the label from this object or its children and the sprite from this object itself; if
    /// either is missing, both Set overloads return early and do nothing.
    /// </summary>
    void Awake()
    {
        mInfoValue = GetComponentInChildren<UILabel>();
        mInfoSprite = GetComponent<UISprite>();
    }

    /// <summary>
    /// index must be 0 to 3; on every call where obj is not null a double badge from obj replaces
    /// the earlier one.
    /// </summary>
    public void Set(int index, DungeonPlayerInfo dungeonPlayerInfo, bool showZero = true ,GameObject obj = null)
    {
        if (mInfoValue == null || mInfoSprite == null || dungeonPlayerInfo == null)
        {
            return;
        }
        mInfoSprite.spriteName = spriteName[index];
        if(obj != null)
        {
            if(mDoubleSprite != null)
            {
                NGUITools.SetActive(mDoubleSprite, false);
                Destroy(mDoubleSprite);
            }
            // The clone starts hidden; only the showZero branch below turns it on, and only for
            // the "add_coin" field.
            mDoubleSprite = NGUITools.AddChild(gameObject, obj);
            if(mDoubleSprite != null)
            {
                mDoubleSprite.transform.localPosition = new Vector3(25,15);
                NGUITools.SetActive(mDoubleSprite,false);
            }
        }
        // Type.GetField with no flags finds only public fields, so a name that is not public on
        // DungeonPlayerInfo leaves the icon changed but the count untouched.
        FieldInfo field = typeof(DungeonPlayerInfo).GetField(ProperName[index]);
        if (field == null)
            return;

        object fieldValue = field.GetValue(dungeonPlayerInfo);
        // The field value goes through its string form, so any type that prints as an integer
        // works; text that is not an integer throws FormatException.
        int count = int.Parse(fieldValue + string.Empty);
        bool isDouble = false;
        // Only the first entry of rewardtype is read; an empty list means no double reward.
        if (dungeonPlayerInfo.rewardtype.Count > 0)
        {
            isDouble = dungeonPlayerInfo.rewardtype[0] == 1;
        }
        // In this branch the label is still written while the object is hidden, and the double
        // badge keeps whatever state an earlier call left it in.
        if (!showZero)
        {
            if (count > 0)
            {
                NGUITools.SetActive(gameObject, true);
                mInfoValue.textValue = count;
            }
            else
            {
                NGUITools.SetActive(gameObject, false);
                mInfoValue.textValue = count;
            }
        }
        else
        {
            NGUITools.SetActive(gameObject, true);
            mInfoValue.textValue = count;
            // Example: rewardtype [1], index 1 ("add_coin"), badge present → badge shown; the same
            // data with index 0 ("add_gold") → badge hidden.
            if(isDouble && mDoubleSprite != null && ProperName[index].Equals("add_coin"))
            {
                NGUITools.SetActive(mDoubleSprite,true);
            }
            else if(mDoubleSprite != null)
            {
                NGUITools.SetActive(mDoubleSprite, false);
            }
        }
    }

    /// <summary>
    /// No null check is made on item. If no config is found for item.itemid, the atlas is still
    /// switched but the sprite name and colour keep their earlier values.
    /// </summary>
    public void Set(int index, BagData item, bool showZero = true)
    {
        if(mInfoSprite == null || mInfoValue == null)
        {
            return;
        }
        mInfoSprite.atlas = ProtypePool.instance.GetAtlas(ProtypePool.AtlasType.IconAtlas);
        ConsumeItemConfig consumeConfig = ConsumeItemConfig.ReadConfigItem(item.itemid);
        if (consumeConfig != null)
        {
            mInfoSprite.spriteName = string.Format("Icon/{0}", consumeConfig.ItemIcon);
            // ItemPriority is used directly as an index into GameUtil.TANK_LEVEL, so it must lie
            // within that array's range.
            NGUITools.ApplySpriteColor(mInfoSprite.gameObject, GameUtil.TANK_LEVEL[consumeConfig.ItemPriority]);
        }
        int count = item.num;
        if (!showZero)
        {
            if (count > 0)
            {
                NGUITools.SetActive(gameObject, true);
                mInfoValue.text = count.ToString();
            }
            else
            {
                NGUITools.SetActive(gameObject, false);
                mInfoValue.text = count.ToString();
            }
        }
        else
        {
            NGUITools.SetActive(gameObject, true);
            mInfoValue.text = count.ToString();
        }
    }
}
