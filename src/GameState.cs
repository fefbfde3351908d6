/// <summary>
/// Screen ids used by the legion screens, cast to int. Not GameSceneManager.GameState, which is
/// the login flow. Leaving the legion screen goes back to the main screen.
/// </summary>
public enum GameState
{
	ATELIERBUTTON = ViewManager.MAIN_VIEW,
	LEGIONBUTTON = ViewManager.LEGION_VIEW,
	WAR_LEGION = ViewManager.LEGION_WAR_VIEW,
}
