/*
 * Wraps BaseFadeWindow's fade-in and fade-out behind one Fade call and reports every finished fade
 * through OnFadeFinishCallback.
 */
using UnityEngine;
using System.Collections;



public class OffsetFadeWindow : BaseFadeWindow
{
    public EventDelegate.Callback OnFadeFinishCallback;

    public void Fade(bool state, DialogFadeType fadeType)
    {
        if (state && mPhase != DialogPhase.Showing)
        {
            mFadeType = fadeType;
            UIWidget uiWidget = GetComponent<UIWidget>();
            // The window size comes from the UIWidget when there is one, otherwise from the bounds
            // of its child widgets.
            mWindwoSize = (uiWidget == null) ? NGUIMath.CalculateRelativeWidgetBounds(mTrans).size : new Vector3(uiWidget.width, uiWidget.height);
            WindowFadeIn();
        }
        else if (!state)
        {
            if (mPhase == DialogPhase.Showing)
            {
                WindowFadeOut();
            }
            else if (NGUITools.GetActive(mGameObj))
            {
                // Not showing yet but active: waits 0.2 s and fades out only if the window has
                // reached Showing by then.
                StartCoroutine(StartWindowFadeOut());
            }
        }
        else
        {// 已经在显示中了,直接回调一次
            OnFadeFinish();
        }
    }

    private IEnumerator StartWindowFadeOut()
    {
        yield return new WaitForSeconds(0.2f);

        if (mPhase == DialogPhase.Showing)
        {
            WindowFadeOut();
        }
    }

    public override void OnFadeFinish()
    {
        // Base handling runs first, then the external callback.
        base.OnFadeFinish();

        if (OnFadeFinishCallback != null)
        {
            OnFadeFinishCallback();
        }
    }
}
