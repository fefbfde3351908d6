/*
 * Disable rule that uses the same signs as Direction: -1 disables after reverse, 1 after forward,
 * and 0 never disables.
 */
namespace AnimationOrTween
{
	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable,
		DisableAfterForward,
	}
}
