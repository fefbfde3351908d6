/*
 * Base type for a cache of prefabs and audio clips. Here the lookups return null and the save
 * hooks do nothing. The instance property creates the real component by the type name
 * "PrefabPoolImpl" on the shared singleton object.
 */
using System.Collections.Generic;
using UnityEngine;

//说明: PrefabPool为抽象类/接口, 多版本兼容处理
public class PrefabPool : MonoBehaviour {
    protected Dictionary<string, GameObject> mPrefabDic;
    protected Dictionary<string, AudioClip> mPrefab_Audio_Clip;
    #region Singleton Object                     

	private static PrefabPool _instance;
 	public static PrefabPool instance {
		get {
            if (_instance == null)
            {
                // If the added component is not a PrefabPool, as yields null and the next access
                // tries again.
                _instance = AssemblyManager.AddDynamicComponent(OzSingleton.SingletonGameObject, "PrefabPoolImpl") as PrefabPool;
            }
			return _instance;
		}
	}

	#endregion

    #region Common API

    public virtual GameObject GetPrefabByKeyName(string keyPath) { return null; }
    public virtual AudioClip GetAudioClipPrefabByKeyName(string keyPath) { return null; }

    #endregion

    #region Common Functions

    protected virtual void SaveAudioPrefab(string keyPath, AudioClip prefab) { }
    protected virtual void SavePrefab(string keyPath, GameObject prefab) { }

    #endregion
}
