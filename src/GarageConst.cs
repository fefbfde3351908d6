using game_common.net_msg;


/// <summary>
/// Shared garage state held in static fields, so it lasts for the whole session.
/// </summary>
public class GarageConst
{
    public enum ViewType
    {
        /// <summary>
        /// 空
        /// </summary>
        NONE = 0,
        /// <summary>
        /// 组件未开启
        /// </summary>
        LOCKVIEW = 1,
        /// <summary>
        /// 组件已开启
        /// </summary>
        UNLOCKVIEW = 2,

        /// <summary>
        /// 制造装备
        /// </summary>
        MAKEVIEW = 3,
        /// <summary>
        /// 库房
        /// </summary>
        GARAGEVIEW = 4,
        /// <summary>
        /// 喷涂
        /// </summary>
        COATVIEW = 5,

        /// <summary>
        /// Separate views for super tanks, unlocked and locked.
        /// </summary>
        GARAGESUPERVIEW = 6,
        SUPERLOCKVIEW = 7,
    }

    // Battle tank list: the regular tanks.
    public const int TANK_CATEGORY_BATTLE = TankManager.TANK_TAG_NORMAL;
    /// <summary>
    /// 当前视图类型
    /// </summary>
    static public ViewType garageView;
    /// <summary>
    /// 当前使用中的坦克
    /// </summary>
    static public int CurrentTank = 0;    
    /// <summary>
    /// 详情界面状态
    /// </summary>
    static public bool DetailShow = false;  //默认为细节不显示状态
}
