/*
 * Wraps one coating type for a tank: it pairs the server's CoatData with the Coats config row for
 * that type and picks the UI atlas that holds its icon. Ownership and timing come from the
 * TankData passed in. Each lookup scans that tank's time_coats list for the first entry whose type
 * matches and stores that entry in mTimeData. Type 0 is treated as always owned with no time
 * limit.
 */
using game_common.net_msg;
using UnityEngine;

/// <summary>
/// 分配和构造 涂装类
/// </summary>
public class Coat : BaseObject
{
    /// <summary>
    /// The test is inclusive: type 28 takes the first atlas and type 29 the second.
    /// </summary>
    public const int LINE_COAT = 28; // 28以下的涂装位于一个altas中

    private Coats mCostInfo;
    private CoatData mNetData;
    public int Type;
    protected TimeData mTimeData;

    public UIAtlas Atlas;
  
	public Coat( CoatData data, int type)
	{
		mNetData = data;
		// A missing config row leaves mCostInfo null. IsSpecial tolerates that, but TimeCanEquip
		// for a nonzero type does not.
		mCostInfo = Coats.ReadConfigItem( type );
        Type = type;

        if (type <= LINE_COAT)
            Atlas = ProtypePool.instance.GetAtlas(ProtypePool.AtlasType.CoatAtlas);
        else
            Atlas = ProtypePool.instance.GetAtlas(ProtypePool.AtlasType.CoatAtlas2);
	}
	
    public void UpdateData(CoatData data)
    {
        mNetData = data;
    }

	public bool IsSpecial()
	{
		// CoatType 2 marks a special coating; with no config row the coating is not special.
		return (mCostInfo != null) && ( mCostInfo.CoatType == 2);
	}

	public bool IsEquipInTank(TankData tank)
	{
        if (tank != null && tank.type_curcoating == Type)
			return true;
		else
			return false;
	}

    /// <summary>
    /// 装配此涂装最大时间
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
    /// 装配此涂装后已经经历的时间
    /// </summary>
    public uint TimeHadEquip(TankData tank)
    {
        if (Type == 0)
            return 0;

        uint serverTime = TimerTicker.instance.time;

        uint itemTime = 0;
        if (tank != null)
        {
            TimeData[] timeDatas = tank.time_coats.ToArray();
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
        // Returns the seconds elapsed since the stored timestamp, clamped at zero. Server time
        // 1000 and stored 400 give 600. With no matching entry, itemTime stays 0 and the full
        // server time is returned.
        return serverTime >= itemTime ? serverTime - itemTime : 0;
    }

    /// <summary>
    /// 装配此涂装的时间
    /// </summary>
    public uint TimeOnEquiped(TankData tank)
    { 
        // Unlike the other lookups, this one does not short-circuit on Type 0. It returns the raw
        // stored timestamp, or 0 when the tank has no entry.
        uint itemTime = 0;
        if (tank != null)
        {
            TimeData[] timeDatas = tank.time_coats.ToArray();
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
        return itemTime;
    }

    /// <summary>
    /// 玩家是否已经拥有此涂装
    /// </summary>
    /// <returns></returns>
    public bool IsOwned(TankData tank)
    {
        if (Type == 0)
            return true;

        bool result = false;
        if (tank != null)
        {
            TimeData[] timeDatas = tank.time_coats.ToArray();
            if (timeDatas != null && timeDatas.Length > 0)
            {
                for (int i = 0; i < timeDatas.Length; i++)
                {
                    var time = timeDatas[i];
                    if (time.type == Type)
                    {
                        mTimeData = time;
                        // An entry with time 0 counts as not owned, the same as having no entry at
                        // all.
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
