/*
 * Declares private serialized references to the widgets of a player detail panel, filled in
 * through the Unity inspector. They cover the name, score and match statistics labels, level
 * progress, guild display, tank rows, name and info editors, action buttons, and head and VIP
 * sprites. Beyond an empty public constructor, it adds nothing to BindingParams.
 */
using UnityEngine;
public class PlayerDetailInfoBinding : BindingParams
{
    [SerializeField]
    private UILabel PlayerName;
    [SerializeField]
    private UILabel ScoreText;
    [SerializeField]
    private UILabel gameTimesText;
    [SerializeField]
    private UILabel killCountText;
    [SerializeField]
    private UILabel destroyCountText;
    [SerializeField]
    private UILabel winRateText;
    [SerializeField]
    private UISprite levelSprite;
    [SerializeField]
    private UIProgressBar levelProgress;
    [SerializeField]
    private UILabel levelExperience;
    [SerializeField]
    private UILabel levelNameText;
    [SerializeField]
    private UILabel levelText;
    [SerializeField]
    private UILabel guildNameText;
    [SerializeField]
    private UISprite guildSprite;
    [SerializeField]
    private UILabel infoText;
    /// <summary>
    /// Each row is a PlayerInfoTankItem, whose SetData hides the row for a null summary or a tank
    /// type with no config entry.
    /// </summary>
    [SerializeField]
    private PlayerInfoTankItem[] items;
    [SerializeField]
    private UILableSprite NameCost;
    [SerializeField]
    private GameObject ButtonEditor;
    [SerializeField]
    private UIButton ButtonVip;
    [SerializeField]
    private UIButton ButtonAdd;
    [SerializeField]
    private UIButton ButtonDelete;
    [SerializeField]
    private UIButton ButtonLegion;
    [SerializeField]
    private UIButton ButtonNoLegion;
    [SerializeField]
    private UICommonEditor EditorName;
    [SerializeField]
    private UICommonEditor EditorInfo;

    [SerializeField]
    private UIToggle ToggleChange;

    [SerializeField]
    private UISprite HeadIcon;
    [SerializeField]
    private UISprite VIPIcon;
    [SerializeField]
    private UILabel MedalInfo;
    [SerializeField]
    private UISprite HeadBound;
    [SerializeField]
    private UISprite HeadVIP;
    [SerializeField]
    private UIButton ButtonHeadIcon;
    public PlayerDetailInfoBinding()
    {
    }
}
