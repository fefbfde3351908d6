/*
 * Enable rule with two values: DoNothing is 0 and the default, and EnableThenPlay is 1.
 */
namespace AnimationOrTween
{
	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
	}
}
