/*
 * Inspector-set references for the guild rank panel: its grid, the own-guild row and a switch
 * button.
 */
using UnityEngine;

public class RankGuildBinding : BindingParams
{
	[SerializeField]private CustomGrid mGrid;
	[SerializeField]private GuildMyRankItem		mMyGuid;
	[SerializeField]private UIButton	ButtonSwitch;
}
