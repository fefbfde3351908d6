/*
 * Holds global runtime services: a 30 fps frame cap, a frame-rate meter sampled every half second,
 * a reference screen size, and forwarding of logged errors to the server and a crash reporter.
 * Build must be called to start the meter and the log hook. Update feeds per-frame samples, and
 * the FPS coroutine averages and clears them.
 */
using UnityEngine;
using System.Collections;
using System.Timers;

public class GameManager : MonoBehaviour {
	public static readonly float DefaultScreenX = 1136;
	public static readonly float DefaultScreenY = 640;
	public static readonly float DefaultAspect  = DefaultScreenX / DefaultScreenY;
	private static Vector2 screenSize = Vector2.zero;
	public static GameManager Instance { get { return OzSingleton.GetSingleTon<GameManager>(); } }
	
	Vector2 targetResolution = new Vector2(DefaultScreenX, DefaultScreenY);
	
	private float mAccum   = 0;  
	private float mFrames  = 0;
	private float mFrequency = 0.5f;  
	private int mFrameCount = 0;
	private int mLowFpsCount =0 ;

	private string sFPS = string.Empty;

	public string gameFPS { get { return sFPS; } }

	private float mLastSendErrorTime = 0;


	public static float GetDeltaTime() {
		return Time.deltaTime;
	}
	
	private static void SetTargetFrameRate(int frameRate) {
		Application.targetFrameRate = frameRate;
	}
	
	private static bool isFirst = true;
	
	public void Build() {
		SetTargetFrameRate(30);
		StartCoroutine(FPS ());

		mLastSendErrorTime = Time.realtimeSinceStartup;
		Application.RegisterLogCallback (ProcessExceptionReport);
	}

	public bool NeedOptimize{
		get{
			return mFrameCount > 30;
		}
	}
	public int LowFpsCount{
		get{
			return mLowFpsCount;
		}
	}
	public void ResetFrameCount(){
		mFrameCount = 0;
		mLowFpsCount = 0;
	}
	
	/// <summary>
	/// Scales the real screen up so neither side is below 1136x640 while keeping its aspect. For
	/// example, 960x540 gives factors 1.183 and 1.185, so the result is about 1138x640.
	/// </summary>
	public Vector2 GetScreen() {
		if (isFirst)
		{
			Vector2 screen = new Vector2(Screen.width, Screen.height);
			float aspectSize = 1;
			if (screen.x < targetResolution.x)
			{
				aspectSize = targetResolution.x / screen.x;
			}
			float heightSize = 1;
			if (screen.y < targetResolution.y)
			{
				heightSize = targetResolution.y / screen.y;
			}
			float size = Mathf.Max(aspectSize, heightSize);
			screenSize = screen * size;
		}
		return screenSize;
	}
	
	void Update() {
		// Sums the instant frame rate of each frame, scaled by timeScale so paused frames add
		// zero.
		mAccum += Time.timeScale / Time.deltaTime;
		++mFrames;
	}
	private IEnumerator FPS()
	{
		while (true) {
			if (mFrames != 0) {  
				// For example, 15 frames of 1/30 s at timeScale 1 sum to 450, giving 30 fps.
				float fps = mAccum / mFrames;
				// Mathf.Clamp(1, 0, 10) is 1, so the text shows one decimal.
				sFPS = fps.ToString("f" + Mathf.Clamp(1, 0, 10));
				// NeedOptimize becomes true after more than 30 half-second windows below 20 fps,
				// about 15 seconds in total since the last ResetFrameCount.
				if (fps < 20) {
					mFrameCount++;
				} 
				if (fps < 30) {
					mLowFpsCount ++;
				}
				mAccum = 0.0f;  
				mFrames = 0;
				
			}
			yield return new WaitForSeconds(mFrequency);
		}
	}

	void ProcessExceptionReport(string message, string stackTrace, LogType type){
		if (type == LogType.Error || type == LogType.Exception) {
			// At most one report is sent per 4 seconds of real time, and later errors in that
			// window are dropped.
			if(Time.realtimeSinceStartup - mLastSendErrorTime < 4){
				return;
			}
			mLastSendErrorTime = Time.realtimeSinceStartup;

			if(stackTrace.Length > 1000){
				stackTrace = stackTrace.Substring(0, 1000);
			}
			
			game_common.net_msg.MsgClientError d = new game_common.net_msg.MsgClientError ();
			d.error = "[" + GameUtil.VERSION + "] " + "[" + message + "]" + stackTrace;
			
			SelvaVik.Client.ZalveLor.instance.SendMsg(d);
			
			// Only messages containing "Exception" also go to the crash reporter, as an exception
			// built from the same text.
			if(message.IndexOf("Exception") != -1){
				System.Exception e = new System.Exception(d.error);
				com.tencent.bugly.unity3d.Bugly.HandleException(e);
			}
			
		}
	}

	
}
