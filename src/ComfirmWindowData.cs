/// <summary>
/// Texts of a ComfirmWindow and its countdown: after comfirmTime seconds without an answer the
/// window closes by itself with timeoutState.
/// </summary>
public class ComfirmWindowData
{
	public string title = string.Empty;
	public string msg = string.Empty;
	public string confirmText = "确定";
	public string cancelText = "取消";
	public float comfirmTime = 10f;
	public DialogState timeoutState = DialogState.Cancel;
}
