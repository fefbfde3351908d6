/*
 * Inspector-set references for the player rank panel: the row grid, the player's own row, tab
 * toggles, the switch and rule buttons, a reset time label and a tip popup with its count objects.
 */
using UnityEngine;


public class RankPlayerBinding : BindingParams
{
	[SerializeField]private CustomGrid mGrid;
	[SerializeField]private PlayerMyRankItem		myItem;
	[SerializeField]private UIButton	ButtonSwitch;
	[SerializeField]private UIToggle[]	Tabs;
	[SerializeField]private UIButton	ButtonRule;
	[SerializeField]private UILabel		ResetTime;
	[SerializeField]private GameObject	RankTip;
	[SerializeField]private UILabel		RankTipName;
	[SerializeField]private UILabel		RankTipDesc;
	[SerializeField]private GameObject[]	TipCount;	
}
