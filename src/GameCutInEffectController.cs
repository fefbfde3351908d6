using UnityEngine;

/// <summary>
/// Battle start and battle result banners: Play shows the banner for duration seconds, calls the
/// callback and destroys the banner.
/// </summary>
public class GameCutInEffectController : MonoBehaviour
{
    public float duration = 2f;

    private System.Action mCallback;
    private float mTimer;
    private bool mIsPlaying = false;

    public void Play(System.Action callback)
    {
        mCallback = callback;
        mTimer = 0f;
        mIsPlaying = true;
    }

    void Update()
    {
        if (!mIsPlaying)
        {
            return;
        }
        mTimer += Time.deltaTime;
        if (mTimer < duration)
        {
            return;
        }
        mIsPlaying = false;
        if (mCallback != null)
        {
            mCallback();
            mCallback = null;
        }
        Destroy(gameObject);
    }
}
