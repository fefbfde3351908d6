/// <summary>
/// Texts shown to the player that the code builds in (the rest come from the GameText table).
/// Entries with {0}/{1} are string.Format patterns.
/// </summary>
public static class StringUtil
{
    //数量单位 (10000)
    public static readonly string MONEY_WAN = "万";

    //通用
    public static readonly string SYST_DOING = "系统处理中...";
    public static readonly string DEFAULT_LOAD = "正在加载,请稍候...";
    public static readonly string SYSTEM_INIT = "正在初始化{0}...";

    //登录
    public static readonly string CHECK_PLATFORM = "正在登录平台...";
    public static readonly string CHECK_AREA_SERVER = "正在获取服务器列表...";
    public static readonly string TEST_VERSION = "测试版本号：";
    public static readonly string ENTER_RIGHT_NAME = "请输入正确的名字";

    //坦克等级 [Lv..], 0 到 10
    public static readonly string[] NUMBER_STR = new string[] { "0", "I", "II", "III", "IV", "V", "VI", "VII", "VIII", "IX", "X" };

    //坦克
    public static readonly string BATTLING_TANK_EXPIRED = "该坦克已过期,无法出战";
    public static readonly string BUY_UNLOCK_TANK_SUPER = "请先解锁该坦克";
    public static readonly string AVAILABLE_TIME = "可用时间:";

    //商城
    public static readonly string SHOP_MONTH = "每日x{0}";

    //组队: 自己, 队友, 空位
    public static readonly string[] TEAM_FLAG_NAME = new string[] { "队长", "队员", "空位" };
    public static readonly string MATCH_ERROR = "匹配失败,请稍后再试";

    //军团 {0}: 成员名字
    public static readonly string SURE_TO_DROP_OUT_OTHER = "确定要将{0}踢出军团吗?";
    public static readonly string APPOINT_MSG = "已任命{0}为副团长";
    public static readonly string RELEIVED_MSG = "已解除{0}的副团长职务";
    //成员状态: 离线, 在线
    public static readonly string[] PLAYER_STATE = new string[] { "离线", "在线" };

    //排行榜: 日榜, 周榜, 赛季榜
    public static readonly string[] RANK_PERIOD = new string[] { "昨日排名", "上周排名", "上赛季排名" };
    public static readonly string RANK_FORMAT = "第{0}名";
    /// <summary>
    /// Diamond reward per list (day, week, season): columns 0-2 are ranks 1-3, column 3 times
    /// (2100 - rank) for ranks 4-100, column 4 times (2100 - rank) for ranks 101-2000, column 5 for
    /// the rest.
    /// </summary>
    public static readonly int[,] RANK_AWARD = new int[,]
    {
        { 20000, 15000, 12000, 5, 3, 200 },
        { 100000, 75000, 60000, 25, 15, 1000 },
        { 400000, 300000, 240000, 100, 60, 4000 },
    };

    //红包 {0}: 玩家名字 {1}: 钻石数
    public static readonly string RED_BREAD_NOT_VIP = "成为VIP后才能发红包";
    public static readonly string RED_BREAD_SEND_RECVED = "{0}领取了你的红包,获得{1}钻石";
    public static readonly string RED_BREAD_RECVED = "你领取了{0}的红包,获得{1}钻石";
    public static readonly string RED_BREAD_NO_SEND_RECORD = "暂无发红包记录";
    public static readonly string RED_BREAD_NO_RECV_RECORD = "暂无收红包记录";
}
