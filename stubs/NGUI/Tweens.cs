// Stand-in for NGUI's tweens and players: UITweener, TweenPosition, UIPlayTween, UIPlayAnimation, UIPlaySound, TypewriterEffect. Tweens run on the simulated clock and end on their end value.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs from its start to its end value over `duration` seconds of game time while enabled, then
/// sets the end value, disables itself and runs onFinished. A duration of 0 ends at once.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public static UITweener current;

    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float mFactor;
    float mDirection = 1f;

    public void PlayForward() { Play(true); }

    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        enabled = true;
        if (duration <= 0f) Finish();
    }

    /// <summary>Back to the start of the current direction and shows the start value.</summary>
    public void ResetToBeginning()
    {
        mFactor = mDirection > 0f ? 0f : 1f;
        Sample(mFactor);
    }

    protected void Update()
    {
        if (duration <= 0f) { Finish(); return; }
        mFactor += mDirection * Time.deltaTime / duration;
        if (mFactor >= 1f || mFactor <= 0f) Finish();
        else Sample(mFactor);
    }

    void Finish()
    {
        mFactor = mDirection > 0f ? 1f : 0f;
        Sample(mFactor);
        enabled = false;
        UITweener previous = current;
        current = this;
        EventDelegate.Execute(onFinished);
        current = previous;
    }

    /// <summary>Shows the value at factor (0 start, 1 end).</summary>
    protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

    protected override void Sample(float factor) { value = Vector3.Lerp(from, to, factor); }

    /// <summary>Moves go from where it is to pos over duration seconds.</summary>
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = go.GetComponent<TweenPosition>();
        if (tween == null) tween = go.AddComponent<TweenPosition>();
        tween.from = tween.value;
        tween.to = pos;
        tween.duration = duration;
        tween.Play(true);
        if (duration > 0f) tween.ResetToBeginning();
        return tween;
    }
}

/// <summary>Plays the tweens of a target object; the game calls Reset() to rewind them.</summary>
public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    /// <summary>The game's own addition: rewinds every tween on the target and below.</summary>
    public void Reset()
    {
        GameObject target = tweenTarget != null ? tweenTarget : gameObject;
        foreach (UITweener tween in target.GetComponentsInChildren<UITweener>(true))
        {
            tween.ResetToBeginning();
            tween.enabled = false;
        }
    }
}

/// <summary>
/// Plays an Animation; there are no clips to run here, so it finishes at once: onFinished runs, then the
/// object is hidden when disableWhenFinished (AnimationOrTween.DisableCondition: -1 after reverse, 1 after
/// forward, 0 never) names the direction played.
/// </summary>
public class UIPlayAnimation : MonoBehaviour
{
    public Animation target;
    public string clipName;
    public bool resetOnPlay;
    public int disableWhenFinished;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    public void Play(bool forward) { Play(forward, true); }

    public void Play(bool forward, bool onlyIfDifferent)
    {
        EventDelegate.Execute(onFinished);
        if (disableWhenFinished != 0 && (disableWhenFinished > 0) == forward)
            NGUITools.SetActive(target != null ? target.gameObject : gameObject, false);
    }
}

/// <summary>Plays a sound on tap; there is no audio here.</summary>
public class UIPlaySound : MonoBehaviour
{
    public float volume = 1f;
}

/// <summary>Reveals its label's text at charsPerSecond; the label keeps its full text, onFinished runs when the time is up.</summary>
public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 20;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float mElapsed;
    bool mActive = true;

    public void ResetToBeginning()
    {
        mElapsed = 0f;
        mActive = true;
    }

    void Update()
    {
        if (!mActive) return;
        mElapsed += Time.deltaTime;
        UILabel label = GetComponent<UILabel>();
        int length = label != null ? NGUIText.StripSymbols(label.text).Length : 0;
        if (mElapsed * Mathf.Max(1, charsPerSecond) >= length)
        {
            mActive = false;
            EventDelegate.Execute(onFinished);
        }
    }
}
