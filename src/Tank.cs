/*
 * Holds the client-side state of one tank type for the garage: its config row, the server's
 * TankData and TankBlueprintData, and the lock flags. The constructor tries the blueprint table
 * first and falls back to the time-limited table, which sets IsTimeLimit. HadTank depends on the
 * id range via TankManager.IsTankSuper and, for ids above 100, on the time-limited row's
 * LimitType. Setting LockProgress recomputes IsLocked from the blueprint unlock config. The Update
 * methods accept only data whose type matches this tank.
 */
using game_common.net_msg;

/// <summary>
/// 分配和构造车库的类
/// </summary>
public class Tank : BaseObject
{
    private int m_iTankType;
    private int m_iLockProgress;
    private int m_iShowOrder;
    private bool m_bLocked = true;
    private bool m_bDataLocked = true;
    private bool m_bDisplay = true;
    private bool m_IsLimitTime = false;

    private TankData m_kTankData;
    private BaseConfig m_kTankInfo;
    private TankBlueprintData m_kBlueprintData;

    public Tank(int iTankType)
    {
        m_iTankType = iTankType;
        BlueprintTankBaseInfo info = BlueprintTankBaseInfo.ReadConfigItem(m_iTankType);
        // The type must exist in one of the two tables. When neither has it, the fallback row is
        // null and reading Display throws.
        if (info == null)
        {
            TimeTankBaseInfo timeTankBaseInfo = TimeTankBaseInfo.ReadConfigItem(m_iTankType);
            m_bDisplay = timeTankBaseInfo.Display > 0;
            m_iShowOrder = timeTankBaseInfo.Order;
            m_kTankInfo = timeTankBaseInfo;
            m_IsLimitTime = true;
        }
        else
        {
            m_bDisplay = info.Display > 0;
            m_iShowOrder = info.Order;
            m_kTankInfo = info;
            m_IsLimitTime = false;
        }
    }

    /// <summary>
    /// 是否为限时车
    /// </summary>
    public bool IsTimeLimit
    {
        get { return m_IsLimitTime; }
    }

    /// <summary>
    /// 是否在车库界面显示
    /// </summary>
    public bool Display
    {
        get { return m_bDisplay; }
    }

    /// <summary>
    /// 车库内的排序
    /// </summary>
    public int ShowOrder
    {
        get { return m_iShowOrder; }
    }

    public bool IsTankSuper
    {
        get { return TankManager.instance.IsTankSuper(m_iTankType); }
    }

    /// <summary>
    /// 拥有此坦克
    /// </summary>
    public bool HadTank
    {
        get
        {
            if (m_kTankData == null)
                return false;
            
            // Only ids above 100 are subject to a time or use limit; any other tank that has data
            // is owned.
            if (!IsTankSuper)
                return true;

            TimeTankBaseInfo info = TimeTankBaseInfo.ReadConfigItem(m_iTankType);
            if (info == null)
                return false;

            switch (info.LimitType)
            {
                case 1://限时使用
                    // Owned while the expiry is still ahead of server time: expiretime 5000 is
                    // owned at time 4999 but not at 5000.
                    return m_kTankData.expiretime > TimerTicker.instance.time;

                case 2://限次使用（仅对整个坦克有效，不是对坦克内部的部件有效）
                    return m_kTankData.lefttimes != 0;

                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// 坦克类型ID
    /// </summary>
    public int TankType
    {
        get { return m_iTankType; }
    }

    /// <summary>
    /// 坦克的主题数据
    /// </summary>
    public TankData TankData
    {
        get { return m_kTankData; }
    }

    /// <summary>
    /// 坦克的科技树数据
    /// </summary>
    public TankBlueprintData BlueprintData
    {
        get { return m_kBlueprintData; }
    }

    /// <summary>
    /// 坦克解锁进度（之前是色块数量）
    /// </summary>
    public int LockProgress
    {
        get
        {
            return m_iLockProgress;
        }
        set 
        {
            // 一上来就应该处于锁定状态
            IsLocked = true;

            // 获取当前解锁进度
            m_iLockProgress = value;

            // A time-limited tank's config is a TimeTankBaseInfo, so the cast gives null. Such
            // tanks therefore stay locked whenever progress is set.
            BlueprintTankBaseInfo tank = GetConfig() as BlueprintTankBaseInfo;
            if (tank == null)
                return;

            // 解锁条件变化了就需要重新判断是否解锁
            BlueprintUnLockConfig unlock = BlueprintUnLockConfig.ReadConfigItem(tank.Unlock);
            if (unlock == null)
                return;

            // Unlocked once progress reaches ConNum: with ConNum 3, progress 2 stays locked and
            // progress 3 unlocks.
            IsLocked = m_iLockProgress < unlock.ConNum;
        }
    }

    /// <summary>
    /// 坦克主题数据是否已经拿到
    /// </summary>
    public bool IsDataLocked
    {
        get { return m_bDataLocked; }
        set { m_bDataLocked = value; }
    }

    /// <summary>
    /// 坦克是否处于锁定状态
    /// </summary>
    public bool IsLocked
    {
        get { return m_bLocked; }
        set { m_bLocked = value; }
    }

    /// <summary>
    /// 限时车有自带涂装
    /// </summary>
    public int DefaultCoat
    { 
        get
        {
            // Only tanks with ids above 100 carry a built-in coating, read from SpCoat. Every
            // other tank, or a missing row, gives 0.
            if (TankManager.instance.IsTankSuper(m_iTankType))
            {
                TimeTankBaseInfo timeTankBaseInfo = TimeTankBaseInfo.ReadConfigItem(m_iTankType);
                if (timeTankBaseInfo == null)
                    return 0;
                return timeTankBaseInfo.SpCoat; // 默认涂装
            }
            return 0;
        }
    }

    /// <summary>
    /// 限时车有自带标贴
    /// </summary>
    public int DefaultSign
    {
        get
        {
            return 0; // 现在还没有标贴
        }
    }

    /// <summary>
    /// 更新坦克主题数据
    /// </summary>
	public void UpdateTankData(TankData data)
	{
        // Data for another type is ignored. The data must not be null, since its type is read.
        if (data.type == m_iTankType)
		    m_kTankData = data;
	}

    /// <summary>
    /// 更新坦克科技数据
    /// </summary>
    public void UpdateBlueprintData(TankBlueprintData data)
	{
        if (data.type == m_iTankType)
		    m_kBlueprintData = data;
	}

    public override ProtoBuf.Net.Msg GetNetObject()
    {
        // Returns the blueprint message, not the TankData.
        return m_kBlueprintData;
    }

    public override BaseConfig GetConfig()
    {
        return m_kTankInfo;
    }
}
