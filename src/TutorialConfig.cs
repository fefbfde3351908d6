/*
 * Fixed ids, tank types, coats and an AI move speed for the tutorial's player, fixed and AI tanks.
 */
using UnityEngine;

public class TutorialConfig
{
	public const int MY_TANK_TYPE = 15;
	public const int MY_TANK_COAT = 6;
	
	public const uint FIXED_TANK_ID = 100;
	public const int FIXED_TANK_TYPE = 14;
	public const uint FIXED_TANK_COAT = 0;
	
	public const uint AI_TANK_ID = 200;
	public const int AI_TANK_TYPE = 13;
	public const int AI_TANK_COAT = 2;
	
	public const int AI_TANK_MOVE_SPEED = 4000;
}
