/*
 * Holds inspector references for the battle selection screen. These cover the normal and matching
 * views, the team view and melee modal with their tip buttons and tips, and the medal info. They
 * also cover the team, melee, invite, medal and legion-invite buttons, the invite grid, the teamer
 * items and the select-all toggle. The team actions for inviting, entering a dungeon and exiting
 * are included, as are the legion-specific objects and the fuel button with its count label.
 */
using UnityEngine;

public class BattleSelectBinding : BindingParams 
{
	[SerializeField]
	private GameObject Normalview;
    [SerializeField]
    private GameObject mAnimator;

	[SerializeField]
	private GameObject TeamView;
	[SerializeField]
	private GameObject MelleModal;

	[SerializeField]
	private GameObject Background;
	[SerializeField]
	private GameObject ButtonTipMelle;
	[SerializeField]
	private GameObject ButtonTipTeam;
	[SerializeField]
	private GameObject TipMelle;
	[SerializeField]
	private GameObject TipTeam;
	[SerializeField]
	private GameObject MedalInfo;

	[SerializeField]
	private GameObject Matchingview;

	[SerializeField]
	private UIButton ButtonTeam;
	[SerializeField]
	private UIButton ButtonMelee;
	[SerializeField]
	private UIButton ButtonInvite;
	[SerializeField]
	private UIButton ButtonMedal;
	[SerializeField]
	private UIButton ButtonInviteLegion;

    [SerializeField]
    private UIPlayAnimation mAnimation;

	[SerializeField]
	private CustomGrid InviteGrid;
	[SerializeField]
	private TeamerItem[] TeamItems;
	[SerializeField]
	private UIToggle SelectAll;

	[SerializeField]
	private UIButton ButtonInviteTeamer;
	[SerializeField]
	private UIButton ButtonEnterDungeon;
	[SerializeField]
	private UIButton ButtonExitTeam;

	[SerializeField]
	private GameObject[] LegionSepcial;

    [SerializeField]
    private UIButton ButtonFuel;
    [SerializeField]
    private UILabel FuleNum;
}
