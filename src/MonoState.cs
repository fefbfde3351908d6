/// <summary>
/// Screen id set as ViewManager.ViewNextState; the cooperation garage is the super tank garage.
/// </summary>
public static class MonoState
{
	public const int STATE_GARAGE_COOPERATION = ViewManager.TANK_SUPER_VIEW;
}
