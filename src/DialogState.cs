/// <summary>
/// Dialog outcome, where None is 0 and the default, followed by Ok, Cancel and Close.
/// </summary>
public enum DialogState
{
	None,
	Ok,
	Cancel,
	Close,
}
