/*
 * Fades every child UIWidget toward a target alpha. FadeIn shows the layer and eases alpha from 0
 * to 0.5, stepping a spring lerp each frame with NGUI's unscaled RealTime.
 */
using UnityEngine;

public class FadeModalLayer : MonoBehaviour {
	private GameObject cache;
	private UIWidget[] mWidgets;
	protected float appearSpeed = 10;
	protected float mTarget;
	protected float mCurrent;

	void Awake(){
		cache = gameObject;
		mWidgets = cache.GetComponentsInChildren<UIWidget> ();
		SetAlpha (0f);
	}

	public void FadeIn(){
		NGUITools.SetActive(cache,true);
		SetAlpha (0f);
		mCurrent = 0;
		mTarget = 0.5f;
	}
	
	public void FadeOut(){
		mTarget = 0f;
		// Deactivates in this same call, and the next FadeIn starts again from alpha 0.
		NGUITools.SetActive(gameObject,false);
	}


	void Update(){
		if (mCurrent != mTarget)
		{
			mCurrent = NGUIMath.SpringLerp(mCurrent, mTarget, appearSpeed, RealTime.deltaTime);
			// Snaps to the target within 0.001 so the updates stop.
			if (Mathf.Abs(mCurrent - mTarget) < 0.001f) mCurrent = mTarget;
			SetAlpha(mCurrent);
		}
	}

	protected void SetAlpha(float val){
		for (int i = 0, imax = mWidgets.Length; i < imax; ++i)
		{
			UIWidget w = mWidgets[i];
			Color c = w.color;
			c.a = val;
			w.color = c;
		}
	}
}
