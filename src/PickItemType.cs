/// <summary>
/// Drop item types (PickItemInfo.type), the index into PoolManager's drop item prefabs. Buff is
/// the attack buff (BuffType.AddAttack) and drops by parachute; Coin appears at once.
/// </summary>
public enum PickItemType
{
	Buff = 1,
	Coin = 8,
}
