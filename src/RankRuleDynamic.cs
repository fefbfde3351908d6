using UnityEngine;

/// <summary>
/// The award rules of a rank list, added by name by PlayerMyRankItem to the CommonUI/RankAwardDialog
/// prefab (RankRuleBinding) and given the list's tab index (1 day, 2 week, 3 season) through Set:
/// the title names the list's period, and RankAward[i] reads the award of the i-th band of
/// StringUtil.RANK_AWARD (ranks 1, 2, 3, 4-100, 101-2000, the rest).
/// </summary>
public class RankRuleDynamic : DynamicComponent
{
    private UILabel dynamic_Titlel;
    private UILabel[] dynamic_RankAward;

    static readonly string[] Bands = { "第1名", "第2名", "第3名", "第4-100名", "第101-2000名", "2000名以后" };

    public void Set(int index)
    {
        if (!bInit)
        {
            Init();
        }
        int row = Mathf.Clamp(index, 1, StringUtil.RANK_PERIOD.Length) - 1;
        PlayerRankItemDynamic.SetText(dynamic_Titlel, StringUtil.RANK_PERIOD[row]);
        for (int i = 0; dynamic_RankAward != null && i < dynamic_RankAward.Length && i < Bands.Length; i++)
        {
            int award = StringUtil.RANK_AWARD[row, i];
            string amount = (i == 3 || i == 4) ? string.Format("{0}×(2100-名次)", award) : award.ToString();
            PlayerRankItemDynamic.SetText(dynamic_RankAward[i], Bands[i] + ": " + amount);
        }
    }
}
