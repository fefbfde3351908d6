/*
 * An immediate-mode GUI window where GM commands are typed and sent as chat messages through
 * DebugCmd.SendChatMsg. Preset buttons either fill the text area or send at once. Start creates
 * the three item lists, which are indexed together, and fills them. AddItem therefore works only
 * after Start. The Close button destroys the component but leaves its GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class GMPanel : MonoBehaviour 
{
	protected int mWinId;
	protected string mTitle = "GM 面板";
	protected float mWinWidth = DEFAULT_WIN_WIDTH;
	protected float mWinHeight = DEFAULT_WIN_HEIGHT;
	protected const float DEFAULT_WIN_WIDTH = 300f;
	protected const float DEFAULT_WIN_HEIGHT = 250f;
	protected Rect mWinRect = new Rect(0, 0, DEFAULT_WIN_WIDTH, DEFAULT_WIN_HEIGHT);
	protected Rect mDragAreaRect;
	protected Vector2 mScrollPos;
	List<string> mItemNames;
	List<string> mItemContents;
	List<GMType> mItemTypes;
	string mInput;
	string mResult;

	void AddGMItems()
	{
		AddItem ("求干爹", "@GanDie 1", GMType.SEND_IMMEDIATELY);
		AddItem ("开启军团战（第二阶段）", "@GB2SetCity", GMType.SEND_IMMEDIATELY);
	}
	void Start()
	{
		// GUILayout.Window needs an id, here whole seconds since startup; 12.7 s gives 12.
		mWinId = (int)Time.realtimeSinceStartup;
		// A drag rect the size of the screen lets a drag anywhere in the window move it.
		mDragAreaRect = new Rect(0, 0, Screen.width, Screen.height);
		mItemNames = new List<string> ();
		mItemContents = new List<string> ();
		mItemTypes = new List<GMType> ();
		mInput = string.Empty;
		mResult = string.Empty;
		AddGMItems ();
	}
	void OnGUI()
	{
		ScaleInNeed ();
		// GUILayout.Window returns the moved or resized rect, which must be stored or the window
		// snaps back next frame.
		mWinRect = GUILayout.Window (mWinId, mWinRect, WinFunc, mTitle);
		GUI.Box (mWinRect, string.Empty);
	}
	void WinFunc(int id)
	{
		UserWinFunc ();
		if (GUILayout.Button ("关闭")) {
			Destroy(this);
		}
		GUI.DragWindow (mDragAreaRect);
	}
	void UserWinFunc()
	{
		mInput = GUILayout.TextArea (mInput);
		if (mResult.Length > 0) {
			GUILayout.Label (mResult);
		}
		if (GUILayout.Button ("执行")) {
			SendCurInput ();
		}
		mScrollPos = GUILayout.BeginScrollView (mScrollPos);
		for (int i = 0; i < mItemNames.Count; i++) {
			if (GUILayout.Button (mItemNames [i])) {
				mInput = mItemContents [i];
				// Only SEND_IMMEDIATELY presets send at once; other presets only fill the input
				// for editing.
				if (mItemTypes [i] == GMType.SEND_IMMEDIATELY) {
					SendCurInput ();
				}
			}
		}
		GUILayout.EndScrollView ();
	}
	void AddItem(string name, string content, GMType type = GMType.NORMAL)
	{
		mItemNames.Add (name);
		mItemContents.Add (content);
		mItemTypes.Add (type);
	}
	void SendCurInput()
	{
		// An empty input sends nothing and shows a prompt instead. Either result is then prefixed
		// with TimerTicker.instance.Now formatted "hh:mm:ss".
		if (mInput.Length > 0) {
			DebugCmd.SendChatMsg (mInput);
			mResult = "指令已发送";
		} else {
			mResult = "请输入 GM 指令";
		}
		mResult = "[" + TimerTicker.instance.Now.ToString ("hh:mm:ss") + "] " + mResult;
	}
	void ScaleInNeed()
	{
		// 160 dpi is the base scale. 320 dpi gives 2, while unknown dpi (0) or anything under 176
		// dpi leaves the GUI unscaled.
		float scaleRate = Screen.dpi / 160f;
		if (scaleRate >= 1.1f) {
			GUI.matrix = Matrix4x4.Scale (new Vector3 (scaleRate, scaleRate, scaleRate));
		}
	}
}
