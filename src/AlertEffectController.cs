using UnityEngine;

/// <summary>
/// Pop-up alert: PlayAnim pops it in, keeps it for stayTime and pops it out, then EffectEnd
/// calls the callback given to PlayAnim. StopAnim pops it out at once; PlayStopAnim ends it
/// without the pop-out.
/// </summary>
public class AlertEffectController : MonoBehaviour
{
    public float showTime = 0.2f;
    public float stayTime = 2f;
    public float hideTime = 0.2f;

    private enum Phase { None, Show, Hide }

    private Phase mPhase = Phase.None;
    private float mTimer;
    private System.Action mCallback;

    public void PlayAnim(System.Action callback)
    {
        mCallback = callback;
        mPhase = Phase.Show;
        mTimer = 0f;
        transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// An alert that is not playing ends at once.
    /// </summary>
    public void StopAnim()
    {
        if (mPhase == Phase.Show)
        {
            mPhase = Phase.Hide;
            mTimer = 0f;
        }
        else if (mPhase == Phase.None)
        {
            EffectEnd();
        }
    }

    public void PlayStopAnim()
    {
        mPhase = Phase.None;
        EffectEnd();
    }

    protected virtual void EffectEnd()
    {
        mPhase = Phase.None;
        transform.localScale = Vector3.one;
        System.Action callback = mCallback;
        mCallback = null;
        if (callback != null)
        {
            callback();
        }
    }

    void Update()
    {
        if (mPhase == Phase.None)
        {
            return;
        }
        mTimer += Time.deltaTime;
        if (mPhase == Phase.Show)
        {
            transform.localScale = Vector3.one * (showTime > 0f ? Mathf.Clamp01(mTimer / showTime) : 1f);
            if (mTimer >= showTime + stayTime)
            {
                mPhase = Phase.Hide;
                mTimer = 0f;
            }
        }
        else
        {
            transform.localScale = Vector3.one * (hideTime > 0f ? 1f - Mathf.Clamp01(mTimer / hideTime) : 0f);
            if (mTimer >= hideTime)
            {
                EffectEnd();
            }
        }
    }
}
