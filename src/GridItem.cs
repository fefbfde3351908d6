using UnityEngine;

/// <summary>
/// Row of a CustomGrid: the grid calls Init once when it makes the row, SetData with the row's
/// entry and ClearData when the row is emptied or removed.
/// </summary>
public abstract class GridItem : MonoBehaviour
{
	private Transform mCacheTransform;
	private GameObject mCacheGameObject;

	public Transform cacheTransform
	{
		get
		{
			if (mCacheTransform == null)
			{
				mCacheTransform = transform;
			}
			return mCacheTransform;
		}
	}

	public GameObject cacheGameObject
	{
		get
		{
			if (mCacheGameObject == null)
			{
				mCacheGameObject = gameObject;
			}
			return mCacheGameObject;
		}
	}

	public virtual void Init()
	{
	}

	public abstract void SetData(object data);

	public virtual void ClearData()
	{
	}
}
