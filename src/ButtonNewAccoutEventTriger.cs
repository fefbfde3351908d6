/*
 * A click handler that forwards NGUI's OnClick to its onClick delegate. The first instance is kept
 * across scene loads and stored statically. Get returns a UIEventHandler from that instance's
 * object; since this class is itself one, GetComponent can find it before one is added.
 */
using UnityEngine;

public class ButtonNewAccoutEventTriger : UIEventHandler
{
    private static UIEventHandler mInstance;
    void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }
    public static UIEventHandler Get()
    {
        // Depends on an instance having run Awake or OnEnable first, since mInstance is read
        // without a check.
        UIEventHandler event_handler = mInstance.GetComponent<UIEventHandler>();
        if (event_handler == null)
        {
            event_handler = mInstance.gameObject.AddComponent<UIEventHandler>();
        }
        return event_handler;
    }

    void Awake()
    {
        if (mInstance == null)
        {
            mInstance = this;
            // Only the first instance is marked to survive scene loads; later ones keep their
            // normal lifetime.
            DontDestroyOnLoad(gameObject);
        }
    }

    /// <summary>
    /// Re-registers when the stored instance has been destroyed, because Unity compares a destroyed
    /// object as equal to null.
    /// </summary>
    void OnEnable()
    {
        if (mInstance == null)
        {
            mInstance = this;
        }
    }
}
