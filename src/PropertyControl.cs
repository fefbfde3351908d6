/*
 * Fades this object's UISprite alpha in or out with a generated animation clip and tracks the fade
 * phase. An animation event advances the phase when the clip ends.
 */
using UnityEngine;
public class PropertyControl : MonoBehaviour
{
    /// <summary>
    /// FadeIn ends in Showing; FadeOut, or a finish event in any other phase, ends in None.
    /// </summary>
    public enum DialogPhase
    {
        None,
        FadeIn,
        FadeOut,
        Showing
    }
    [SerializeField]
    private Transform mParentWidget;
    private Transform mTrans;
    private PropertyControl.DialogPhase mPhase;
    private void Awake()
    {
        this.mTrans = base.transform;
    }
    private void FixedUpdate()
    {
        if (this.mParentWidget != null)
        {
            // Spring-interpolates from this position toward the parent widget's position, with
            // strength 5 over the frame's delta time.
            Vector3 vector = NGUIMath.SpringLerp(this.mTrans.position, this.mParentWidget.position, 5f, Time.deltaTime);
        }
    }
    public void UpdateData(TankBaseInfo tankInfo)
    {
    }
    public void UpdateData(game_common.net_msg.TankData tankInfo, BaseObject obj)
    {
    }
    public void FadeToCenter(bool inFade)
    {
        if (inFade)
        {
            // The phase is set before the clip starts so OnFadeFinish sees the direction. Fading
            // in runs alpha from 0.1 to 1 over 0.5 seconds, and fading out runs the reverse.
            this.mPhase = PropertyControl.DialogPhase.FadeIn;
            this.FadeColor(0.1f, 1f, 0.5f);
        }
        else
        {
            this.mPhase = PropertyControl.DialogPhase.FadeOut;
            this.FadeColor(1f, 0.1f, 0.5f);
        }
    }
    protected void FadeColor(float from, float to, float time)
    {
        UISprite component = base.GetComponent<UISprite>();
        if (component != null)
        {
            component.enabled = true;
        }
        // Builds a fresh ease-in-out clip for the UISprite field mColor.a, with an end event that
        // calls OnFadeFinish by name.
        AnimationClip animationClip = new AnimationClip();
        animationClip.ClearCurves();
        float eventTime = time;
        AnimationCurve curve = AnimationCurve.EaseInOut(0f, from, time, to);
        animationClip.SetCurve(string.Empty, typeof(UISprite), "mColor.a", curve);
        AnimationEvent animationEvent = new AnimationEvent();
        animationEvent.functionName = "OnFadeFinish";
        animationEvent.time = eventTime;
        animationClip.AddEvent(animationEvent);
        Animation animation = this.mTrans.GetComponent<Animation>();
        if (base.animation == null)
        {
            animation = base.gameObject.AddComponent<Animation>();
        }
        // An Animation component is added if missing, and the clip is stored and played under one
        // fixed name.
        animation.AddClip(animationClip, "FadeColorAnimation");
        this.mTrans.GetComponent<Animation>().Play("FadeColorAnimation");
    }
    public void OnFadeFinish()
    {
        if (this.mPhase == PropertyControl.DialogPhase.FadeIn)
        {
            this.mPhase = PropertyControl.DialogPhase.Showing;
        }
        else
        {
            this.mPhase = PropertyControl.DialogPhase.None;
        }
    }
}
