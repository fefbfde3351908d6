/*
 * Keeps reusable pools of game objects (effects, bullets, floating texts, UI markers, destructible
 * scenery, drop items and tanks) so they are reactivated instead of being instantiated again each
 * time. A lazily created singleton owns one dictionary of stacks per category. Each spawn or
 * create method pops that stack when it holds an object; otherwise it loads a prefab from
 * Resources, instantiates it and stamps a marker component with the key. The matching static
 * despawn method reads the marker, pushes the object back, reparents it under a pool holder and
 * deactivates it. Objects without the marker or without a stack, or any object despawned while no
 * instance exists, are destroyed instead. A popped object comes back inactive and parented under
 * the pool, so callers must position and activate it themselves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class PoolManager : MonoBehaviour {

	/// <summary>
	/// Cached singleton component. OnDestroy clears it, and after that every static despawn method
	/// destroys objects instead of pooling them.
	/// </summary>
	private static PoolManager mIns;

	/// <summary>
	/// Resolves the manager in this order: the cached component, then a root-level object named
	/// _Pool_, then an instance of the Prefabs/Pool resource, then a new empty object. The
	/// PoolManager component is added if the chosen object lacks one.
	/// </summary>
	public static PoolManager Instance
	{
		get
		{
			// While OzSingleton.IsDestroy is set this returns null without building anything, so
			// callers of Instance must handle a null result.
			if(OzSingleton.IsDestroy)
			{
				return null;
			}
			if(null == mIns)
			{
				// The leading slash makes Find match only root-level objects, so a _Pool_ object
				// nested under another parent is not reused.
				GameObject go = GameObject.Find("/_Pool_");
				if(null == go)
				{
					UnityEngine.Object pfb = Resources.Load("Prefabs/Pool");
					if(null != pfb)
					{
						go = GameObject.Instantiate(pfb) as GameObject;
						// Instantiate appends "(Clone)" to the name, so the rename is what lets
						// the Find above locate this object on a later lookup.
						go.name = "_Pool_";
					}
					if(null == pfb)
					{
						go = new GameObject("_Pool_");
					}
				}
				mIns = go.GetComponent<PoolManager>();
				if(null == mIns)
				{
					mIns = go.AddComponent<PoolManager>();
				}
			}
			return mIns;
		}
	}
	
	/// <summary>
	/// Each prefab field below is filled on first read of its getter through GetGameObjectPfb. A
	/// failed load leaves the field null, so the load is tried again on the next read.
	/// </summary>
	private GameObject _TextCriticalPfb;
	private GameObject _TextDodgePfb;
	private GameObject TextCriticalPfb
	{
		get
		{
			if(null == _TextCriticalPfb)
			{
				_TextCriticalPfb = GetGameObjectPfb( "CriticalText");
			}
			return _TextCriticalPfb;
		}
	}

	private GameObject TextDodgePfb
	{
		get
		{
			if(null == _TextDodgePfb)
			{
				_TextDodgePfb = GetGameObjectPfb( "DodgeText" );
			}
			return _TextDodgePfb;
		}
	}


	private GameObject _TextDamagePfb;
	private GameObject TextDamagePfb
	{
		get
		{
			if(null == _TextDamagePfb)
			{
				_TextDamagePfb = GetGameObjectPfb( "DamageText" );
			}
			return _TextDamagePfb;
		}
	}


	private GameObject _BuffHeadIconPfb;
	private GameObject BuffHeadIconPfb
	{
		get
		{
			if(null == _BuffHeadIconPfb)
			{
				_BuffHeadIconPfb = GetGameObjectPfb( "BuffHeadIcon" );
			}
			return _BuffHeadIconPfb;
		}
	}



	private GameObject _SmokePfb;
	/// <summary>
	/// Unlike the other prefab getters, this one is public, so code outside the pool can read the
	/// prefab directly.
	/// </summary>
	public GameObject SmokePfb
	{
		get
		{
			if(null == _SmokePfb)
			{
				_SmokePfb = GetGameObjectPfb( "E_tank_xingzou" );
			}
			return _SmokePfb;
		}
	}
	
	private GameObject _bulletPfb;
	private GameObject bulletPfb
	{
		get
		{
			if(null == _bulletPfb)
			{
				_bulletPfb = GetGameObjectPfb( "bullet" );
			}
			return _bulletPfb;
		}
	}

	
	private GameObject _hitEffectPfb;
	private GameObject hitEffectPfb
	{
		get
		{
			if(null == _hitEffectPfb)
			{
				_hitEffectPfb = GetGameObjectPfb( "E_tank_shouji" );
			}
			return _hitEffectPfb;
		}
	}



	private GameObject _hitEffectPfbSimple;
	private GameObject hitEffectPfbSimple
	{
		get
		{
			if(null == _hitEffectPfbSimple)
			{
				_hitEffectPfbSimple = GetGameObjectPfb( "E_tank_shouji2" );
			}
			return _hitEffectPfbSimple;
		}
	}

	
	private GameObject _fireEffectPfb;
	private GameObject fireEffectPfb
	{
		get
		{
			if(null == _fireEffectPfb)
			{
				_fireEffectPfb = GetGameObjectPfb( "E_tank_kaipao_" );
			}
			return _fireEffectPfb;
		}
	}


	private GameObject _fireEffectPfbSimple;
	private GameObject fireEffectPfbSimple
	{
		get
		{
			if(null == _fireEffectPfbSimple)
			{
				_fireEffectPfbSimple = GetGameObjectPfb( "E_tank_kaipao2_" );
			}
			return _fireEffectPfbSimple;
		}
	}


	private GameObject _destroyEffectPfb;
	private GameObject destroyEffectPfb
	{
		get
		{
			if(null == _destroyEffectPfb)
			{
				_destroyEffectPfb = GetGameObjectPfb( "E_tank_ranshao_001" );
			}
			return _destroyEffectPfb;
		}
	}
	private GameObject _destroyEffectPfb2;
	private GameObject destroyEffectPfb2
	{
		get
		{
			if(null == _destroyEffectPfb2)
			{
				_destroyEffectPfb2 = GetGameObjectPfb( "E_tank_muxue_001" );
			}
			return _destroyEffectPfb2;
		}
	}

	private GameObject _destroyEffectSmoke;
	private GameObject destroyEffectSmoke
	{
		get
		{
			if(null == _destroyEffectSmoke)
			{
				_destroyEffectSmoke = GetGameObjectPfb( "E_tank_yanwu_001" );
			}
			return _destroyEffectSmoke;
		}
	}

	private GameObject _destroyEffectWater;
	private GameObject destroyEffectWater
	{
		get
		{
			if(null == _destroyEffectWater)
			{
				_destroyEffectWater = GetGameObjectPfb( "Geyser_02" );
			}
			return _destroyEffectWater;
		}
	}

	private GameObject _treeDownEffectPfb;
	private GameObject treeDownEffectPfb
	{
		get
		{
			if(null == _treeDownEffectPfb)
			{
				_treeDownEffectPfb = GetGameObjectPfb( "E_tank_huichenshuye" );
			}
			return _treeDownEffectPfb;
		}
	}


	private GameObject _treeDownLeafEffectPfb;
	private GameObject treeDownLeafEffectPfb
	{
		get
		{
			if(null == _treeDownLeafEffectPfb)
			{
				_treeDownLeafEffectPfb = GetGameObjectPfb( "shuye02" );
			}
			return _treeDownLeafEffectPfb;
		}
	}
	
	private GameObject _killEffectPfb;
	private GameObject killEffectPfb
	{
		get
		{
			if(null == _killEffectPfb)
			{
				_killEffectPfb = GetGameObjectPfb( "E_tank_jisha" );
			}
			return _killEffectPfb;
		}
	}

	private GameObject _InvinciblePfb;
	private GameObject InvinciblePfb
	{
		get
		{
			if(null == _InvinciblePfb)
			{
				_InvinciblePfb = GetGameObjectPfb( "E_tank_wudi 1" );
			}
			return _InvinciblePfb;
		}
	}

	private GameObject _CatchFirePfb;
	private GameObject CatchFirePfb
	{
		get
		{
			if(null == _CatchFirePfb)
			{
				_CatchFirePfb = GetGameObjectPfb( "E_tank_zhaohuo" );
			}
			return _CatchFirePfb;
		}
	}


	private GameObject _destroyTankEffectPfb;
	private GameObject destroyTankEffectPfb
	{
		get
		{
			if(null == _destroyTankEffectPfb)
			{
				_destroyTankEffectPfb = GetGameObjectPfb( "E_tank_baozha" );
			}
			return _destroyTankEffectPfb;
		}
	}

	
	private GameObject _destroyTankEffectPfbSimple;
	private GameObject destroyTankEffectPfbSimple
	{
		get
		{
			if(null == _destroyTankEffectPfbSimple)
			{
				_destroyTankEffectPfbSimple = GetGameObjectPfb( "E_tank_baozha2" );
			}
			return _destroyTankEffectPfbSimple;
		}
	}

	private GameObject _NotifyKillManPfb;
	private GameObject NotifyKillManPfb
	{
		get
		{
			if(null == _NotifyKillManPfb)
			{
				_NotifyKillManPfb = GetGameObjectPfb( "DestroyMan" );
			}
			return _NotifyKillManPfb;
		}
	}

	private GameObject _parachutePfb;
	private GameObject parachutePfb
	{
		get
		{
			if(null == _parachutePfb)
			{
				_parachutePfb = GetGameObjectPfb( "Parachute" );
			}
			return _parachutePfb;
		}
	}
	
	private GameObject _airPlane;
	private GameObject airPlane
	{
		get
		{
			if(null == _airPlane)
			{
				_airPlane = GetGameObjectPfb( "AirPlane" );
			}
			return _airPlane;
		}
	}
	
	private GameObject _battleAlertPfb;
	private GameObject battleAlertPfb
	{
		get
		{
			if(null == _battleAlertPfb)
			{
				_battleAlertPfb = GetGameObjectPfb( "BattleAlertIcon" );
			}
			return _battleAlertPfb;
		}
	}

	
	private GameObject _dropItemPfb;
	private GameObject dropItemPfb
	{
		get
		{
			if(null == _dropItemPfb)
			{
				_dropItemPfb = GetGameObjectPfb( "E_tank_bujipin" );
			}
			return _dropItemPfb;
		}
	}

	private GameObject _fallDownTreePfb;
	private GameObject fallDownTreePfb
	{
		get
		{
			if(null == _fallDownTreePfb)
			{
				_fallDownTreePfb = GetGameObjectPfb( "FallDownTree" );
			}
			return _fallDownTreePfb;
		}
	}

	private GameObject _fallDownTree13Pfb;
	private GameObject fallDownTree13Pfb
	{
		get
		{
			if(null == _fallDownTree13Pfb)
			{
				_fallDownTree13Pfb = GetGameObjectPfb( "FallDownTree13" );
			}
			return _fallDownTree13Pfb;
		}
	}
	
	private GameObject _fallDownTree16Pfb;
	private GameObject fallDownTree16Pfb
	{
		get
		{
			if(null == _fallDownTree16Pfb)
			{
				_fallDownTree16Pfb = GetGameObjectPfb( "FallDownTree16" );
			}
			return _fallDownTree16Pfb;
		}
	}
	
	
	private Material _tankOriginalBodyMaterial;
	/// <summary>
	/// Loaded from the same poolItem folder as the prefabs, but typed as Material and cached the
	/// same lazy way.
	/// </summary>
	public Material tankOriginalBodyMaterial
	{
		get
		{
			if(null == _tankOriginalBodyMaterial)
			{
				_tankOriginalBodyMaterial = Resources.Load<Material>("Prefabs/poolItem/Tuzi");
			}
			return _tankOriginalBodyMaterial;
		}
	}

	
	private Material _tankOriginalTackMaterial;
	public Material tankOriginalTackMaterial
	{
		get
		{
			if(null == _tankOriginalTackMaterial)
			{
				_tankOriginalTackMaterial = Resources.Load<Material>("Prefabs/poolItem/Tuzi_lvdai");
			}
			return _tankOriginalTackMaterial;
		}
	}
	
	
	/// <summary>
	/// Builds the path as Prefabs/poolItem/ plus the given name and returns null when no GameObject
	/// resource exists there.
	/// </summary>
	private GameObject GetGameObjectPfb(string strName)
	{
		GameObject goPfb = Resources.Load<GameObject>( "Prefabs/poolItem/" + strName );
		return goPfb;
	}

	/// <summary>
	/// Returns two parallel arrays in which nameList[i] names the getter that produced ret[i].
	/// Reading each getter forces all 26 prefabs to load. Entries can be null when a resource is
	/// missing. The Simple variants are not included. Adding an entry means adding it to both
	/// arrays at the same position.
	/// </summary>
	public GameObject [] GetGameObjectArray(out string [] nameList)
	{
		GameObject [] ret = new GameObject[]{
			TextCriticalPfb,
			TextDodgePfb,
			TextDamagePfb,
			BuffHeadIconPfb,
			SmokePfb,
			bulletPfb,
			hitEffectPfb,
			fireEffectPfb,
			destroyEffectPfb,
			destroyEffectPfb2,
			destroyEffectSmoke,
			destroyEffectWater,
			treeDownEffectPfb,
			treeDownLeafEffectPfb,
			killEffectPfb,
			InvinciblePfb,
			CatchFirePfb,
			destroyTankEffectPfb,
			NotifyKillManPfb,
			parachutePfb,
			airPlane,
			battleAlertPfb,
			dropItemPfb,
			fallDownTreePfb,
			fallDownTree13Pfb,
			fallDownTree16Pfb,
		};

		nameList = new string[]{
			"TextCriticalPfb",
			"TextDodgePfb",
			"TextDamagePfb",
			"BuffHeadIconPfb",
			"SmokePfb",			
			"bulletPfb",
			"hitEffectPfb",
			"fireEffectPfb",
			"destroyEffectPfb",
			"destroyEffectPfb2",
			"destroyEffectSmoke",
			"destroyEffectWater",
			"treeDownEffectPfb",
			"treeDownLeafEffectPfb",
			"killEffectPfb",
			"InvinciblePfb",
			"CatchFirePfb",
			"destroyTankEffectPfb",
			"NotifyKillManPfb",
			"parachutePfb",
			"airPlane",
			"battleAlertPfb",
			"dropItemPfb",
			"fallDownTreePfb",
			"fallDownTree13Pfb",
			"fallDownTree16Pfb"
		};

		return ret;
	}

	private Transform mUIPoolObj;
	/// <summary>
	/// Holder for pooled UI objects, kept as a direct child named _Pool_ under the scene's UIRoot
	/// and created through NGUITools.AddChild when absent. It needs a UIRoot in the scene the first
	/// time it is read.
	/// </summary>
	private Transform uiPoolObj
	{
		get
		{
			if(null == mUIPoolObj)
			{
				UIRoot ui = GameObject.FindObjectOfType<UIRoot>();
				mUIPoolObj = ui.transform.FindChild("_Pool_");
				if( null == mUIPoolObj)
				{
					mUIPoolObj = NGUITools.AddChild(ui.gameObject, new GameObject("_Pool_").transform).transform;
				}
			}
			return mUIPoolObj;
		}
	}

	/// <summary>
	/// The UI holder sits under the UIRoot rather than under this object, so it is destroyed here
	/// explicitly. Clearing mIns routes later static despawn calls to plain destruction.
	/// </summary>
	void OnDestroy()
	{
		if(null != mUIPoolObj)
		{
			GameObject.Destroy( mUIPoolObj.gameObject );
		}
		mIns = null;
	}

	/// <summary>
	/// Stacks are created only by SpawnObject. DespawnObjectImpl pools an object only when its type
	/// already has a stack here.
	/// </summary>
	private Dictionary<PoolObjectType,Stack<GameObject>> objPool = new Dictionary<PoolObjectType, Stack<GameObject>>();

	/// <summary>
	/// Warms the pool by spawning and then despawning one object. When the stack is not empty, the
	/// same object is popped and pushed back, so calling this twice for a type still leaves one
	/// pooled object.
	/// </summary>
	public void PreSpawnObject(PoolObjectType type)
	{
		GameObject obj = SpawnObject(type);
		DespawnObject(obj, false);
	}
	
	public GameObject SpawnObject(PoolObjectType type)
	{
		// When LowFpsCount exceeds 5 (for example 6), the three heavy effect types switch to their
		// Simple variants before the pool lookup. The swapped type is the one stamped on the
		// PoolController, so the object later returns to the Simple stack.
		if (GameManager.Instance.LowFpsCount > 5)
		{
			switch (type)
			{
				case PoolObjectType.HitEffect:
					type = PoolObjectType.HitEffectSimple;
					break;
				case PoolObjectType.FireEffect:
					type = PoolObjectType.FireEffectSimple;
					break;
				case PoolObjectType.DestroyTankEffect:
					type = PoolObjectType.DestroyTankEffectSimple;
					break;
				default:
					break;
			}
		}

		GameObject ret = null;
		// Creating the stack here is what registers the type, so a later despawn of this type is
		// pooled instead of destroyed.
		if(!objPool.ContainsKey(type))
		{
			objPool[type] = new Stack<GameObject>();
		}
		
		Stack<GameObject> stack = objPool[type];
		// A reused object is returned as it was parked, inactive and under the pool holder. Its
		// PoolController already carries the right type.
		if(stack.Count>0)
		{
			ret = stack.Pop();
			return ret;
		}
		
		switch (type)
		{
		case PoolObjectType.HitEffect:
			ret = GameObject.Instantiate(hitEffectPfb) as GameObject;
			break;
		case PoolObjectType.HitEffectSimple:
			ret = GameObject.Instantiate(hitEffectPfbSimple) as GameObject;
			break;			
		case PoolObjectType.Bullet:
			ret = GameObject.Instantiate(bulletPfb) as GameObject;
			break;
		case PoolObjectType.FireEffect:
			ret = GameObject.Instantiate(fireEffectPfb) as GameObject;
			break;
		case PoolObjectType.FireEffectSimple:
			ret = GameObject.Instantiate(fireEffectPfbSimple) as GameObject;
			break;			
		case PoolObjectType.DestroyEffectFire:
			ret = GameObject.Instantiate(destroyEffectPfb) as GameObject;
			break;
		case PoolObjectType.DestroyEffectWood:
			ret = GameObject.Instantiate(destroyEffectPfb2) as GameObject;
			break;
		case PoolObjectType.DestroyEffectSmoke:
			ret = GameObject.Instantiate(destroyEffectSmoke) as GameObject;
			break;
		case PoolObjectType.DestroyEffectWater:
			ret = GameObject.Instantiate(destroyEffectWater) as GameObject;
			break;
		case PoolObjectType.Parachute:
			ret = GameObject.Instantiate(parachutePfb) as GameObject;
			break;
		case PoolObjectType.AirPlane:
			ret = GameObject.Instantiate(airPlane) as GameObject;
			break;
		case PoolObjectType.TreeDownEffect:
			ret = GameObject.Instantiate(treeDownEffectPfb) as GameObject;
			break;
		case PoolObjectType.KillEffect:
			ret = GameObject.Instantiate(killEffectPfb) as GameObject;
			break;
		case PoolObjectType.BuffOnFire:
			ret = GameObject.Instantiate(CatchFirePfb) as GameObject;
			break;
		case PoolObjectType.BuffInvincible:
			ret = GameObject.Instantiate(InvinciblePfb) as GameObject;
			break;
		case PoolObjectType.DestroyTankEffect:
			ret = GameObject.Instantiate(destroyTankEffectPfb) as GameObject;
			break;
		case PoolObjectType.DestroyTankEffectSimple:
			ret = GameObject.Instantiate(destroyTankEffectPfbSimple) as GameObject;
			break;
		case PoolObjectType.BattleAlertIconSprite:
			ret = GameObject.Instantiate(battleAlertPfb) as GameObject;
			break;
		case PoolObjectType.DropItemEffect:
			ret = GameObject.Instantiate(dropItemPfb) as GameObject;
			break;
		case PoolObjectType.FallDownTree:
			ret = GameObject.Instantiate(fallDownTreePfb) as GameObject;
			break;
		case PoolObjectType.FallDownTree13:
			ret = GameObject.Instantiate(fallDownTree13Pfb) as GameObject;
			break;
		case PoolObjectType.FallDownTree16:
			ret = GameObject.Instantiate(fallDownTree16Pfb) as GameObject;
			break;
		case PoolObjectType.TreeDownLeafEffect:
			ret = GameObject.Instantiate(treeDownLeafEffectPfb) as GameObject;
			break;
		case PoolObjectType.CriticalText:
			ret = GameObject.Instantiate(TextCriticalPfb) as GameObject;
			break;
		case PoolObjectType.DodgeText:
			ret = GameObject.Instantiate(TextDodgePfb) as GameObject;
			break;
		case PoolObjectType.DamageText:
			ret = GameObject.Instantiate(TextDamagePfb) as GameObject;
			break;
		case PoolObjectType.BuffHeadIcon:
			ret = GameObject.Instantiate(BuffHeadIconPfb) as GameObject;
			break;
		case PoolObjectType.NotifyHitMan:
			ret = GameObject.Instantiate(NotifyKillManPfb) as GameObject;
			break;
		default:
		{
			break;
		}
		}

		// The PoolController type is the only link back to the right stack when the object is
		// despawned.
		PoolController pool = ret.GetComponent<PoolController>();
		if(null == pool)
		{
			pool = ret.AddComponent<PoolController>();
		}
		pool.type = type;

		return ret;
	}
	
	/// <summary>
	/// Static so callers do not need Instance. It reads mIns directly and never creates a manager.
	/// With no manager the object is destroyed. isUI sends the object to the UI holder.
	/// </summary>
	public static void DespawnObject(GameObject obj, bool isUI = false)
	{
		if(null == obj)
		{
			return;
		}
		
		if(null == mIns)
		{
			GameObject.Destroy( obj );
		}
		else
		{
			mIns.DespawnObjectImpl(obj, isUI);
		}
	}
	
	protected void DespawnObjectImpl(GameObject obj, bool isUI = false)
	{
		if(null == obj)
		{
			return;
		}

		PoolController ctrl = obj.GetComponent<PoolController>();
		// An object without a PoolController is handed to DespawnDestroyObject, which pools it if
		// it carries an ObjDestroyPoolController and destroys it otherwise.
		if(null == ctrl)
		{
			DespawnDestroyObject(obj);
			return;
		}

		PoolObjectType type = ctrl.type;
		Stack<GameObject> stack = null;
		if(objPool.ContainsKey(type))
		{
			stack = objPool[type];
		}
		
		// The stack is missing only when this manager never spawned that type, so foreign objects
		// are destroyed rather than added to an unregistered pool.
		if(null != stack)
		{
			stack.Push(obj);
			// Battle alert icons and any isUI object are parked under the UI holder on layer 12.
			// Everything else goes under this manager on layer 0.
			if(type == PoolObjectType.BattleAlertIconSprite || isUI)
			{
				obj.transform.parent = uiPoolObj;
				GameUtil.SetLayer( obj, 12 );
			}
			else
			{
				obj.transform.parent = gameObject.transform;
				GameUtil.SetLayer(obj, 0);
			}
			// Resetting the local position and deactivating ensure a popped object needs only
			// positioning and SetActive(true) to be reused.
			obj.transform.localPosition = Vector3.zero;
			obj.SetActive(false);
			// Each pooled despawn also moves the manager's own object to the scene root.
			this.gameObject.transform.parent = null;
		}
		else
		{
			GameObject.Destroy(obj);
		}
	}
	
	/// <summary>
	/// Indexed by the integer value of ObjDestroyType, so the entry order must match the enum
	/// order. For example, the type whose value is 1 loads the second name. An empty entry makes
	/// SpawnDestroyObject return null for that type.
	/// </summary>
	private string [] DestroyObjPfb = new string[]{
		 "E_tank_muxue_001", 	//ObjDestroyType.DestroyDead ,Objecttype.Grass
		 "Geyser_02", 		//ObjDestroyType.DestoryShui, Objecttype.Water
		 "Lamppost_LOD0",	//ObjDestroyType.DestroyTarget, Objecttype.Target
		 "tree1(Clone)",
		 "tree8(Clone)",
		 "tree12(Clone)",
		 "tree13A(Clone)",
		 "tree15(Clone)",
		 "tree16A(Clone)",
		 string.Empty,	//ObjDestroyType.DestroyTree,
		 string.Empty,	//ObjDestroyType.DestroyLeaf,
		 "Building08",  //ObjDestroyType.DestroyHouse01
		 "Building 12",  //ObjDestroyType.DestroyHouse02
		 "32_mucai00",	
		 "tree14B(Clone)", 
		 "E_tank_baozha",
 	} ;
	/// <summary>
	/// Stacks are created on first spawn of each ObjDestroyType. Despawn pools only types that have
	/// a stack here.
	/// </summary>
	private Dictionary<ObjDestroyType,Stack<GameObject>> destroyObjPool = new Dictionary<ObjDestroyType, Stack<GameObject>>();
	//创建一个可被销毁的物体
	public GameObject SpawnDestroyObject(ObjDestroyType type)
	{
		GameObject ret = null;
		if(!destroyObjPool.ContainsKey(type))
		{
			destroyObjPool[type] = new Stack<GameObject>();
		}
		
		Stack<GameObject> stack = destroyObjPool[type];
		if(stack.Count>0)
		{
			ret = stack.Pop();
			return ret;
		}
		
		// The enum value is used directly as the array index.
		int index = (int)type;
		string fileName = DestroyObjPfb[index];
		if(string.IsNullOrEmpty(fileName))
		{
			return null;
		}
		GameObject prefab = Resources.Load<GameObject>("Prefabs/poolItem/" + fileName );

		// A missing prefab is logged by file name and returns null. The stack has already been
		// created, so the type is still registered.
		if(null==prefab)
		{
            GameUtil.LogError( fileName );
			return null;
		}

		ret = GameObject.Instantiate(prefab) as GameObject;
		

		// The ObjDestroyPoolController type is what DespawnDestroyObjectImpl uses to find the
		// stack again.
		ObjDestroyPoolController ctrl = ret.GetComponent<ObjDestroyPoolController>();
		if(null == ctrl)
		{
			ctrl = ret.AddComponent<ObjDestroyPoolController>();
		}
		ctrl.type = type;
		
		return ret;
	}
	
	/// <summary>
	/// Same fallback as DespawnObject: with no manager instance the object is destroyed.
	/// </summary>
	public static void DespawnDestroyObject(GameObject obj)
	{
		if(null == obj)
		{
			return;
		}
		
		if(null == mIns)
		{
			GameObject.Destroy( obj );
		}
		else
		{
			mIns.DespawnDestroyObjectImpl(obj);
		}
	}
	
	protected void DespawnDestroyObjectImpl(GameObject obj)
	{
		if(null == obj)
		{
			return;
		}
		
		ObjDestroyPoolController ctrl = obj.GetComponent<ObjDestroyPoolController>();
		// Objects that were not created by SpawnDestroyObject lack this controller and are
		// destroyed.
		if(null == ctrl)
		{
			GameObject.Destroy(obj);
			return;
		}
		
		ObjDestroyType type = ctrl.type;
		Stack<GameObject> stack = null;
		if(destroyObjPool.ContainsKey( type ))
		{
			stack = destroyObjPool[type];
		}
		
		if(null != stack)
		{
			// Unlike DespawnObjectImpl, there is no UI branch or layer change here, and parking
			// always goes under this manager.
			stack.Push(obj);
			obj.transform.parent = gameObject.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.SetActive(false);
		}
		else
		{
			GameObject.Destroy(obj);
		}
	}
	
	//掉落物实体s
	private string [] dropItemList = new string[]{"xunzhang_prefab", "daodan_prefab", "danqi_prefab", "xiuli_prefab", 
											"jiyou_prefab", "xunzhang_prefab", "zuanshi_prefab", "youxiang_prefab", "jinbi_prefab"};
	/// <summary>
	/// Keyed by the index into dropItemList rather than by name. Indices 0 and 5 name the same
	/// prefab but keep separate stacks.
	/// </summary>
	private Dictionary<uint,Stack<GameObject>> dropItemPool = new Dictionary<uint, Stack<GameObject>>();
	public GameObject CreateDropItem(uint type)
	{
		// Any index outside the 9 names is clamped to 0. For example, 9 or 200 both spawn and pool
		// as entry 0.
		if(type>=dropItemList.Length)
		{
			type = 0;
		}
		GameObject ret = null;
		if(!dropItemPool.ContainsKey(type))
		{
			dropItemPool[type] = new Stack<GameObject>();
		}
		
		Stack<GameObject> stack = dropItemPool[type];
		if(stack.Count>0)
		{
			ret = stack.Pop();
			return ret;
		}
		
		GameObject prefab = Resources.Load<GameObject>("Prefabs/dropItem/" + dropItemList[type] );
		if(null==prefab)
		{
			GameUtil.LogError(dropItemList[type]);
			return null;
		}
		
		ret = GameObject.Instantiate(prefab) as GameObject;
		
		DropItem ctrl = ret.GetComponent<DropItem>();
		if(null == ctrl)
		{
			ctrl = ret.AddComponent<DropItem>();
		}
		// The clamped index is stored, so the item returns to the stack it was counted under.
		ctrl.type = type;
		
		return ret;
	}
	
	public static void DestroyDropItem(GameObject obj)
	{
		if(null == obj)
		{
			return;
		}
		
		if(null == mIns)
		{
			GameObject.Destroy( obj );
		}
		else
		{
			mIns.DestroyDropItemImpl(obj);
		}
	}
	
	/// <summary>
	/// Mirrors DespawnDestroyObjectImpl but keys on the DropItem type. Objects without a DropItem,
	/// or whose index never had a stack, are destroyed.
	/// </summary>
	protected void DestroyDropItemImpl(GameObject obj)
	{
		if(null == obj)
		{
			return;
		}
		
		DropItem ctrl = obj.GetComponent<DropItem>();
		if(null == ctrl)
		{
			GameObject.Destroy(obj);
			return;
		}
		
		uint type = ctrl.type;
		Stack<GameObject> stack = null;
		if(dropItemPool.ContainsKey( type ))
		{
			stack = dropItemPool[type];
		}
		
		if(null != stack)
		{
			stack.Push(obj);
			obj.transform.parent = gameObject.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.SetActive(false);
		}
		else
		{
			GameObject.Destroy(obj);
		}
	}

	/// <summary>
	/// Coating texture file names indexed by coating id. GetCoating loads them from
	/// Textures/Coating/. The first two entries share one name but have separate cache slots.
	/// </summary>
	private  string[] tankCoatingNames = new string[]
	{
		//AI		
		"tz01",			//AI1-Sherman M4（白绿）  
		"tz01",			//AI2-Sherman M4（白绿）
		"tz02",			//AI3-M36（绿-风格1）
		"tz03",			//AI4-IV（绿-风格2）
		"tz04",			//AI5-4号（一战）
		"tz05",			//AI6-4号F2（灰-风格1）
		"tz06",			//AI7-4号G（灰-风格2）
		"tz07",			//AI8-4号H（迷彩-风格1）
		"tz08",			//AI9-4号J（迷彩-风格2）
		"tz09",			//AI10-3号（灰-风格3）
		"tz10",			//AI11-3号（灰-风格4）
		"tz11", 		//AI12-风涂-7号坦克
		"tz12", 		//AI13-风涂-4号坦克
		//Customize
		"VK2801_cheshen_S",				//Bullet_I// 0-装甲-VK兹格里夫（白）	 	ID13
		"Panzer_IV_cheshen_S",			//Missile_I// 1-装甲-V号（白）				ID14
		"M4-KB_cheshen_S",				//Gun_I// 2-装甲-M4-KB（白）				ID15
		"T34-85_cheshen_S",				//Cannon_I// 3-装甲-T34-85（白）			ID16
		"KV2_cheshen_S",				//Howitzers_I// 4-装甲-KV-2（白）			ID17
		"hushi_cheshen_S",				//Bullet_II// 5-装甲-虎式（白）			ID18
		"AMX1390_cheshen_S",			//Gun_II// 6-装甲-AMX.13／90（白）		ID19
		"Type59_cheshen_S",				//Cannon_II// 7-装甲-59式（白）			ID20
		"Tiger2_cheshen_S",				//Missile_II// 8-装甲-虎-II（白）			ID21
		"AMX_50_cheshen_S",				//Howitzers_II// 9-装甲-AMX-50（白）		ID22
		"M46_cheshen_S",				//Missile_III// 10-装甲-M46巴顿（白）		ID29
		"Maus_cheshen_S",				//Bullet_III// 11-装甲-鼠式（沙漠）		ID30
		"M1A2_cheshen_S",				//Gun_III// 12-装甲-M1A2 Sep（白）			ID31
		"Leopard2_cheshen_S",			//Cannon_III// 13-装甲-豹2A7（白）			ID32
		"type99_cheshen_S",				//Howitzers_III// 14-装甲-99式（白）		ID33
		"Type59_cheshen_S1",			// 15-装甲-59式3（白）ID42
		"Challenger1_cheshen_S",		// 16-装甲-挑战者一型（白）
		"T_80U_cheshen_S",				// 17-装甲-T-80U（白）	ID44
		"Leopard_1A5_cheshen_S",		// 18-装甲-豹1A5（白）	ID45
		"AMX30B2_cheshen_S",			// 19-装甲-AMX30B2（白）
		"MK13_cheshen_S",				// 20-装甲-梅卡瓦MK3（白）			ID47
		"Magach_cheshen_S",		 		// 22-装甲-梅卡瓦MK1（灰）
		"Magach_cheshen_s_jt",			// 23-装甲-梅卡瓦MK1（灰） 解体
		"Challenger1_cheshen_s_jt",		// 24-装甲-梅卡瓦MK1 （白）挑战	
	};
		
		
		
	/// <summary>
	/// Cache parallel to tankCoatingNames, allocated at full length on the first GetCoating call
	/// and filled slot by slot.
	/// </summary>
	private Texture[] tankCoatingList;
	
	/// <summary>
	/// An out-of-range id falls back to 0. An empty slot is loaded and stored. A missing texture
	/// leaves the slot null, so it is loaded again on the next call.
	/// </summary>
	public Texture GetCoating(int id)
	{
		if(null == tankCoatingList)
		{
			tankCoatingList = new Texture[tankCoatingNames.Length];
		}
		
		if(id<0 || id>=tankCoatingList.Length)
		{
			id = 0;
		}
		
		Texture ret = tankCoatingList[id];
		if(null==ret)
		{
			ret = Resources.Load<Texture>("Textures/Coating/" + tankCoatingNames[id]);
			tankCoatingList[id] = ret;
		}
		
		return ret;
	}
	
	/// <summary>
	/// Public, so Unity serializes it and it can be set in the Inspector. Nothing in this class
	/// fills it.
	/// </summary>
	public Texture[] tankDecalList;
	
	/// <summary>
	/// Clamps the id to 0 like GetCoating, but it needs the array to be assigned and to hold at
	/// least one entry.
	/// </summary>
	public Texture GetDecal(int id)
	{
		if(id<0 || id>=tankDecalList.Length)
		{
			id = 0;
		}
		return tankDecalList[id];
	}
	
	//坦克实体s
	private Dictionary<int,Stack<GameObject>> tankPool = new Dictionary<int, Stack<GameObject>>();
	
	/// <summary>
	/// Super tanks read the prefab name from TimeTankBaseInfo and all others from
	/// BlueprintTankBaseInfo. It returns null when the config has no row for the type.
	/// </summary>
	public string GetPrefabByType( int iTankType) 
	{
		if(TankManager.instance.IsTankSuper(iTankType))
		{
			TimeTankBaseInfo info = TimeTankBaseInfo.ReadConfigItem( iTankType );
			if(null==info)
			{
				return null;
			}
			return info.PrefabName;
		}
		else
		{
			BlueprintTankBaseInfo info = BlueprintTankBaseInfo.ReadConfigItem( iTankType );
			if(null==info)
			{
				return null;
			}
			return info.PrefabName;
		}
	}

	/// <summary>
	/// Negative types become 0. The ani flag applies only to a freshly instantiated tank. A tank
	/// popped from the pool keeps whatever Animator state it had when parked.
	/// </summary>
	public GameObject CreateTank(int type, bool ani=true)
	{
		if(type<0)
		{
			type = 0;
		}
		
		GameObject ret = null;
		if(!tankPool.ContainsKey(type))
		{
			tankPool[type] = new Stack<GameObject>();
		}

		
		Stack<GameObject > stack = tankPool[type];
		if(stack.Count>0)
		{
			ret = stack.Pop();
			return ret;
		}
		
		GameObject prefab = Resources.Load<GameObject>("Tank/" + GetPrefabByType(type) );
		
		// Returns null when the Tank/ resource cannot be loaded. The stack created above stays
		// registered.
		if(null==prefab)
		{
			return null;
		}
		
		ret = GameObject.Instantiate(prefab) as GameObject;
		
		GameUtil.RefreshShader(ret);
		
		// The TankTypeController type is what DestroyTankImpl uses to find this tank's stack.
		TankTypeController typeCtrl = ret.GetComponent<TankTypeController>();
		if(null == typeCtrl)
		{
			typeCtrl = ret.AddComponent<TankTypeController>();
		}
		typeCtrl.type = type;
		
		Animator ani1 = ret.GetComponent<Animator>();
		if(null != ani1)
		{
			ani1.enabled = ani;
		}

		return ret;
	}
	
	/// <summary>
	/// Same fallback pattern: with no manager instance the tank is simply destroyed.
	/// </summary>
	public static void DestroyTank(GameObject obj)
	{
		if(null == obj)
		{
			return;
		}
		
		if(null == mIns)
		{
			GameObject.Destroy( obj );
		}
		else
		{
			mIns.DestroyTankImpl(obj);
		}
	}
	
	protected void DestroyTankImpl(GameObject obj)
	{
		if(null == obj)
		{
			return;
		}

		TankTypeController ctrl = obj.GetComponent<TankTypeController>();
		if(null == ctrl)
		{
			GameObject.Destroy(obj);
			return;
		}

		int type = ctrl.type;
		Stack<GameObject> stack = null;
		if(tankPool.ContainsKey( type ))
		{
			stack = tankPool[type];
		}
		
		if(null != stack)
		{
			stack.Push(obj);
			// OnResetMaterial is called before the tank is parked, so a tank popped later starts
			// from the state that method sets rather than the one it had when despawned.
			TankMaterialController matCtrl = obj.GetComponent<TankMaterialController>();
			if(null!=matCtrl)
			{
				matCtrl.OnResetMaterial();
			}
			obj.transform.parent = gameObject.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.SetActive(false);
		}
		else
		{
			GameObject.Destroy(obj);
		}
	}
}
