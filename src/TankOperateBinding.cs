/*
 * Holds serialized references to labels, sprites and a toggle for a cost and availability row, and
 * declares no methods of its own.
 */
using UnityEngine;
using game_config;

public class TankOperateBinding : BindingParams
{
	[SerializeField]
	UILabel BuyText;

	[SerializeField]
	UILabel Description;

	[SerializeField]
	UIToggle Check;

	[SerializeField]
	UILabel CostNum;

	[SerializeField]
	UISprite CostType;

	[SerializeField]
	UILabel AvailableNum;

	[SerializeField]
	UISprite AvailableType;
}
