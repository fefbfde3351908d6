/*
 * Shows a settings panel only while the setting view is active, and builds its content lazily. On
 * the first show it instantiates a prefab under mOffset and attaches a logic component resolved by
 * name. On every show after that, it calls that component's InitSeeting by reflection. The
 * component and its runtime type are kept in fields, so later shows and the public InitSeeting
 * reuse them instead of rebuilding.
 */
using UnityEngine;
using System;

public class SettingBorderLogicControl : BaseUIControl
{
    [SerializeField]
    GameObject RootPanel;

    Type mTypeLogic;
    object mLogicControl;
    GameObject mCacheObje;
    AssemblyManager assemblyMrg;
    void Awake()
    {
        base.Awake();
        mCacheObje = gameObject;
        UnVisiable();
        assemblyMrg = AssemblyManager.Instance;
    }

    public override void UpdateView(int view)
    {
        base.UpdateView(view);
        if (view == ViewManager.SETTING_VIEW)
            Visiable();
        else
            UnVisiable();
    }

    protected override void VisiableChange(bool value)
    {
        if (value)
        {
            if (mLogicControl == null)
            {
                GameObject settingObj = PrefabPool.instance
                    .GetPrefabByKeyName("CommonUI/SettingDynamic");
                mCacheObje = Instantiate(settingObj) as GameObject;
                Transform tran = mCacheObje.transform;
                tran.parent = mOffset.transform;
                tran.localPosition = Vector3.zero;
                tran.localRotation = Quaternion.identity;
                tran.localScale = Vector3.one;
                GameUtil.RefreshShader(mCacheObje);
                string str = "SettingDynamic";
                // Resolution falls back in steps. A type found by name is added directly;
                // otherwise the component is added by its string name. If either result is still
                // null, the component is looked up by name and its own runtime type is used.
                mTypeLogic = assemblyMrg.GetClassTypeByName(str);
                if (mTypeLogic != null)
                    mLogicControl = mCacheObje.AddComponent(mTypeLogic);
                else
                    mLogicControl = mCacheObje.AddComponent(str);
                if (mTypeLogic == null || mLogicControl == null)
                {
                    if (mLogicControl == null)
                        mLogicControl = mCacheObje.GetComponent(str);
                    mTypeLogic = mLogicControl.GetType();
                }
            }
            if (mTypeLogic != null && mLogicControl != null)
                ReflectionUtil.InvokeMember(mTypeLogic, "InitSeeting", mLogicControl, null);
        }
    }

    public void InitSeeting()
    {
        if (mLogicControl != null && mTypeLogic != null)
            ReflectionUtil.InvokeMember(mTypeLogic, "InitSeeting", mLogicControl, null);
    }
}
