/*
 * Drives one player ranking grid row by attaching a component named "PlayerRankItemDynamic" at run
 * time. Each row's data is passed unchanged to that component's public Set method through
 * reflection. Init runs from Start or the first SetData, whichever comes first.
 */
using UnityEngine;
using System;
using System.Reflection;
using game_common;
using game_common.net_msg;

public class PlayerRankItem : GridItem
{
    private object mRankControl;

    private Type mTypeLogic;

    private GameObject mCacheObje;

    private AssemblyManager assemblyMrg;

    public override void SetData(object data)
    {
        //item生成时会初始化脚本确保数据不为空
        if (mRankControl == null) Init();

        if (data != null && mTypeLogic != null)
        {
            object[] param = new object[] { data };
            mTypeLogic.InvokeMember("Set", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.InvokeMethod, null, mRankControl, param);
        }
    }

    public override void ClearData()
    {
        if (mRankControl != null)
        {
            // A one-element null array passes null to Set to clear the row; before Init has run
            // there is no component, so nothing is cleared.
            object[] param = new object[1];
            mTypeLogic.InvokeMember("Set", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.InvokeMethod, null, mRankControl, param);
        }
    }

    void Init()
    {
        assemblyMrg = AssemblyManager.Instance;
        mCacheObje = this.gameObject;
        string text = "PlayerRankItemDynamic";
        // Lookup order is the AssemblyManager type, then AddComponent by name, then GetComponent
        // by name; mTypeLogic ends as the runtime type of whatever was found.
        mTypeLogic = assemblyMrg.GetClassTypeByName(text);

        if (mTypeLogic != null)
        {
            mRankControl = mCacheObje.AddComponent(mTypeLogic);
        }
        else
        {
            mRankControl = mCacheObje.AddComponent(text);
        }

        if (mRankControl == null)
        {
            mRankControl = mCacheObje.GetComponent(text);
        }

        mTypeLogic = mRankControl.GetType();
    }

    void Start()
    {
        if (mRankControl == null) Init();
    }
}
