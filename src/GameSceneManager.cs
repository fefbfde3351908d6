/*
 * Declares the base game-flow manager. Every virtual member here does nothing or returns a default
 * (NONE, "NONE", 0, null or false), so real behaviour comes only from the component that the
 * instance accessor adds by the type name "GameSceneManagerImpl". Static delegate fields let other
 * code register handlers for full-package download, version check and login results, and these
 * handlers are shared process-wide. The rest covers scene state, login and scene server
 * connection, server message handlers that take a Msg and MsgRouter, and area selection.
 */
using ClientCommon;
using UnityEngine;
using ProtoBuf.Net;
using game_common;
using game_common.net_msg;


// 游戏场景管理
public class GameSceneManager : MonoBehaviour
{
    /// <summary>
    /// 更新所有apk下载回调
    /// </summary>
    /// <param name="versionCode"></param>
    public delegate void UpdateFullApkCallback(uint versionCode);
    /// <summary>
    /// Static, so one handler is shared by every caller; it stays null until some code assigns it.
    /// </summary>
    public static UpdateFullApkCallback OnDownloadFullApk;

    /// <summary>
    /// 检测更新回调
    /// </summary>
    public delegate void UpdateProgramCallback();
    public static UpdateProgramCallback OnCheckGameVersion;

    /// <summary>
    /// Typed by LoginAdapter's delegate rather than by one declared in this class.
    /// </summary>
    public static LoginAdapter.LoginCallback OnLoginCallback;

    /// <summary>
    /// Used by GetAreaInfo: carries the requested index, the server's area response and the total
    /// area count.
    /// </summary>
    public delegate void AreaInfoDelegate(uint index, game_common.net_msg.MsgResponseAreaInfo info, uint areaCount);

    // 游戏状态
    public enum GameState
    {
        NONE = 0,           // 无
        WELCOME,            // 欢迎界面
        LOGIN_PLATFORM,     // 拉取平台信息
        LOGIN_SEVER,        // 拉去本地服务器
        GAME,               // 游戏界面
        GAME_OVER,          // OVER
        RECONNECT,          // 系统切换回游戏，进行网络检测
        CLOSE_BEFORE_CON,   // 关闭游开始游戏之前关闭
    }
   

    private static GameSceneManager _instance;

    /// <summary>
    /// Fixed at 10 for each instance; being readonly, only an initializer or constructor can set
    /// it.
    /// </summary>
    public readonly uint AreaShowNum = 10;

    public static GameSceneManager instance
    {
        get
        {
            // Created on first access. If the returned object is not a GameSceneManager, the
            // as-cast yields null, the field stays null, and the next access tries to add the
            // component again.
            if (_instance == null)
            {
                _instance = AssemblyManager.AddDynamicComponent(OzSingleton.SingletonGameObject, "GameSceneManagerImpl") as GameSceneManager;
            }
            return _instance;
        }
    }

    /// <summary>
    /// The base getter always reports NONE and the setter discards the value, so a state written
    /// through this base never reads back.
    /// </summary>
    public virtual GameState SceneState
    {
        get { return GameSceneManager.GameState.NONE; }
        set { }
    }

    // 最后一个状态，在授权登陆时判定后的状态
    public virtual GameState lastSceneState
    {
        get { return GameSceneManager.GameState.NONE; }
    }

    //有些操作会导致SceneState被改变（比如授权登陆失败后提示，HTTP的WAITING状态）后需立刻恢复SceneState，不能等到下一帧
    public virtual void ResotreSceneState() {}
    
    /// <summary>
    /// Returns "NONE" whatever state is passed.
    /// </summary>
    public virtual string getGameStateName(GameSceneManager.GameState gameState)
    {
        return "NONE";
    }

    public virtual void OnInit(){}	

    // 初始化 NET
    public virtual void OnRequestLoginServer() {}

    // 收到服务器请求进副本，游戏主动打开界面
    public virtual void OnNotifyInviteEnterDungeon(Msg msg, MsgRouter target){}

    // 收到服务器请求进副本，游戏主动打开界面
    public virtual void OnResponseEnterDungeon(Msg msg, MsgRouter target){}

    /// <summary>
    /// 接收到服务器发送的游戏关闭请求
    /// </summary>
    public virtual void OnResponseEscGame() {}
    
    // 服务器时间同步
    public virtual void OnResponseMsgServerTime(Msg msg, MsgRouter target) {}

    // 协议错误检测
    public virtual void OnResponseNotifyCheat(Msg msg, MsgRouter target){}

    // 挤掉线
    public virtual void OnResponseKickByServe(Msg msg, MsgRouter target){}

    // 刷新数值
    public virtual void OnResponseRefresh(Msg msg, MsgRouter target){}
    
    // 测试网站请求
    public virtual void OnMapUrl(Msg msg, MsgRouter target){}

    /// <summary>
    /// 执行回调函数
    /// </summary>
    public virtual void OnGameConnected(bool bValue){}

    /*****************以下 部分为新流程中涉及的接口函数****************/
    /// <summary>
    /// 连接到场景服务器！此函数旨在支持手工输入进行连接以便于调试
    /// </summary>
    /// <param name="ip"></param>
    /// <param name="port"></param>
    public virtual void OnConnenctGameInScene( string ip, int port ){}
    /// <summary>
    /// 选择排队时回复
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="target"></param>
    public virtual void OnResponseSelectLine(Msg msg, MsgRouter target){}	
    
    // 分配玩家角色
    public virtual void OnResponseCreatePlayer(Msg msg, MsgRouter target){}	

    // 请求连接服务器
    public virtual void OnResponseLogin(Msg msg, MsgRouter target){}	
    public virtual void OnLoginConnected(bool connected){}

    /// <summary>
    /// 连接到登录服务器！此函数旨在支持手工输入进行连接以便于调试
    /// </summary>
    /// <param name="ip"></param>
    /// <param name="port"></param>
    public virtual void OnConnectLoginInScene(string ip, int port){}

    #region 大区的部分功能
    //大区接口函数     
    public virtual uint totalAreaCount 
    {
        get { return 0; }
    }

    public virtual game_common.net_msg.ClientAreaInfo lastLoginAreaInfo
    {
        get { return null; }
    }

    public virtual game_common.net_msg.ClientAreaInfo selectedAreaInfo
    {
        get { return null; }
        set { }
    }

    /// <summary>
    /// The base never accepts a selection and returns false.
    /// </summary>
    public virtual bool SetSelectedArea(uint groupIndex, int index) 
    {
        return false;
    }

    public virtual void GetAreaInfo(uint index, AreaInfoDelegate callback) {}
    public virtual void ConnectAreaServer(string ip, int port, VersionInfoDelegate callback) {}

    #endregion

    public virtual void OnRestartGame() {}

    public virtual void OnGameAppExit() {}

    /// <summary>
    /// Callback for ConnectAreaServer, reporting a success flag and the area count.
    /// </summary>
    public delegate void VersionInfoDelegate(bool result, uint areaCount);
}
