/*
 * A lazily created, persistent component that polls the keyboard each frame. Delete opens the GM
 * panel. When DebugConfig.definedZL() holds, B passes a newly constructed MsgStrongPointAlert to
 * ChatManager's receive handler. Init must be called separately to initialise DebugConfig.
 */
using UnityEngine;

public class DebugManager : MonoBehaviour 
{
	private static DebugManager sInstance;
	public static DebugManager Instance
	{
		get 
		{
			if (sInstance == null)
			{
				var go = new GameObject ();
				DontDestroyOnLoad (go);
				go.name = "__DebugManager__";
				sInstance = go.AddComponent<DebugManager> (); 
			}
			return sInstance;
		}
	}

	public void Init()
	{
		DebugConfig.Init ();
	}

	void Awake()
	{
		// Each awakening component overwrites sInstance, so the most recent one is what Instance
		// returns.
		sInstance = this;
	}
	void OnDestroy()
	{
		sInstance = null;
	}
	void Update()
	{
		// Input.anyKey skips the key checks on frames with no key held. GetKeyDown then fires only
		// on the press frame.
		if (Input.anyKey) {
			OnAnyKey ();
		}
	}
	void OnAnyKey()
	{
		OnAnyKeyWorker_Common ();
		if (DebugConfig.definedZL()) {
			OnAnyKeyWorker_ZL ();
		}
	}
	void OnAnyKeyWorker_Common()
	{
		if (Input.GetKeyDown (KeyCode.Delete)) {
			DebugCmd.CreateGMPanel();
		}
	}
	void OnAnyKeyWorker_ZL()
	{
		if (Input.GetKeyDown (KeyCode.B)) {
            game_common.net_msg.MsgStrongPointAlert msg = new game_common.net_msg.MsgStrongPointAlert();
			ChatManager.instance.OnRecvMsgStrongPointAlert (msg, null);
		}
	}
}
