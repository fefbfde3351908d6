// Stand-in for the iTween tweening plugin: ValueTo over simulated time with callbacks by method name, Stop.
using System.Collections;
using UnityEngine;

/// <summary>
/// One running value tween; it lives as a component on the tweened object. Each frame it sends
/// "onupdate"(value) to onupdatetarget (default the object), and at the end "oncomplete" to
/// oncompletetarget (default the object), then removes itself.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutQuad }

    object mFrom, mTo;
    float mTime, mElapsed;
    EaseType mEase = EaseType.linear;
    string mOnUpdate, mOnComplete;
    GameObject mUpdateTarget, mCompleteTarget;
    bool mDone;

    /// <summary>A Hashtable from key, value, key, value...</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Tweens a number, Vector2/3 or Color from "from" to "to" over "time" seconds.</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        if (target == null || args == null) return;
        iTween tween = target.AddComponent<iTween>();
        tween.mFrom = args["from"];
        tween.mTo = args["to"];
        tween.mTime = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
        if (args.ContainsKey("easetype")) tween.mEase = (EaseType)args["easetype"];
        tween.mOnUpdate = args["onupdate"] as string;
        tween.mOnComplete = args["oncomplete"] as string;
        tween.mUpdateTarget = (args["onupdatetarget"] as GameObject) ?? target;
        tween.mCompleteTarget = (args["oncompletetarget"] as GameObject) ?? target;
    }

    /// <summary>Stops and removes every tween on target.</summary>
    public static void Stop(GameObject target)
    {
        if (target == null) return;
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.mDone = true;
            Destroy(tween);
        }
    }

    void Update()
    {
        if (mDone) return;
        mElapsed += Time.deltaTime;
        float t = mTime > 0f ? Mathf.Clamp01(mElapsed / mTime) : 1f;
        bool finished = t >= 1f;
        object value = Interpolate(Ease(t));
        if (finished)
        {
            mDone = true;
            Destroy(this);
        }
        if (!string.IsNullOrEmpty(mOnUpdate) && mUpdateTarget != null)
            mUpdateTarget.SendMessage(mOnUpdate, value, SendMessageOptions.DontRequireReceiver);
        if (finished && !string.IsNullOrEmpty(mOnComplete) && mCompleteTarget != null)
            mCompleteTarget.SendMessage(mOnComplete, null, SendMessageOptions.DontRequireReceiver);
    }

    float Ease(float t)
    {
        if (mEase == EaseType.easeInOutQuad)
            return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
        return t;
    }

    object Interpolate(float k)
    {
        if (mFrom is Vector3 || mTo is Vector3) return Vector3.Lerp((Vector3)mFrom, (Vector3)mTo, k);
        if (mFrom is Vector2 || mTo is Vector2) return Vector2.Lerp((Vector2)mFrom, (Vector2)mTo, k);
        if (mFrom is Color || mTo is Color) return Color.Lerp((Color)mFrom, (Color)mTo, k);
        float a = System.Convert.ToSingle(mFrom ?? 0f), b = System.Convert.ToSingle(mTo ?? 0f);
        return a + (b - a) * k;
    }
}
