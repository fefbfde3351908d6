/*
 * Sweeps the object from x -670 to 670 at y -56 over four seconds with ease-in-out, over and over.
 * Each enable builds a clip in code; an event at its end calls OnAnimationFinish, which builds and
 * plays it again from the start position.
 */
using UnityEngine;

public class RadarAnimation : MonoBehaviour 
{
	private Transform mTrans;
	private GameObject mGameObj;
	private Animation mAnimation;
    private Vector3 vMoveFrom;
    private Vector3 vMoveTo;

    void Awake() 
	{
		mTrans = transform;
		mGameObj = this.gameObject;
        mAnimation = mTrans.GetComponent<Animation>();
        // Adds an Animation component when the object has none, since the clip needs one to play
        // on.
        if (mTrans.animation == null)
        {
            mAnimation = mGameObj.AddComponent<Animation>();
        }

        vMoveFrom = new Vector3(-670, -56, 0);
		vMoveTo = new Vector3(670, -56, 0);
	}

    void OnEnable()
	{
		Aniamtion();
	}

	void Aniamtion()
	{
        AnimationClip clip = new AnimationClip();
        clip.ClearCurves();
        float dur = 4.0f;
        AnimationCurve curveX = AnimationCurve.EaseInOut(0.0f, vMoveFrom.x, dur, vMoveTo.x);
        AnimationCurve curveY = AnimationCurve.EaseInOut(0.0f, vMoveFrom.y, dur, vMoveTo.y);

        clip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", curveX);
        clip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", curveY);
        AnimationEvent animationEvent = new AnimationEvent();
        animationEvent.functionName = "OnAnimationFinish";
        animationEvent.time = dur;
        clip.AddEvent(animationEvent);
        mAnimation.AddClip(clip, "RadarAnimation");
        mAnimation.Play("RadarAnimation");
	}

    public void OnAnimationFinish()
    {
     
       Aniamtion();
    }
}
