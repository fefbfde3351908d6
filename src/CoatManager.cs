/*
 * Builds one Coat object per coat type and splits them into special and common groups. Initialize
 * fills mCoatList so that the list index equals the coat type. It then files each coat into one of
 * the two groups by its own IsSpecial check. GetTankCoats reads a tank's configured special coats
 * and merges them into a copy of the common coats. GetCoatByType initializes the manager on first
 * use, so lookups work even if Initialize was not called.
 */
using System;
using ProtoBuf;
using UnityEngine;

public class CoatManager
{

    private BetterList<Coat> mCoatList;

    private BetterList<Coat> mSpecialCoatList;

    private BetterList<Coat> mCommonCoatList;

    /// <summary>
    /// Holds Coats.Size, while mCoatList holds Size + 1 entries because type 0 is stored as well.
    /// </summary>
    private int Size;

    public static CoatManager instance
    {
        get
        {
            return NSingleton.GetScriptSingleton<CoatManager>();
        }
    }

    public void Initialize()
    {
        mCoatList = new BetterList<Coat>();
        mSpecialCoatList = new BetterList<Coat>();
        mCommonCoatList = new BetterList<Coat>();
        Size = Coats.Size;
        // Type 0 goes in first, so entry i of mCoatList always has type i.
        Coat coat = new Coat(null, 0);
        mCoatList.Add(coat);
        for (int i = 0; i < Size; ++i)
        {
            Coat coat1 = new Coat(null, i + 1);
            mCoatList.Add(coat1);
        }
        // This loop covers indexes 0 to Size, so it includes type 0 and the last type.
        for (int i = 0; i < Size + 1; ++i)
        {
            Coat item = mCoatList[i];
            if (item.IsSpecial())
            {
                mSpecialCoatList.Add(item);
            }
            else
            {
                mCommonCoatList.Add(item);
            }

        }
    }

    public Coat[] GetCommonCoats()
    {
        // Creates an empty list when Initialize has not run, so the caller gets an empty array
        // rather than an exception.
        if (mCommonCoatList == null)
        {
            mCommonCoatList = new BetterList<Coat>();
        }
        return mCommonCoatList.ToArray();
    }

    public Coat[] GetCoats()
    {
        if (mCoatList == null)
        {
            mCoatList = new BetterList<Coat>();
        }
        return mCoatList.ToArray();
    }

    public Coat[] GetTankCoats(int type)
    {
        BlueprintTankBaseInfo info = BlueprintTankBaseInfo.ReadConfigItem(type);
        BetterList<Coat> coatList = new BetterList<Coat>();
        if (info != null)
        {
            // The configured SpCoat value is turned into text and read as a comma-separated list
            // of coat types.
            Coat[] spCoats = SpCoatCovert(info.SpCoat.ToString());
            coatList.AddRange(GetCommonCoats());
            // Each coat is inserted at index 1, which pushes earlier inserts to the right and
            // reverses the descending order from SpCoatCovert. For example, spCoats [7, 5] first
            // gives [c0, 7, c1, ...] and then [c0, 5, 7, c1, ...].
            foreach (Coat coat in spCoats)
                coatList.Insert(1, coat);
        }
        return coatList.ToArray();
    }

    public Coat[] SpCoatCovert(string spCoat)
    {
        BetterList<Coat> coatList = new BetterList<Coat>();
        string[] arrayCoats = spCoat.Split(',');
        if (arrayCoats != null)
        {
            foreach (string coat in arrayCoats)
            {
                // int.Parse throws on any piece that is not a number, including an empty piece.
                int coatType = int.Parse(coat);
                // Types of zero or less are skipped. An unknown positive type still adds whatever
                // GetCoatByType returns, which may be null.
                if (coatType > 0)
                    coatList.Add(GetCoatByType(coatType));
            }
            // The negated comparison sorts the coats by Type from highest to lowest.
            coatList.Sort(new BetterList<Coat>.CompareFunc((left, right) => -left.Type.CompareTo(right.Type)));
        }
        Coat[] info = coatList.ToArray();
        return info;
    }


    public Coat[] GetSpecialCoats()
    {
        if (mSpecialCoatList == null)
        {
            mSpecialCoatList = new BetterList<Coat>();
        }
        return mSpecialCoatList.ToArray();
    }

    public Coat GetCoatByType(int type)
    {
        if (mCoatList == null)
        {
            Initialize();
        }
        // This is a linear scan over types 0 to Size that returns the first match, or null when no
        // coat matches.
        for (int i = 0; i < Size + 1; ++i)
        {
            Coat coat = mCoatList[i];
            if (coat != null && coat.Type == type)
            {
                return coat;
            }
        }
        return null;
    }
}
