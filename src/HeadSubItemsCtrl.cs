/*
 * Builds one row of head icons under a level label. A caller sets the label with SetLevel, adds
 * head types one at a time with AddHeadType, then calls Reposition so the grid lays out the new
 * children. Each icon is a clone of a hidden template and is locked when the player's level is
 * below the config's MinLevel.
 */
using UnityEngine;
using GameCacheConfig;




public class HeadSubItemsCtrl : DynamicComponent
{
    private UILabel LabelLevel;
    private UIGrid TableGrid;
    private GameObject ItemTemplate;

    private BetterList<HeadItem> m_kHeadItems;

    /// <summary>
    /// 初始化
    /// </summary>
    private void Awake()
    {
        BindingParams kComponent = GetComponent<BindingParams>();

        ItemTemplate = kComponent.Get<Transform>("ItemTemplate").gameObject;
        TableGrid = kComponent.Get<UIGrid>("TableGrid");
        LabelLevel = kComponent.Get<UILabel>("LabelLevel");

        NGUITools.SetActive(ItemTemplate, false);

        m_kHeadItems = new BetterList<HeadItem>();
    }

    public void SetLevel(int iLevel)
    {
        // Level 0 shows 1; any other value shows ten times it, e.g. 3 shows 30.
        if (iLevel == 0)
        {
            LabelLevel.text = "1";
        }
        else
        {
            LabelLevel.text = string.Format("{0}", iLevel * 10);
        }
    }

    public void AddHeadType(uint uiHeadType, uint uiSelHeadType, EventDelegate.Callback OnSelectionChange)
    {
        HeadTypeConfig conf = HeadTypeConfig.ReadConfigItem((int)uiHeadType);
        if (conf == null)
        {
            return;
        }

        // The template is active only while cloning, so the copy starts active and the template
        // stays hidden.
        NGUITools.SetActive(ItemTemplate, true);

        GameObject kGameObj = Instantiate(ItemTemplate) as GameObject;
       
        NGUITools.SetActive(ItemTemplate, false);

        kGameObj.name = string.Format("Item{0}", m_kHeadItems.size);
        kGameObj.transform.parent = TableGrid.transform;
        kGameObj.transform.localPosition = Vector3.zero;
        kGameObj.transform.localRotation = Quaternion.identity;
        kGameObj.transform.localScale = Vector3.one;


        UIToggle toggleComp = kGameObj.GetComponent<UIToggle>();
        EventDelegate.Add(toggleComp.onChange, OnSelectionChange);
        // Only the icon matching uiSelHeadType starts selected; the caller's callback receives
        // every change of every icon added here.
        if (uiHeadType == uiSelHeadType)
        {
            toggleComp.startsActive = true;
        }
        else
        {
            toggleComp.startsActive = false;
        }

        bool bUnlocked = true;
        // Example: player level 5 with MinLevel 10 gives a locked icon; level 10 or more unlocks
        // it.
        if (PlayerData.instance.playerInfo.level < conf.MinLevel)
        {
            bUnlocked = false;
        }

        HeadItem coolDownComp = kGameObj.GetComponent<HeadItem>();
        m_kHeadItems.Add(coolDownComp);
        coolDownComp.SetData(uiHeadType, conf.Image, bUnlocked);
    }

    public void Reposition()
    {
        TableGrid.Reposition();
    }
}
