/*
 * Fills one guild rank row from a GuildSummary. All text and rank display go through
 * PlayerRankItemDynamic's shared SetText and ShowRank helpers, and the icon sprites are picked by
 * number.
 */
using UnityEngine;
using game_common.net_msg;

/// <summary>
/// One row of the guild rank list, added by name by GuildRankItem to a row carrying a
/// GuidRankItemBinding; GuildRankItem calls Set with the row's GuildSummary, or with null to clear
/// it. A click on the row (clickObject) opens the guild's detail (GuildRankItem.OnClickItem).
/// </summary>
public class GuidRankItemDynamic : DynamicComponent
{
    private UISprite dynamic_guildIcon;
    private UILabel dynamic_guildNameText;
    private UILabel dynamic_guildMemberCountText;
    private UILabel dynamic_scoreText;
    private UISprite dynamic_leaderLevelIcon;
    private UILabel dynamic_leaderName;
    private UILabel dynamic_rankText;
    private UISprite dynamic_rankSprite;
    private GameObject dynamic_rankeffect;
    private GameObject dynamic_clickObject;

    protected override void Init()
    {
        base.Init();
        GuildRankItem item = GetComponent<GuildRankItem>();
        // The click is wired only when both the click object and a GuildRankItem on the same
        // object exist; otherwise the row does not react to taps.
        if (dynamic_clickObject != null && item != null)
        {
            UIEventListener.Get(dynamic_clickObject).onClick = go => item.OnClickItem();
        }
    }

    public void Set(GuildSummary data)
    {
        // A null entry blanks the four labels and shows rank 0, and leaves the two icon sprites
        // untouched.
        if (data == null)
        {
            PlayerRankItemDynamic.SetText(dynamic_guildNameText, string.Empty);
            PlayerRankItemDynamic.SetText(dynamic_guildMemberCountText, string.Empty);
            PlayerRankItemDynamic.SetText(dynamic_scoreText, string.Empty);
            PlayerRankItemDynamic.SetText(dynamic_leaderName, string.Empty);
            PlayerRankItemDynamic.ShowRank(0, dynamic_rankText, dynamic_rankSprite, dynamic_rankeffect);
            return;
        }
        PlayerRankItemDynamic.SetText(dynamic_guildNameText, data.name);
        // Shows online members over all members, e.g. 3 online of 20 reads "3/20".
        PlayerRankItemDynamic.SetText(dynamic_guildMemberCountText, data.online_member + "/" + data.all_member);
        PlayerRankItemDynamic.SetText(dynamic_scoreText, data.score.ToString());
        PlayerRankItemDynamic.SetText(dynamic_leaderName, data.president_name);
        if (dynamic_guildIcon != null)
        {
            // {0:000} pads to at least three digits: flag 7 gives "Icon/jthz007", and flag 1234
            // gives "Icon/jthz1234".
            dynamic_guildIcon.spriteName = string.Format("Icon/jthz{0:000}", data.flag);
        }
        if (dynamic_leaderLevelIcon != null)
        {
            // Same padding for the leader's level, e.g. 12 gives "Level/dj012".
            dynamic_leaderLevelIcon.spriteName = string.Format("Level/dj{0:000}", data.president_level);
        }
        // The rank shown is the current season's rank.
        PlayerRankItemDynamic.ShowRank(data.cur_season_rank, dynamic_rankText, dynamic_rankSprite, dynamic_rankeffect);
    }
}
