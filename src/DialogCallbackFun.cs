/// <summary>
/// Callback that receives the DialogState a dialog ended in and returns nothing.
/// </summary>
public delegate void DialogCallbackFun(DialogState state);
