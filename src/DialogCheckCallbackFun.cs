/// <summary>
/// Dialog callback that receives the final DialogState together with a bool check flag.
/// </summary>
public delegate void DialogCheckCallbackFun(DialogState state, bool isCheck);
