using UnityEngine;

/// <summary>
/// Dialog's record of a window it shows: the window, its id in Dialog's tables, how it is shown
/// (centre, modal, modal layer clickable, fade type and measured size), whether it is destroyed
/// when closed, and the callbacks its CustomWindow calls at the end of the fade out (Dialog's own
/// bookkeeping first, then the caller's).
/// </summary>
public class DIALOG_INFO
{
	public CustomWindow mWindow;
	public int mId;
	public bool center = true;
	public bool modal = false;
	public bool modalClickable = true;
	public bool autoDestroy = true;
	public DialogFadeType mFadeType = DialogFadeType.FromCenter;
	public Vector3 mWindwoSize = Vector3.zero;
	public DialogCallbackFun mCallback;
	public DialogCheckCallbackFun mCheckCallback;
	public DialogDestroyCallbackFunc mDestroyCallback;
}
