/*
 * Singleton registry of every tank type, split into two dictionaries: normal tanks keyed from 1
 * and time-limited tanks keyed from 101. Initialize builds both once, from the config table sizes.
 * Server lists are routed by type to the matching Tank through GetTankByType. Queries filter by
 * tag bits and, optionally, by HadTank. The class also tracks the tank used for battle, accepting
 * only owned tanks. Initialize must run before any lookup, because the dictionaries are null until
 * then.
 */
using game_common.net_msg;
using System.Collections.Generic;

public class TankManager
{
    /// <summary>
    /// Tag values are bit flags tested with &amp;. 1 selects normal tanks and 2 selects
    /// time-limited ones, while -1 has all bits set and so selects both.
    /// </summary>
    public const int TANK_TAG_NORMAL = 1;
    public const int TANK_TAG_SUPER = 2;
    public const int TANK_TAG_ALL = -1;

    private int mBattlingTankType;
    private Dictionary<int, Tank> mTankDataList;
    private Dictionary<int, Tank> mTankSuperDataList;
    private bool bOnInit;


    public TankManager()
    { }

    public static TankManager instance
    {
        get
        {
            return NSingleton.GetScriptSingleton<TankManager>(true);
        }
    }

    public int BattlingTankType
    {
        get
        {
            Tank tank = GetTankByType(mBattlingTankType);
            // If the stored type is missing or no longer owned, the getter returns 0. When the
            // stored type was a real tank, it also re-equips tank 1 and shows the expired-tank
            // alert.
            if ( tank == null || !tank.HadTank )
            {
                if( mBattlingTankType > 0 )
                {
                    TankUpdater.EquipTank(1);
                    Dialog.Alert(StringUtil.BATTLING_TANK_EXPIRED);
                }
                return 0;
            }
            
            return mBattlingTankType;
        }
        set
        {
            Tank tank = GetTankByType(value);
            // Unknown or unowned types are ignored, and the previous value stays.
            if (tank == null || !tank.HadTank)
                return;

            mBattlingTankType = value;
        }
    }

    public void Reset()
    {
        // Clears only the flag, so the next Initialize rebuilds both dictionaries and drops any
        // server data already applied.
        bOnInit = false;
    }

    public Tank BattlingTank
    {
        get
        {
            return GetTankByType(BattlingTankType);
        }
    }

    public TankData BattlingTankData
    {
        get
        {
            return GetTankDataByType(BattlingTankType);
        }
    }

    public void Initialize()
    {
        if (bOnInit)
            return;

        mTankDataList = new Dictionary<int, Tank>();

        // 坦克静态数据
        for (int i = 0; i < BlueprintTankBaseInfo.Size; i++)
        {
            int key = ( i + 1 );
            mTankDataList.Add( key, new Tank(key));
        }

        mTankSuperDataList = new Dictionary<int, Tank>();
        for (int i = 0; i < TimeTankBaseInfo.Size; i++)
        {
            // Keys run 101, 102 and upward, so a table of size 3 yields 101 to 103. This matches
            // the above-100 test in IsTankSuper.
            int key = (i + 101);
            mTankSuperDataList.Add(key, new Tank(key));
        }

        bOnInit = true;
    }

    public bool IsTankSuper(int type)
    {
        return type > 100;
    }
    public void UpdateTankData(List<TankData> tankDatas)
    {
        foreach (TankData data in tankDatas)
        {
            Tank tank = GetTankByType(data.type);
            // Entries whose type has no Tank are skipped.
            if (tank == null)
                continue;

            tank.UpdateTankData(data);
        }
    }

    public void UpdateTankBlueprintInfo(List<TankBlueprintData> tankDatas)
    {
        foreach (TankBlueprintData data in tankDatas)
        {
            Tank tank = GetTankByType(data.type);
            if (tank == null)
                continue;

            tank.UpdateBlueprintData(data);
        }
    }

    public int GetTankCount(bool onlyHad, int tag)
    {
        int count = 0;

        if ( (tag & TANK_TAG_NORMAL) > 0 )
        {
            count += GetTankCountSingle(onlyHad, mTankDataList);
        }

        if ( (tag & TANK_TAG_SUPER) > 0 )
        {
            count += GetTankCountSingle(onlyHad, mTankSuperDataList);
        }

        return count;
    }

    private int GetTankCountSingle(bool onlyHad, Dictionary<int, Tank> list)
    {
        // Without filtering, the dictionary size is returned directly.
        if (!onlyHad)
            return list.Count;

        int count = 0;
        foreach (Tank tank in list.Values)
        {
            if (tank.HadTank)
                count = count + 1;
        }
        return count;
    }


    public BetterList<Tank> GetTanks(bool onlyHad, int tag)
    {
        BetterList<Tank> list = new BetterList<Tank>();

        if ((tag & TANK_TAG_NORMAL) > 0 )
        {
            list.AddRange(GetTanksSingle(onlyHad, mTankDataList).ToArray());
        }

        if ((tag & TANK_TAG_SUPER) > 0)
        {
            list.AddRange(GetTanksSingle(onlyHad, mTankSuperDataList).ToArray());
        }

        return list;
    }
    private BetterList<Tank> GetTanksSingle(bool onlyHad, Dictionary<int, Tank> inlist)
    {
        BetterList<Tank> list = new BetterList<Tank>();

        foreach (Tank tank in inlist.Values)
        {
            if (onlyHad && !tank.HadTank)
                continue;

            list.Add(tank);
        }

        return list;
    }

    public Tank GetTankByType( int type )
    {
        Tank tank = null;
        // Normal tanks are searched first, then time-limited ones; returns null when neither has
        // the type.
        if (mTankDataList.TryGetValue(type, out tank))
            return tank;

        // 最后是超级坦克数据
        if (mTankSuperDataList.TryGetValue(type, out tank))
            return tank;

        return null;
    }

    public TankData GetTankDataByType(int type)
    {
        Tank tank = GetTankByType( type );
        if (tank == null)
            return null;
        return tank.TankData;
    }
}
