/*
 * Garage entry for a time-limited tank, backed by a TimeTankBaseInfo row and its unlock config.
 * Lock state is computed on demand from LockProgress, which callers set. Having the tank simply
 * means TankData has been supplied.
 */
using game_common.net_msg;

/// <summary>
/// 车库的类
/// </summary>
public class GarageSuper : BaseObject
{
	private TankData mNetData;
    private TimeTankBaseInfo mTankInfo;
    private BlueprintUnLockConfig mLockConfig;

	public int Type;
	public int SortOrder;
    private int	iLockProgress;			//解锁进度
    private bool isDataLocked = true;

    public GarageSuper(TankData data, int type)
	{
		mNetData = data;
		Type = type;
        mTankInfo = TimeTankBaseInfo.ReadConfigItem(Type);

		SortOrder = mTankInfo.Order;
        mLockConfig = BlueprintUnLockConfig.ReadConfigItem(mTankInfo.Unlock);
	}

	public void UpdateData(TankData data)
	{
		mNetData = data;
	}

    public int LockProgress
    {
        get { return iLockProgress;  }
        set { iLockProgress = value; }
    }

    public bool IsDataLocked
    {
        get { return isDataLocked; }
        set { isDataLocked = value; }
    }
	/// <summary>
	/// 是否拥有坦克
	/// </summary>
	public bool IsHadTank()
	{
		return mNetData != null;
	}

	/// <summary>
	/// 是否已解锁
	/// </summary>
	public bool IsLocked()
	{
		// Treated as locked when the row, its Unlock id or the unlock config is missing.
		if (mTankInfo == null || mTankInfo.Unlock == 0 || mLockConfig == null)
        {
			return true;
        }
		// Unlocked once progress reaches ConNum: with ConNum 5, progress 5 unlocks and progress 4
		// does not.
		if(mLockConfig.ConNum <= iLockProgress)
		{
			return false;
		}
        return true;
    }

    public string UnlockCondition()
    {
        if (mLockConfig == null)
            return string.Empty;
        return mLockConfig.ItemName;
    }

    public BaseConfig GetLockConfig()
    {
        return mLockConfig;
    }

    public override ProtoBuf.Net.Msg GetNetObject()
    {
        return mNetData;
    }

    public override BaseConfig GetConfig()
    {
        return mTankInfo;
    }
}
