/*
 * Gathers the game's notifications as static fields of Notice, each a NoticeBase0Param to
 * NoticeBase3Param channel. Handlers register with Listen and leave with Release, and callers
 * raise a notice with Fire, passing zero to three typed arguments. The delegate types nested in
 * Notice set the handler signature for each arity. The fields are static, so every subscriber
 * shares one channel per notice, and a handler stays registered until it is released.
 */
using UnityEngine;
using game_common.net_msg;


public static class Notice
{
    //以下全局通知一定要放到static类中
    public delegate void NoticeFun();
    /// <summary>
    /// Channel with no arguments; handlers match NoticeFun.
    /// </summary>
    public static NoticeBase0Param OnRequestBack = new NoticeBase0Param();

    /// <summary>
    /// Handler signature for one-argument channels; Fire passes its value to every listener.
    /// </summary>
    public delegate void NoticeFun<T>(T iMem);

    /// <summary>
    /// 自动根据玩家所处的游戏场景做相应调用的数据刷新
    /// </summary>
    public static NoticeBase0Param OnBagDataRefresh = new NoticeBase0Param();

    /// <summary>
    ///旋转镜头到坦克界面
    /// </summary>
    public static NoticeBase0Param OnTrigleTankSpin = new NoticeBase0Param();

    /// <summary>
    /// 重新获取coat数据
    /// </summary>
    public static NoticeBase2Param<game_common.net_msg.TankData, bool> OnRequestCoatData = new NoticeBase2Param<game_common.net_msg.TankData, bool>();


    /// <summary>
    /// 请求信息是否可以点击
    /// </summary>
    public static NoticeBase1Param<bool> OnRequestInfoClickable = new NoticeBase1Param<bool>();

    /// <summary>
    /// 响应玩家摘要信息
    /// </summary>
    public static NoticeBase1Param<game_common.net_msg.PlayerSummary> OnResponsePlayerSummary = new NoticeBase1Param<game_common.net_msg.PlayerSummary>();

    /// <summary>
    /// 选择特殊部件
    /// </summary>
    public static NoticeBase1Param<TankPartType> OnSelectSpecialPart = new NoticeBase1Param<TankPartType>();

    /// <summary>
    /// 调整战斗动作
    /// </summary>
    public static NoticeBase1Param<int> OnRequestBattleAction = new NoticeBase1Param<int>();

    /// <summary>
    /// 调整特殊流程
    /// </summary>
    public static NoticeBase1Param<int> OnRequestSpecialStep = new NoticeBase1Param<int>();

    /// <summary>
    /// 响应服务器端当前的引导步伐
    /// </summary>
    public static NoticeBase1Param<int> OnResponseGuideStep = new NoticeBase1Param<int>();

    /// <summary>
    /// 响应服务器端引导结束
    /// </summary>
    public static NoticeBase1Param<int> OnResponseGuildStepComplete = new NoticeBase1Param<int>();

    /// <summary>
    /// 通知带车辆的组件切换选择坦克
    /// </summary>
    public static NoticeBase3Param<int, PartType, int> OnSelectTankChange = new NoticeBase3Param<int, PartType, int>();

    /// <summary>
    /// 返回统计数量
    /// </summary>
    public static NoticeBase2Param<TipType, int> OnResponseTipCount = new NoticeBase2Param<TipType, int>();

    /// <summary>
    /// 刷新朋友数据
    /// </summary>
    public static NoticeBase0Param OnRefreshFriendData = new NoticeBase0Param();

    /// <summary>
    /// 有人请求加为好友
    /// </summary>
    public static NoticeBase0Param OnNotifyNewFriend = new NoticeBase0Param();

    /// <summary>
    /// 刷新军团数据
    /// </summary>
    public static NoticeBase0Param OnRefreshGuildData = new NoticeBase0Param();

    /// <summary>
    /// 设置改变通过此监听派发
    /// </summary>
    public static NoticeBase0Param OnSettingChanged = new NoticeBase0Param();

    /// <summary>
    /// 刷新玩家数据概要数据（摘要界面）
    /// </summary>
    public static NoticeBase0Param OnRefreshPlayerSummury = new NoticeBase0Param();

    /// <summary>
    /// 断线重连响应消息
    /// </summary>
    public static NoticeBase0Param OnResponseReconnetcGame = new NoticeBase0Param();

    /// <summary>
    /// Handler signature for two-argument channels, with arguments passed in the order they appear
    /// in Fire.
    /// </summary>
    public delegate void NoticeFun<T, V>(T iMem1, V iMem2);

    /// <summary>
    /// 响应社交动作
    /// </summary>
    public static NoticeBase1Param<uint> OnResponseSocialAction = new NoticeBase1Param<uint>();

    /// <summary>
    /// 响应军团战斗坦克选择列表（true可以点击）
    /// </summary>
    public static NoticeBase1Param<bool> OnResponseLegonWarClampTankList = new NoticeBase1Param<bool>();

    /// <summary>
    /// 通知游戏状态改变
    /// </summary>
    public static NoticeBase1Param<GameSceneManager.GameState> OnGameStateChanged = new NoticeBase1Param<GameSceneManager.GameState>();

    /// <summary>
    /// 响应坦克信息更新
    /// </summary>
    public static NoticeBase1Param<int> OnResponseUpdateTankInfo = new NoticeBase1Param<int>();

    /// <summary>
    /// 响应图纸信息更新
    /// </summary>
    public static NoticeBase1Param<int> OnResponseUpdateBlueprintInfo = new NoticeBase1Param<int>();

    /// <summary>
    /// 解锁图纸
    /// </summary>
    public static NoticeBase0Param OnResponseUnlockBlueprint = new NoticeBase0Param();

    /// <summary>
    /// 生产坦克
    /// </summary>
    public static NoticeBase0Param OnResponseMakeTank = new NoticeBase0Param();

    /// <summary>
    /// 响应坦克临时数据更新
    /// </summary>
    public static NoticeBase0Param OnResponseTankTempData = new NoticeBase0Param();

    /// <summary>
    /// 响应坦克装备
    /// </summary>
    public static NoticeBase0Param OnResponseEquipTank = new NoticeBase0Param();

    /// <summary>
    /// 响应卖坦克
    /// </summary>
    public static NoticeBase0Param OnResponseSellTank = new NoticeBase0Param();

    /// <summary>
    /// 响应刷新坦克属性
    /// </summary>
    public static NoticeBase0Param OnResponseRefreshTankAttribute = new NoticeBase0Param();

    /// <summary>
    /// 响应转移坦克到坦克库
    /// </summary>
    public static NoticeBase0Param OnResponsePutTankToLibrary = new NoticeBase0Param();

    /// <summary>
    /// 响应增加坦克库数量
    /// </summary>
    public static NoticeBase0Param OnResponseAddTankLibraryNum = new NoticeBase0Param();

    /// <summary>
    /// 响应购买坦克类型
    /// </summary>
    public static NoticeBase1Param<int> OnResponseBuyTank = new NoticeBase1Param<int>();

    /// <summary>
    /// 响应购买高级坦克
    /// </summary>
    public static NoticeBase1Param<int> OnResponseBuyTankSuper = new NoticeBase1Param<int>();

    /// <summary>
    /// 响应购买涂装
    /// </summary>
    public static NoticeBase0Param OnResponseBuyCoating = new NoticeBase0Param();

    /// <summary>
    /// 响应装备涂装
    /// </summary>
    public static NoticeBase0Param OnResponseEquipCoating = new NoticeBase0Param();

    /// <summary>
    /// 响应购买徽章
    /// </summary>
    public static NoticeBase0Param OnResponseBuySign = new NoticeBase0Param();

    /// <summary>
    /// 响应装备徽章
    /// </summary>
    public static NoticeBase0Param OnResponseEquipSign = new NoticeBase0Param();

    /// <summary>
    /// 响应坦克解锁信息
    /// </summary>
    public static NoticeBase0Param OnUpdateTankUnlockInfo = new NoticeBase0Param();

    /// <summary>
    /// 响应提升图纸品质
    /// </summary>
    public static NoticeBase0Param OnResponseUpBlueprintQuality = new NoticeBase0Param();

    /// <summary>
    /// 响应红包列表数据
    /// </summary>
    public static NoticeBase0Param OnMsgGetRedBreadData = new NoticeBase0Param();

    /// <summary>
    /// 消息发送红包成功
    /// </summary>
    public static NoticeBase0Param OnMsgSendRedBread = new NoticeBase0Param();

    /// <summary>
    /// 消息发送红包成功
    /// </summary>
    public static NoticeBase0Param OnMsgSendRedBreadRecved = new NoticeBase0Param();

    /// <summary>
    /// 消息领取红包成功
    /// </summary>
    public static NoticeBase0Param OnMsgRecvRedBread = new NoticeBase0Param();

    /// <summary>
    /// 消息设置面板刷新
    /// </summary>
    public static NoticeBase0Param OnMsgRedBreadGoldChanged = new NoticeBase0Param();

    // 通知改变子系统
    public static NoticeBase1Param<int> OnUpdateSubview = new NoticeBase1Param<int>();
    /// <summary>
    /// Handler signature for three-argument channels, used by OnSelectTankChange.
    /// </summary>
    public delegate void NoticeFun<T, V, W>(T iMem1, V iMem2, W iMem3);

    /// <summary>
    /// Carries an int and a PartType; OnSelectTankChange is a separate channel with a third int.
    /// </summary>
    public static NoticeBase2Param<int, PartType> OnSelectTank = new NoticeBase2Param<int, PartType>();

    /// <summary>
    /// Delivers a PlayerInfo message from game_common.net_msg to listeners.
    /// </summary>
    public static NoticeBase1Param<game_common.net_msg.PlayerInfo> OnPlayerInfoUpdate = new NoticeBase1Param<game_common.net_msg.PlayerInfo>();

    /// <summary>
    /// Argument-less channel; listeners cannot tell who fired it.
    /// </summary>
    public static NoticeBase0Param OnCancelSpecialPart = new NoticeBase0Param();

    /// <summary>
    /// 请求设置为战斗状态
    /// </summary>
    public static NoticeBase0Param OnRequestSetBattle = new NoticeBase0Param();

    /// <summary>
    /// Argument-less channel, raised with Fire().
    /// </summary>
    public static NoticeBase0Param OnSpringInTaskPanel = new NoticeBase0Param();
    /// <summary>
    /// Handlers receive a float first and an AudioClassifier.AudioType second.
    /// </summary>
    public static NoticeBase2Param<float, AudioClassifier.AudioType> OnAudioChanged = new NoticeBase2Param<float, AudioClassifier.AudioType>();

    /// <summary>
    /// 退出游戏
    /// </summary>
    public static NoticeBase0Param OnNotifyEscGame = new NoticeBase0Param();

    /// <summary>
    /// 通知刷新本地数据
    /// </summary>
    public static NoticeBase0Param OnRefreshLocalData = new NoticeBase0Param();

    /// <summary>
    /// Delivers a MsgChat instance to each listener.
    /// </summary>
    public static NoticeBase1Param<MsgChat> OnReciveChatMessage = new NoticeBase1Param<MsgChat>();

    /// <summary>
    /// 请求全屏（true）退出全屏（false）
    /// </summary>
    public static NoticeBase1Param<bool> OnRequestFullScreen = new NoticeBase1Param<bool>();

    #region 后处理（放在游戏逻辑的最后）
    /// <summary>
    /// 后处理，声音系统初始化
    /// </summary>
    public static NoticeBase0Param PostSoundMgrInit = new NoticeBase0Param();

    /// <summary>
    /// Placed in the post-processing region next to PostSoundMgrInit; the channel itself does not
    /// enforce when either one fires.
    /// </summary>
    public static NoticeBase0Param PostSoundMgrStart = new NoticeBase0Param();
    #endregion

    /// <summary>
    /// Two-argument channel taking a bool and an int, in that order.
    /// </summary>
    public static NoticeBase2Param<bool, int> OnShowShopView = new NoticeBase2Param<bool, int>();
    /// <summary>
    /// One-bool channel; its meaning is left to the caller and the listeners.
    /// </summary>
    public static NoticeBase1Param<bool> OnShowVIPView = new NoticeBase1Param<bool>();

    /// <summary>
    /// 显示信息界面
    /// </summary>
    public static NoticeBase1Param<bool> OnShowDeltailInfoView = new NoticeBase1Param<bool>();

    /// <summary>
    /// Passes a uint to listeners.
    /// </summary>
    public static NoticeBase1Param<uint> OnViewPlayerDetailInfo = new NoticeBase1Param<uint>();

    /// <summary>
    /// 切换购买坦克为主界面
    /// </summary>
    public static NoticeBase1Param<int> OnSwitchToView = new NoticeBase1Param<int>();

    /// <summary>
    /// Takes an int followed by a bool.
    /// </summary>
    public static NoticeBase2Param<int, bool> OnLoadTankModalByType = new NoticeBase2Param<int, bool>();
}

/// <summary>
/// The event is private, so outside code can only add, remove or raise handlers through these
/// methods; it cannot replace or clear the list.
/// </summary>
public class NoticeBase0Param
{
    private event Notice.NoticeFun eventhandle;
    public void Fire()
    {
        // Firing with no listeners does nothing. Handlers run synchronously in the order they
        // subscribed, and an exception in one stops the handlers after it.
        if (eventhandle != null)
            eventhandle();
    }
    public void Listen(Notice.NoticeFun Fun)
    {
        // Listening twice with the same handler adds it twice, so one Fire calls it twice and one
        // Release removes only one copy.
        this.eventhandle += Fun;
    }
    public void Release(Notice.NoticeFun Fun)
    {
        // Releasing a handler that was never added leaves the list unchanged.
        if (this.eventhandle != null)
            this.eventhandle -= Fun;
    }
    /// <summary>
    /// Lets one flag drive subscription, for example true when a view opens and false when it
    /// closes.
    /// </summary>
    public void ListenOrRelease(Notice.NoticeFun Fun, bool val)
    {
        if (val)
            Listen(Fun);
        else
            Release(Fun);
    }

}

public class NoticeBase1Param<T>
{//一个参数无返回值
    /// <summary>
    /// Same private-event pattern as NoticeBase0Param, with one typed argument.
    /// </summary>
    private event Notice.NoticeFun<T> eventhandle;
    public void Fire(T iMem)
    {
        // Every listener receives the same iMem value.
        if (eventhandle != null)
            eventhandle(iMem);
    }
    public void Listen(Notice.NoticeFun<T> Fun)
    {
        // Duplicate registrations stack here as well.
        this.eventhandle += Fun;
    }
    public void Release(Notice.NoticeFun<T> Fun)
    {
        if (this.eventhandle != null)
            this.eventhandle -= Fun;
    }
    /// <summary>
    /// true subscribes the handler and false unsubscribes it.
    /// </summary>
    public void ListenOrRelease(Notice.NoticeFun<T> Fun, bool val)
    {
        if (val)
            Listen(Fun);
        else
            Release(Fun);
    }
}
public class NoticeBase2Param<T, V>
{//二个参数无返回值
    /// <summary>
    /// Private event for two-argument handlers.
    /// </summary>
    private event Notice.NoticeFun<T, V> eventhandle;
    public void Fire(T iMem1, V iMem2)
    {
        // With no listeners the arguments are ignored.
        if (eventhandle != null)
            eventhandle(iMem1, iMem2);
    }
    public void Listen(Notice.NoticeFun<T, V> Fun)
    {
        // Each call adds another handler entry, duplicates included.
        this.eventhandle += Fun;
    }
    public void Release(Notice.NoticeFun<T, V> Fun)
    {
        if (this.eventhandle != null)
            this.eventhandle -= Fun;
    }
    public void ListenOrRelease(Notice.NoticeFun<T, V> Fun, bool val)
    {
        if (val)
            Listen(Fun);
        else
            Release(Fun);
    }
}
public class NoticeBase3Param<T, V, W>
{
    /// <summary>
    /// Private event for three-argument handlers.
    /// </summary>
    private event Notice.NoticeFun<T, V, W> eventhandle;
    public void Fire(T iMem1, V iMem2, W iMem3)
    {
        // Passes all three arguments unchanged to each handler in turn.
        if (eventhandle != null)
            eventhandle(iMem1, iMem2, iMem3);
    }
    public void Listen(Notice.NoticeFun<T, V, W> Fun)
    {
        this.eventhandle += Fun;
    }
    public void Release(Notice.NoticeFun<T, V, W> Fun)
    {
        // Removes one registration of Fun if present.
        if (this.eventhandle != null)
            this.eventhandle -= Fun;
    }
    public void ListenOrRelease(Notice.NoticeFun<T, V, W> Fun, bool val)
    {
        if (val)
            Listen(Fun);
        else
            Release(Fun);
    }
}
