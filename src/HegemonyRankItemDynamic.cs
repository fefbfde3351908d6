using UnityEngine;
using game_common.net_msg;

/// <summary>
/// One row of the hegemony ladder, added by name by HegemonyRankItem to a row carrying a
/// HegemonyRankItemBinding; HegemonyRankItem calls Set with the row's CommonListSummary, or with null
/// to clear it. A rank of 0 (the player is not on the ladder) reads 未上榜. A click on the row
/// (ClickObje) opens that player's profile.
/// </summary>
public class HegemonyRankItemDynamic : DynamicComponent
{
    private UISprite dynamic_RankIcon;
    private UILabel dynamic_RankText;
    private UISprite dynamic_Level;
    private UILabel dynamic_Name;
    private UILabel dynamic_Victory;
    private UILabel dynamic_DestroyTimes;
    private UILabel dynamic_Score;
    private GameObject dynamic_ClickObje;

    CommonListSummary mData;

    protected override void Init()
    {
        base.Init();
        if (dynamic_ClickObje != null)
        {
            UIEventListener.Get(dynamic_ClickObje).onClick = OnClickItem;
        }
    }

    public void Set(CommonListSummary data)
    {
        mData = data;
        PlayerRankItemDynamic.ShowRank(data != null ? data.rank : 0, dynamic_RankText, dynamic_RankIcon, null);
        if (data == null)
        {
            PlayerRankItemDynamic.SetText(dynamic_Name, string.Empty);
            PlayerRankItemDynamic.SetText(dynamic_Victory, string.Empty);
            PlayerRankItemDynamic.SetText(dynamic_DestroyTimes, string.Empty);
            PlayerRankItemDynamic.SetText(dynamic_Score, string.Empty);
            return;
        }
        if (data.rank <= 0)
        {
            PlayerRankItemDynamic.SetText(dynamic_RankText, "未上榜");
        }
        PlayerRankItemDynamic.SetText(dynamic_Name, data.name);
        PlayerRankItemDynamic.SetText(dynamic_Victory, data.win_count.ToString());
        PlayerRankItemDynamic.SetText(dynamic_DestroyTimes, data.destroy_count.ToString());
        PlayerRankItemDynamic.SetText(dynamic_Score, data.score.ToString());
        if (dynamic_Level != null)
        {
            dynamic_Level.spriteName = string.Format("Level/dj{0:000}", data.level);
        }
    }

    void OnClickItem(GameObject go)
    {
        if (mData == null || mData.playerid == 0 || PlayerInfoLogicController.onClickPlayerRankItem == null)
        {
            return;
        }
        AudioManager.instance.Play("checkboxf");
        PlayerInfoLogicController.onClickPlayerRankItem(mData.playerid);
    }
}
