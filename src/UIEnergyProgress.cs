/*
 * Draws a segmented bar in which every 3 units of Step shows one background segment and every 3
 * units of Value fills one foreground segment. Filled segments are capped at the shown
 * backgrounds, and the label displays "Value/Step" in NGUI color tags.
 */
using UnityEngine;


public class UIEnergyProgress : MonoBehaviour
{
	[SerializeField]
	private GameObject Background;
	[SerializeField]
	private GameObject Foreground;
	[SerializeField]
	private UILabel Content;

	private UISprite[] mBackgrounds;

	private UISprite[] mForegrounds;
	
	protected int mValue;

	protected int mStep;

	void Awake()
	{
		mBackgrounds = Background.GetComponentsInChildren<UISprite>();
		mForegrounds = Foreground.GetComponentsInChildren<UISprite>();
		// With these defaults, Step 3 shows 1 background, Value 10 allows 3 fills capped to 1, and
		// the label reads 10/3.
		mStep = 3; mValue = 10;
		UpdateProgress();
	}

	public int Value 
	{
		get {return mValue;}
		set {
			if (mValue != value)
			{
				mValue = value; UpdateProgress();
			}
		}
	}

	public int Step
	{
		get {return mStep;}
		set {
			if (mStep != value)
			{
				mStep = value; UpdateProgress();
			}
		}
	}

    protected void UpdateProgress()
    {
        // 背景的显示
        for (int i = 0, imax = mBackgrounds.Length; i < imax; ++i)
        {
            // Integer division: Step 9 shows segments 0 to 2, and Step 8 shows only 0 and 1.
            if (i < mStep / 3)
                NGUITools.SetActive(mBackgrounds[i].gameObject, true);
            else
                NGUITools.SetActive(mBackgrounds[i].gameObject, false);
        }

        // 前景的显示
        for (int i = 0, imax = mForegrounds.Length; i < imax; ++i)
        {
            // Example: Value 5 with Step 9 fills only segment 0, because 5/3 is 1.
            if ((i < (mValue / 3)) && (i < mStep / 3))
                NGUITools.SetActive(mForegrounds[i].gameObject, true);
            else
                NGUITools.SetActive(mForegrounds[i].gameObject, false);
        }

        Content.text = "[ffa629]" + mValue + "[-]/[c4c1be]" + mStep + "[-]";
    }
}
