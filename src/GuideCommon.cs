/// <summary>
/// Static guide state shared by the guide classes. It holds the step ids 1 to 26 that server step
/// messages are compared with, and a tank type constant. It also holds the current step and a
/// pending redirect step, both of which NewPlayerGuideManager writes while it routes and completes
/// steps.
/// </summary>
public class GuideCommon
{
    /// <summary>
    /// 步骤常量
    /// </summary>
    public static int iCurrentStep = 0;
    /// <summary>
    /// Set to an entry step when the manager redirects a server step on the main view. While it is
    /// nonzero, completed steps do not advance iCurrentStep.
    /// </summary>
    public static int iTempStep = 0;
    /// <summary>
    /// Server steps above this value end the guide and set the New_Guide_Player local flag. Unlike
    /// the step ids, it is not readonly.
    /// </summary>
    public static int MAX_STEP = 26;
    public static readonly int PLAYER_NAME_MSG = 1;  //开始引导
    public static readonly int PLAYER_NAME_TIP = 2;  //起个好名字
    public static readonly int STRENGTH_MSG = 3;      //自动更换装备
    public static readonly int STRENGTH_TIP = 4;     //坦克部件强化
    public static readonly int STRENGTH_PART_MSG = 5; //选择部件
    public static readonly int STRENGTH_INFO_MSG = 6;  //选择侧视图
    public static readonly int SELECT_PART_MSG = 7;    //完成后数据
    public static readonly int SELECT_ONE_PART_MSG = 8;   //单个部件切换
    public static readonly int STRENGTH_FIRST_MSG = 9;   //强化过滤材料操作
    public static readonly int STRENGTH_SECOND_MSG = 10;  //强化部件
    public static readonly int STRENGTH_MATERIAL = 11;     //强化材料选择
    public static readonly int BATLE_SELECT_TIP = 12;     //选择大地图上的战斗
    public static readonly int BATLE_TEAM_MSG = 13;     //坦克组装提示
    public static readonly int BATLE_ACCOUNT_MSG = 14;   //结算
    public static readonly int CONTINUE_SET_PART = 15;   // 继续设置流程
    public static readonly int STRENGTH_THREE_MSG = 16;  //更换强化
    public static readonly int TANK_UNLOCK_MSG = 17;     //解锁坦克成功
    public static readonly int RETURN_MAIN_UI = 18;      //返回到主城
    public static readonly int TANK_GARAGE_MSG = 19;     //坦克暂时不可用
    public static readonly int TANK_LOCKBREAK_MSG = 20;  //解锁坦克
    public static readonly int TANK_BUY_MSG = 21;         //坦克购买
    public static readonly int TANK_BUY_BACK = 22;       //强制坦克购买
    public static readonly int RETURN_MAIN_UI2 = 23;     //战斗完成后，返回主城
    public static readonly int SELECT_FIGHT_TIP = 24;    //选择战斗模式
    public static readonly int SELECT_MELLE_MSG = 25;    //选择乱战
    public static readonly int GUIDE_END_MSG = 26;       //引导结束
    //新手引导坦克类型
    public static readonly int NewPlayerTankType = 3;


}
