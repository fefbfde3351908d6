/// <summary>
/// MissionView is the battle selection screen, where materials are won.
/// </summary>
public class HubPanel
{
	public enum HubView
	{
		MissionView = ViewManager.BATTLE_SEL_VIEW,
	}
}
