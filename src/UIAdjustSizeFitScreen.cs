/*
 * Sets this object's UIWidget to the screen size from GameManager, rounded up to whole units, at
 * Start and on every screen resize.
 */
using UnityEngine;

public class UIAdjustSizeFitScreen : MonoBehaviour {
   
	void Start () 
    {
        ScreenSizeChanged();

        UICamera.onScreenResize += ScreenSizeChanged;
	}

    void OnDestroy()
    {
        UICamera.onScreenResize -= ScreenSizeChanged;
    }

    void ScreenSizeChanged()
    {
        // The widget is looked up on each call, so one added later is still resized; with none,
        // nothing happens.
        UIWidget mWidget = GetComponent<UIWidget>();
        if (mWidget != null)
        {
            Vector2 screen = GameManager.Instance.GetScreen();
            mWidget.width = Mathf.CeilToInt(screen.x);
            mWidget.height = Mathf.CeilToInt(screen.y);
        }
    }
}
