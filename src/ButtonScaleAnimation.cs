/*
 * Builds and plays a one-shot press animation at Start. After waiting one frame end, it creates a
 * clip that dips the button's scale to 80% at the halfway point and returns it. If a child named
 * "BorderSprite" exists, the clip also grows that child's scale. The clip is added to an
 * Animation, created if missing, and played once.
 */
using UnityEngine;
using System.Collections;

public class ButtonScaleAnimation : MonoBehaviour
{
    Transform mTrans;
    Transform mBorder;
    /// <summary>
    /// Total duration of the generated clip in seconds; the mid keys sit at half of it.
    /// </summary>
    [SerializeField]
    float dEndTime = 1.0f;
    void Awake()
    {
        mTrans = transform;
        if (mTrans.childCount > 0)
        {
            // FindChild searches direct children only, so a deeper "BorderSprite" is not found.
            mBorder = mTrans.FindChild("BorderSprite");
        }
    }
    void Start()
    {
        StartCoroutine(OnAniamtion());
    }

    IEnumerator OnAniamtion()
    {
        // Waiting for the end of the first frame lets scale be read after the frame's layout.
        yield return new WaitForEndOfFrame();
        AnimationClip clip = new AnimationClip();
        clip.ClearCurves();
        // Example: scale 1 and dEndTime 1 give keys 1 at 0 s, 0.8 at 0.5 s and 1 at 1 s.
        AnimationCurve curveX = AnimationCurve.EaseInOut(0f, mTrans.localScale.x, dEndTime, mTrans.localScale.x);
        curveX.AddKey(dEndTime / 2, mTrans.localScale.x * 0.8f);
        AnimationCurve curveY = AnimationCurve.EaseInOut(0f, mTrans.localScale.y, dEndTime, mTrans.localScale.y);
        curveY.AddKey(dEndTime / 2, mTrans.localScale.x * 0.8f);
        clip.SetCurve(string.Empty, typeof(Transform), "localScale.x", curveX);
        clip.SetCurve(string.Empty, typeof(Transform), "localScale.y", curveY);
        if (mBorder != null)
        {
            AnimationCurve boderCurveX = AnimationCurve.EaseInOut(0f, mBorder.localScale.x, dEndTime, mBorder.localScale.x);

            // These keys grow the border to 120% at the halfway time, on the border curves.
            boderCurveX.AddKey(dEndTime / 2, mBorder.localScale.x * 1.2f);
            AnimationCurve boderCurveY = AnimationCurve.EaseInOut(0f, mBorder.localScale.y, dEndTime, mBorder.localScale.y);

            boderCurveY.AddKey(dEndTime / 2, mBorder.localScale.x * 1.2f);

            clip.SetCurve("/BorderSprite", typeof(Transform), "localScale.x", boderCurveX);
            clip.SetCurve("/BorderSprite", typeof(Transform), "localScale.y", boderCurveY);
        }
        // Reuses an existing Animation component; the clip is added under "ButtonScale" and played
        // at once.
        Animation anim = gameObject.GetComponent<Animation>();
        if (anim == null)
        {
            anim = gameObject.AddComponent<Animation>();
        }
        anim.AddClip(clip, "ButtonScale");
        anim.Play("ButtonScale");
    }
}
