/*
 * Grid row that forwards its data to a ranking row component loaded by name. On first use, from
 * SetData or Start, Init attaches a HegemonyRankItemDynamic component to the same GameObject and
 * keeps its runtime type. SetData and ClearData then call that component's public Set method
 * through reflection, passing the row's CommonListSummary or null.
 */
using System;
using UnityEngine;
using game_common.net_msg;
using game_common.net_msg_uti;

public class HegemonyRankItem : GridItem
{
    private object mHegemonyControl = null;
    private System.Type mTypeLogic = null;
    private GameObject mCacheObje = null;
    private AssemblyManager assemblyMrg = null;
    private CommonListSummary mCommonListSummary;

    public override void SetData(object data)
    {
        // Data of any other type becomes null, so Set is not called and the row keeps its previous
        // content.
        mCommonListSummary = data as CommonListSummary;

        if (null == mHegemonyControl)
        {
            Init();
        }

        if (null != mCommonListSummary)
        {
            object[] setParms = new object[] { mCommonListSummary };
            mTypeLogic.InvokeMember("Set", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance
        , null, mHegemonyControl, setParms);
        }       
    }

    public override void ClearData()
    {
        if (null != mHegemonyControl)
        {
            // A one-element array holding null, so Set is called with a null summary rather than
            // with no arguments.
            object[] setParms = new object[1];
            mTypeLogic.InvokeMember("Set", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance
        , null, mHegemonyControl, setParms);
        }
    }

    private void Init()
    {
        assemblyMrg = AssemblyManager.Instance;
        mCacheObje = this.gameObject;
        string className = "HegemonyRankItemDynamic";

        // Resolution order: the type from AssemblyManager, then AddComponent by class name, then
        // an existing component of that name.
        mTypeLogic = assemblyMrg.GetClassTypeByName(className);
        if (null != mTypeLogic)
        {
            mHegemonyControl = mCacheObje.AddComponent(mTypeLogic);
        }
        else
        {
            mHegemonyControl = mCacheObje.AddComponent(className);
        }

        if (null == mHegemonyControl)
            mHegemonyControl = mCacheObje.GetComponent(className);

        // The type is taken from the component actually obtained, so later reflective calls match
        // the attached instance.
        mTypeLogic = mHegemonyControl.GetType();
    }

    /// <summary>
    /// Covers rows that start before any SetData call.
    /// </summary>
    void Start()
    {
        if (null == mHegemonyControl)
        {
            Init();
        }
    }
}
