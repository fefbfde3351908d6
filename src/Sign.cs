/*
 * Wraps one sticker type for a tank, pairing the server's SignData with its Signs config row.
 * Ownership and elapsed time are read from the time_signs list of the TankData passed in. Each
 * lookup takes the first entry of matching type and stores it in mTimeData. Type 0 counts as
 * always owned with no time limit.
 */
using game_common.net_msg;
using UnityEngine;

/// <summary>
/// 分配和构造 标贴类
/// </summary>
public class Sign : BaseObject
{
    private Signs mCostInfo;
    private SignData mNetData;
    protected TimeData mTimeData;
    public int Type;

	public Sign(SignData data, int type)
	{
		mNetData = data;
		// A missing Signs row leaves mCostInfo null, so TimeCanEquip needs a row for any nonzero
		// type.
		mCostInfo = Signs.ReadConfigItem( type );
        Type = type;
	}

    public void UpdateData(SignData data)
    {
        mNetData = data;
    }

	public bool IsEquipInTank(TankData tank)
	{
        if (tank != null && tank.type_cursign == Type)
            return true;
        else
            return false;
    }

    /// <summary>
    /// 装配此标贴最大时间
    /// </summary>
    public uint TimeCanEquip
    {
        get
        {
            if (Type == 0)
                return 0;

            return (uint)mCostInfo.Time;
        }
    }

    /// <summary>
    /// 装配此标贴后已经经历的时间
    /// </summary>
    public uint TimeHadEquip(TankData tank)
    {
        if (Type == 0)
            return 0;

        uint serverTime = TimerTicker.instance.time;

        uint itemTime = 0;
        if (tank != null)
        {
            TimeData[] timeDatas = tank.time_signs.ToArray();
            if (timeDatas != null && timeDatas.Length > 0)
            {
                for (int i = 0; i < timeDatas.Length; i++)
                {
                    var time = timeDatas[i];
                    if (time.type == Type)
                    {
                        mTimeData = time;
                        itemTime = time.time;
                        break;
                    }
                }
            }
        }

        // Returns the seconds since the stored timestamp, clamped at zero. Server time 900 and
        // stored 300 give 600. With no entry, the whole server time comes back.
        return (uint)(serverTime >= itemTime ? (serverTime - itemTime) : 0);
    }

    /// <summary>
    /// 玩家是否已经拥有此标贴
    /// </summary>
    /// <returns></returns>
    public bool IsOwned(TankData tank)
    {
        if (Type == 0)
            return true;

        bool result = false;
        if (tank != null)
        {
            TimeData[] timeDatas = tank.time_signs.ToArray();
            if (timeDatas != null && timeDatas.Length > 0)
            {
                for (int i = 0; i < timeDatas.Length; i++)
                {
                    var time = timeDatas[i];
                    if (time.type == Type)
                    {
                        mTimeData = time;
                        // A zero timestamp counts as not owned, as does a missing entry.
                        result = time.time != 0;
                        break;
                    }
                }
            }
        }
        return result;
    }

    public override ProtoBuf.Net.Msg GetNetObject()
    {
        return mNetData;
    }

    public override BaseConfig GetConfig()
    {
        return mCostInfo;
    }
}
