/// <summary>
/// Screen ids of the main border (the main screen) and the mission border (the task screen).
/// </summary>
public enum ControllerType
{
	Main_siege = ViewManager.MAIN_VIEW,
	DIALOG_MISSION = ViewManager.TASK_VIEW,
}
