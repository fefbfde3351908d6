/*
 * Keeps one Sign object per sign type, from 0 to Signs.Size, with the list index equal to the
 * type. UpdateSignInfo applies server SignData to the Sign of the same type, and GetSignByType
 * finds a Sign by its type. Initialize must run first, because the other methods read the list
 * without creating it.
 */
using System;
using ProtoBuf;
using UnityEngine;

public class SignManager
{

    private BetterList<Sign> mSignList;

    private int Size;

    public static SignManager instance
    {
        get
        {
            return NSingleton.GetScriptSingleton<SignManager>();
        }
    }

    public void Initialize()
    {
        mSignList = new BetterList<Sign>();
        Size = Signs.Size;
        // Type 0 goes in first, so entry i has type i and the list holds Size + 1 entries.
        Sign sign = new Sign(null, 0);
        mSignList.Add(sign);
        for (int i = 0; i < Size; ++i)
        {
            Sign sign1 = new Sign(null, i + 1);
            mSignList.Add(sign1);
        }
    }

    public void UpdateSignInfo(SignData[] signDatas)
    {
        // Each SignData updates only the first Sign of its type. Data whose type has no Sign is
        // ignored.
        foreach (SignData data in signDatas)
        {
            for (int i = 0; i < Size + 1; ++i)
            {
                Sign sign = mSignList[i];
                if (sign.Type == data.type)
                {
                    sign.UpdateData(data);
                    break;
                }
            }
        }
    }

    public Sign[] GetSigns()
    {
        return mSignList.ToArray();
    }

    /// <summary>
    /// Scans types 0 to Size and returns null when none matches.
    /// </summary>
    public Sign GetSignByType(int type)
    {
        for (int i = 0; i < Size + 1; ++i)
        {
            Sign sign = mSignList[i];
            if (sign != null && sign.Type == type)
            {
                return sign;
            }
        }
        return null;
    }
}
