using UnityEngine;

/// <summary>
/// Message box with a check box ("do not ask again"): Title, Content and the button labels as in
/// MessageWindow, and the check box state goes to Dialog's check callback with the result.
/// </summary>
public class CheckWindow : MessageWindow
{
	[SerializeField]
	private UIToggle mCheck;

	protected override bool IsChecked
	{
		get { return mCheck != null && mCheck.value; }
	}
}
