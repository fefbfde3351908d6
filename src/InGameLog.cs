/*
 * A persistent debug window listing keyed status lines. StaticLog adds a line for a new key or
 * overwrites the message of an existing one. OnGUI draws each line as "key: msg" in
 * first-insertion order, inside a draggable window with a Close button. Instance reuses a
 * component found in the scene before creating a new persistent GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

class InGameLog : MonoBehaviour 
{
	private static InGameLog sInstance;
	public static InGameLog Instance
	{
		get 
		{
			if (sInstance == null) 
			{
				sInstance = FindObjectOfType(typeof(InGameLog)) as InGameLog;
				if(sInstance != null)
				{
					return sInstance;
				}
				GameObject obj = new GameObject("__InGameLog__");
				DontDestroyOnLoad(obj);
				sInstance = obj.AddComponent<InGameLog>();
			}
			return sInstance;
		}
	}

	int mWinId;
	float mWinWidth = DEFAULT_WIN_WIDTH;
	float mWinHeight = DEFAULT_WIN_HEIGHT;
	const float DEFAULT_WIN_WIDTH = 300f;
	const float DEFAULT_WIN_HEIGHT = 200f;
	Rect mWinRect = new Rect(0, 0, DEFAULT_WIN_WIDTH, DEFAULT_WIN_HEIGHT);
	Rect mDragAreaRect;

	public void Log(string msg)
	{
	}

	/// <summary>
	/// A list rather than a dictionary, so key lookup is a linear scan. The order of first
	/// insertion is the display order.
	/// </summary>
	List<StaticLogInfo> mStaticLogInfos = new List<StaticLogInfo>();
	public void StaticLog(string key, string msg)
	{
		var staticLogInfo = GetStaticLogInfo (key);
		if (staticLogInfo == null) 
		{
			staticLogInfo = new StaticLogInfo(key, msg);
			mStaticLogInfos.Add(staticLogInfo);
		} 
		else 
		{
			// An update keeps the line's position; only new keys are appended at the end.
			staticLogInfo.msg = msg;
		}
	}

	void LayoutStaticLogs()
	{
		foreach (var staticLog in mStaticLogInfos) 
		{
			GUILayout.Label(staticLog.ToString());
		}
	}

	StaticLogInfo GetStaticLogInfo(string key)
	{
		foreach (var staticLog in mStaticLogInfos) 
		{
			// String == compares by value, so any equal key text matches the same entry.
			if(staticLog.key == key)
			{
				return staticLog;
			}
		}
		return null;
	}

	void Start()
	{
		mWinId = (int)Time.realtimeSinceStartup;
		mDragAreaRect = new Rect(0, 0, Screen.width, Screen.height);
		// The rect is rebuilt from the width and height fields, so changing those before Start
		// sets the initial size.
		mWinRect = new Rect(0, 0, mWinWidth, mWinHeight);
	}
	void OnGUI()
	{
		ScaleInNeed ();
		mWinRect = GUILayout.Window (mWinId, mWinRect, WinFunc, "InGameLog");
	}
	void WinFunc(int id)
	{
		LayoutStaticLogs ();
		if (GUILayout.Button ("关闭")) {
			// Destroys only this component; the "__InGameLog__" GameObject remains.
			Destroy(this);
		}
		GUI.DragWindow (mDragAreaRect);
	}
	void ScaleInNeed()
	{
		// The same dpi rule as the GM panel: a scale of 160 dpi times the factor, applied only
		// from 1.1 upward.
		float scaleRate = Screen.dpi / 160f;
		if (scaleRate >= 1.1f) {
			GUI.matrix = Matrix4x4.Scale (new Vector3 (scaleRate, scaleRate, scaleRate));
		}
	}
}

/// <summary>
/// A mutable key and message pair whose msg StaticLog overwrites in place.
/// </summary>
class StaticLogInfo
{
	public StaticLogInfo(string key, string msg)
	{
		this.key = key;
		this.msg = msg;
	}
	public string key;
	public string msg;
	public override string ToString ()
	{
		return key + ": " + msg;
	}
}
