/*
 * Moves a pooled bullet in a straight line from its spawn point to a precomputed end point and
 * applies the hit when it arrives. SetEndPoint must be called after the object is enabled: it
 * stores the owner, target and hit data, aims the transform and starts travel. Update then
 * advances the bullet each frame until the distance travelled reaches the stored distance. EndFire
 * then plays the impact, notifies the target and nearby objects, and returns the object to the
 * pool.
 */
using UnityEngine;

public class BulletController : MonoBehaviour {
	public bool isMainRoleFire = false;

	GameObject targetObj = null;
	TankController mTargetTank;
	Vector3 ptEnd;
	Vector3 mDir;

	bool isCheck = false;
	
	float mDistance = 0;
	float mCurrentDistance = 0;	

	uint mOwnerID = 0;
	uint mHitPosition = 0;

	bool mUseGoldAmmo;

	void OnEnable() {
		// A reused bullet stays still until SetEndPoint arms it again.
		isCheck = false;
	}
	
	public void SetEndPoint(uint playerID, Vector3 pt, GameObject target, uint hitPosition, bool useGoldAmmo) {
		mOwnerID = playerID;
		ptEnd = pt;
		targetObj = target;
		mHitPosition = hitPosition;
		mUseGoldAmmo = useGoldAmmo;
		if (targetObj != null) {
			mTargetTank = targetObj.GetComponent<TankController> ();
		} 
		transform.LookAt(ptEnd);
		transform.rotation.SetLookRotation(ptEnd - this.transform.position);
		isCheck = true;
		

		// Arrival is judged by adding up step lengths and comparing them with this straight-line
		// distance, not by comparing positions.
		mDistance = Vector3.Distance(ptEnd, transform.position);
		mCurrentDistance = 0;

		if (CameraSmoothFollow.CheckShowEffect (ptEnd, target)) {
			// The muzzle effect needs CheckShowEffect to pass and either a target that is not a
			// tank or a tank that is visible.
			if (mTargetTank == null || mTargetTank.Visible) {
				GameObject eff = PoolManager.Instance.SpawnObject(PoolObjectType.FireEffect);
				eff.transform.position = transform.position;
				eff.transform.LookAt(ptEnd);
				EffectController ec = eff.GetComponent<EffectController>();
				ec.Play(null);
			}
		}	
	}

	void Update() {
		if (isCheck) {
			// Speed is 200 units per second. At 30 fps each step is about 6.7 units, so a 100-unit
			// shot ends on about the 15th frame.
			float moveSpeed = Time.deltaTime * 200f;
			mCurrentDistance += moveSpeed;

			if (mCurrentDistance >= mDistance)
			{
				EndFire();
			} else {
				transform.Translate(transform.forward * moveSpeed, Space.World);
			}
		}
	}


	void EndFire() {		
		if (CameraSmoothFollow.CheckShowEffect (ptEnd, targetObj)) {
			if (mTargetTank == null || mTargetTank.Visible) {
				GameObject effTarget = PoolManager.Instance.SpawnObject(PoolObjectType.HitEffect);				
				effTarget.transform.position = ptEnd;
				EffectController ec = effTarget.GetComponent<EffectController>();
				ec.Play (null);
			}
			// The hit sound plays only when the target is a tank whose player is not the main
			// role, and it uses that tank's size.
			if(mTargetTank != null && !mTargetTank.playerCtl.isMainRole) {
				SoundManager.Instance.PlayHit(ptEnd, mTargetTank.playerCtl.tankSize);
			}
		}

		if (targetObj != null) {
			PlayerAnimationController player = targetObj.GetComponent<PlayerAnimationController> ();
			if (player != null) {	
				player.OnReceive(mOwnerID, mHitPosition, mUseGoldAmmo);
			}

			BulletHitController bullectHit = targetObj.GetComponent<BulletHitController> ();
			if(bullectHit != null) {
				bullectHit.OnReceive(mOwnerID, ptEnd, mUseGoldAmmo);
			}
		
		} 

		Collider[] ret;

		// Every collider within 5 units of the end point counts as hit, separately from the direct
		// target notified above.
		ret = Physics.OverlapSphere (ptEnd, 5f);
		
		foreach (Collider collider in ret) {
			if (!collider)
				continue;
			
			// Each collider gets only the first handler found, checked in the order ObjDestroy,
			// ObjOnHitController, ObjOnCollisionController.
			ObjDestroy objHit = collider.GetComponent<ObjDestroy>();
			if(objHit != null) {
				objHit.OnHitPoint(ptEnd, false);
			} else {
				ObjOnHitController objOnHit = collider.GetComponent<ObjOnHitController>();
				if(objOnHit != null) {
					objOnHit.OnHitHandler(ptEnd);
				} else {
					ObjOnCollisionController objOnCollider = collider.GetComponent<ObjOnCollisionController>();
					if(objOnCollider != null) {
						objOnCollider.OnHitPoint(ptEnd);
					}
				}
			}			
		}

		// The bullet goes back to the pool last, after every notification has read the stored
		// fields.
		PoolManager.DespawnObject (gameObject, false);
	}
}
