using UnityEngine;

/// <summary>
/// Base of the pooled battle numbers (damage, critical, dodge): the text rises for showTime
/// seconds and then goes back to PoolManager.
/// </summary>
public class BattleTextController : MonoBehaviour
{
    public float showTime = 1f;
    public float riseSpeed = 2f;

    [SerializeField]
    protected UILabel mText = null;

    private float mTimer;
    private bool mIsShowing = false;

    protected void StartShow(string text)
    {
        if (mText == null)
        {
            mText = GetComponentInChildren<UILabel>();
        }
        if (mText != null && text != null)
        {
            mText.text = text;
        }
        mTimer = 0f;
        mIsShowing = true;
    }

    void Update()
    {
        if (!mIsShowing)
        {
            return;
        }
        mTimer += Time.deltaTime;
        transform.position += Vector3.up * riseSpeed * Time.deltaTime;
        if (mTimer >= showTime)
        {
            mIsShowing = false;
            PoolManager.DespawnObject(gameObject, true);
        }
    }
}
