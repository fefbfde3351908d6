/*
 * Base type for loading asset bundles, reached through Instance. Instance attaches a component by
 * the type name "WWWManagerImpl" to the singleton object and casts it to this class. The cache
 * methods here are empty virtuals, so storing and fetching bundles only works in a derived type
 * that overrides them. LoadAssetBundle picks a versioned file or the packaged copy, registers the
 * result through SetAssetBundle and then calls back with the resource name.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.InteropServices;
using System.Collections.Generic;

public class WWWManager : MonoBehaviour {

    static WWWManager _instance;
    public static EventDelegate.CallbackArg OnLoadBundleStart;
    public static EventDelegate.CallbackArg OnLoadBundleProgress;
    public static EventDelegate.Callback OnLoadBundleComplete;

    //AssetBundle
    public static WWWManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // The component is added only on the first access. Later accesses reuse the cached
                // reference.
                _instance = AssemblyManager.AddDynamicComponent(OzSingleton.SingletonGameObject, "WWWManagerImpl") as WWWManager;
            }
            return _instance;
        }
    }

    /// <summary>
    /// These hold the in-flight load objects while the coroutine waits on them, and are reset to
    /// null once loading ends.
    /// </summary>
    protected WWW mLocalWWW;

    protected AssetBundleCreateRequest mRequest;
    protected bool IsLoadActivity = false;
    protected bool IsLoadUIResource = false;
    protected bool IsLoadConfig = false;
    protected bool IsLoadFont = false;

    protected Dictionary<string,AssetBundle> mAssetBundleDic = new Dictionary<string, AssetBundle>();

    public virtual void ClearCache()
    {
    }

    public virtual void OnInit()
    {
    }

    public virtual void SetAssetBundle(string assetname,AssetBundle asset)
    {
    }

    public virtual AssetBundle GetAssetBundle(string assetname)
    {
        return null;
    }

    public virtual void ClearAssetBundle(string assetname)
    {
    }

    protected IEnumerator LoadAssetBundle(string resName,EventDelegate.CallbackArg callback)
    {
        Debug.Log("LoadAssetBundle");
        string strRemoteVer = GameConfig.GetConfig(resName);
        Debug.Log(string.Format("strRemoteVer:{0}",strRemoteVer));
        string strCacheVer = GameConfig.GetCachedConfig(resName);
        Debug.Log(string.Format("strCacheVer:{0}",strCacheVer));
        // The versioned file name joins the resource name and the remote version. For example,
        // resource "ui" at version "3" gives persistentDataPath + "/ui_3" plus the bundle
        // extension.
        string localFilePath = Application.persistentDataPath + "/" + resName + "_" + strRemoteVer + GameUtil.AssetBundleExt2;
        Debug.Log("Load:" + resName);
        AssetBundle bundle = null;

        if(strRemoteVer!=strCacheVer && FileTools.IsExistFile (localFilePath))
        {
            mRequest = AssetBundle.CreateFromMemory(FileTools.FileToBytes (localFilePath));
            yield return mRequest;
            Debug.Log(string.Format("mRequest.Error:{0}",localFilePath));
            bundle = mRequest.assetBundle;
        }
        else
        {
            string path = GameUtil.LocalAssetBundlePath2 + "/" + resName + GameUtil.AssetBundleExt2;
            Debug.Log(string.Format("WWW:{0}",path));
            mLocalWWW = new WWW(path);
            yield return mLocalWWW;

            // A WWW error is only logged and loading carries on. SetAssetBundle is skipped
            // whenever the bundle is null, while the callback below runs in every case.
            if (!string.IsNullOrEmpty(mLocalWWW.error))
            {
                Debug.Log(string.Format("mLocalWWW.Error:{0}",mLocalWWW.error));
            }
            bundle = mLocalWWW.assetBundle;
        }
        
        if (bundle != null)
        {
            SetAssetBundle(resName, bundle);
        }
        mLocalWWW = null;
        mRequest = null;

        if (callback != null)
        {
            callback(resName);
        }
    }
}
