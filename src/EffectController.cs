using UnityEngine;

/// <summary>
/// One-shot effect: Play shows it for duration seconds, then calls the callback and, when the
/// effect came from PoolManager, returns it to the pool.
/// </summary>
public class EffectController : MonoBehaviour
{
    public float duration = 1f;

    private System.Action mCallback;
    private float mTimer;
    private bool mIsPlaying = false;

    public void Play(System.Action callback)
    {
        mCallback = callback;
        mTimer = 0f;
        mIsPlaying = true;
        gameObject.SetActive(true);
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
        System.Action callback = mCallback;
        mCallback = null;
        if (callback != null)
        {
            callback();
        }
        if (GetComponent<PoolController>() != null)
        {
            PoolManager.DespawnObject(gameObject);
        }
    }
}
