/// <summary>
/// Where Dialog.Alert puts an alert (ShowedDialog.Positon); the int value keys DialogManager's
/// alert stacks, one stack per place.
/// </summary>
public enum AlertType
{
	CENTER,
	TOP,
	BUTTOM,
	TOPLEFT,
	TOPRIGHT,
	BUTTOMLEFT,
	BUTTOMRIGHT,
}
