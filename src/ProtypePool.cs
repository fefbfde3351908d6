using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of the UI list items made from prototypes (garage tank cells, mail rows, alerts) and the
/// holder of the shared atlases. SpawnObject hands back the item of that type despawned last, or a
/// new copy of the prototype when none waits; DespawnObject hides an item and keeps it under the
/// pool (which survives scene loads) for the next spawn. A prototype or atlas not set on the pool
/// comes from PrefabPool ("CommonUI/&lt;type&gt;", "Atlas/&lt;type&gt;").
/// </summary>
public class ProtypePool : MonoBehaviour
{
	public enum ProtypeType
	{
		TankItem,
		AlertItem,
		MailItem,
	}

	public enum AtlasType
	{
		IconAtlas,
		HeadAtlas,
		CoatAtlas,
		CoatAtlas2,
	}

	public GameObject TankItemProtype;
	public GameObject AlertItemProtype;
	public GameObject MailItemProtype;

	public UIAtlas IconAtlas;
	public UIAtlas HeadAtlas;
	public UIAtlas CoatAtlas;
	public UIAtlas CoatAtlas2;

	private static ProtypePool mInstance;

	private Dictionary<ProtypeType, Stack<GameObject>> mFreeItems = new Dictionary<ProtypeType, Stack<GameObject>>();
	private Transform mTrans;

	public static ProtypePool instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = FindObjectOfType<ProtypePool>();
				if (mInstance == null)
				{
					GameObject go = new GameObject("_ProtypePool_");
					DontDestroyOnLoad(go);
					mInstance = go.AddComponent<ProtypePool>();
				}
			}
			return mInstance;
		}
	}

	void OnDestroy()
	{
		if (mInstance == this)
		{
			mInstance = null;
		}
	}

	public GameObject SpawnObject(ProtypeType type)
	{
		Stack<GameObject> stack = GetFreeItems(type);
		while (stack.Count > 0)
		{
			GameObject item = stack.Pop();
			// an item destroyed while waiting (with its scene) is dropped
			if (item != null)
			{
				return item;
			}
		}
		GameObject protype = GetProtype(type);
		if (protype == null)
		{
			return null;
		}
		GameObject obj = Instantiate(protype) as GameObject;
		obj.name = protype.name;
		return obj;
	}

	public void DespawnObject(GameObject obj, ProtypeType type)
	{
		if (obj == null)
		{
			return;
		}
		Stack<GameObject> stack = GetFreeItems(type);
		if (stack.Contains(obj))
		{
			return;
		}
		if (mTrans == null)
		{
			mTrans = transform;
		}
		NGUITools.SetActive(obj, false);
		obj.transform.parent = mTrans;
		stack.Push(obj);
	}

	public UIAtlas GetAtlas(AtlasType type)
	{
		UIAtlas atlas = null;
		switch (type)
		{
			case AtlasType.IconAtlas: atlas = IconAtlas; break;
			case AtlasType.HeadAtlas: atlas = HeadAtlas; break;
			case AtlasType.CoatAtlas: atlas = CoatAtlas; break;
			case AtlasType.CoatAtlas2: atlas = CoatAtlas2; break;
		}
		if (atlas != null)
		{
			return atlas;
		}
		PrefabPool pool = PrefabPool.instance;
		GameObject prefab = (pool != null) ? pool.GetPrefabByKeyName("Atlas/" + type) : null;
		if (prefab != null)
		{
			atlas = prefab.GetComponent<UIAtlas>();
		}
		switch (type)
		{
			case AtlasType.IconAtlas: IconAtlas = atlas; break;
			case AtlasType.HeadAtlas: HeadAtlas = atlas; break;
			case AtlasType.CoatAtlas: CoatAtlas = atlas; break;
			case AtlasType.CoatAtlas2: CoatAtlas2 = atlas; break;
		}
		return atlas;
	}

	private Stack<GameObject> GetFreeItems(ProtypeType type)
	{
		Stack<GameObject> stack;
		if (!mFreeItems.TryGetValue(type, out stack))
		{
			stack = new Stack<GameObject>();
			mFreeItems.Add(type, stack);
		}
		return stack;
	}

	private GameObject GetProtype(ProtypeType type)
	{
		GameObject protype = null;
		switch (type)
		{
			case ProtypeType.TankItem: protype = TankItemProtype; break;
			case ProtypeType.AlertItem: protype = AlertItemProtype; break;
			case ProtypeType.MailItem: protype = MailItemProtype; break;
		}
		if (protype != null)
		{
			return protype;
		}
		PrefabPool pool = PrefabPool.instance;
		protype = (pool != null) ? pool.GetPrefabByKeyName("CommonUI/" + type) : null;
		switch (type)
		{
			case ProtypeType.TankItem: TankItemProtype = protype; break;
			case ProtypeType.AlertItem: AlertItemProtype = protype; break;
			case ProtypeType.MailItem: MailItemProtype = protype; break;
		}
		return protype;
	}
}
