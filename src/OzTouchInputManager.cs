/*
 * Keeps a static registry of touch inputs so one input can ask whether another input claims a
 * touch position.
 */
using UnityEngine;

/// <summary>
/// 管理屏幕不同的触摸区域。
/// </summary>
public class OzTouchInputManager {	
	public delegate void TouchInputEvent(Vector2 pos);
	public delegate void TouchInputPinchEvent(float d);
	static BetterList<OzTouchInput> list = new BetterList<OzTouchInput>();

	public static void RegisterTouchInput(OzTouchInput input) {
		list.Add (input);
	}

	public static void UnregisterTouchInput(OzTouchInput input) {
		list.Remove (input);
	}

	/// <summary>
	/// Returns true if any registered input other than target accepts pos.
	/// </summary>
	public static bool CheckPosition(OzTouchInput target, Vector2 pos) {
		foreach (OzTouchInput input in list) {
			if (input == target) 
				continue;
			if(input.CheckPosition(pos)) {
				return true;
			}
		}
		return false;
	}
}
