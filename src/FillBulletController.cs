/*
 * Keeps the cooldown time last broadcast through OnFireClick.CoolDownHandler. It subscribes in
 * Start and unsubscribes in OnDestroy, so a destroyed object is not called.
 */
using UnityEngine;

public class FillBulletController : MonoBehaviour {
    
    [SerializeField]
    private Transform mBullet;

    [SerializeField]
    private Transform mPushObj;

    private bool mIsCoolDown = false;

    private float mCoolDownTimer;

    private float mCoolDownTime = 2;

	// Use this for initialization
	void Start () 
    {
        OnFireClick.CoolDownHandler += SetCoolDownTimeHandler;
	}

    void OnDestroy()
    {
        OnFireClick.CoolDownHandler -= SetCoolDownTimeHandler;
    }

    void SetCoolDownTimeHandler(float time, bool fire)
    {
        // The fire flag is ignored.
        mCoolDownTime = time;
    }
}
