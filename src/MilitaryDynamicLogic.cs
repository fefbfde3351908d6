using System.Reflection;
using UnityEngine;
using game_common.net_msg;

/// <summary>
/// The military screen's logic, added by name by MilitaryBorderLogicControl to the
/// CommonUI/MilitaryDynamic prefab (view 17) and called by it through reflection: Init on every
/// show, UpdateMilitary when the player's data changes. Each of MilitaryBindingParams.Propertys
/// (a MilitaryItemBinding) shows one military rank, from the player's own onward: its PlayerLevel
/// row's level and name (MainProperty; its PropertyBorder marks the player's current rank) and its
/// fuel cap, the fuel and the coins given on reaching it (SubProperty). The medals (the
/// MedalInfoItemBinding's InfoItems, each an AccountMedalBinding) show the MedalConfig rows in order;
/// a click on one opens its tooltip (TooltipLogicControl.ShowMedalItemTip).
/// </summary>
public class MilitaryDynamicLogic : DynamicComponent
{
    private GameObject[] dynamic_Propertys;

    MedalInfoItemBinding mMedals;

    static object Field(object owner, string name)
    {
        if (owner == null)
        {
            return null;
        }
        FieldInfo field = owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
        return field != null ? field.GetValue(owner) : null;
    }

    public new void Init()
    {
        if (!bInit)
        {
            base.Init();
        }
        if (mMedals == null)
        {
            mMedals = GetComponentInChildren<MedalInfoItemBinding>();
            InitMedals();
        }
        UpdateMilitary();
    }

    public void UpdateMilitary()
    {
        PlayerInfo info = PlayerData.instance.playerInfo;
        int level = info != null ? (int)info.level : 1;
        for (int i = 0; dynamic_Propertys != null && i < dynamic_Propertys.Length; i++)
        {
            PlayerLevel rank = PlayerLevel.ReadConfigItem(level + i);
            NGUITools.SetActive(dynamic_Propertys[i], rank != null);
            if (rank != null)
            {
                SetRank(dynamic_Propertys[i].GetComponent<MilitaryItemBinding>(), rank, i == 0);
            }
        }
    }

    static void SetRank(MilitaryItemBinding item, PlayerLevel rank, bool current)
    {
        if (item == null)
        {
            return;
        }
        GameObject main = item.GetFieldByName("MainProperty") as GameObject;
        MilitaryMainPropertyBinding mainBinding = main != null ? main.GetComponent<MilitaryMainPropertyBinding>() : null;
        PlayerRankItemDynamic.SetText(Field(mainBinding, "PropertyLevel") as UILabel, string.Format("Lv{0} {1}", rank.Level, rank.Name));
        UISprite border = Field(mainBinding, "PropertyBorder") as UISprite;
        if (border != null)
        {
            NGUITools.SetActive(border.gameObject, current);
        }

        string[] names = { "燃油上限", "升级恢复燃油", "升级奖励金币" };
        int[] values = { rank.Energy, rank.RecoverEnergy, rank.Money };
        GameObject[] subs = item.GetFieldByName("SubProperty") as GameObject[];
        for (int i = 0; subs != null && i < subs.Length; i++)
        {
            MilitarySubPropertyBinding sub = subs[i] != null ? subs[i].GetComponent<MilitarySubPropertyBinding>() : null;
            NGUITools.SetActive(subs[i], sub != null && i < names.Length);
            if (sub != null && i < names.Length)
            {
                PlayerRankItemDynamic.SetText(sub.GetFieldByName("PropertyName") as UILabel, names[i]);
                PlayerRankItemDynamic.SetText(sub.GetFieldByName("ProperrtValue") as UILabel, values[i].ToString());
            }
        }
    }

    void InitMedals()
    {
        GameObject[] items = mMedals != null ? mMedals.GetFieldByName("InfoItems") as GameObject[] : null;
        MedalConfig[] medals = MedalConfig.ToArray();
        for (int i = 0; items != null && i < items.Length; i++)
        {
            MedalConfig medal = medals != null && i < medals.Length ? medals[i] : null;
            NGUITools.SetActive(items[i], medal != null);
            AccountMedalBinding binding = items[i] != null ? items[i].GetComponent<AccountMedalBinding>() : null;
            if (medal == null || binding == null)
            {
                continue;
            }
            UISprite icon = binding.GetFieldByName("Icon") as UISprite;
            if (icon != null)
            {
                icon.spriteName = "Medal/" + medal.Id;
            }
            int id = medal.Id;
            UIEventListener.Get(items[i]).onClick = go => TooltipLogicControl.instance.ShowMedalItemTip(new TimeData() { type = id });
        }
    }
}
