/*
 * Wraps one blueprint tank for the garage list: the server's TankData, its BlueprintTankBaseInfo
 * row and the unlock config that row points to. SortOrder is copied from the row's Order at
 * construction. The Get* stat methods read comma-separated pairs from the same row.
 */
using game_common.net_msg;

/// <summary>
/// 分配和构造车库的类
/// </summary>
public class Garage : BaseObject
{
    private TankData mNetData;
    private BlueprintTankBaseInfo mTankInfo;
    private BlueprintUnLockConfig mLockConfig;

    public int Type;
    public int SortOrder;

    public Garage(TankData data, int type)
    {
        mNetData = data;
        Type = type;
        // The type must have a blueprint config row, since the next two lines read its Unlock and
        // Order fields.
        mTankInfo = BlueprintTankBaseInfo.ReadConfigItem(Type);
        mLockConfig = BlueprintUnLockConfig.ReadConfigItem(mTankInfo.Unlock);
        SortOrder = mTankInfo.Order;
    }

    public void UpdateData(TankData data)
    {
        mNetData = data;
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

    public BlueprintTankBaseInfo blueprintTankBaseInfo { get { return mTankInfo; } }

	/// <summary>
	/// 【旧科技树】
	/// 返回数据库的中最大血量
	/// </summary>
	public int GetMaxHp(int quality)
    {
        // Each stat field holds two comma-separated numbers. A quality of int.MaxValue selects the
        // second and any other value selects the first, so "1200,1800" yields 1800 or 1200.
        // Selecting the second requires a comma in the field.
        if (quality == int.MaxValue)
            return System.Convert.ToInt32(mTankInfo.MaxHp.Split(',')[1]);
        return System.Convert.ToInt32(mTankInfo.MaxHp.Split(',')[0]);
    }

	/// <summary>
	/// 【旧科技树】
	/// 返回攻击力
	/// </summary>
	public int GetDamage(int quality)
    {
        if (quality == int.MaxValue)
            return System.Convert.ToInt32(mTankInfo.Damage.Split(',')[1]);
        return System.Convert.ToInt32(mTankInfo.Damage.Split(',')[0]);
    }

	/// <summary>
	/// 【旧科技树】
	/// 返回装弹时间
	/// </summary>
	public int GetReloadCD(int quality)
    {
        if (quality == int.MaxValue)
            return System.Convert.ToInt32(mTankInfo.ReloadCd.Split(',')[1]);
        return System.Convert.ToInt32(mTankInfo.ReloadCd.Split(',')[0]);
    }



	/// <summary>
	/// 【旧科技树】
	/// 返回移动速度
	/// </summary>
	public int GetSpeedMove(int quality)
    {
        if (quality == int.MaxValue)
            return System.Convert.ToInt32(mTankInfo.SpeedMove.Split(',')[1]);
        return System.Convert.ToInt32(mTankInfo.SpeedMove.Split(',')[0]);
    }
}
