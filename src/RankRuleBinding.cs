/*
 * Inspector-set references to the rank rule title label and its award labels.
 */
using UnityEngine;


public class RankRuleBinding : BindingParams
{
	[SerializeField]private UILabel		Titlel;
	[SerializeField]private UILabel[]	RankAward;
}
