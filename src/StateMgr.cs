/// <summary>
/// Garage (arsenal) screen states, compared with ViewManager.ViewState and fired through
/// Notice.OnSwitchToView. They are the screen ids of ViewManager: the garage list is TANK_VIEW, the
/// battle tank list with blueprints PART_VIEW, the coats COAT_VIEW and the super garage
/// TANK_SUPER_VIEW. Going back from any of them lands on the main screen.
/// </summary>
public static class StateMgr
{
	public const int STATE_TANK = ViewManager.MAIN_VIEW;
	public const int STATE_ARSENAL = ViewManager.TANK_VIEW;
	public const int STATE_TANK_UPDATE = ViewManager.COAT_VIEW;
	public const int SATE_TANK_COAT = ViewManager.PART_VIEW;
	public const int STATE_ARSENAL1 = ViewManager.TANK_SUPER_VIEW;
	public const int STATE_BAG = ViewManager.BAGPACK_VIEW;
}
