/*
 * Each Visiable call makes sure that a MilitaryDynamic prefab sits under mOffset with a
 * MilitaryDynamicLogic component, found by name through AssemblyManager, and then calls the
 * logic's Init by reflection. UpdateMilitary forwards to the logic's UpdateMilitary once the
 * component exists.
 */
using System;
using System.Reflection;
using UnityEngine;

public class MilitaryBorderLogicControl : BaseUIControl {

    [SerializeField]
    private GameObject RootPanel;
 
    private object mMilitaryControl;
    private Type mTypeLogic;
    private GameObject mCacheObje;
    private AssemblyManager assemblyMrg;

    private new void Awake()
    {
        base.Awake();
        // UnVisiable runs before assemblyMrg is set; the prefab and the logic are only created on
        // the first Visiable.
        UnVisiable();
        assemblyMrg = AssemblyManager.Instance;
    }

    public void Visiable()
    {
        base.Visiable();
        // Creation happens once, and later calls skip straight to Init, so Init runs on every
        // show.
        if (mMilitaryControl == null)
        {
            GameObject tPrefab = PrefabPool.instance.GetPrefabByKeyName("CommonUI/MilitaryDynamic");
            mCacheObje = Instantiate(tPrefab) as GameObject;
            Transform tObjetT = mCacheObje.transform;
            tObjetT.parent = mOffset.transform;
            tObjetT.localPosition = Vector3.zero;
            tObjetT.localRotation = Quaternion.identity;
            tObjetT.localScale = Vector3.one;
            GameUtil.RefreshShader(mCacheObje);
            string tTypeName = "MilitaryDynamicLogic";
            mTypeLogic = assemblyMrg.GetClassTypeByName(tTypeName);
            if (mTypeLogic != null)
            {
                mMilitaryControl = mCacheObje.AddComponent(mTypeLogic);
            }
            else
            {
                mMilitaryControl = mCacheObje.AddComponent(tTypeName);
            }
            if (mMilitaryControl == null)
            {
                mMilitaryControl = mCacheObje.GetComponent(tTypeName);
            }
            // mTypeLogic is reset from the component so that InvokeMember targets its actual type.
            mTypeLogic = mMilitaryControl.GetType();
        }
        mTypeLogic.InvokeMember("Init", BindingFlags.Instance | BindingFlags.InvokeMethod | BindingFlags.Public, null, mMilitaryControl, null);
    }

    public void UpdateMilitary()
    {
    
        if (mMilitaryControl != null)
        {
            mTypeLogic.InvokeMember("UpdateMilitary", BindingFlags.Instance | BindingFlags.InvokeMethod | BindingFlags.Public, null, mMilitaryControl, null);
        }
    }

}
