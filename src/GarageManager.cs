/*
 * Keeps one Garage per blueprint tank type and updates it from server tank data. Initialize
 * creates the garages for types 1 to Size. UpdateGaragesInfo matches each incoming TankData to a
 * garage by type. GetGarages sorts the stored list in place by each tank's show order and returns
 * a copy of it.
 */
using System;
using ProtoBuf;
using UnityEngine;
using game_common.net_msg;

public class GarageManager
{

    private BetterList<Garage> mGaragesList;

    private int Size;

    public int GarageSize
    {
        get { return Size; }
    }

    public static GarageManager instance
    {
        get
        {
            return NSingleton.GetScriptSingleton<GarageManager>();
        }
    }

    public void Initialize()
    {
        mGaragesList = new BetterList<Garage>();
        // Types start at 1 and there is no type 0 entry, so right after Initialize, entry i has
        // type i + 1.
        Size = BlueprintTankBaseInfo.Size;
        for (int i = 0; i < Size; ++i)
        {
            Garage garage = new Garage(null, i + 1);
            mGaragesList.Add(garage);
        }
    }

    public void UpdateGaragesInfo(TankData[] tankDatas)
    {
        if (null == tankDatas)
        {
            return;
        }
        // This is a nested scan with no break, so every garage whose type matches the data is
        // updated. Because it matches on type, it still works after GetGarages has reordered the
        // list.
        foreach (TankData data in tankDatas)
        {
            for (int i = 0; i < Size; ++i)
            {
                Garage garage = mGaragesList[i];
                if (null != garage && data.type == garage.Type)
                {
                    garage.UpdateData(data);
                }
            }
        }
    }

    /// <summary>
    /// Garages that have a Tank come before those that have none. Ties are broken by ascending
    /// ShowOrder and then by Type. For example, type 3 and type 1 with equal ShowOrder put type 1
    /// first.
    /// </summary>
    private int TankShowCompFunc(Garage left, Garage right)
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
        if (leftTank == null && rightTank == null)
        {
            return left.Type.CompareTo(right.Type);
        }
        // This line is reached only when both tanks are set.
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

    public Garage[] GetGarages()
    {
        if (mGaragesList == null)
        {
            mGaragesList = new BetterList<Garage>();
        }
        // The sort changes the stored list itself, so its order stays changed after this call.
        mGaragesList.Sort(new BetterList<Garage>.CompareFunc(TankShowCompFunc));
        return mGaragesList.ToArray();
    }

    /// <summary>
    /// Returns null when Initialize has not run or when no garage has the given type.
    /// </summary>
    public Garage GetGarageByType(int type)
    {
        Garage info = null;

        if (mGaragesList == null)
        {
            return info;
        }

        foreach (Garage garage in mGaragesList)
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
