using UnityEngine;

/// <summary>
/// Destructible scene object (tree, lamp post, building...) set up by its DestroyParameter. The
/// first hit hides it (or its parent, with DestroyParent) and puts the broken version of its
/// type from PoolManager in its place, turned away from the hit point; later hits do nothing.
/// </summary>
public class ObjDestroy : MonoBehaviour
{
	private bool mDestroyed = false;

	/// <param name="point">where the hit landed</param>
	/// <param name="noEffect">hide it without the broken version (the state sent by the server)</param>
	public void OnHitPoint(Vector3 point, bool noEffect)
	{
		if (mDestroyed)
		{
			return;
		}
		mDestroyed = true;

		DestroyParameter param = GetComponent<DestroyParameter>();
		Transform trans = transform;
		if (!noEffect && param != null && param.DestroyEffect && PoolManager.Instance != null)
		{
			GameObject effect = PoolManager.Instance.SpawnDestroyObject(param.type);
			if (effect != null)
			{
				Transform effectTrans = effect.transform;
				effectTrans.parent = null;
				effectTrans.position = trans.position;
				Vector3 away = trans.position - point;
				away.y = 0f;
				effectTrans.rotation = (away.sqrMagnitude > 0.0001f) ? Quaternion.LookRotation(away) : trans.rotation;
				effect.SetActive(true);
			}
		}

		GameObject target = gameObject;
		if (param != null && param.DestroyParent && trans.parent != null)
		{
			target = trans.parent.gameObject;
		}
		target.SetActive(false);
	}
}
