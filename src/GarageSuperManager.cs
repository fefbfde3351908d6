/*
 * Keeps a GarageSuper for each configured time-tank type and serves a filtered, sorted view of
 * them. Initialize reads the config ids starting at 101 and skips any id that has no config item.
 * UpdateGaragesInfo applies each TankData to the first garage of the same type. GetGarages builds
 * a new list holding only the garages whose Tank exists and is either displayed or owned, then
 * sorts that list.
 */
using ProtoBuf;
using UnityEngine;
using game_common.net_msg;

public class GarageSuperManager
{

    private BetterList<GarageSuper> mGaragesList;

    private int Size;

    /// <summary>
    /// Returns the config count Size. The list itself can be shorter, because missing config items
    /// are skipped.
    /// </summary>
    public int GarageSize
    {
        get { return Size; }
    }

    public static GarageSuperManager instance
    {
        get
        {
            return NSingleton.GetScriptSingleton<GarageSuperManager>();
        }
    }

    public void Initialize()
    {
        Size = TimeTankBaseInfo.Size;
        mGaragesList = new BetterList<GarageSuper>();
        for (int i = 0; i < Size; ++i)
        {
            // Config ids are offset by 101, so loop index 0 reads item 101.
            TimeTankBaseInfo temp = TimeTankBaseInfo.ReadConfigItem(i + 101);
            if (null == temp)
            {
                continue;
            }
            GarageSuper garage = new GarageSuper(null, i + 101);
            mGaragesList.Add(garage);
        }
    }

    public void UpdateGaragesInfo(TankData[] tankDatas)
    {
        if (null == tankDatas)
        {
            return;
        }

        foreach (TankData data in tankDatas)
        {
            // The loop is bounded by the list's own size, not Size, and stops at the first garage
            // with a matching type.
            for (int i = 0; i < mGaragesList.size; ++i)
            {
                GarageSuper garage = mGaragesList[i];
                if (null != garage && data.type == garage.Type)
                {
                    garage.UpdateData(data);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// GetGarages removes garages without a Tank before sorting, so on that path both lookups are
    /// non-null and the ShowOrder comparison decides the order. Equal ShowOrder then orders by
    /// Type.
    /// </summary>
    private int TankShowCompFunc(GarageSuper left, GarageSuper right)
    {
        Tank leftTank = TankManager.instance.GetTankByType(left.Type);
        Tank rightTank = TankManager.instance.GetTankByType(right.Type);
        if (leftTank != null && rightTank == null)
        {
            return -1;
        }
        if (leftTank == null && rightTank != null)
        {
            return 1;
        }
        if (leftTank.ShowOrder < rightTank.ShowOrder)
        {
            return -1;
        }
        else if (leftTank.ShowOrder > rightTank.ShowOrder)
        {
            return 1;
        }
        return left.Type.CompareTo(right.Type);
    }

    public GarageSuper[] GetGarages()
    {
        // A new list is built on each call, so the stored list keeps its config order.
        BetterList<GarageSuper> TestgarageList = new BetterList<GarageSuper>();
        foreach (GarageSuper garageSuper in mGaragesList)
        {
            int type = garageSuper.Type;
            Tank tank = TankManager.instance.GetTankByType(type);
            if (null == tank)
                continue;

            // A tank is hidden only when it is both not displayed and not owned, so an owned tank
            // is listed even when Display is false.
            if (tank.Display == false && tank.HadTank == false)
            {
                continue;
            }
            TestgarageList.Add(garageSuper);
        }

        TestgarageList.Sort(new BetterList<GarageSuper>.CompareFunc(TankShowCompFunc));
        return TestgarageList.ToArray();
    }

    /// <summary>
    /// Returns null when Initialize has not run or when no garage has the given type.
    /// </summary>
    public GarageSuper GetGarageSuperByType(int type)
    {
        GarageSuper info = null;

        if (mGaragesList == null)
        {
            return info;
        }

        foreach (GarageSuper garage in mGaragesList)
        {
            if (garage.Type == type)
            {
                info = garage;
                break;
            }
        }

        return info;
    }

}
