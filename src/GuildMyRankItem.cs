/*
 * Shows the local player's own guild row as one of three panels: guild details, a join prompt or a
 * no-guild notice. SetData compares a server guild summary with the guild name cached in
 * PlayerData. It then fills the detail widgets, falls back to ClearData, or leaves the row as it
 * was. ClearData picks the panel from the player's joinguild flag, and the guild button leads to
 * the legion view.
 */
using UnityEngine;
using game_common.net_msg;

public class GuildMyRankItem : MonoBehaviour
{
    /// <summary>
    /// Only one of these three panels is active at a time, because SetData and ClearData each set
    /// all three.
    /// </summary>
    [SerializeField]
    private GameObject JoinGuildObj;//加入军团
    [SerializeField]
    private GameObject GuildInfoObj;//军团信息
    [SerializeField]
    private GameObject NoGuildObj;//暂无军团信息

    [SerializeField]
    private UISprite guildIcon;
    [SerializeField]
    private UILabel guildNameText;
    [SerializeField]
    private UILabel guildMemberCountText;
    [SerializeField]
    private UILabel scoreText;
    [SerializeField]
    private UISprite leaderLevelIcon;
    [SerializeField]
    private UILabel leaderName;
    [SerializeField]
    private UILabel rankText;
    [SerializeField]
    private UISprite rankSprite;

    /// <summary>
    /// Fires the view switch only when the legion view is not already current; the click sound
    /// plays in both cases.
    /// </summary>
    public void OnClickGuildButton()
    {
        //不是军团界面需要切换到军团界面
        if (ViewManager.instance.ViewState != ViewManager.LEGION_VIEW)
        {
            Notice.OnSwitchToView.Fire(ViewManager.LEGION_VIEW);
        }
        AudioManager.instance.Play("checkboxf", false);
    }
    /// <summary>
    /// 判断军团信息并设置军团信息，或显示加入军团界面
    /// </summary>
    public void SetData(MsgResponseGuildSummary msg)
    {
        if (msg == null || PlayerData.instance.playerInfo == null)
        {
            return;
        }
        GuildSummary guildSummary = msg.data;
        // A missing summary clears the row only when the cached guild name is exactly the empty
        // string; a null name falls through to the next check and returns.
        if (guildSummary == null&&PlayerData.instance.playerInfo.guild_name==string.Empty)
        {
            //清空数据
            ClearData();
            return;
        }
        // When the summary disagrees with the cached guild name, whatever the row showed before
        // stays unchanged.
        if (guildSummary == null || guildSummary.name!=PlayerData.instance.playerInfo.guild_name)
        {
            //不一致，暂时屏蔽等后台更改
            return;
        }
        if (!string.IsNullOrEmpty(guildSummary.name))
        {
            JoinGuildObj.SetActive(false);
            GuildInfoObj.SetActive(true);
            NoGuildObj.SetActive(false);
            // The flag is zero-padded to three digits, so flag 7 gives "Icon/jthz007"; the leader
            // level icon follows the same pattern.
            guildIcon.spriteName = string.Format("Icon/jthz{0:000}", guildSummary.flag);
            guildNameText.text = guildSummary.name;
            scoreText.text = guildSummary.score.ToString();
            // For example, 5 online out of 30 members shows "5/30".
            guildMemberCountText.text = guildSummary.online_member + "/" + guildSummary.all_member;
            leaderLevelIcon.spriteName = string.Format("Level/dj{0:000}", guildSummary.president_level);
            leaderName.text = guildSummary.president_name;

            //前三显示排名图片
            if (guildSummary.cur_season_rank == 1)
            {
                rankText.gameObject.SetActive(false);
                rankSprite.gameObject.SetActive(true);
                rankSprite.spriteName = "Rank/Rank1";
            }
            else if (guildSummary.cur_season_rank == 2)
            {
                rankText.gameObject.SetActive(false);
                rankSprite.gameObject.SetActive(true);
                rankSprite.spriteName = "Rank/Rank2";
            }
            else if (guildSummary.cur_season_rank == 3)
            {
                rankText.gameObject.SetActive(false);
                rankSprite.gameObject.SetActive(true);
                rankSprite.spriteName = "Rank/Rank3";
            }
            else
            {
                rankSprite.gameObject.SetActive(false);
                rankText.gameObject.SetActive(true);
                rankText.text = guildSummary.cur_season_rank.ToString();
            }
        }
    }
    /// <summary>
    /// 清空军团数据,玩家未加入军团显示
    /// </summary>
    public void ClearData()
    {
        if (PlayerData.instance.playerInfo == null)
        {
            return;
        }
        //有的玩家已申请未加入军团
        if (PlayerData.instance.playerInfo.joinguild==0)
        {
            JoinGuildObj.SetActive(true);
            GuildInfoObj.SetActive(false);
            NoGuildObj.SetActive(false);
        }
        else
        {
            //未加入的玩家显示暂无军团
            JoinGuildObj.SetActive(false);
            GuildInfoObj.SetActive(false);
            NoGuildObj.SetActive(true);
        }
    }
}
