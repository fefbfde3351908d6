/// <summary>
/// Tank types of the tutorial tanks (TankData.type, keys of the tank tables): the player's tank and
/// the practice tanks.
/// </summary>
public enum TankType
{
	Tank_Yellow = TutorialConfig.MY_TANK_TYPE,
	Tank_Black = TutorialConfig.AI_TANK_TYPE,
}
