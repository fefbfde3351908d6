/*
 * Declares private serialized references to the widgets of one guild ranking row. They are filled
 * in through the Unity inspector, and the class adds no methods to what BindingParams supplies.
 */
using UnityEngine;

public class GuidRankItemBinding : BindingParams
{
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
    [SerializeField]
    private GameObject rankeffect;
    [SerializeField]
    private GameObject clickObject;
}
