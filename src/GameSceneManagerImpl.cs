using System.Collections.Generic;
using UnityEngine;
using ProtoBuf.Net;
using SelvaVik.Client;
using game_common.net_msg;

/// <summary>
/// The game state machine and the login path (created by name by GameSceneManager.instance on the
/// singleton object). One ZalveLor link at a time, pumped from Update:
/// area server (MsgResponseAreaInfo) -> login server (MsgRequestLogin, [MsgRequestCreatePlayer],
/// MsgRequestSelectLine) -> scene server (MsgSceneLogin; MsgUpdatePlayer, MsgNewbieGuild ...,
/// then MsgMapURL) -> the lobby scene.
/// </summary>
public partial class GameSceneManagerImpl : GameSceneManager
{
    // Which server the current link goes to, so its connect result reaches the right step.
    enum NetPhase { NONE, AREA, LOGIN, GAME }

    GameState mState = GameState.NONE;
    GameState mLastState = GameState.NONE;
    NetPhase mPhase = NetPhase.NONE;
    bool mInited;
    bool mPumping;
    NetPhase mPendingPhase = NetPhase.NONE;
    PlayerData.IPInfo mPendingAddress;
    bool mInLobby;
    MsgNewbieGuild mNewbieGuild;

    readonly List<ClientAreaInfo> mAreas = new List<ClientAreaInfo>();
    ClientAreaInfo mSelectedArea;
    VersionInfoDelegate mAreaCallback;

    public override GameState SceneState
    {
        get { return mState; }
        set
        {
            if (value != mState)
            {
                mLastState = mState;
                mState = value;
                Notice.OnGameStateChanged.Fire(value);
            }
        }
    }

    public override GameState lastSceneState
    {
        get { return mLastState; }
    }

    public override void ResotreSceneState()
    {
        mState = mLastState;
    }

    public override string getGameStateName(GameState gameState)
    {
        return gameState.ToString();
    }

    public override void OnInit()
    {
        if (mInited)
        {
            return;
        }
        mInited = true;
        ZalveLor net = ZalveLor.instance;
        net.connectResultHandler += OnNetConnectResult;
        net.AddMessageListener<MsgResponseAreaInfo>(OnResponseAreaInfo);
        net.AddMessageListener<MsgNotice>(OnResponseLoginNotice);
        net.AddMessageListener<MsgResponseLogin>(OnResponseLogin);
        net.AddMessageListener<MsgResponseCreatePlayer>(OnResponseCreatePlayer);
        net.AddMessageListener<MsgResponseSelectLine>(OnResponseSelectLine);
        net.AddMessageListener<MsgMapURL>(OnMapUrl);
        net.AddMessageListener<MsgUpdatePlayer>(OnResponseUpdatePlayer);
        net.AddMessageListener<MsgResponCriticalEle>(OnResponseCriticalEle);
        net.AddMessageListener<MsgNewbieGuild>(OnResponseNewbieGuild);
        net.AddMessageListener<MsgKickPlayer>(OnResponseKickByServe);
        net.AddMessageListener<MsgKickByServer>(OnResponseKickByServe);
        net.AddMessageListener<MsgServerTime>(OnResponseMsgServerTime);
        net.AddMessageListener<MsgUpdateBagInfo>(OnResponseUpdateBagInfo);
        net.AddMessageListener<MsgResponseStoreInfo>(OnResponseStoreInfo);
        net.AddMessageListener<MsgMonthCardState>(OnResponseMonthCardState);
        net.AddMessageListener<MsgRequestGoldLock>(OnResponseGoldLock);
        ListenRanks(net, true);
        InitRewards();
        net.AddMessageListener<MsgResponseGuildData>(OnResponseGuildData);
        net.AddMessageListener<MsgResponseJoinGuild>(OnResponseJoinGuild);
        InitBattle();
    }

    void Update()
    {
        mPumping = true;
        try
        {
            ZalveLor.instance.Update(Time.deltaTime);
            TimerTicker.instance.Update();
        }
        finally
        {
            mPumping = false;
        }
        if (mPendingPhase != NetPhase.NONE)
        {
            NetPhase phase = mPendingPhase;
            mPendingPhase = NetPhase.NONE;
            ConnectTo(phase, mPendingAddress.IP, mPendingAddress.Port);
        }
    }

    // A link asked for by a message handler is opened after the pump: the old link's close event
    // is still delivered in the same pump and must not count as the new link's result.
    void ConnectTo(NetPhase phase, string ip, int port)
    {
        if (mPumping)
        {
            mPendingPhase = phase;
            mPendingAddress = new PlayerData.IPInfo() { IP = ip, Port = port };
            return;
        }
        mPhase = phase;
        ZalveLor.instance.Connect(ip, port);
    }

    void OnDestroy()
    {
        if (!mInited)
        {
            return;
        }
        ZalveLor net = ZalveLor.instance;
        net.connectResultHandler -= OnNetConnectResult;
        net.RemoveMessageListener<MsgResponseAreaInfo>(OnResponseAreaInfo);
        net.RemoveMessageListener<MsgNotice>(OnResponseLoginNotice);
        net.RemoveMessageListener<MsgResponseLogin>(OnResponseLogin);
        net.RemoveMessageListener<MsgResponseCreatePlayer>(OnResponseCreatePlayer);
        net.RemoveMessageListener<MsgResponseSelectLine>(OnResponseSelectLine);
        net.RemoveMessageListener<MsgMapURL>(OnMapUrl);
        net.RemoveMessageListener<MsgUpdatePlayer>(OnResponseUpdatePlayer);
        net.RemoveMessageListener<MsgResponCriticalEle>(OnResponseCriticalEle);
        net.RemoveMessageListener<MsgNewbieGuild>(OnResponseNewbieGuild);
        net.RemoveMessageListener<MsgKickPlayer>(OnResponseKickByServe);
        net.RemoveMessageListener<MsgKickByServer>(OnResponseKickByServe);
        net.RemoveMessageListener<MsgServerTime>(OnResponseMsgServerTime);
        net.RemoveMessageListener<MsgUpdateBagInfo>(OnResponseUpdateBagInfo);
        net.RemoveMessageListener<MsgResponseStoreInfo>(OnResponseStoreInfo);
        net.RemoveMessageListener<MsgMonthCardState>(OnResponseMonthCardState);
        net.RemoveMessageListener<MsgRequestGoldLock>(OnResponseGoldLock);
        ListenRanks(net, false);
        ReleaseRewards();
        net.RemoveMessageListener<MsgResponseGuildData>(OnResponseGuildData);
        net.RemoveMessageListener<MsgResponseJoinGuild>(OnResponseJoinGuild);
        ReleaseBattle();
        net.Close();
    }

    void OnNetConnectResult(bool connected)
    {
        switch (mPhase)
        {
            case NetPhase.AREA:
                if (!connected)
                {
                    FinishAreaInfo(false);
                }
                break;
            case NetPhase.LOGIN:
                OnLoginConnected(connected);
                break;
            case NetPhase.GAME:
                OnGameConnected(connected);
                break;
        }
    }

    #region 大区
    public override void ConnectAreaServer(string ip, int port, VersionInfoDelegate callback)
    {
        mAreaCallback = callback;
        // The area server sends its areas as soon as the link is up.
        ConnectTo(NetPhase.AREA, ip, port);
    }

    void OnResponseAreaInfo(Msg msg, MsgRouter target)
    {
        MsgResponseAreaInfo info = msg as MsgResponseAreaInfo;
        if (info == null || mPhase != NetPhase.AREA)
        {
            return;
        }
        mAreas.Clear();
        mAreas.AddRange(info.info);
        mSelectedArea = lastLoginAreaInfo;
        FinishAreaInfo(true);
    }

    /// <summary>
    /// A notice on the area link is the login notice (its type the notice's id): shown on the login
    /// screen unless the player asked for that id not to be shown again (LocalData Login_Notice_Tip,
    /// the ids joined by ','). Notices in the lobby scroll there (MainUILogicControl).
    /// </summary>
    void OnResponseLoginNotice(Msg msg, MsgRouter target)
    {
        MsgNotice notice = msg as MsgNotice;
        if (notice == null || mPhase != NetPhase.AREA)
        {
            return;
        }
        string remembered = LocalData.instance.GetStringValue(LocalData.LOGIN_NOTICE_TIP);
        if (System.Array.IndexOf(remembered.Split(','), notice.type.ToString()) < 0)
        {
            LoginNoticeControler.instance.Show(notice.notice, notice.type);
        }
    }

    void FinishAreaInfo(bool result)
    {
        mPhase = NetPhase.NONE;
        VersionInfoDelegate callback = mAreaCallback;
        mAreaCallback = null;
        if (callback != null)
        {
            callback(result, totalAreaCount);
        }
        // After the callback, which still sends on the area link (LoginController's GameStart event).
        ZalveLor.instance.Close();
    }

    public override uint totalAreaCount
    {
        get { return (uint)mAreas.Count; }
    }

    public override ClientAreaInfo lastLoginAreaInfo
    {
        get
        {
            int areaId = PlayerPrefs.GetInt(LocalData.LAST_AREA_ID, -1);
            return mAreas.Find(a => (int)a.areaid == areaId);
        }
    }

    public override ClientAreaInfo selectedAreaInfo
    {
        get { return mSelectedArea; }
        set { mSelectedArea = value; }
    }

    // Areas come in groups of AreaShowNum: groupIndex picks the group, index the area in it.
    public override bool SetSelectedArea(uint groupIndex, int index)
    {
        long i = (long)groupIndex * AreaShowNum + index;
        if (index < 0 || i >= mAreas.Count)
        {
            return false;
        }
        mSelectedArea = mAreas[(int)i];
        return true;
    }

    public override void GetAreaInfo(uint index, AreaInfoDelegate callback)
    {
        if (callback == null)
        {
            return;
        }
        MsgResponseAreaInfo group = new MsgResponseAreaInfo();
        for (long i = (long)index * AreaShowNum; i < mAreas.Count && i < (long)(index + 1) * AreaShowNum; i++)
        {
            group.info.Add(mAreas[(int)i]);
        }
        callback(index, group, totalAreaCount);
    }
    #endregion

    #region 登录服务器
    public override void OnRequestLoginServer()
    {
        ClientAreaInfo area = mSelectedArea;
        if (area == null)
        {
            return;
        }
        PlayerPrefs.SetInt(LocalData.LAST_AREA_ID, (int)area.areaid);
        PlayerPrefs.Save();
        PlayerData playerData = PlayerData.instance;
        playerData.serverId = area.areaid;
        playerData.serverName = area.name;
        playerData.loginServerIP = new PlayerData.IPInfo() { IP = area.ip, Port = (int)area.port };
        SceneState = GameState.LOGIN_SEVER;
        Dialog.ShowWaiting(StringUtil.SYST_DOING);
        OnConnectLoginInScene(area.ip, (int)area.port);
    }

    public override void OnConnectLoginInScene(string ip, int port)
    {
        ConnectTo(NetPhase.LOGIN, ip, port);
    }

    public override void OnLoginConnected(bool connected)
    {
        if (!connected)
        {
            mPhase = NetPhase.NONE;
            ShowFailAndRestart("连接登录服务器失败,请检测网络后再尝试!");
            return;
        }
        LoginParam param = PlayerData.instance.loginParam;
        PlayerData.instance.accountName = param.username;
        ZalveLor.instance.username = param.username;
        ZalveLor.instance.SendMsg(new MsgRequestLogin()
        {
            suid = param.suid ?? "",
            username = param.username ?? "",
            timestamp = param.timestamp ?? "",
            verifytoken = param.verifyToken ?? "",
            areaid = PlayerData.instance.serverId,
            game_version = GameUtil.VERSION.ToString()
        });
    }

    public override void OnResponseLogin(Msg msg, MsgRouter target)
    {
        MsgResponseLogin response = msg as MsgResponseLogin;
        if (response == null)
        {
            return;
        }
        if (response.result != 0)
        {
            ShowFailAndRestart(string.IsNullOrEmpty(response.failreason) ? "登录失败" : response.failreason);
            return;
        }
        PlayerData.instance.playerId = response.playerid;
        PlayerData.instance.verifyCode = response.verifycode;
        ZalveLor.instance.account_id = response.playerid;
        if (response.hasplayer == 0)
        {
            // A new account: its player is created with the platform's user name (the create-name dialog renames it).
            ZalveLor.instance.SendMsg(new MsgRequestCreatePlayer() { name = PlayerData.instance.accountName });
            return;
        }
        ZalveLor.instance.SendMsg(new MsgRequestSelectLine());
    }

    public override void OnResponseCreatePlayer(Msg msg, MsgRouter target)
    {
        MsgResponseCreatePlayer response = msg as MsgResponseCreatePlayer;
        if (response == null)
        {
            return;
        }
        if (response.result != 0)
        {
            ShowFailAndRestart(string.IsNullOrEmpty(response.failreason) ? "创建角色失败" : response.failreason);
            return;
        }
        PlayerData.instance.playerId = response.playerid;
        // A new player chooses its name and portrait on its first time in the lobby (MainDynamicLogic).
        ViewManager.NeedShowNameSelect = true;
        ZalveLor.instance.SendMsg(new MsgRequestSelectLine());
    }

    public override void OnResponseSelectLine(Msg msg, MsgRouter target)
    {
        MsgResponseSelectLine response = msg as MsgResponseSelectLine;
        if (response == null)
        {
            return;
        }
        if (response.result != 0)
        {
            ShowFailAndRestart(string.IsNullOrEmpty(response.failreason) ? "选择线路失败" : response.failreason);
            return;
        }
        if (response.waitnum > 0)
        {
            // In the queue: the login server sends another reply when the turn comes.
            Dialog.ShowWaiting("排队中,前面还有" + response.waitnum + "人");
            return;
        }
        PlayerData.instance.gameServerIP = new PlayerData.IPInfo() { IP = response.ip, Port = (int)response.port };
        OnConnenctGameInScene(response.ip, (int)response.port);
    }
    #endregion

    #region 场景服务器
    public override void OnConnenctGameInScene(string ip, int port)
    {
        ConnectTo(NetPhase.GAME, ip, port);
    }

    public override void OnGameConnected(bool bValue)
    {
        if (!bValue)
        {
            if (mInLobby && SceneState == GameState.GAME)
            {
                // The link to the scene server is lost in the game: the reconnect controller retries.
                SceneState = GameState.RECONNECT;
                if (gameObject.GetComponent<ReconnectController>() == null)
                {
                    gameObject.AddComponent<ReconnectController>();
                }
            }
            else if (SceneState == GameState.LOGIN_SEVER)
            {
                mPhase = NetPhase.NONE;
                ShowFailAndRestart("连接游戏服务器失败,请检测网络后再尝试!");
            }
            // While reconnecting, ReconnectController handles the result itself.
            return;
        }
        PlayerData playerData = PlayerData.instance;
        ZalveLor.instance.SendMsg(new MsgSceneLogin()
        {
            playerid = playerData.playerId,
            verifycode = playerData.verifyCode,
            platformname = playerData.accountName ?? "",
            game_version = GameUtil.VERSION.ToString()
        });
    }

    void OnResponseUpdatePlayer(Msg msg, MsgRouter target)
    {
        MsgUpdatePlayer update = msg as MsgUpdatePlayer;
        if (update == null || update.playerinfo == null)
        {
            return;
        }
        PlayerData.instance.playerInfo = update.playerinfo;
        if (string.IsNullOrEmpty(update.playerinfo.guild_name) && LocalGuildInfo.instance.LocalGuildData != null)
        {
            LocalGuildInfo.instance.SetGuildData(null);
            Notice.OnRefreshGuildData.Fire();
        }
        Notice.OnPlayerInfoUpdate.Fire(update.playerinfo);
    }

    // money, level, energy and VIP changed on the server: PlayerData takes them and tells the screens
    void OnResponseCriticalEle(Msg msg, MsgRouter target)
    {
        MsgResponCriticalEle update = msg as MsgResponCriticalEle;
        if (update != null && PlayerData.instance.playerInfo != null)
        {
            PlayerData.instance.UpdateData(update);
        }
    }

    // The data of the player's own legion (sent at login and on each change) is kept in LocalGuildInfo.
    void OnResponseGuildData(Msg msg, MsgRouter target)
    {
        MsgResponseGuildData response = msg as MsgResponseGuildData;
        PlayerInfo info = PlayerData.instance.playerInfo;
        if (response != null && response.guild != null && info != null && response.guild.name == info.guild_name)
        {
            LocalGuildInfo.instance.SetGuildData(response.guild);
            Notice.OnRefreshGuildData.Fire();
        }
    }

    // The answer to a legion join (or creation, or search): a refusal is told.
    void OnResponseJoinGuild(Msg msg, MsgRouter target)
    {
        MsgResponseJoinGuild response = msg as MsgResponseJoinGuild;
        Dialog.CloseWaiting();
        if (response != null && !string.IsNullOrEmpty(response.fail_reason))
        {
            Dialog.Alert(response.fail_reason);
        }
    }

    void OnResponseNewbieGuild(Msg msg, MsgRouter target)
    {
        mNewbieGuild = msg as MsgNewbieGuild;
    }

    // MsgMapURL ends the scene login: the player data has come before it.
    public override void OnMapUrl(Msg msg, MsgRouter target)
    {
        MsgMapURL mapUrl = msg as MsgMapURL;
        if (mapUrl == null)
        {
            return;
        }
        if (!string.IsNullOrEmpty(mapUrl.failreason))
        {
            mPhase = NetPhase.NONE;
            ShowFailAndRestart(mapUrl.failreason);
            return;
        }
        PlayerData.instance.rejoinKey = mapUrl.rejoinkey;
        if (mInLobby)
        {
            // A reconnect: ReconnectController restores the state.
            return;
        }
        mInLobby = true;
        SceneState = GameState.GAME;
        Dialog.CloseWaiting();
        // the tutorial, when MsgNewbieGuild offers it, is offered in the lobby (OfferTutorial)
        LoadingScene.Instance.FadeAndLoadLevel(GameUtil.SCENE_MAIN);
    }

    /// <summary>
    /// Called by the lobby's hub once the player is there (after a new account's name): the login's
    /// MsgNewbieGuild sets the tutorial state, and action 1 shows its start dialog (ok: the tutorial
    /// scene, cancel: skipped). Once a login.
    /// </summary>
    public void OfferTutorial()
    {
        if (mNewbieGuild == null)
        {
            return;
        }
        TutorialManager.Instance.InitTutorial(mNewbieGuild);
        mNewbieGuild = null;
        if (TutorialManager.Instance.IsPlayTutorial)
        {
            TutorialManager.Instance.ShowTutorialBegin();
        }
    }

    public override void OnResponseKickByServe(Msg msg, MsgRouter target)
    {
        MsgKickPlayer kick = msg as MsgKickPlayer;
        string reason = kick != null && !string.IsNullOrEmpty(kick.failreason) ? kick.failreason : "您的账号已在其他地方登录";
        mPhase = NetPhase.NONE;
        ZalveLor.instance.Close();
        ShowFailAndRestart(reason);
    }

    public override void OnResponseMsgServerTime(Msg msg, MsgRouter target)
    {
        // The reply proves the link is alive and brings the server's clock.
        ZalveLor.instance.ResetPongTime();
        MsgServerTime serverTime = msg as MsgServerTime;
        if (serverTime != null && serverTime.time != 0)
        {
            TimerTicker.instance.time = serverTime.time;
        }
    }
    #endregion

    void ShowFailAndRestart(string message)
    {
        mPendingPhase = NetPhase.NONE;
        Dialog.CloseWaiting();
        Dialog.ShowMessage(message, "系统提示", delegate(DialogState state) { OnRestartGame(); }, "确定");
    }

    public override void OnRestartGame()
    {
        mPhase = NetPhase.NONE;
        mPendingPhase = NetPhase.NONE;
        ZalveLor.instance.Close();
        mInLobby = false;
        mNewbieGuild = null;
        mAreas.Clear();
        mSelectedArea = null;
        mAreaCallback = null;
        PlayerData.instance.ClearData();
        SceneState = GameState.NONE;
        Dialog.CloseWaiting();
        Application.LoadLevel(GameUtil.SCENE_LOGIN);
    }

    public override void OnGameAppExit()
    {
        mPhase = NetPhase.NONE;
        ZalveLor.instance.Close();
        SceneState = GameState.CLOSE_BEFORE_CON;
        Application.Quit();
    }

    #region shop and bag
    // The bag is kept in PlayerData; the open bag and its users (Notice.OnBagDataRefresh) refresh.
    void OnResponseUpdateBagInfo(Msg msg, MsgRouter target)
    {
        PlayerData.instance.playerBagInfo = new List<BagData>(((MsgUpdateBagInfo)msg).bagdata);
        BagpackBorderLogicControl bag = FindObjectOfType(typeof(BagpackBorderLogicControl)) as BagpackBorderLogicControl;
        if (bag != null)
        {
            bag.UpdateBag();
        }
        Notice.OnBagDataRefresh.Fire();
    }

    // The store's replies go to the shop screen, which drops them while it is hidden.
    static ShopBorderLogicControl Shop
    {
        get { return FindObjectOfType(typeof(ShopBorderLogicControl)) as ShopBorderLogicControl; }
    }

    void OnResponseStoreInfo(Msg msg, MsgRouter target)
    {
        Dialog.CloseWaiting();
        if (Shop != null) Shop.OnResponseStoreInfo(((MsgResponseStoreInfo)msg).golds);
    }

    void OnResponseMonthCardState(Msg msg, MsgRouter target)
    {
        Dialog.CloseWaiting();
        if (Shop != null) Shop.OnResponseMonthCardState((MsgMonthCardState)msg);
    }

    void OnResponseGoldLock(Msg msg, MsgRouter target)
    {
        if (Shop != null) Shop.OnResponseGoldLock(((MsgRequestGoldLock)msg).state);
    }
    #endregion
}
