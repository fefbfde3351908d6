using UnityEngine;

/// <summary>
/// Draws attention to a control: each OnBlink pulses its scale up and back over blinkTime.
/// </summary>
public class BlinkController : MonoBehaviour
{
    public float blinkTime = 0.6f;
    public float blinkScale = 1.2f;

    private Vector3 mOriginScale = Vector3.one;
    private float mTimer;
    private bool mIsBlinking = false;

    public void OnBlink()
    {
        if (!mIsBlinking)
        {
            mOriginScale = transform.localScale;
        }
        mTimer = 0f;
        mIsBlinking = true;
    }

    void Update()
    {
        if (!mIsBlinking)
        {
            return;
        }
        mTimer += Time.deltaTime;
        float rate = Mathf.Clamp01(mTimer / blinkTime);
        // Up for the first half, back down for the second.
        float scale = Mathf.Lerp(1f, blinkScale, 1f - Mathf.Abs(rate * 2f - 1f));
        transform.localScale = mOriginScale * scale;
        if (rate >= 1f)
        {
            transform.localScale = mOriginScale;
            mIsBlinking = false;
        }
    }
}
