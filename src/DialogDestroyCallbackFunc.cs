/// <summary>
/// Callback handed the DIALOG_INFO of a dialog that is being destroyed.
/// </summary>
public delegate void DialogDestroyCallbackFunc(DIALOG_INFO dialogInfo);
