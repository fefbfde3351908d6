/*
 * Holds inspector-set references, through SerializeField, to the widgets of one player rank row,
 * including name, level, score, rank, guild and a rank effect object.
 */
using UnityEngine;

public class PlayerRankItemBinding : BindingParams
{
	[SerializeField]private UILabel	playerNameText;
	[SerializeField]private UISprite playerLevelSprite;
	[SerializeField]private UILabel	scoreText;
	[SerializeField]private UILabel	rankText;
	[SerializeField]private UISprite rankSprite;
	[SerializeField]private UISprite	guildIcon;
	[SerializeField]private UILabel	guildNameText;
	[SerializeField]private GameObject	ClickObject;
	[SerializeField]private GameObject rankeffect;
}
