/*
 * Persistent singleton that shows a loading panel and loads Unity levels asynchronously, one at a
 * time, from a queue of names. FadeAndLoadLevel queues a name and, by default, loads the loading
 * scene first; when that load finishes, LoadEachLevel pops the queued name and loads it. For
 * battle scenes, OnAsyncLoadScne first loads dependency bundles and the scene's own bundle,
 * preferring a downloaded versioned file, then loads the level and unloads the bundles. Each
 * finished load calls LoadEachLevel again until the queue is empty. The panel shows a random
 * picture and tip, and for picture 0 a tank model.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ClientCommon;

public class LoadingScene : MonoBehaviour
{

    public enum LoadType
    {
        Common,
        Additive,
    }

    /// <summary>
    /// Cleared in OnDestroy, so isActive turns false and Instance finds or creates a new loader.
    /// </summary>
    static LoadingScene mInstance;

    UISlider mProgress;
    GameObject mLoadPanel;
    SceneTexture mSceneTexture;
    UIRoot mUIRoot;
    GameObject mTankParent;

    string mTextVersion = string.Empty;
    string mBundleName = string.Empty;

    AsyncOperation mAsyncOperation;
    HttpRequestLoader mRequestLoader;

    WWW mLocalwww;
    AssetBundleCreateRequest mBundleRequest;

    /// <summary>
    /// FadeAndLoadLevel appends names and LoadEachLevel pops the most recently added one, so
    /// several queued names load last-in first-out.
    /// </summary>
    BetterList<string> mLevelNameList;

    bool bLoadVersion = false;
    byte[] mBundleData;
    bool bLoadBundle = false;
    string currLevelName = string.Empty;
    float dLoadProgress = 0f;

    public static bool isActive
    {
        get { return mInstance != null; }
    }

    public static LoadingScene Instance
    {
        get
        {
            // Reuses a LoadingScene already present in the scene before creating one; a created
            // one survives level loads through DontDestroyOnLoad.
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(LoadingScene)) as LoadingScene;
                if (mInstance == null)
                {
                    GameObject go = new GameObject("LoadingScene");
                    DontDestroyOnLoad(go);
                    mInstance = go.AddComponent<LoadingScene>();
                }
            }
            return mInstance;
        }
    }

    void Awake()
    {
        // Keeps only the first instance; a later duplicate destroys its own GameObject, so one
        // loader survives scene changes.
        if (mInstance == null)
        {
            mInstance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
        mLevelNameList = new BetterList<string>();
    }

    void OnEnable()
    {
        if (mInstance == null)
        {
            mInstance = this;
        }
    }

    /// <summary>
    /// Runs before every load and panel setup: closes all dialogs and the waiting indicator, and
    /// resets the frame counter when a GameManager exists.
    /// </summary>
    void ResetState()
    {
        Dialog.ClearAllWindow(false);
        Dialog.CloseWaiting();
        if (GameManager.Instance != null)
        {
            GameManager.Instance.ResetFrameCount();
        }
    }

    public void LoadLevel(string levelName)
    {        
        ViewManager.instance.Reset();
        StartCoroutine(StartLoadLevel(levelName));
    }    

    IEnumerator StartLoadLevel(string levelName)
    {
        yield return new WaitForEndOfFrame();
        // Background music is switched on only for the main, loading and login scenes and off for
        // every other level.
        if (!StringUtil.Equals(levelName, GameUtil.SCENE_MAIN) && !StringUtil.Equals(levelName, GameUtil.SCENE_LOADING) && !StringUtil.Equals(levelName, GameUtil.SCENE_LOGIN))
        {
            AudioManager.instance.PlayBG(false);
        }
        else
        {
            AudioManager.instance.PlayBG(true);
        }
        ResetState();
        currLevelName = levelName;
        // The async load starts only while this GameObject is active; otherwise currLevelName is
        // set but nothing loads.
        if (NGUITools.GetActive(gameObject))
        {
            StartCoroutine(OnAsyncLoadScne());
        }

        if (StringUtil.Equals(levelName, GameUtil.SCENE_LOGIN))
        {
            PlayerData.instance.loginParam.suid = string.Empty;
        }
    }

    /// <summary>
    /// The public default for undo is true and is always passed explicitly, so the coroutine's own
    /// default of false never applies here.
    /// </summary>
    public void FadeAndLoadLevel(string levelName, bool undo = true)
    {
        StartCoroutine(StartFadeAndLoadLevel(levelName, undo));
    }

    IEnumerator StartFadeAndLoadLevel(string levelName, bool undo = false)
    {
        yield return new WaitForEndOfFrame();
        ResetState();
        mUIRoot = FindObjectOfType<UIRoot>();
        if (mLevelNameList == null)
        {
            mLevelNameList = new BetterList<string>();
        }
        mLevelNameList.Add(levelName);
        // With undo, the loading scene is loaded first and the target stays queued; when that load
        // completes, OnAsyncLoadScne calls LoadEachLevel, which pops it. Example:
        // FadeAndLoadLevel("X") queues [X], loads the loading scene, then loads X. Without undo,
        // the panel is shown and the queue is drained directly.
        if (undo)
        {
            LoadLevel(GameUtil.SCENE_LOADING);
            yield break;
        }

        ReadyLoadingPanel();
        LoadEachLevel();        
    }

    public void LoadSceneAuto()
    {
        ReadyLoadingPanel();
        LoadEachLevel();
    }

    /// <summary>
    /// Builds the panel from the prefab only once and caches its slider, scene texture and
    /// "LoadTank" child; later calls just reactivate it.
    /// </summary>
    void ReadyLoadingPanel()
    {
        ResetState();
        if (mLoadPanel == null)
        {
            mLoadPanel = NGUITools.AddChild(null, PrefabPool.instance.GetPrefabByKeyName("CommonUI/LoadingPanel"));
            GameUtil.RefreshShader(mLoadPanel);
            mProgress = mLoadPanel.GetComponentInChildren<UISlider>();
            UILabel[] labels = mLoadPanel.GetComponentsInChildren<UILabel>();
            mTankParent = GameUtil.FindSubGameObject(mLoadPanel, "LoadTank");

            mSceneTexture = mLoadPanel.GetComponentInChildren<SceneTexture>();
        }
        NGUITools.SetActive(mLoadPanel, true);
    }

    void Start()
    {
        if (mProgress != null)
        {
            mProgress.value = 0;
        }
    }

    void Update()
    {
        // The slider follows the async operation's progress, but a positive dLoadProgress assigned
        // afterwards overrides it in the same frame.
        if (mProgress != null && mAsyncOperation != null)
        {
            mProgress.value = mAsyncOperation.progress;
        }
        if (mProgress != null && dLoadProgress > 0)
        {
            mProgress.value = dLoadProgress;
        }
    }

    /// <summary>
    /// Each completed level load calls back here, so levels load one at a time; once the queue is
    /// empty, a full garbage collection runs instead.
    /// </summary>
    void LoadEachLevel()
    {
        if (mLevelNameList != null && mLevelNameList.size > 0)
        {
            currLevelName = mLevelNameList.Pop();
            LoadLevel(currLevelName);
            UpdateLoadContent();
        }
        else
        {
            System.GC.Collect();
        }
    }

    void UpdateLoadContent()
    {
        // Without a SceneTexture, no picture, tip or tank is set.
        if (mSceneTexture == null)
        {
            return;
        }
        string strTxt = StringUtil.DEFAULT_LOAD;

        int randomText = 1;
        int randomPic = 0;
        // A per-day counter keyed "LOAD_SCENE" decides which pictures are allowed. Below 10, the
        // picture index is drawn between 3 and LoadSceneSize - 1 and the counter is incremented,
        // so picture 0 (the tank) cannot appear; for example, a count of 4 becomes 5. From 10 on,
        // the counter is no longer written, and any index from 0 is possible once config is
        // loaded; otherwise picture 1 is forced.
        int accLoadSceneCount = LocalData.instance.GetDaylyNum("LOAD_SCENE");
        if (accLoadSceneCount >= 10)
        {
            if (ConfigManager.instance.Init)
            {
                randomPic = UnityEngine.Random.Range(0, mSceneTexture.LoadSceneSize);
            }
            else
            {
                randomPic = 1;
            }
            
        }
        else
        {
            randomPic = NGUITools.RandomRange(3, mSceneTexture.LoadSceneSize - 1);
            accLoadSceneCount += 1;
            LocalData.instance.SetDailyNum("LOAD_SCENE", accLoadSceneCount);
        }

        NGUITools.SetActive(mSceneTexture.GetLoadObject(randomPic), true);
        if (ConfigManager.instance.Init)
        {
            // Unity's integer Random.Range excludes its upper bound, so tips 0 to Size - 2 can be
            // drawn; a missing or empty tip falls back to DEFAULT_LOAD.
            randomText = UnityEngine.Random.Range(0, LoadingTips.Size - 1);
            LoadingTips tipsInfo = LoadingTips.ReadConfigItem(randomText);
            if (tipsInfo != null)
            {
                strTxt = tipsInfo.Tips;
            }
        }
        if (string.IsNullOrEmpty(strTxt))
        {
            strTxt = StringUtil.DEFAULT_LOAD;
        }
        mSceneTexture.SetLoadContent(strTxt);

        // Picture 0 shows a tank. Without loaded config, tankInfo stays null and LoadTankSync
        // exits at once; a missing random entry falls back to item 1.
        if (randomPic == 0)
        {
            BlueprintTankBaseInfo tankInfo = null;
            if (ConfigManager.instance.Init)
            {
                randomText = UnityEngine.Random.Range(0, BlueprintTankBaseInfo.Size - 1);
                tankInfo = BlueprintTankBaseInfo.ReadConfigItem(randomText);
                if (tankInfo == null)
                {
                    tankInfo = BlueprintTankBaseInfo.ReadConfigItem(1);
                }
            }
            StartCoroutine(LoadTankSync(tankInfo));
        }
    }

    /// <summary>
    /// Loads the tank's bundle only when TankFactory does not already hold that prefab. A
    /// downloaded copy under persistentDataPath, named Tank/&lt;name&gt;_&lt;remote version&gt;
    /// plus AssetBundleExt2, is used when the remote version differs from the cached one and the
    /// file exists; otherwise the bundle comes from the local bundle path with no version suffix.
    /// </summary>
    IEnumerator LoadTankSync(BlueprintTankBaseInfo tankInfo)
    {
        if (tankInfo == null)
        {
            yield break;
        }

        string tankName = PoolManager.Instance.GetPrefabByType(tankInfo.Type);
        if (string.IsNullOrEmpty(tankName))
        {
            yield break;
        }

        if (!TankFactory.hasTankGameObject(tankName))
        {
            string strUrl = "Tank/" + tankName;
            string strRemoteVer = GameConfig.GetConfig(strUrl);
            string strCacheVer = GameConfig.GetCachedConfig(strUrl);
            System.Text.StringBuilder exportPathNameSB = new System.Text.StringBuilder();
            exportPathNameSB.Append(strUrl);
            exportPathNameSB.Append("_");
            exportPathNameSB.Append(strRemoteVer);
            exportPathNameSB.Append(GameUtil.AssetBundleExt2);
            string localPath = exportPathNameSB.ToString();

            string localFilePath = Application.persistentDataPath + "/" + localPath;

            AssetBundle tankBundle;
            WWW localwww = null;
            if (strRemoteVer != strCacheVer && FileTools.IsExistFile(localFilePath))
            {
                AssetBundleCreateRequest bundleRequest = AssetBundle.CreateFromMemory(FileTools.FileToBytes(localFilePath));
                yield return bundleRequest;
                tankBundle = bundleRequest.assetBundle;
            }
            else
            {
                localwww = new WWW(GameUtil.LocalAssetBundlePath2 + "/" + strUrl + GameUtil.AssetBundleExt2);
                yield return localwww;
                tankBundle = localwww.assetBundle;
            }
            if (tankBundle != null)
            {
                TankFactory.initTankGameObject(tankName, tankBundle.mainAsset as GameObject);
                // Unload(false) frees the bundle but keeps the prefab just registered with
                // TankFactory usable.
                tankBundle.Unload(false);
            }
            yield return new WaitForEndOfFrame();
            // The local request is released so the next load starts clean.
            if (localwww != null)
            {
                localwww.Dispose();
            }
        }
        // Reached also when the prefab was already cached, so the tank is shown in either case.
        UpdateLoadContentEx(tankInfo);
    }

    /// <summary>
    /// Creates the tank from the pool, parents it under LoadTank with a reset transform, and gives
    /// it a random coating from 1 to 12. If tankInfo is null, a tank kept from an earlier call is
    /// still re-parented.
    /// </summary>
    void UpdateLoadContentEx(BlueprintTankBaseInfo tankInfo)
    {
        if (tankInfo != null)
        {
            mSceneTexture.SetTankContent(tankInfo.Name, tankInfo.Description);
            mCurrentTank = PoolManager.Instance.CreateTank(tankInfo.Type, false);
        }
        if (mCurrentTank != null && mTankParent != null)
        {
            NGUITools.SetActive(mCurrentTank, true);
            mCurrentTank.transform.parent = mTankParent.transform;
            mCurrentTank.transform.localPosition = Vector3.zero;
            mCurrentTank.transform.localRotation = Quaternion.identity;
            mCurrentTank.transform.localScale = Vector3.one * 1f;
            int color = NGUITools.RandomRange(1, 12);
            TankDecorativeUtil.SetCoatingAndDecal(mCurrentTank, color, 0);
        }
    }

    GameObject mCurrentTank = null;
    /// <summary>
    /// Returns the displayed tank to the pool and clears the static instance, so Instance can build
    /// a fresh loader.
    /// </summary>
    void OnDestroy()
    {
        if (mCurrentTank != null)
        {
            PoolManager.DestroyTank(mCurrentTank);
        }
        mCurrentTank = null;
        mLevelNameList = null;
        mInstance = null;
        StopAllCoroutines();
    }

    IEnumerator OnAsyncLoadScne()
    {
        yield return new WaitForFixedUpdate();//过去 UNITY HACK，便于清理
        System.GC.Collect();

        // Battle scenes need their bundles before Application.LoadLevelAsync. First come every
        // dependency in the cached bundle config plus the common scene bundle, taken from
        // Scene/Common/; then the level's own bundle from Scene/<level>. Each one picks a
        // downloaded versioned file or the local copy by the same version rule as LoadTankSync.
        if(GameUtil.isBattleScene(currLevelName))
        {
            string[] preBundle = GameConfig.GetCachedBundleConfig(currLevelName);
            List<string> bundleNameList = new List<string>(preBundle);
            bundleNameList.Add(GameConfig.sceneCommon);

            // Bundles stay loaded in this list until the level has loaded, so the scene can
            // resolve their assets; they are unloaded afterwards.
            List<AssetBundle> bundleList = new List<AssetBundle>();
            //加载依赖的scene资源
            if (bundleNameList != null)
            {
                for (int i = 0; i < bundleNameList.Count; i++)
                {
                    string strUrl = "Scene/Common/" + bundleNameList[i];
                    string strRemoteVer = GameConfig.GetConfig(strUrl);
                    string strCacheVer = GameConfig.GetCachedConfig(strUrl);
                    System.Text.StringBuilder exportPathNameSB = new System.Text.StringBuilder();
                    exportPathNameSB.Append(strUrl);
                    exportPathNameSB.Append("_");
                    exportPathNameSB.Append(strRemoteVer);
                    exportPathNameSB.Append(GameUtil.AssetBundleExt2);
                    string localPath = exportPathNameSB.ToString();

                    string localFilePath = Application.persistentDataPath + "/" + localPath;

                    if (strRemoteVer != strCacheVer && FileTools.IsExistFile(localFilePath))
                    {
                        mBundleRequest = AssetBundle.CreateFromMemory(FileTools.FileToBytes(localFilePath));
                        yield return mBundleRequest;
                        AssetBundle bundle = mBundleRequest.assetBundle;
                        bundleList.Add(bundle);
                    }
                    else
                    {
                        mLocalwww = new WWW(GameUtil.LocalAssetBundlePath2 + "/" + strUrl + GameUtil.AssetBundleExt2);
                        yield return mLocalwww;
                        AssetBundle bundle = mLocalwww.assetBundle;
                        bundleList.Add(bundle);
                    }
                    // The request fields are cleared and the WWW is disposed after each bundle,
                    // before the next iteration.
                    yield return new WaitForEndOfFrame();
                    mBundleRequest = null;
                    if (mLocalwww != null)
                    {
                        mLocalwww.Dispose();
                    }
                    mLocalwww = null;
                }
            }

            //根据关卡名 加载关卡特有资源
            string url = "Scene/" + currLevelName;
            string remoteVer = GameConfig.GetConfig(url);
            string cacheVer = GameConfig.GetCachedConfig(url);
            System.Text.StringBuilder exportPathName = new System.Text.StringBuilder();
            exportPathName.Append(url);
            exportPathName.Append("_");
            exportPathName.Append(remoteVer);
            exportPathName.Append(GameUtil.AssetBundleExt2);
            string path = exportPathName.ToString();

            string filePath = Application.persistentDataPath + "/" + path;

            AssetBundle sceneBundle;
            if (remoteVer != cacheVer && FileTools.IsExistFile(filePath))
            {
                mBundleRequest = AssetBundle.CreateFromMemory(FileTools.FileToBytes(filePath));   
                yield return mBundleRequest;
                sceneBundle = mBundleRequest.assetBundle;
            }
            else
            {
                mLocalwww = new WWW(GameUtil.LocalAssetBundlePath2 + "/" + url + GameUtil.AssetBundleExt2);
                yield return mLocalwww;
                sceneBundle = mLocalwww.assetBundle;
            }           
            yield return new WaitForEndOfFrame();
            if (mLocalwww != null)
            {
                mLocalwww.Dispose();
            }
            mLocalwww = null;
            mBundleRequest = null;

            mAsyncOperation = Application.LoadLevelAsync(currLevelName);
            yield return mAsyncOperation;

            //卸载资源
            if(sceneBundle!=null)
            {
                // Unload(false) frees the bundle data but keeps objects the new scene already
                // uses.
                sceneBundle.Unload(false);
            }
            for (int i = 0; i < bundleList.Count; i++)
            {			
                AssetBundle bundle = bundleList[i];
                if (bundle != null)
                {					
					bundle.Unload(false);
                }
            }			
			yield return new WaitForFixedUpdate(); //过去 UNITY HACK，便于清理
			System.GC.Collect();
			
            // Only a finished load moves on to the next queued level. The next load's coroutine
            // first waits for the end of the frame, so clearing mAsyncOperation here does not
            // overwrite the new operation.
            if (mAsyncOperation != null && mAsyncOperation.isDone)
            {
                LoadEachLevel();
                mAsyncOperation = null;
            }
        }
        else
        {
            mAsyncOperation = Application.LoadLevelAsync(currLevelName);
            yield return mAsyncOperation;

            if (mAsyncOperation != null && mAsyncOperation.isDone)
            {
                LoadEachLevel();
                mAsyncOperation = null;
            }
        }
    }

    /// <summary>
    /// 显示加载进度
    /// </summary>
    /// <param name="content"></param>
    public void ShowLoadContent(string content)
    {
        // Reuses the normal panel with a random picture, then replaces the tip text with the
        // SYSTEM_INIT format filled with content.
        ReadyLoadingPanel();
        UpdateLoadContent();
        if (mSceneTexture != null)
        {
            mSceneTexture.SetLoadContent(string.Format(StringUtil.SYSTEM_INIT, content));
        }
    }

    /// <summary>
    /// 关闭加载进度
    /// </summary>
    public void CloseLoadContent()
    {
        OnLoadAssetBundleComplete();
    }

    public void UpdateLoadProgress()
    {
    }

    #region private method
    /// <summary>
    /// Only hides the panel; it stays cached for reuse.
    /// </summary>
    void OnLoadAssetBundleComplete()
    {
        if (mLoadPanel != null)
        {
            NGUITools.SetActive(mLoadPanel, false);
        }
    }

    #endregion
}
