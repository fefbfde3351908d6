/*
 * Runs the login scene. In Start, LoginController subscribes to platform-login, version and
 * bundle-download events; when a download finishes it asks for platform login, on success connects
 * to the area server and shows the enter panel, and entering hands the chosen area to
 * GameSceneManager. A timeout coroutine races each server request and is cancelled by
 * StopAllCoroutines when the reply arrives. Account names are cached in PlayerPrefs under keys
 * that end with the selected area's name. LoginNoticeControler and ServerListController are lazily
 * found or created singletons that survive scene loads, LoginPanelAnim fades a widget over 0.3
 * seconds in Update, and ReconnectController retries the game-server link a fixed number of times
 * before asking the player.
 */
using ClientStandardLib.Profile.DataFormat;
using game_common.net_msg;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using SelvaVik.Client;
using ProtoBuf.Net;
using net.game;
using net.common;

/// <summary>
/// 登陆场景管理器，不进行初始化，包含选取区域，创建登陆界面3个显示
/// </summary>
public class LoginController : MonoBehaviour
{
    /// <summary>
    /// Found inside LoginContainer by LayoutLogin; OnRequestLogin reads its label, while
    /// ReadCacheData and OnBtnCreateNew write it.
    /// </summary>
    UIInput mNameInput = null;
    string mAccountName;
    PlayerData playerData;

    /// <summary>
    /// Base PlayerPrefs keys, each suffixed with "_" and the selected area name (accountOptions
    /// also gets "_" and an index), so every area has its own cache; for area "A" the count is
    /// under "AccountNum_A" and the first name under "AccountOptions_A_0".
    /// </summary>
    private string accountNum = "AccountNum";
    private string accountOptions = "AccountOptions";
    private string defaultName = "DeafaultName";

    private MsgResponseSelectLine mRespSelectLine;

    /// <summary>
    /// Stays null until LayoutLogin finds a child popup named "AccountList".
    /// </summary>
    private UIPopupList AccountListUi;

    private UIPopupList ServerListUi;

    /// <summary>
    /// Shows the version text and hosts the components added by SetSubVersion.
    /// </summary>
    [SerializeField]
    private UILabel mVersionText;

    [SerializeField]
    private EffectController mLightEffect;

    /// <summary>
    /// Its IsShowProgress flag makes EnterGameHandler and ShowAreaList ignore clicks while a
    /// download is on screen.
    /// </summary>
    [SerializeField]
    private DownloadProgress mDownloadProgress;
    public UILabel mLoinStep;

    private StartController mStartRoot;
    public AreaListController mAreaList;
    public EnterController mEnter;

    /// <summary>
    /// Caches PlayerData and the StartController on the same object, and limits auto-rotation to
    /// the two landscape orientations. The last line only reads FNSdkInit.instance and keeps no
    /// reference, so its only effect is whatever that getter does.
    /// </summary>
    private void Awake()
    {
        playerData = PlayerData.instance;
        mStartRoot = this.GetComponent<StartController>();
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.fullScreen = true;
        FNSdkInit sdkInit = FNSdkInit.instance;
    }

    /// <summary>
    /// Hides both panels, gives PlayerData a fresh LoginParam and subscribes handlers to static
    /// events. Static events outlive this object, which is why OnDestroy removes each one.
    /// </summary>
    private void Start()
    {
        UpdateLoginStep("登陆初始化");
        mAreaList.gameObject.SetActive(false);
        mEnter.gameObject.SetActive(false);
        AudioManager.instance.PlayBG("music_zhengchang");
        PlayerData.instance.loginParam = new LoginParam();
        GameSceneManager.OnLoginCallback += OnLoginAndroidCallback;
        LoginAdapter.OnLoginFailCallback += OnLoginAndroidFailCallback;
        LoginAdapter.OnGetGameVersion += OnGetGameVersion;
        LoginAdapter.OnCheckVersion += OnCheckVersionSuccess;
        LoginAdapter.OnInitFnCallback += OnInitFnCallback;
        WWWManager.OnLoadBundleStart += OnLoadStart;
        WWWManager.OnLoadBundleComplete += OnLoadComplete;
        WWWManager.OnLoadBundleProgress += OnLoadProgress;
    }

    /// <summary>
    /// Removes every subscription made in Start; a handler left on a static event would still be
    /// called after this scene object is gone.
    /// </summary>
    private void OnDestroy()
    {
        GameSceneManager.OnLoginCallback -= OnLoginAndroidCallback;
        LoginAdapter.OnLoginFailCallback -= OnLoginAndroidFailCallback;
        LoginAdapter.OnGetGameVersion -= OnGetGameVersion;
        LoginAdapter.OnCheckVersion -= OnCheckVersionSuccess;
        LoginAdapter.OnInitFnCallback -= OnInitFnCallback;
        WWWManager.OnLoadBundleStart -= OnLoadStart;
        WWWManager.OnLoadBundleComplete -= OnLoadComplete;
        WWWManager.OnLoadBundleProgress -= OnLoadProgress;
    }

    /// <summary>
    /// Subscribed in Start but ignores its result.
    /// </summary>
    private void OnInitFnCallback(bool result)
    {
    }

    /// <summary>
    /// Null or empty text is ignored, so the previous step stays on screen.
    /// </summary>
    public void UpdateLoginStep(string text)
    {
        if (mLoinStep != null && !string.IsNullOrEmpty(text))
        { 
            mLoinStep.text = text;
        }
    }

    /// <summary>
    /// Initialises the dungeon, scene and download managers in this order, then sets the scene
    /// state to WELCOME.
    /// </summary>
    public void StartLogin()
    {
        DungeonManager.instance.Init();
        GameSceneManager.instance.OnInit();
        WWWManager.Instance.OnInit();
        GameSceneManager.instance.SceneState = GameSceneManager.GameState.WELCOME;
    }

    #region 资源下载
    /// <summary>
    /// The progress arrives as an object and is parsed from its string form, so 0.5f becomes "0.5"
    /// and then 0.5; a value whose text is not a number makes float.Parse throw.
    /// </summary>
    private void OnLoadProgress(object data)
    {
        float progress = float.Parse(data.ToString());
         
        if (mDownloadProgress != null)
        {
            this.UpdateProgressText(progress);
        }
    }

    private void OnLoadStart(object data)
    {
        if (mDownloadProgress != null)
            UpdateProgressText(data.ToString());
    }

    /// <summary>
    /// Hides the progress display first, then starts platform login.
    /// </summary>
    private void OnLoadComplete()
    {
        this.HideDownloadProgress();
        StartRequestLogin();
    }

    /// <summary>
    /// Sets LOGIN_PLATFORM before BeginRequestLogin because RequestLoginPlatform acts only in that
    /// state. The outcome comes back through OnLoginAndroidCallback or OnLoginAndroidFailCallback,
    /// and OnGetGameVersion may later overwrite the version values set here.
    /// </summary>
    private void StartRequestLogin()
    {
        UpdateLoginStep("检查版本更新");
        GameSceneManager.instance.SceneState = GameSceneManager.GameState.LOGIN_PLATFORM;
        Dialog.ShowWaiting(StringUtil.CHECK_PLATFORM);
        LoginAdapter.instance.BeginRequestLogin();
        mVersionText.text = "版本号：" + LoginAdapter.instance.GetVersionName();
        GameUtil.VERSION = LoginAdapter.instance.GetVersionCode();
    }

    /// <summary>
    /// These overloads forward to mDownloadProgress without a null check; OnLoadProgress and
    /// OnLoadStart check before calling.
    /// </summary>
    public void UpdateProgressText(long loadedSize, long totalSize)
    {
        mDownloadProgress.UpdateProgressText(loadedSize,totalSize);
    }

    public void UpdateProgressText(string msg)
    {
        mDownloadProgress.UpdateProgressText(msg);
    }

    public void UpdateProgressText(float progress)
    {
        mDownloadProgress.UpdateProgressText(progress);
    }

    public void HideDownloadProgress()
    {
        mDownloadProgress.HideDownloadProgress();
    }

    /// <summary>
    /// Waits three message timeouts, then reports failure; every dialog state except Close restarts
    /// the game.
    /// </summary>
    IEnumerator StartCheckVersion()
    {
        yield return new WaitForSeconds(GameUtil.MESSAGE_TIME_OUT*3);
        this.UpdateLoginStep("检测版本超时");
        Dialog.CloseWaiting();
        Dialog.ShowMessage("资源版本更新检查失败,请检查网络状态后再试", "系统提示", delegate(DialogState state)
        {
            if (state != DialogState.Close)
            {
                GameSceneManager.instance.OnRestartGame();
            }
        }, "重新连接");
    }

    /// <summary>
    /// Only the result "0" is logged; any other value is ignored.
    /// </summary>
    private void OnCheckVersionSuccess(string result)
    {
        if (result.Equals("0"))
        {
            GameUtil.Log("Platform check success");
        }
    }

    #endregion

    /// <summary>
    /// Adds a component of the given type to the version label's GameObject; the overload below
    /// takes a type name instead.
    /// </summary>
    public void SetSubVersion(Type gameStart)
    {
        this.mVersionText.gameObject.AddComponent(gameStart);
    }

    public void SetSubVersion(string gameStart)
    {
        this.mVersionText.gameObject.AddComponent(gameStart);
    }

    /// <summary>
    /// Resets dungeon info and starts the timeout coroutine before connecting, so a slow reply
    /// races the timer; UpdateAreaInfo stops the timer. Both failure dialogs call this method
    /// again, which resets dungeon info again.
    /// </summary>
    public void RequestAreaInfo()
    {
        UpdateLoginStep("请求选区信息");
        PlayerData.instance.dungeonInfo.Reset();
        Dialog.ShowWaiting(StringUtil.CHECK_AREA_SERVER);
        GameSceneManager.instance.SceneState = GameSceneManager.GameState.WELCOME;
        string ip = GameConfig.areaServerIP;
        int port = GameConfig.areaServerPort;
        StartCoroutine(StartCheckAreaInfo());
        GameSceneManager.instance.ConnectAreaServer(ip, port, UpdateAreaInfo);
    }

    /// <summary>
    /// Fires after three message timeouts unless UpdateAreaInfo has stopped it first; any dialog
    /// state retries the request.
    /// </summary>
    IEnumerator StartCheckAreaInfo()
    {
        yield return new WaitForSeconds(GameUtil.MESSAGE_TIME_OUT*3);
        this.UpdateLoginStep("请求选区超时"); 
        Dialog.CloseWaiting();
        Dialog.ShowMessage("当前网络缓慢,连接服务器失败,请检测网络后再尝试!", "系统提示", delegate(DialogState state)
        {
            RequestAreaInfo();
        }, "重新连接");
    }

    /// <summary>
    /// Called when the area server answers. The Unity-overloaded this == null check is true once
    /// the component is destroyed, so a late reply after the scene unloads stops before touching
    /// the UI. StopAllCoroutines cancels the StartCheckAreaInfo timeout and every other coroutine
    /// on this behaviour.
    /// </summary>
    private void UpdateAreaInfo(bool result, uint areaCount)
    {
        GameUtil.Log("UpdateAreaInfo:" + result.ToString());
        Dialog.CloseWaiting();
        if (this == null)
        {
            return;
        }
        StopAllCoroutines();
        UpdateLoginStep("请求选区返回:" + result);
        // Success also needs mEnter; without it the same retry dialog as a failure is shown.
        if (result && mEnter != null)
        {
            Dialog.CloseWaiting();
            mEnter.Show();

            GameUtil.SeverEventLog(LogEventStep.GameStart);
        }
        else
        {
            Dialog.ShowMessage("当前网络缓慢,连接服务器失败,请检测网络后再尝试!", "系统提示", delegate(DialogState state)
            {
                RequestAreaInfo();
            }, "重新连接");
        }
    }

    /// <summary>
    /// Refuses to continue without a selected area and ignores the click while download progress is
    /// shown.
    /// </summary>
    public void EnterGameHandler()
    {
        if (GameSceneManager.instance.selectedAreaInfo == null)
        {
            Dialog.ShowMessage("请先选择区域", "提示", null, "确定", "取消");
            return;
        }
        if (mDownloadProgress.IsShowProgress)
        {
            return;
        }
        UpdateLoginStep("登陆游戏服务器");

        GameSceneManager.instance.OnRequestLoginServer();
    }

    /// <summary>
    /// Acts only in LOGIN_PLATFORM, so a failure dialog closed after the state has moved on does
    /// nothing; otherwise it restarts the game.
    /// </summary>
    private void RequestLoginPlatform()
    {
        if (GameSceneManager.instance.SceneState != GameSceneManager.GameState.LOGIN_PLATFORM)
        {
            return;
        }
        GameSceneManager.instance.SceneState = GameSceneManager.GameState.LOGIN_PLATFORM;
        GameSceneManager.instance.OnRestartGame();
    }

    /// <summary>
    /// Shows the platform's failure message; closing the dialog goes through RequestLoginPlatform.
    /// </summary>
    private void OnLoginAndroidFailCallback(string message)
    {
        UpdateLoginStep("登陆平台失败");
        Dialog.CloseWaiting();
        Dialog.ShowMessage(message, "系统提示", delegate(DialogState state) { RequestLoginPlatform(); }, "确定");
    }

    /// <summary>
    /// Stops pending timeouts. An empty suid counts as a failed login and goes through
    /// RequestLoginPlatform; otherwise the parameters are stored and areas are requested.
    /// UpdateAreaInfo closes the waiting dialog shown here.
    /// </summary>
    private void OnLoginAndroidCallback(LoginParam param)
    {
        StopAllCoroutines();
        Dialog.ShowWaiting(StringUtil.CHECK_PLATFORM);
        if (string.IsNullOrEmpty(param.suid))
        {
            RequestLoginPlatform();
            return;
        }
        playerData.loginParam = param;
        GameUtil.Log("Login success");
        RequestAreaInfo();
    }

    /// <summary>
    /// Replaces the version values set in StartRequestLogin with those from the event.
    /// </summary>
    private void OnGetGameVersion(int versionCode, string versionName)
    {
        GameUtil.VERSION = versionCode;
        BuglyInstance.instance.AppVersionForAndroid = versionName;
        this.mVersionText.text = StringUtil.TEST_VERSION + versionName;
    }

    /// <summary>
    /// Adds LoginContainer under the first UIRoot found, puts it on layer 12, and picks the popups
    /// by GameObject name. The code after the if block runs even without a UIRoot and needs
    /// AccountListUi and mNameInput to have been found.
    /// </summary>
    private void LayoutLogin()
    {
        UIRoot uiroot = UnityEngine.Object.FindObjectOfType<UIRoot>();
        if (uiroot != null)
        {
            GameObject loginObj = NGUITools.AddChild(uiroot.gameObject, PrefabPool.instance.GetPrefabByKeyName("CommonUI/LoginContainer"));
            GameUtil.RefreshShader(loginObj);
            GameUtil.SetLayer(loginObj, 12);
            mNameInput = loginObj.GetComponentInChildren<UIInput>();
            UIPopupList[] lists = loginObj.GetComponentsInChildren<UIPopupList>(true);
            foreach (UIPopupList item in lists)
            {
                if (item.name == "AccountList")
                {
                    AccountListUi = item;
                }
                else if (item.name == "ServerList")
                {
                    ServerListUi = item;
                    EventDelegate.Add(item.onChange, OnServerChange);
                }
            }
        }
        LoginButtonEventTriger.Get().onClick += OnRequestLogin;
        ButtonNewAccoutEventTriger.Get().onClick += OnBtnCreateNew;
        EventDelegate.Add(AccountListUi.onChange, OnSelectAccount);
        ReadCacheData();
    }

    /// <summary>
    /// Rebuilds the account popup from this area's cache, then applies the saved default name. If
    /// there is none, it generates a random name. selectedAreaInfo must be set.
    /// </summary>
    private void ReadCacheData()
    {
        string serverName = GameSceneManager.instance.selectedAreaInfo.name;
        if (AccountListUi != null)//账号列表
        {
            int count = PlayerPrefs.GetInt(accountNum + "_" + serverName, 0);
            string value = string.Empty;
            AccountListUi.items.Clear();
            for (int i = 0; i < count; i++)
            {
                value = PlayerPrefs.GetString(accountOptions + "_" + serverName + "_" + i, string.Empty);
                AccountListUi.items.Insert(i, value);
            }
            // After the loop the value is the last stored name: with a count of 3 it is the entry
            // at index 2, and with a count of 0 it is an empty string.
            AccountListUi.value = value;
        }
        string name = string.Empty;
        name = PlayerPrefs.GetString(defaultName + "_" + serverName, name);
        if (!string.IsNullOrEmpty(name))
        {
            AccountListUi.value = name;
            mNameInput.label.text = name;
        }
        else
        {
            // Integer Random.Range excludes its upper bound, so this gives "user1" to "user999".
            mNameInput.label.text = "user" + UnityEngine.Random.Range(1, 1000);
        }
    }

    /// <summary>
    /// Once the popup exists, always saves the name as this area's default. It appends the name to
    /// the popup and to the next PlayerPrefs slot only when the popup does not already hold it.
    /// With a count of 2, a new name goes to index 2 and the count becomes 3.
    /// </summary>
    public void WriteCacheData(string account)
    {
        mAccountName = account;
        
        if(AccountListUi == null || AccountListUi.items == null)
        {
            return;
        }
        string serverName = GameSceneManager.instance.selectedAreaInfo.name;
        PlayerPrefs.SetString(defaultName+"_" + serverName, mAccountName);

        // count comes from PlayerPrefs and sum from the popup; they match when ReadCacheData last
        // loaded the popup for this same area.
        int count = PlayerPrefs.GetInt(accountNum + "_" + serverName, 0);
        int sum = AccountListUi.items.Count;
        bool isFind = false;
        for (int i = 0; i < sum; i++)
        {
            if (AccountListUi.items[i] == mAccountName)
            {
                isFind = true;
            }
        }
        if (!isFind)
        {
            AccountListUi.items.Add(mAccountName);
            PlayerPrefs.SetString(accountOptions + "_" + serverName + "_" + count, mAccountName);
            PlayerPrefs.SetInt(accountNum + "_" + serverName, count + 1);
        }
        AccountListUi.value = mAccountName; 
        PlayerPrefs.Save();
    }

    //--------------------------------- 界面显示接口 ---------------------------
    public void ShowAreaList()
    {
        // Ignored while a download shows; swaps the enter panel for the area list and passes
        // ShowEnter to the list through SetShowEnterCallback.
        if (mDownloadProgress.IsShowProgress)
        {
            return;
        }
        this.mEnter.Hide();
        this.mAreaList.Show();
        mAreaList.SetShowEnterCallback(ShowEnter);
    }

    public void ShowEnter()
    {
        this.mEnter.Show();
        this.mAreaList.Hide();
    }

    /// <summary>
    /// Toggles the light effect each time the logo is clicked; does nothing if no effect is
    /// assigned.
    /// </summary>
    public void ClickLogoHandler()
    {
        if (mLightEffect == null)
        {
            return;
        }
        var active = this.mLightEffect.gameObject.activeSelf;
        this.mLightEffect.gameObject.SetActive(!active);
    }

    /// <summary>
    /// Generates a name from "user1000" to "user9999", which cannot overlap the "user1" to
    /// "user999" range used by ReadCacheData, and logs in with it.
    /// </summary>
    public void OnBtnCreateNew(GameObject go)
    {
        mNameInput.label.text = "user" + UnityEngine.Random.Range(1000, 10000);
        OnRequestLogin(go);
        GameUtil.Log("new account");
    }

    /// <summary>
    /// An empty name field shows an alert, and having no selected area returns silently. Otherwise
    /// it saves the area id, builds LoginParam with the typed name as both suid and username and an
    /// empty verifyToken, stores the area's address as the login server, and sets LOGIN_SEVER
    /// before connecting.
    /// </summary>
    public void OnRequestLogin(GameObject go)
    {
        string name = "user" + UnityEngine.Random.Range(1, 1000);
        string username =name;
        username = mNameInput.label.text;
        if (string.IsNullOrEmpty(username))
        {
            Dialog.Alert("不要懒,输入账号会好点", Color.yellow);
            Dialog.ShowWaiting("不要懒,输入账号会好点", Mathf.PI);
            return;
        }
        ClientAreaInfo selectArea = GameSceneManager.instance.selectedAreaInfo;
        if (selectArea == null)
        {
            return;
        }
        PlayerPrefs.SetInt(LocalData.LAST_AREA_ID, (int)selectArea.areaid);
        mAccountName = username;
        this.playerData.loginParam =
            new LoginParam()
            {
                suid = mAccountName,
                username = mAccountName,
                timestamp = "mAccountName",
                verifyToken = string.Empty
            };

        string IP = selectArea.ip;
        int Port = (int)selectArea.port;
        this.playerData.loginServerIP = new PlayerData.IPInfo() { IP = IP, Port = Port };
        GameSceneManager.instance.SceneState = GameSceneManager.GameState.LOGIN_SEVER;
        GameSceneManager.instance.OnConnectLoginInScene(IP, Port);
    }

    /// <summary>
    /// Copies the chosen account into the name field only when the popup has items.
    /// </summary>
    private void OnSelectAccount()
    {
        if (AccountListUi.items.Count > 0)
            mNameInput.label.text = AccountListUi.value;
    }

    /// <summary>
    /// Reloads the cache for GameSceneManager's selectedAreaInfo, not for the value just chosen in
    /// the popup.
    /// </summary>
    private void OnServerChange()
    {
        ReadCacheData();
    }
}

/// <summary>
/// 登陆界面弹出公告 
/// </summary>
public class LoginNoticeControler : MonoBehaviour
{
    /// <summary>
    /// Single shared instance, set by Awake, OnEnable or the instance getter and cleared by
    /// OnDestroy.
    /// </summary>
    private static LoginNoticeControler mInstance;

    public static bool isActive
    {
        get { return mInstance != null; }
    }

    /// <summary>
    /// Returns an existing scene instance, or creates a persistent GameObject holding one, so the
    /// getter always returns an instance.
    /// </summary>
    public static LoginNoticeControler instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(LoginNoticeControler)) as LoginNoticeControler;

                if (mInstance == null)
                {
                    GameObject go = new GameObject("_LoginNoticeControler");
                    DontDestroyOnLoad(go);
                    mInstance = go.AddComponent<LoginNoticeControler>();
                }
            }
            return mInstance;
        }
    }

    /// <summary>
    /// The first instance claims the static slot and keeps its GameObject across scene loads.
    /// </summary>
    private void Awake()
    {
        if (mInstance == null)
        {
            mInstance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // Destroys this duplicate, so the existing instance keeps its window.
            Destroy(this);
        }
    }

    /// <summary>
    /// Clears the slot only when it holds this component, so destroying a duplicate leaves the live
    /// instance registered.
    /// </summary>
    private void OnDestroy()
    {
        if (mInstance == this) mInstance = null;
        StopAllCoroutines();
    }

    /// <summary>
    /// Takes the empty slot, for example after the previous instance was destroyed.
    /// </summary>
    private void OnEnable()
    {
        if (mInstance == null)
        {
            mInstance = this;
        }
    }

    UITextList TextList;
    UIToggle Remember;
    GameObject mWindow;
    uint iNoteId;

    /// <summary>
    /// StartContent is started by name so that StopCoroutine("StartContent") can cancel a pending
    /// fill before a new one. The window is created once and reused. On close, a checked Remember
    /// toggle appends the id to a comma-separated list: an empty value with id 7 becomes "7", and
    /// adding 9 gives "7,9".
    /// </summary>
    public void Show(string content, uint id)
    {
        StopCoroutine("StartContent");
        if (mWindow == null)
        {
            mWindow = Instantiate(PrefabPool.instance.GetPrefabByKeyName("CommonUI/LoginNotice")) as GameObject;
        }
        if (mWindow != null)
        {
            GameUtil.RefreshShader(mWindow);
            StartCoroutine("StartContent", content);
            iNoteId = id;
            Dialog.ShowWindow(mWindow, true, true, DialogFadeType.FromCenter,
                    delegate(DialogState state)
                    {
                        if (Remember.value)
                        {
                            string LoginNotice = LocalData.instance.GetStringValue("Login_Notice_Tip");
                            if (!string.IsNullOrEmpty(LoginNotice))
                            {
                                LoginNotice += ",";
                            }
                            string str = LoginNotice + iNoteId;
                            LocalData.instance.SetStringValue("Login_Notice_Tip", str);
                        }
                    }
            );
        }
    }

    /// <summary>
    /// Waits 0.3 seconds before looking up the window's components. It clears the text list first,
    /// so a reused window shows only this content.
    /// </summary>
    IEnumerator StartContent(string content)
    {
        yield return new WaitForSeconds(0.3f);
        if (mWindow == null)
        {
            yield break;
        }
        TextList = mWindow.GetComponentInChildren<UITextList>();
        TextList.Clear();
        Remember = mWindow.GetComponentInChildren<UIToggle>();
        TextList.Add(content);
    }
}

/// <summary>
/// Base panel that fades its UIWidget's alpha in on Show and out on Hide; subclasses react through
/// OnShow and OnHide.
/// </summary>
public class LoginPanelAnim : MonoBehaviour
{
    protected readonly float mAnimTime = 0.3f;
    protected bool mIsShow = false;
    protected bool mIsHide = false;
    protected float mAnimTimer = 0;

    /// <summary>
    /// Lazily cached UIWidget on the same GameObject.
    /// </summary>
    private UIWidget _mContainer;
    UIWidget mContainer
    {
        get
        {
            if (_mContainer == null)
                _mContainer = GetComponent<UIWidget>();
            return _mContainer;
        }
    }

    public void Show()
    {
        // When the object is already active and not fading out, no fade runs and only the OnShow hook is called.
        if(this.gameObject.activeSelf && !mIsHide)
        {
            this.OnShow();
        }
        else
        {
            mAnimTimer = 0;
            mIsHide = false;
            mIsShow = true;
            mContainer.gameObject.SetActive(true);
            SetAlpha(0);
        }
    }

    /// <summary>
    /// The object stays active until Update finishes the fade. Calling Show during a fade-out
    /// restarts the fade-in from alpha 0.
    /// </summary>
    public void Hide()
    {
        mAnimTimer = 0;
        mIsShow = false;
        mIsHide = true;
    }

    protected virtual void OnShow()
    {

    }

    protected virtual void OnHide()
    {

    }

    /// <summary>
    /// With a deltaTime of 0.1 the timer reads 0.1 and 0.2 and sets alpha to about 0.33 and 0.67;
    /// at 0.3 it is no longer below mAnimTime, so alpha snaps to 1 and OnShow runs. Show and Hide
    /// each clear the other's flag, so only one fade runs at a time.
    /// </summary>
    protected virtual void Update()
    {
        if (mIsShow)
        {
            mAnimTimer += Time.deltaTime;
            if (mAnimTimer < mAnimTime)
            {
                float alpha = Mathf.Lerp(0, 1, mAnimTimer / mAnimTime);
                SetAlpha(alpha);
            }
            else
            {
                mIsShow = false;
                SetAlpha(1);
                OnShow();
            }
        }

        if (mIsHide)
        {
            mAnimTimer += Time.deltaTime;
            if (mAnimTimer < mAnimTime)
            {
                float alpha = Mathf.Lerp(1, 0, mAnimTimer / mAnimTime);
                SetAlpha(alpha);
            }
            else
            {
                mIsHide = false;
                SetAlpha(0);
                mContainer.gameObject.SetActive(false);
                OnHide();
            }
        }
    }

    /// <summary>
    /// Changes only the alpha channel and keeps the widget's colour.
    /// </summary>
    private void SetAlpha(float a)
    {
        Color c = mContainer.color;
        c.a = a;
        mContainer.color = c;
    }
}

/// <summary>
/// 服务器列表控制器
/// </summary>
public class ServerListController : MonoBehaviour
{
    static ServerListController mInstance;

    /// <summary>
    /// Becomes true once SetServerAreaData runs; it switches the currentServer setter from
    /// Resources text files to the received area list.
    /// </summary>
    private bool mUseServerData;

    /// <summary>
    /// 资源服务器  区服列表信息
    /// </summary>
    private MsgResponseAreaInfo areaInfo = null;

    /// <summary>
    /// 区服的名字
    /// </summary>
    public string[] serverList;
    /// <summary>
    /// Name of the current server; mDictionary holds that server's key/value settings, which Get
    /// reads.
    /// </summary>
    string mServer;
    public string startingServer = string.Empty;
    Dictionary<string, string> mDictionary = new Dictionary<string, string>();

    public static bool isActive
    {
        get { return mInstance != null; }
    }

    public static ServerListController instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(ServerListController)) as ServerListController;

                if (mInstance == null)
                {
                    GameObject go = new GameObject("_ServerListController");
                    DontDestroyOnLoad(go);
                    mInstance = go.AddComponent<ServerListController>();
                }
            }
            return mInstance;
        }
    }

    /// <summary>
    /// Copies the area names in order, then restores the saved "Server" preference or
    /// startingServer. Only when that leaves the name empty is the first area chosen; a saved name
    /// with no matching area stays current with an empty dictionary.
    /// </summary>
    public void SetServerAreaData(MsgResponseAreaInfo info)
    {
        //警告 此处以区域名称为验证码
        this.mUseServerData = true;
        areaInfo = info;
        serverList = new string[areaInfo.info.Count];
        for (int i = 0; i < areaInfo.info.Count; i++)
        {
            serverList[i] = areaInfo.info[i].name;
        }

        currentServer = PlayerPrefs.GetString("Server", startingServer);        
        if (string.IsNullOrEmpty(mServer) && serverList != null && serverList.Length > 0)
        {
            currentServer = serverList[0];
        }
    }

    /// <summary>
    /// With server data, the matching area produces a dictionary such as {"IP": its ip, "Port":
    /// "8000"} and is saved through Set. Without it, a name found in serverList is loaded from
    /// resources. With no match in either mode, the name is kept and the dictionary is cleared.
    /// </summary>
    public string currentServer
    {
        get { return mServer; }
        set
        {
            mServer = value;

            if (this.mUseServerData)
            {
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                foreach (var v in areaInfo.info)
                {
                    if (v.name == mServer)
                    {
                        dictionary["IP"] = v.ip;
                        dictionary["Port"] = v.port.ToString();
                        this.Set(v.name, dictionary);
                        return;
                    }
                }
            }
            else if (!string.IsNullOrEmpty(value) && serverList != null)
            {
                for (int i = 0, imax = serverList.Length; i < imax; ++i)
                {
                    string s = serverList[i];

                    if (s != null && s == value)
                    {
                        Load(s);
                        return;
                    }
                }
            }
            mDictionary.Clear();
        }
    }

    /// <summary>
    /// Only the first instance restores the saved server. At this point mUseServerData is still
    /// false, so the restore uses the resource-file path.
    /// </summary>
    void Awake()
    {
        if (mInstance == null)
        {
            mInstance = this;
            DontDestroyOnLoad(gameObject);

            currentServer = PlayerPrefs.GetString("Server", startingServer);
            if (string.IsNullOrEmpty(mServer) && serverList != null && serverList.Length > 0)
            {
                currentServer = serverList[0];
            }
        }
    }

    void OnEnable()
    {
        if (mInstance == null)
        {
            mInstance = this;
        }
    }

    /// <summary>
    /// Saves the name under "Server" and writes PlayerPrefs to disk at once; the given dictionary
    /// is kept as is, not copied.
    /// </summary>
    public void Set(string serverName, Dictionary<string, string> dictionary)
    {
        mServer = serverName;
        PlayerPrefs.SetString("Server", mServer);
        PlayerPrefs.Save();

        // Remember this dictionary
        mDictionary = dictionary;
    }

    /// <summary>
    /// Loads TextAssets/Login/&lt;name&gt; from Resources and registers it under the asset's own
    /// name.
    /// </summary>
    public void Load(string name)
	{
    	TextAsset asset = Resources.Load<TextAsset>("TextAssets/Login/" + name);
	    ByteReader reader = new ByteReader(asset);
        Set(asset.name, reader.ReadDictionary());
	}

    /// <summary>
    /// A " Mobile" variant wins over the plain key, and an unknown key comes back unchanged: with
    /// {"IP": "a", "IP Mobile": "b"}, Get("IP") is "b" and Get("X") is "X".
    /// </summary>
    public string Get(string key)
    {
        string final;

        if (mDictionary.TryGetValue(key + " Mobile", out final)) return final;

        // If we're able to find the specified key, we're done
        if (mDictionary.TryGetValue(key, out final)) return final;
        return key;
    }
}

/// <summary>
/// Convenience script that lets you choose a server without having to write code.
/// </summary>

[RequireComponent(typeof(UIPopupList))]
public class ServerListSelection : MonoBehaviour
{
    UIPopupList mList;

    /// <summary>
    /// Fills the popup with the controller's non-null names and selects the current one. OnChange
    /// is registered before the last assignment, so that assignment can reach currentServer through
    /// OnChange.
    /// </summary>
    void Start()
    {
        mList = GetComponent<UIPopupList>();

        // Clear the list
        if (ServerListController.instance != null && ServerListController.instance.serverList != null
            && ServerListController.instance.serverList.Length > 0)
        {
		mList.items.Clear();
        for(int i = 0,imax = ServerListController.instance.serverList.Length; i < imax; ++i)
        {
            string s = ServerListController.instance.serverList[i];
            	if (s != null) mList.items.Add(s);
        	}
	mList.value = ServerListController.instance.currentServer;
        }

        EventDelegate.Add(mList.onChange, OnChange);

        // Falls back to a fixed server name when no preference has been saved.
        string str = PlayerPrefs.GetString("Server", "ceshifu");
        mList.value = str;
    }

    /// <summary>
    /// UIPopupList.current is the popup raising this change.
    /// </summary>
    void OnChange()
    {
        if (ServerListController.instance != null)
        {
            ServerListController.instance.currentServer = UIPopupList.current.value;
        }
    }
}

/// <summary>
/// 断线重连控制器
/// </summary>
public class ReconnectController : MonoBehaviour
{
    /// <summary>
    /// Delay before each connection attempt, and the failure count at which the player is asked
    /// instead.
    /// </summary>
    static float WAIT_TIME = 2f;
    static int MAX_RETRY_TIMES = 5;

    /// <summary>
    /// Failed attempts in the current round; reset to 0 when the player chooses to reconnect again.
    /// </summary>
    private float mRetryTimes;
    private bool isConnected;

    /// <summary>
    /// Starts the first attempt and waits for MsgMapURL, whose arrival counts as a complete
    /// reconnection.
    /// </summary>
    void Start()
    {
        StartCoroutine(ConnectGameServer());
        ZalveLor.instance.AddMessageListener<MsgMapURL>(OnMapUrl);
        isConnected = false;
    }

    /// <summary>
    /// Started after a successful connect: if MsgMapURL does not arrive within 1.5 seconds, the
    /// attempt counts as failed.
    /// </summary>
    IEnumerator StartRecontionTimeout()
    {
        yield return new WaitForSeconds(1.5f);
        RetryReconnnect();
    }

    /// <summary>
    /// Started by name in ConnectGameServer so OnConnected can stop it by name; it covers a connect
    /// result that never arrives.
    /// </summary>
    IEnumerator StartRecontionGameTimeout()
    {
        yield return new WaitForSeconds(1.5f);
        RetryReconnnect();
    }
    /// <summary>
    /// Sets isConnected so a pending failure dialog is not shown, stops all timers, restores the
    /// scene state and removes this component.
    /// </summary>
    public void OnMapUrl(Msg msg, MsgRouter target)
    {
        isConnected = true;
        ZalveLor.instance.RemoveMessageListener<MsgMapURL>(OnMapUrl);
        StopAllCoroutines();
        Dialog.CloseReconnect();
        GameSceneManager.instance.ResotreSceneState();
        // Done: a later loss of the link adds a new controller.
        Destroy(this);
    }

    void OnDestroy()
    {
        StopAllCoroutines();
        if (ZalveLor.instance != null)
        {
            ZalveLor.instance.connectResultHandler -= this.OnConnected;
            GameUtil.Log("ZalveLor.instance.connectResultHandler -= this.OnConnected");
            ZalveLor.instance.RemoveMessageListener<MsgMapURL>(OnMapUrl);
        }
    }

    /// <summary>
    /// Waits WAIT_TIME before each attempt. With no game-server IP it restarts the game. The
    /// handler is removed and then added, so repeated attempts never subscribe twice.
    /// </summary>
    IEnumerator ConnectGameServer()
    {
        yield return new WaitForSeconds(WAIT_TIME);
        GameUtil.Log("try to reconnect to game server, retry tiems: " + mRetryTimes);
        string ip = PlayerData.instance.gameServerIP.IP;
        int port = PlayerData.instance.gameServerIP.Port;
        if (string.IsNullOrEmpty(ip))
        {
            GameSceneManager.instance.OnRestartGame();
            yield break;
        }
        StartCoroutine("StartRecontionGameTimeout");
        GameSceneManager.instance.SceneState = GameSceneManager.GameState.RECONNECT;
        ZalveLor.instance.connectResultHandler -= this.OnConnected;
        ZalveLor.instance.connectResultHandler += this.OnConnected;
        GameSceneManager.instance.OnConnenctGameInScene(ip, port);
        GameUtil.Log("ZalveLor.instance.connectResultHandler += this.OnConnected");
    }

    /// <summary>
    /// The Unity-overloaded null check drops results that arrive after this component is destroyed.
    /// A connect still waits for MsgMapURL under a new 1.5-second timer, while a refusal retries at
    /// once.
    /// </summary>
    public void OnConnected(bool bConnected)
    {
        if (this == null)
        {
            return;
        }
        StopCoroutine("StartRecontionGameTimeout");
        GameUtil.Log("recv connect result = " + bConnected);
        ZalveLor.instance.connectResultHandler -= this.OnConnected;
        GameUtil.Log("ZalveLor.instance.connectResultHandler -= this.OnConnected");
        if (bConnected)
        {
            StartCoroutine(StartRecontionTimeout());
        }
        else
        {
            RetryReconnnect();
        }
    }

    /// <summary>
    /// Counts from 1 to 4 allow another attempt and the fifth failure shows the dialog, so one
    /// round is the first attempt plus four retries, each preceded by a 2-second wait.
    /// </summary>
    private void RetryReconnnect()
    {
        mRetryTimes += 1;
        if (mRetryTimes < MAX_RETRY_TIMES)
        {
            if (this != null)
            {
                StopAllCoroutines();
                StartCoroutine(ConnectGameServer());
            }
        }
        else
        {
            showReconnectFailDialog();
        }
    }

    /// <summary>
    /// Shows nothing once the link is restored. The dialog counts down 10 seconds and then closes
    /// as Ok, which reconnects; if the prefab or its ComfirmWindow is missing, it acts as Cancel
    /// and restarts the game.
    /// </summary>
    private void showReconnectFailDialog()
    {
        if (isConnected)
        {
            return;
        }
        Dialog.CloseReconnect();
        GameObject comfirmIntimeObj = Instantiate(PrefabPool.instance.GetPrefabByKeyName("CommonUI/ComfirmInTime")) as GameObject;
        GameUtil.RefreshShader(comfirmIntimeObj);
        ComfirmWindow comfirmIntimeWindow = comfirmIntimeObj.GetComponent<ComfirmWindow>();
        if (comfirmIntimeObj && comfirmIntimeWindow)
        {
            ComfirmWindowData data = new ComfirmWindowData();
            data.title = "断线重连";
            data.msg = "网路不可用,断线重连失败,请检测网路后再尝试";
            data.cancelText = "重新登录";
            data.confirmText = "重连";
            data.comfirmTime = 10f;
            data.timeoutState = DialogState.Ok;
            comfirmIntimeWindow.setData(data);

            Dialog.ShowWindow(comfirmIntimeObj, true, true, DialogFadeType.FromCenter,
              onCloseReconnectFailDialog, false, true, null);
        }
        else
        {
            this.onCloseReconnectFailDialog(DialogState.Cancel);
        }
    }

    /// <summary>
    /// Cancel restarts the game, Ok starts a new round, and any other state does nothing.
    /// </summary>
    private void onCloseReconnectFailDialog(DialogState state = DialogState.Cancel)
    {
        if (state == DialogState.Cancel)
        {
            GameSceneManager.instance.OnRestartGame();
        }
        else if (state == DialogState.Ok)
        {
            Dialog.ShowReconnect("重连中");
            // A new round of attempts.
            mRetryTimes = 0;
            StartCoroutine(ConnectGameServer());
        }
    }
}
