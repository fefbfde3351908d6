/*
 * Spawns pooled bullets at this object's muzzle transform and gives each one an end point through
 * BulletController.SetEndPoint. Fire works out that end point itself with a raycast and classifies
 * which side of a tank was struck. SyncFire takes a hit point, target and side code that are
 * already known, so a shot decided elsewhere can be replayed.
 */
using UnityEngine;


public class FireBulletController : MonoBehaviour {
    public void SyncFire(uint playerID, Vector3 hitpos, GameObject target, uint hitPosition, bool useGoldAmmo)
    {
		GameObject bullet = PoolManager.Instance.SpawnObject(PoolObjectType.Bullet);

        bullet.SetActive(true);
        bullet.transform.position = transform.position;
        bullet.transform.rotation = transform.rotation;

        BulletController bulletController = bullet.GetComponent<BulletController>();
        // Replayed shots never count as fired by the PlayerData player, unlike Fire, which
        // compares playerID with PlayerData.instance.playerId.
        bulletController.isMainRoleFire = false;

        // Flattens the end point to muzzle height so the replayed bullet travels level.
        hitpos.y = transform.position.y;

        bulletController.SetEndPoint(playerID, hitpos, target, hitPosition,useGoldAmmo);

    }

	public GameObject Fire(uint playerID, Vector3 rayPos, Vector3 rayForward, out Vector3 hitpos, out uint hitTankPosition, bool useGoldAmmo)
    {
		GameObject bullet = PoolManager.Instance.SpawnObject(PoolObjectType.Bullet);

        bullet.SetActive(true);
        bullet.transform.position = transform.position;
        bullet.transform.rotation = transform.rotation;

        BulletController bulletController = bullet.GetComponent<BulletController>();
        bulletController.isMainRoleFire = playerID == PlayerData.instance.playerId;

        RaycastHit rayHit;
        Vector3 direction = transform.TransformDirection(Vector3.forward);
        // The mask has every layer except 13 set, so the ray ignores colliders on layer 13.
        LayerMask layer = 1 << 13;
        layer = ~layer;

		GameObject targetTank = null;
        GameObject normalHitObject = null;
        if (Physics.Raycast(rayPos, direction, out rayHit, 1000, layer))
        {
            hitpos = rayHit.point;
            targetTank = rayHit.transform.gameObject;

            normalHitObject = targetTank;

            TankController tankController = targetTank.GetComponent<TankController>();

            // A dead tank still stops the ray and stays in normalHitObject, but it is treated as a
            // miss: the end point is 150 units ahead, null is returned and the side code is 0.
            if (tankController != null && tankController.isDead)
            {
                hitpos = transform.position + direction * 150;
                targetTank = null;
            }
        }
        else
        {
            hitpos = transform.position + direction * 150;
        }

        if (targetTank == null)
        {
			hitTankPosition = 0;
        }
        else
        {
            // Compares the shooter's aim with the target's facing. For example, a dot of 0.95
            // (same direction) gives 3, -0.95 gives 1 and 0.3 gives 2.
            float dotvalue = Vector3.Dot(rayForward, targetTank.transform.forward);
            if (dotvalue > 0.9f)
            {
				hitTankPosition = 3;//Rear
            }
            else if (dotvalue < -0.9f)
            {
				hitTankPosition = 1;//Forward
            }
            else
            {
				hitTankPosition = 2;//Side
            }
        }

        bulletController.SetEndPoint(playerID, hitpos, normalHitObject, hitTankPosition, useGoldAmmo);

        return targetTank;
    }
}
