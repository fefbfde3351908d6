/*
 * Grows a UIWidget uniformly from its starting size until it covers the screen size reported by
 * GameManager, and recomputes on every screen resize.
 */
using System.Linq;
using UnityEngine;

public class UIAdjustSize : MonoBehaviour {
    UIWidget mWidget;

    Vector2 mSize;
	void Start () 
    {
        mWidget = GetComponent<UIWidget>();
        mSize = new Vector2(mWidget.width,mWidget.height);
        ScreenSizeChanged();

        UICamera.onScreenResize += ScreenSizeChanged;
	}

    void OnDestroy()
    {
        UICamera.onScreenResize -= ScreenSizeChanged;
    }

    void ScreenSizeChanged()
    {
        if (mWidget != null)
        { 
            Vector2 screen = GameManager.Instance.GetScreen();
            float x = 1;
            if (mSize.x < screen.x)
            {
                x = screen.x / mSize.x;
            }
            float y = 1;
            if (mSize.y < screen.y)
            {
                y = screen.y / mSize.y;
            }

            // The larger factor wins so both sides cover the screen, and a larger widget is never
            // shrunk: 1280x720 on a 1600x720 screen gives 1.25 and 1600x900, truncated to ints.
            float ratio = Mathf.Max(x, y);
            Vector2 size = mSize * ratio;
            mWidget.width  = (int)size.x;
            mWidget.height = (int)size.y;
        }
    }
}
