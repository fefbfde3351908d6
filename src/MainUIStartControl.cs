/*
 * On Awake, attaches a MainUILogicControl component to this object, first through the type
 * AssemblyManager finds for that name and otherwise by the name string. It keeps the component's
 * runtime type in mTypeLogic, but not the component itself.
 */
using System;
using UnityEngine;

public class MainUIStartControl : MonoBehaviour {

    private Type mTypeLogic;
    private GameObject mCacheObje;
    private AssemblyManager assemblyMrg;

    private void Awake()
    {
        mCacheObje = gameObject;
        assemblyMrg = AssemblyManager.Instance;
        InitMainUIType();
    }

    private void InitMainUIType()
    {
        string tLogicType = "MainUILogicControl";
        object tLogicControl = null;
        mTypeLogic = assemblyMrg.GetClassTypeByName(tLogicType);
        if (mTypeLogic != null)
        {
            tLogicControl = mCacheObje.AddComponent(mTypeLogic);
        }
        else
        {
            tLogicControl = mCacheObje.AddComponent(tLogicType);
        }
        if (mTypeLogic == null)
        {
            if (tLogicControl == null)
            {
                tLogicControl = mCacheObje.GetComponent(tLogicType);
            }
            mTypeLogic = tLogicControl.GetType();
        }
    }
}
