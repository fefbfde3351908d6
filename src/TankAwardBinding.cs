/*
 * Inspector-wired references for a tank award panel: icon, names, checkbox, content text and
 * confirm button.
 */
using game_common.net_msg;
using UnityEngine;


public class TankAwardBinding : BindingParams
{
    [SerializeField]
    private UISprite Icon;
    [SerializeField]
    private UILabel Name;
    [SerializeField]
    private UILabel EnName;
    [SerializeField]
    private UIToggle Check;
	[SerializeField]
	private UILabel Content;
	[SerializeField]
	private UIButton ButtonOk;
}
