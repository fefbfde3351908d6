/*
 * Fades a UISprite's alpha by building an AnimationClip at runtime and playing it on an Animation
 * component, and tracks a fade phase that the clip's end event advances.
 */
using UnityEngine;

public class WindowFadeColor : MonoBehaviour {
	UISprite mSprite;
	Transform mTrans;
	DialogPhase mPhase;

	/// <summary>
	/// Nested enum, separate from AssemblyCSharp.DialogPhase, that holds this component's fade
	/// state.
	/// </summary>
	public enum DialogPhase{
		None=0,
		FadeIn,
		FadeOut,
		Showing,
	}

	void Awake(){
		mSprite = GetComponent<UISprite>();
		if(mSprite == null){
			mSprite = gameObject.AddComponent<UISprite>();
		}
		mTrans = transform;
	}
	
	public void FadeToCenter(bool inFade){
		// Fading in runs alpha from 0.1 to 1 over 0.5 s and fading out from 1 to 0.1, both with an
		// ease-in-out curve.
		if(inFade){
			mPhase = DialogPhase.FadeIn;
			FadeColor(0.1f,1f,0.5f);
		}else{
			mPhase = DialogPhase.FadeOut;
			FadeColor(1f,0.1f,0.5f);
		}
	}

	/// <summary>
	/// Fades the color.
	/// </summary>
	/// <param name="from">From.</param>
	/// <param name="to">To.</param>
	/// <param name="time">Time.</param>
	protected void FadeColor(float from ,float to ,float time){
		UISprite mSprite = GetComponent<UISprite>();
		if(mSprite != null)
			mSprite.enabled = true;
		AnimationClip anim = new AnimationClip();
		anim.ClearCurves();
		float aniLength = time;
		AnimationCurve curve = AnimationCurve.EaseInOut(0,from,time,to);
		anim.SetCurve(string.Empty,typeof(UISprite),"mColor.a",curve);
		AnimationEvent evt = new AnimationEvent();
		// Calls OnFadeFinish on this object when the clip reaches its end.
		evt.functionName = "OnFadeFinish";
		evt.time = aniLength;
		anim.AddEvent(evt);
		Animation mAnimation =  mTrans.GetComponent<Animation>();
		if(animation == null){
			mAnimation =  gameObject.AddComponent<Animation>();
		}
		mAnimation.AddClip(anim,"FadeColorAnimation");
		mTrans.GetComponent<Animation>().Play("FadeColorAnimation");
	}

	public void OnFadeFinish(){
		// A finished fade-in means the window is showing; any other finish resets the phase to
		// None.
		if(mPhase == DialogPhase.FadeIn){
			mPhase = DialogPhase.Showing;
		}else{
			mPhase = DialogPhase.None;
		}
	}
}
