using UnityEngine;

/// <summary>
/// Panel that slides (or, FromCenter, grows) in and out over FADE_TIME seconds of game time.
/// The path runs between the home position (where the panel stood when it woke) plus OffsetTo,
/// and the home position moved out by the window size in the fade direction plus OffsetFrom.
/// Phases: FadeIn while coming in, Showing once in, FadeOut from the start of the fade out
/// until the next fade in. OnFadeFinish runs at the end of each fade.
/// </summary>
public class BaseFadeWindow : MonoBehaviour
{
    /// <summary>
    /// Hiding and Close name the FadeOut phase: the border panels ask for either once the fade out
    /// has finished, and the panel stays in it until it is faded in again.
    /// </summary>
    public enum DialogPhase
    {
        None,
        FadeIn,
        Showing,
        FadeOut,
        Hiding = FadeOut,
        Close = FadeOut,
    }

    /// <summary>Length of a fade, a little under the 0.2 s OffsetFadeWindow waits for a fade in to end.</summary>
    public const float FADE_TIME = 0.15f;

    /// <summary>Scale a FromCenter window grows from and shrinks to.</summary>
    protected static readonly Vector3 CENTER_SCALE = new Vector3(0.1f, 0.1f, 1f);

    protected Transform mTrans;
    protected GameObject mGameObj;
    protected DialogPhase mPhase = DialogPhase.None;
    protected DialogFadeType mFadeType = DialogFadeType.FromCenter;
    protected Vector3 mWindwoSize = Vector3.zero;

    protected Vector3 vPosition = Vector3.zero;
    protected Vector3 vOffsetFrom = Vector3.zero;
    protected Vector3 vOffsetTo = Vector3.zero;
    protected Vector3 vMoveFrom = Vector3.zero;
    protected Vector3 vMoveTo = Vector3.zero;
    protected Vector3 vScaleFrom = Vector3.one;
    protected Vector3 vScaleTo = Vector3.one;

    private bool mFading = false;
    private float mFadeTimer = 0f;

    public DialogPhase Phase
    {
        get { return mPhase; }
    }

    /// <summary>Added to the outer end of the path.</summary>
    public Vector3 OffsetFrom
    {
        set { vOffsetFrom = value; }
    }

    /// <summary>Added to the home position, where the panel rests while shown.</summary>
    public Vector3 OffsetTo
    {
        set { vOffsetTo = value; }
    }

    public void Awake()
    {
        CacheComponents();
    }

    protected void CacheComponents()
    {
        if (mTrans == null)
        {
            mTrans = transform;
            mGameObj = gameObject;
            vPosition = mTrans.localPosition;
        }
    }

    public virtual void WindowFadeIn()
    {
        CacheComponents();
        OnFadeIn();
        vMoveFrom = vPosition + InOffset(mFadeType) + vOffsetFrom;
        vMoveTo = vPosition + vOffsetTo;
        vScaleFrom = (mFadeType == DialogFadeType.FromCenter) ? CENTER_SCALE : Vector3.one;
        vScaleTo = Vector3.one;
        StartFade();
    }

    public virtual void WindowFadeOut()
    {
        CacheComponents();
        mPhase = DialogPhase.FadeOut;
        vMoveFrom = mTrans.localPosition;
        vMoveTo = vPosition + OutOffset(mFadeType) + vOffsetFrom;
        vScaleFrom = mTrans.localScale;
        vScaleTo = (mFadeType == DialogFadeType.FromCenter) ? CENTER_SCALE : Vector3.one;
        StartFade();
    }

    protected virtual void OnFadeIn()
    {
        mPhase = DialogPhase.FadeIn;
        if (mGameObj != null && !mGameObj.activeSelf)
        {
            mGameObj.SetActive(true);
        }
    }

    /// <summary>
    /// The end of a fade in makes the panel Showing; a faded out panel stays in FadeOut.
    /// </summary>
    public virtual void OnFadeFinish()
    {
        if (mPhase == DialogPhase.FadeIn)
        {
            mPhase = DialogPhase.Showing;
        }
    }

    /// <summary>
    /// Runs the fade in Update; with no fade type, or an inactive panel (which gets no Update),
    /// it jumps to the end at once.
    /// </summary>
    private void StartFade()
    {
        mTrans.localPosition = vMoveFrom;
        mTrans.localScale = vScaleFrom;
        if (mFadeType == DialogFadeType.None || !mGameObj.activeInHierarchy)
        {
            mFading = false;
            mTrans.localPosition = vMoveTo;
            mTrans.localScale = vScaleTo;
            OnFadeFinish();
            return;
        }
        mFadeTimer = 0f;
        mFading = true;
    }

    private void Update()
    {
        if (!mFading)
        {
            return;
        }
        mFadeTimer += Time.deltaTime;
        float t = Mathf.Clamp01(mFadeTimer / FADE_TIME);
        mTrans.localPosition = Vector3.Lerp(vMoveFrom, vMoveTo, t);
        mTrans.localScale = Vector3.Lerp(vScaleFrom, vScaleTo, t);
        if (t >= 1f)
        {
            mFading = false;
            OnFadeFinish();
        }
    }

    /// <summary>
    /// Where a fade in starts, from home: From* comes from that side, To* from the opposite side
    /// (it moves toward the named side), FromCenter grows in place.
    /// </summary>
    private Vector3 InOffset(DialogFadeType type)
    {
        switch (type)
        {
            case DialogFadeType.FromRight:
            case DialogFadeType.ToLeft:
                return new Vector3(mWindwoSize.x, 0f, 0f);
            case DialogFadeType.FromLeft:
            case DialogFadeType.ToRight:
                return new Vector3(-mWindwoSize.x, 0f, 0f);
            case DialogFadeType.FromUp:
            case DialogFadeType.ToDown:
                return new Vector3(0f, mWindwoSize.y, 0f);
            case DialogFadeType.FromDown:
            case DialogFadeType.ToUp:
                return new Vector3(0f, -mWindwoSize.y, 0f);
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Where a fade out ends, from home: From* leaves the way it came, To* goes on to the named side.
    /// </summary>
    private Vector3 OutOffset(DialogFadeType type)
    {
        switch (type)
        {
            case DialogFadeType.ToUp:
            case DialogFadeType.ToDown:
            case DialogFadeType.ToLeft:
            case DialogFadeType.ToRight:
                return -InOffset(type);
        }
        return InOffset(type);
    }
}
