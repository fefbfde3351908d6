using UnityEngine;
using game_common.net_msg;

/// <summary>
/// One row of the player rank list, added by name by PlayerRankItem to a row carrying a
/// PlayerRankItemBinding; PlayerRankItem calls Set with the row's CommonListSummary, or with null to
/// clear it. A click on the row (ClickObject) opens that player's profile
/// (PlayerInfoLogicController.onClickPlayerRankItem).
/// </summary>
public class PlayerRankItemDynamic : DynamicComponent
{
    private UILabel dynamic_playerNameText;
    private UISprite dynamic_playerLevelSprite;
    private UILabel dynamic_scoreText;
    private UILabel dynamic_rankText;
    private UISprite dynamic_rankSprite;
    private UISprite dynamic_guildIcon;
    private UILabel dynamic_guildNameText;
    private GameObject dynamic_ClickObject;
    private GameObject dynamic_rankeffect;

    CommonListSummary mData;

    protected override void Init()
    {
        base.Init();
        if (dynamic_ClickObject != null)
        {
            UIEventListener.Get(dynamic_ClickObject).onClick = OnClickItem;
        }
    }

    public void Set(CommonListSummary data)
    {
        mData = data;
        if (data == null)
        {
            SetText(dynamic_playerNameText, string.Empty);
            SetText(dynamic_scoreText, string.Empty);
            SetText(dynamic_guildNameText, string.Empty);
            ShowRank(0, dynamic_rankText, dynamic_rankSprite, dynamic_rankeffect);
            return;
        }
        SetText(dynamic_playerNameText, data.name);
        SetText(dynamic_scoreText, data.score.ToString());
        SetText(dynamic_guildNameText, data.guild_name);
        if (dynamic_playerLevelSprite != null)
        {
            dynamic_playerLevelSprite.spriteName = string.Format("Level/dj{0:000}", data.level);
        }
        if (dynamic_guildIcon != null)
        {
            NGUITools.SetActive(dynamic_guildIcon.gameObject, !string.IsNullOrEmpty(data.guild_name));
            dynamic_guildIcon.spriteName = string.Format("Icon/jthz{0:000}", data.guild_flag);
        }
        ShowRank(data.rank, dynamic_rankText, dynamic_rankSprite, dynamic_rankeffect);
    }

    void OnClickItem(GameObject go)
    {
        if (mData == null || PlayerInfoLogicController.onClickPlayerRankItem == null)
        {
            return;
        }
        AudioManager.instance.Play("checkboxf");
        PlayerInfoLogicController.onClickPlayerRankItem(mData.playerid);
    }

    public static void SetText(UILabel label, string text)
    {
        if (label != null)
        {
            label.text = text;
        }
    }

    /// <summary>Ranks 1 to 3 show the medal sprite Rank/Rank&lt;n&gt; and the effect, the others their number (none for 0).</summary>
    public static void ShowRank(int rank, UILabel text, UISprite sprite, GameObject effect)
    {
        bool top = rank >= 1 && rank <= 3;
        if (sprite != null)
        {
            NGUITools.SetActive(sprite.gameObject, top);
            sprite.spriteName = top ? "Rank/Rank" + rank : sprite.spriteName;
        }
        if (text != null)
        {
            NGUITools.SetActive(text.gameObject, !top);
            text.text = rank > 0 ? rank.ToString() : string.Empty;
        }
        if (effect != null)
        {
            NGUITools.SetActive(effect, top);
        }
    }
}
