/*
 * Drives startup before login: after a short delay it shows the login UI, loads the cached and
 * local config, checks network reachability, then fetches the remote config. If the remote config
 * lists changed resources, they are downloaded through the HttpRequestLoader and superseded files
 * are deleted. The config and download paths, successful or failed, all converge on LoadCommonRes,
 * which loads the program assembly at most once per process and calls StartLogin. Update shows
 * progress from whichever of mRequest, mWWW or the request loader is active, so those fields are
 * cleared as each stage ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using System.Reflection;
using com.tencent.bugly.unity3d;

public class StartController : MonoBehaviour {
    /// <summary>
    /// Private exception type used only to report remote config load errors through Bugly; it is
    /// constructed, not thrown.
    /// </summary>
    class CfgException : Exception {
        public CfgException(string message)
            : base(message)
        { }
    }
    [SerializeField]
    private LoginController LoginRoot;
    [SerializeField]
    private GameObject TankObj;
    /// <summary>
    /// Added in Start as an HttpRequestLoader component; it runs resource downloads and is the
    /// progress source in Update when neither mRequest nor mWWW is set.
    /// </summary>
    OzAbsLoader requestLoader;
    /// <summary>
    /// Static, so it outlives this component: once the assembly has been loaded, later
    /// LoadCommonRes calls skip straight to StartLogin.
    /// </summary>
    static bool hasInit = false;

    /// <summary>
    /// Gates progress display in Update; set when a download or LoadCommonRes begins and cleared
    /// near the end of LoadCommonRes.
    /// </summary>
    bool mIsShowProgress = false;

    private AssetBundleCreateRequest mRequest = null;
    private WWW mWWW = null;

    static readonly string GAME_START = "GameStart";

    /// <summary>
    /// Resets any previous game first, then subscribes to static events that OnDestroy unsubscribes
    /// so a destroyed controller is not invoked.
    /// </summary>
    void Start () {
        Debug.Log("StartController");
        if (null != GameResetManager.instance) {
            GameResetManager.instance.ResetGame();
        }
        requestLoader = gameObject.AddComponent<HttpRequestLoader>();
        LoginAdapter.OnCheckVersion += OnCheckVersionFail;
        GameSceneManager.OnDownloadFullApk += DownLoadFullApk;

        int screenWidth, screenHeight;
        screenWidth = Screen.currentResolution.width;
        screenHeight = Screen.currentResolution.height;
        // Caps the height at 720 while keeping the aspect ratio, e.g. 2560x1440 gives width
        // (2560/1440)*720 = 1280, so 1280x720 fullscreen; screens 720 tall or less are left alone.
        if (screenHeight > 720) {
            float width = ((float)screenWidth / (float)screenHeight) * (float)720;
            Screen.SetResolution((int)(width), 720, true);
        }

        StartCoroutine(OnEnableLogin());
	}

    /// <summary>
    /// Constructs ManagerBootstrap only for its side effects, since the instance is discarded; a
    /// resolved type with no parameterless constructor makes this return without creating anything.
    /// </summary>
    void InitManagerBootstrap() {
        Debug.Log("InitManagerBootstrap begin");
        // 如果是c#代码编译进主包的话， 则走这里
        Type type = AssemblyManager.Instance.GetClassTypeByName("ManagerBootstrap");
        if (null != type) {
            Debug.Log("InitManagerBootstrap ManagerBootstrap Type != null");
            ConstructorInfo ctrInfo = type.GetConstructor(Type.EmptyTypes);
            if (null == ctrInfo) {
                Debug.Log("InitManagerBootstrap ManagerBootstrap ctrInfo == null, return");
                return;
            }
            Debug.Log("InitManagerBootstrap ManagerBootstrap pre ctrInfo.Invoke");
            ctrInfo.Invoke(null);
            Debug.Log("InitManagerBootstrap ManagerBootstrap post ctrInfo.Invoke");
        }
        else { // 如果是c#代码通过dll动态加载， 则走这里
            Debug.Log("InitManagerBootstrap pre Activator.CreateInstance");
            System.Activator.CreateInstance(@"Assembly-CSharp", "ManagerBootstrap");
            Debug.Log("InitManagerBootstrap post Activator.CreateInstance");
        }
       
        Debug.Log("InitManagerBootstrap end");
    }

    /// <summary>
    /// Static events hold a reference to this controller, so without unsubscribing they would keep
    /// calling it after destruction.
    /// </summary>
    void OnDestroy() {
        LoginAdapter.OnCheckVersion -= OnCheckVersionFail;
        GameSceneManager.OnDownloadFullApk -= DownLoadFullApk;
        StopAllCoroutines();
    }

    /// <summary>
    /// The cached config must be loaded before LoadCommonRes compares the cached and remote program
    /// versions, and the local config follows it.
    /// </summary>
    IEnumerator OnEnableLogin() {
        yield return new WaitForSeconds(0.5f);
        LoginRoot.gameObject.SetActive(true);
        if (TankObj != null)
        {
            TankObj.SetActive(true);
        }

        WWW request = new WWW(GameConfig.CACHED_CFG_PATH);
        yield return request;
        string strValue = request.text;
        GameConfig.InitCachedConfig(strValue);
        request.Dispose();

        GameConfig.InitLocalConfig();
        CheckRunEnvironment();
    }

    /// <summary>
    /// Only "-3" gets a different message; every non-"0" result shows a retry dialog whose
    /// non-Close answer goes straight to LoadCommonRes rather than repeating the version check.
    /// </summary>
    void OnCheckVersionFail(string result) {
        if (String.Equals(result, "0")) {
            return;
        }
        if (String.Equals(result, "-1")) {
            Dialog.ShowMessage("游戏版本更新检查失败,请检查网络状态后再试", "系统提示",
             (DialogState state) => { if (state != DialogState.Close) { StartCoroutine(LoadCommonRes()); } },
                    "重新连接", "");
        }
        else if (String.Equals("-3", result)) {
            Dialog.ShowMessage("游戏版本更新异常,请检查SD卡状态后再试", "系统提示",
             (DialogState state) => { if (state != DialogState.Close) { StartCoroutine(LoadCommonRes()); } },
                    "重新连接", "");
        }
        else {
            Dialog.ShowMessage("游戏版本更新检查失败,请检查网络状态后再试", "系统提示",
              (DialogState state) => { if (state != DialogState.Close) { StartCoroutine(LoadCommonRes()); } },
                    "重新连接", "");
        }
    }

    /// <summary>
    /// Loops through a dialog until the network is reachable: Ok re-runs this check and Cancel
    /// exits the game; once reachable, the version request starts.
    /// </summary>
    void CheckRunEnvironment()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable) 
		{
			Dialog.ShowMessage("当前无网络或网络异常,游戏将停止运行!请确认可使用的网络!", "系统提示",
                (DialogState state) => {
                    if (state == DialogState.Ok) { CheckRunEnvironment(); }
                    else if (state == DialogState.Cancel) { OnExitGame(); }
				}, "重新连接", "退出游戏");
		}
		else 
		{
			StartCoroutine(RequestGameVersion());
		}
	}

    IEnumerator RequestGameVersion() {
        LoginRoot.UpdateProgressText("正在检查版本...");
        yield return new WaitForSeconds(0.5f);
        // Appending the current UTC file time as a query makes each URL unique, so a cached copy
        // of the config is not returned.
        mWWW = new WWW(GameUtil.AssetDomain + GameConfig.REMOTE_CFG_PATH + "?=" + System.DateTime.Now.ToFileTimeUtc());
        yield return mWWW;

        // An empty error means success; a failure is reported to Bugly and startup still continues
        // through OnGetRemoteCfgFail to LoadCommonRes.
        if (string.IsNullOrEmpty(mWWW.error)) {
            OnGetRemoteCfgComplete(mWWW.bytes);
        }
        else {
            Bugly.HandleException(new CfgException(string.Format("[ Load Config Error ]:{0}", mWWW.error)));
            OnGetRemoteCfgFail();
        }
    }

	/// <summary>
	/// Parameterless overload that takes the config bytes from requestLoader.FileData.
	/// </summary>
	void OnGetRemoteCfgComplete()
    {
        OnGetRemoteCfgComplete(requestLoader.FileData);
    }

    /// <summary>
    /// Builds each download name as key_value plus AssetBundleExt2 from GetNeedUpdateRes; e.g. key
    /// "ui" with value "12" gives "ui_12" plus the extension. A non-empty list is requested with a
    /// 30000 timeout, and an empty one goes straight to LoadCommonRes.
    /// </summary>
    void OnGetRemoteCfgComplete(byte[] cfgBytes) {
        // Clearing these makes Update read progress from requestLoader for the downloads started
        // below.
        mRequest = null;
        mWWW = null;
        OzDebug.Clear();
        GameConfig.InitRemoteConfig(cfgBytes);
        List<string> list = new List<string>();
        Dictionary<string, string> dic = GameConfig.GetNeedUpdateRes();
        foreach (var item in dic)
        {
            list.Add(item.Key + "_" + item.Value + GameUtil.AssetBundleExt2);
        }
        if (list.Count > 0) {
            mIsShowProgress = true;
            requestLoader.Request(list, OnLoadResComplete, OnLoadResFail, 30000, true, false);
        }
        else {
            StartCoroutine(LoadCommonRes());
        }
    }

    void OnGetRemoteCfgFail() {
        mRequest = null;
        mWWW = null;
        OzDebug.Log("load config error.");
        StartCoroutine(LoadCommonRes());
    }

    /// <summary>
    /// Runs after downloads succeed: deletes files named key_value plus extension under
    /// persistentDataPath for each GetNeedDeleteRes entry, then saves the config and continues to
    /// LoadCommonRes.
    /// </summary>
    void OnLoadResComplete () {
        Dictionary<string, string> dic = GameConfig.GetNeedDeleteRes();
        foreach (var item in dic)
        {
            string path = Application.persistentDataPath + "/" + item.Key + "_" + item.Value + GameUtil.AssetBundleExt2;
            Debug.Log(path);
            if (FileTools.IsExistFile(path))
            {
                FileTools.DeleteFile(path);
            }
        }
        GameConfig.SaveConfig();
        StartCoroutine(LoadCommonRes());       
    }

    IEnumerator LoadCommonRes() {
        if (hasInit)
        {
            LoginRoot.StartLogin();
            yield break;
        }
        mIsShowProgress = true;
        LoginRoot.UpdateProgressText("准备进入游戏");
        mRequest = null;
        mWWW = null;

        string strRemoteVer = GameConfig.GetConfig(GameConfig.PROGRAM_NAME);
        string strCacheVer = GameConfig.GetCachedConfig(GameConfig.PROGRAM_NAME);
        StringBuilder localPath = new StringBuilder();
        localPath.Append(GameConfig.PROGRAM_NAME);
        localPath.Append("_");
        localPath.Append(strRemoteVer);
        localPath.Append(GameUtil.AssetBundleExt2);
        string localFilePath = Application.persistentDataPath + "/" + localPath;
        byte[] dllBytes = null;
        // The downloaded program file is used only when the remote version differs from the cached
        // one and persistentDataPath/PROGRAM_NAME_remoteVer plus extension exists; otherwise the
        // bundled copy under LocalAssetBundlePath2 is read.
        if ((strRemoteVer != strCacheVer) && FileTools.IsExistFile(localFilePath)) {
            dllBytes = FileTools.FileToBytes(localFilePath);
        }
        else {
            mWWW = new WWW(GameUtil.LocalAssetBundlePath2 + "/" + GameConfig.PROGRAM_NAME + GameUtil.AssetBundleExt2);
            yield return mWWW;
            dllBytes = mWWW.bytes;
        }
        if (null != dllBytes) {
            // Skipped once AssemblyManager is initialised, so the assembly loads at most once; the
            // bytes go through DecryptProcess before Assembly.Load.
            if (!AssemblyManager.Instance.IsInit) {
                dllBytes = FNSdk.Instance().DecryptProcess(dllBytes);

                Assembly ass = Assembly.Load(dllBytes);
                AssemblyManager.Instance.OnInit(ass);

                // When the loaded assembly contains GameStart, the login UI takes its sub-version
                // from that type.
                Type gameStart = AssemblyManager.Instance.GetClassTypeByName(GAME_START);
                if (null != gameStart) {
                    LoginRoot.SetSubVersion(gameStart);
                }
            }
        }
        mRequest = null;
        mWWW = null;
        mIsShowProgress = false;
		mRequest = null;
		mWWW = null;
        LoginRoot.HideDownloadProgress();
        // Set before login starts, so any later LoadCommonRes call, such as one from a retry
        // dialog, takes the early StartLogin path.
        hasInit = true;

        if (DebugConfig.definedZL()) {
            InitManagerBootstrap();
        }

        LoginRoot.StartLogin();
    }

    /// <summary>
    /// A failed resource download is logged with the current URL, and startup continues with
    /// whatever files already exist.
    /// </summary>
    void OnLoadResFail () {
        Debug.Log("Load Fail:" + requestLoader.CurrentUrl);
        StartCoroutine(LoadCommonRes());
    }

    /// <summary>
    /// Converts requestLoader byte counts to KB by integer division, e.g. 1536000 of 3072000 bytes
    /// shows 1500 of 3000.
    /// </summary>
    void Update () {
        if (mIsShowProgress) {
            if (mRequest != null) {
                LoginRoot.UpdateProgressText(mRequest.progress);
            } else if (mWWW != null) {
                LoginRoot.UpdateProgressText(mWWW.progress);
            } else {
                long loaded;
                long total;
                requestLoader.GetProgress(out loaded, out total);
                LoginRoot.UpdateProgressText(loaded/1024, total/1024);
            }
        }
    }

    /// <summary>
    /// Off Wi-Fi, asks before downloading the full APK from GameConfig's domain and name: Ok shows
    /// a waiting dialog and starts the download, Cancel exits. On Wi-Fi it downloads without
    /// asking.
    /// </summary>
    void DownLoadFullApk(uint versionCode)
    {
        if (LoginAdapter.instance.GetNetworkType() != NETTYPE.NETTYPE_WIFI)
        {
            Dialog.ShowMessage("当前网络不是WIFI网络，是否继续下载?",
                "系统提示", (DialogState state) =>
                {
                    if (state == DialogState.Ok)
                    {
                        Dialog.ShowWaiting("正在下载最新安装包，请耐心等候", float.MaxValue);
                        LoginAdapter.instance.DownLoadFullApk(GameConfig.fullapkDomain, GameConfig.fullapkName);
                    }
                    else if (state == DialogState.Cancel)
                    {
                        OnExitGame();
                    }
                }, "确定", "取消");
        }
        else
        {
            Dialog.ShowWaiting("正在下载最新安装包，请耐心等候", float.MaxValue);
            LoginAdapter.instance.DownLoadFullApk(GameConfig.fullapkDomain, GameConfig.fullapkName);
        }
    }
    /// <summary>
    /// Opens the package at requestLoader.LocalFilePath with Application.OpenURL; a missing file or
    /// any exception falls through to OnLoadApkError.
    /// </summary>
    void OnLoadApkComplete()
    {
        try
        {
            Dialog.ShowWaiting("正在解压安装程序包到本地", float.MaxValue);
            if (FileTools.IsExistFile(requestLoader.LocalFilePath))
            {
                Application.OpenURL(requestLoader.LocalFilePath);
            }
            else
            {
                OnLoadApkError();
            }
        }
        catch (System.Exception)
        {
            OnLoadApkError();
        }
    }
    /// <summary>
    /// Closes the waiting dialog and reports the failure; any answer other than Close exits the
    /// game.
    /// </summary>
    void OnLoadApkError()
    {
        Dialog.CloseWaiting();
        Dialog.ShowMessage("完整包下载失败！", "系统提示",
            (DialogState state) =>
            {
                if (state != DialogState.Close)
                {
                    OnExitGame();
                }
            }, "确定", string.Empty);
    }

    /// <summary>
    /// Closes the waiting dialog first, then shows the default resource-load failure message.
    /// </summary>
    void ExitGame()
    {
        Dialog.CloseWaiting();
        ExitGame("资源加载失败!");
    }

    void ExitGame(string message)
    {
        Dialog.ShowMessage(message, "系统提示",
            (DialogState state) =>
            {
                if (state != DialogState.Close) 
                {
                    OnExitGame();
                }
            }, "退出游戏", string.Empty);
    }

    /// <summary>
    /// Uses GameSceneManager's exit handling when its instance exists, falling back to
    /// Application.Quit.
    /// </summary>
    void OnExitGame()
    {
        Debug.Log("StartControl:OnExitGame");
        if (GameSceneManager.instance != null)
        {
            GameSceneManager.instance.OnGameAppExit();
        }
        else
        {
            Application.Quit();
        }
    }
}
