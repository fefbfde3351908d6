/*
 * Scales this object uniformly so its UIWidget fits the screen aspect, by height or by width,
 * compared with GameManager.DefaultAspect. It runs from Start and, when runOnlyOnce is set in play
 * mode, disables itself after one pass. Screen resize events rerun it only while runOnlyOnce is
 * true.
 */
using UnityEngine;

public class UIAdjustScaleFitScreen : MonoBehaviour {
    public enum Style
    {
        None,
        BasedOnHeight,
        BasedOnWidth,
    }

    public Style style;
	private bool mStarted;
    private UIWidget mWidget = null;
    public bool runOnlyOnce = true;

    private void Awake()
    {
        mWidget = GetComponent<UIWidget>();

        UICamera.onScreenResize += ScreenSizeChanged;
    }

    private void OnDestroy()
    {
        UICamera.onScreenResize -= ScreenSizeChanged;
    }

    void Start()
	{
        Update();
		mStarted = true;
	}

    void ScreenSizeChanged()
    {
        // Resizes reapply only after Start has run, and only for components set to run once.
        if (mStarted && runOnlyOnce)
            Update();
    }

	void Update()
	{
		float currentAspectMulti = ((float)Screen.width/(float)Screen.height);

        if (style == Style.BasedOnHeight)
        {
            if (GameManager.DefaultAspect <= currentAspectMulti)
            {
                // Screens at least as wide as the default aspect get Screen.width * widget.height
                // / Screen.height / widget.width, e.g. 2400x1080 with a 1280x720 widget gives
                // 1.25.
                float minimumWidthNeeded = Screen.width * 1.0f * (1.0f / (Screen.height * 1.0f / mWidget.height)) / mWidget.width;
                base.gameObject.transform.localScale = new Vector3(minimumWidthNeeded, minimumWidthNeeded, minimumWidthNeeded);
            }
        }
        else if (style == Style.BasedOnWidth)
        {
            if (GameManager.DefaultAspect >= currentAspectMulti)
            {
                // Narrower screens get widget.height * aspect / widget.width, e.g. aspect 1.5 with
                // 1280x720 gives 0.84375; wider screens reset to 1.
                float actualHeightNeeded = (mWidget.height / (mWidget.width / currentAspectMulti));
                base.gameObject.transform.localScale = new Vector3(actualHeightNeeded, actualHeightNeeded, actualHeightNeeded);
            }
            else
                base.gameObject.transform.localScale = Vector3.one;
        }

        if (runOnlyOnce && Application.isPlaying)
            base.enabled = false;
    }
}
