/*
 * Completes a tutorial aim step: each frame it casts a ray forward from the object named "paotai",
 * and when the first hit is this target's child collider it advances the tutorial by AimId and
 * destroys itself.
 */
using UnityEngine;

public class TutorialAimTarget : TutorialMonoBehaviour {
    public int AimId;
    private GameObject mTowerGO;
    private Collider mCollider;

    /// <summary>
    /// Both lookups are retried every frame until they succeed, so the target stays inert while
    /// either object is missing.
    /// </summary>
    void Update() {
        GetColliderReferenceIfNeed();
        if (mCollider == null) {
            return;
        }
        GetCameraTagGOReferenceIfNeed();
        if (mTowerGO == null) {
            return;
        }

        RaycastHit hit = new RaycastHit();
        Physics.Raycast(mTowerGO.transform.position, mTowerGO.transform.forward, out hit);
        if (hit.collider == mCollider) {
            OnAimed();
        }
    }
    
    private void GetColliderReferenceIfNeed() {
        if (mCollider == null) {
            mCollider = gameObject.GetComponentInChildren<Collider>();
        }
    }

    private void GetCameraTagGOReferenceIfNeed() {
        if (mTowerGO == null) {
            mTowerGO = GameObject.Find("paotai");
        }
    }

    /// <summary>
    /// AimId 0 sets Aim1 and 1 sets Aim2; any other id changes no state, but the target is still
    /// destroyed.
    /// </summary>
    void OnAimed() {
        switch (AimId) {
            case 0:
                TutorialManager.Instance.SetTutorialState(TutorialManager.TutorialState.Aim1);
                break;
            case 1:
                TutorialManager.Instance.SetTutorialState(TutorialManager.TutorialState.Aim2);
                break;
        }
        Destroy(gameObject);
    }

}
