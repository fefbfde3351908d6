/*
 * A countdown component that ticks every CountDownUnitInSec seconds and writes the remaining time
 * as text to its GameObject through ExSetLableText. When the time reaches zero it calls the
 * overridable OnCountDownEnd. A NaN remaining time means no countdown is running: Awake replaces
 * it with DefaultRemainTimeInSec, and Start begins ticking. Restart stops every coroutine on this
 * component before starting a new tick chain.
 */
using System;
using UnityEngine;
using System.Collections;

public class CountDownDisplay : MonoBehaviour 
{
	public float CountDownUnitInSec = 1;
	public float DefaultRemainTimeInSec = 600;
	public string DisplayFormat = "倒数：{mm}:{ss}";
	public bool DeactiveGoOnCountDownEnd;

	[HideInInspector]
	public float remainTimeInSec {
		get {return mRemainTimeInSec;}
		set {mRemainTimeInSec = value;}
	}
	private float mRemainTimeInSec = float.NaN;

	public void Restart()
	{
		StopAllCoroutines ();
		StartUpdateRemainTime ();
	}
	public void Stop()
	{
		StopAllCoroutines();
	}
	void Awake()
	{
		if (float.IsNaN (remainTimeInSec)) {
			remainTimeInSec = DefaultRemainTimeInSec;
		}
	}
	void Start()
	{
		Restart ();
	}
	void OnDestroy()
	{
		StopAllCoroutines();
	}

	void StartUpdateRemainTime() 
	{
		gameObject.SetActive (true);
		// Coroutines cannot start on an object inactive in the hierarchy, such as under an
		// inactive parent, so the check follows SetActive.
		if (gameObject.activeInHierarchy) {
			StartCoroutine (UpdateRemainTime ());
		}
	}

	IEnumerator UpdateRemainTime() 
	{
		if (this.gameObject != null) {
			if (!float.IsNaN (remainTimeInSec)) {
				// Example with a unit of 1 and a start of 3: the ticks show 00:03, 00:02 and
				// 00:01, then at 0 OnCountDownEnd runs. The value becomes NaN, which later
				// subtraction keeps NaN, so the end fires only once per countdown.
				if (remainTimeInSec <= 0) {
					OnCountDownEnd ();
					remainTimeInSec = float.NaN;
					if (DeactiveGoOnCountDownEnd) {
						gameObject.SetActive (false);
					}
				} else if (this.gameObject != null) {
					this.gameObject.ExSetLableText (remainTimeString);
				}
			}
			yield return new WaitForSeconds (CountDownUnitInSec);
			remainTimeInSec -= CountDownUnitInSec;
			StartCoroutine(UpdateRemainTime());
		}
	}

	public virtual void OnCountDownEnd() {}

	string remainTimeString 
	{
		get {
			if (float.IsNaN(remainTimeInSec)) {
				return string.Empty;
			}
			// The clamp keeps Convert.ToInt32 within int range so it cannot overflow. Example: 125
			// gives min 2 and sec 5, so "{mm}:{ss}" becomes "02:05".
			var valRemainTimeInSec = Mathf.Clamp(remainTimeInSec, (float)int.MinValue, (float)int.MaxValue);
			var min = Convert.ToInt32(valRemainTimeInSec) / 60;
			var sec = Convert.ToInt32(valRemainTimeInSec) % 60;
			var resultStr = DisplayFormat;
			if (DisplayFormat.IndexOf ("{mm}") != -1) {
				resultStr = resultStr.Replace ("{mm}", min.ToString ("00"));
			} else if (DisplayFormat.IndexOf ("{m}") != -1) {
				resultStr = resultStr.Replace ("{m}", min.ToString ("0"));
			}
			if (DisplayFormat.IndexOf ("{ss}") != -1) {
				resultStr = resultStr.Replace ("{ss}", sec.ToString ("00"));
			} else if (DisplayFormat.IndexOf ("{s}") != -1) {
				resultStr = resultStr.Replace ("{s}", sec.ToString ("0"));
			}
			return resultStr;
		}
	}
}
