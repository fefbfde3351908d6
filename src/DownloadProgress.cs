/*
 * Shows a progress bar and label behind a fading mask while resources initialize or download. The
 * three UpdateProgressText overloads and HideDownloadProgress flip mIsShowProgress and start a
 * show or hide fade. Update advances whichever fade is active over animTime seconds, and a
 * finished hide deactivates the whole object. Awake must run first, because it records the mask's
 * colour and the bar's full width that every later call relies on.
 */
using UnityEngine;

public class DownloadProgress : MonoBehaviour
{
    [SerializeField]
    UILabel mLabel;
    [SerializeField]
    UISprite mProgress;
    [SerializeField]
    UISprite maskSprite;
    Color defaultColor;
    bool isMaskShow = false;
    bool isMaskHide = false;
    /// <summary>
    /// Both fades share this one timer, which is why starting one fade clears the other's flag.
    /// </summary>
    float animTimer = 0.0f;
    readonly float animTime = 0.3f;

    /// <summary>
    /// The bar's full width as laid out. Every later width is a fraction of it.
    /// </summary>
    int mWidth;

    /// <summary>
    /// This flag keeps repeated progress updates from restarting the fade-in. Each state change
    /// triggers exactly one StartShow or StartHide.
    /// </summary>
    bool mIsShowProgress = false;
    public bool IsShowProgress
    {
        get
        {
            return mIsShowProgress;
        }
    }
    #region Public

    public void HideDownloadProgress()
    {
        if(mIsShowProgress)
        {
            mIsShowProgress = false;
            StartHide();
        }
    }

    public void UpdateProgressText(string msg)
    {
        // A null or empty message counts as finished. It hides the panel if shown, clears the
        // label and resets the bar to full width for the next use.
        if (string.IsNullOrEmpty(msg))
        {
            if (mIsShowProgress)
            {
                mIsShowProgress = false;
                StartHide();
            }
            mLabel.text = msg;
            mProgress.width = mWidth;
            return;
        }
        if (!mIsShowProgress)
        {
            mIsShowProgress = true;
            StartShow();
        }

        mLabel.text = msg;
    }

    public void UpdateProgressText(float progress)
    {

        // Values of 1 or more are ignored, so the label and bar keep their last state. For
        // example, 0.456 shows 45 percent and a width of (int)(mWidth * 0.456).
        if(progress < 1)
        {
            if (!mIsShowProgress)
            {
                mIsShowProgress = true;
                StartShow();
            }
            mLabel.text = string.Format("正在初始化资源，请耐心等候...({0}%)", Mathf.FloorToInt(progress * 100));
            mProgress.width = (int)(mWidth * progress);
        }
    }

    public void UpdateProgressText(long loadedSize,long totalSize)
    {

        // Once loadedSize reaches totalSize nothing is updated. For example, 512 of 2048 with a
        // width of 400 gives 100. The sizes are printed as passed, with a "k" suffix.
        if (loadedSize < totalSize)
        {
            if (!mIsShowProgress)
            {
                mIsShowProgress = true;
                StartShow();
            }
            mLabel.text = string.Format("正在下载资源，请耐心等候...({0}k/{1}k)",loadedSize,totalSize);
            mProgress.width = (int)Mathf.Lerp(0,mWidth,(float)loadedSize / (float)totalSize);
        }
    }
    #endregion

    #region Private

    void Awake()
    {
        defaultColor = maskSprite.color;
        maskSprite.gameObject.SetActive(false);
        mWidth = mProgress.width;
    }

    void StartShow()
    {
        // The object is reactivated here because a finished hide deactivates it. The mask starts
        // fully transparent and fades in.
        this.gameObject.SetActive(true);
        maskSprite.gameObject.SetActive(true);
        maskSprite.color = new Color(defaultColor.r, defaultColor.g, defaultColor.b, 0);
        animTimer = 0.0f;
        isMaskShow = true;
        isMaskHide = false;

    }

    /// <summary>
    /// The hide fade computes alpha from defaultColor, not from the current alpha, so a hide
    /// started partway through a show begins at full alpha.
    /// </summary>
    void StartHide()
    {
        animTimer = 0.0f;
        isMaskHide = true;
        isMaskShow = false;
    }

    void Update()
    {
        float dt = Time.deltaTime;
        MaskShowAnimation(dt);
        MaskHideAnimation(dt);

    }

    void MaskShowAnimation(float deltaTime)
    {
        if (!isMaskShow)
        { return; }

        animTimer += deltaTime;

        if (animTimer < animTime)
        {
            // The rate is sin(90° · t / animTime), which eases out and reaches 1 at the end. For
            // example, t = 0.15 of 0.3 gives sin 45° ≈ 0.707.
            float rate = Mathf.Sin(90 * animTimer / animTime * Mathf.Deg2Rad);
            maskSprite.color = new Color(defaultColor.r, defaultColor.g, defaultColor.b, defaultColor.a * rate);
        }
        else
        {
            // Once time is up the colour snaps to its exact target, because the last frame inside
            // the loop may stop short of rate 1.
            maskSprite.color = defaultColor;
            animTimer = 0.0f;
            isMaskShow = false;
        }
    }

    void MaskHideAnimation(float deltaTime)
    {
        if (!isMaskHide)
        { return; }

        animTimer += deltaTime;

        if (animTimer < animTime)
        {
            float rate = Mathf.Sin(90 * animTimer / animTime * Mathf.Deg2Rad);
            maskSprite.color = new Color(defaultColor.r, defaultColor.g, defaultColor.b, defaultColor.a * (1f - rate));
        }
        else
        {
            maskSprite.color = new Color(defaultColor.r, defaultColor.g, defaultColor.b, 0f);
            animTimer = 0.0f;
            isMaskHide = false;
            // Deactivating this object also stops Update. Only StartShow, reached through a show
            // call, turns it back on.
            maskSprite.gameObject.SetActive(false);
            this.gameObject.SetActive(false);
        }
    }
    #endregion
}
