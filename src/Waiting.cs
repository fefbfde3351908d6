using UnityEngine;

/// <summary>
/// Simple rotation script.
/// </summary>
public class Waiting : MonoBehaviour
{
	/// <summary>
	/// When set, rotation uses unscaled real time so the icon keeps spinning while the game is
	/// paused.
	/// </summary>
	public bool ignoreTimeScale = false;
	/// <summary>
	/// Rotation speed in actual Euler angles (degrees per second).
	/// </summary>
	public Vector3 rotationsPerSecond = new Vector3(0.0f, 0.1f, 0.0f);
	
	Transform mTrans;
	
	// Use this for initialization
	void Start (){
		mTrans = transform;
	}
	
	// Update is called once per frame
	void Update (){
		if (!ignoreTimeScale)
				ApplyDelta(Time.deltaTime);
		else
				ApplyDelta(RealTime.deltaTime);
	}
	
	public void ApplyDelta (float delta){
		// The speed is in turns per second, so 0.1 on Y gives 36 degrees per second.
		delta *= 360f;
			Quaternion rot = Quaternion.Euler(rotationsPerSecond * delta);
			mTrans.rotation = mTrans.rotation * rot;
	}
}
