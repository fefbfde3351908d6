/// <summary>
/// Screen ids named by screen; Guild is the legion screen.
/// </summary>
public enum UIViewID
{
	Guild = ViewManager.LEGION_VIEW,
}
