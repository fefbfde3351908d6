/*
 * Answers two state queries, on fire and track destroyed, through callbacks supplied by
 * InitCallback. The implementing component is added by name in Awake.
 */
using UnityEngine;

public class PlayerBuffController : MonoBehaviour
{
    public delegate bool GetBuffStateDelegate();

    private GetBuffStateDelegate isOnFireCallback;

    private GetBuffStateDelegate isTrackDestroyedCallback;

    void Awake()
    {
        AssemblyManager.AddDynamicComponent(gameObject, "PlayerBuffControllerImpl");
    }

    //HotFix_Begin
    public void InitCallback(GetBuffStateDelegate onFireCallback, GetBuffStateDelegate trackCallback)
    {
        isOnFireCallback = onFireCallback;
        isTrackDestroyedCallback = trackCallback;
    }

    /// <summary>
    /// Throws if read before InitCallback has set the callback.
    /// </summary>
    public bool IsOnFire
    {
        get{
            return isOnFireCallback();
        }
    }

    public bool IsTrackDestroyed
    {
        get{
            return isTrackDestroyedCallback();
        }
    }
    //HotFix_End
}
