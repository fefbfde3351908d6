/*
 * A BaseUIControl that is visible only when UpdateView is given its ViewIndex. The first time it
 * becomes visible, it instantiates the "CommonUI/" prefab named by DynamicPrefabName under
 * mOffset. If the prefab's BindingParams names no dynamic component, it attaches the logic class
 * named by DynamicClassType. Each later visible change calls that logic's public
 * VisiableChange(bool) by reflection, or goes through the prefab's BindingParams instead.
 */
using System;
using UnityEngine;

public class DynamicBorderLogicBase : BaseUIControl
{
    public string DynamicPrefabName;
    public string DynamicClassType;
    public int ViewIndex;
    private object mControl = null;
    private BindingParams mPars = null;
    private Type mTypeLogic = null;
    private GameObject mCacheObje;
    private AssemblyManager assemblyMrg;

    /// <summary>
    /// Starts hidden, so nothing is built until a matching view is shown.
    /// </summary>
    protected void Awake()
    {
        base.Awake();
        UnVisiable();
        assemblyMrg = AssemblyManager.Instance;
    }

    public override void UpdateView(int view)
    {
        base.UpdateView(view);
        if(view == ViewIndex)
        {
            Visiable();
        }
        else
        {
            UnVisiable();
        }
    }

    protected override void VisiableChange(bool value)
    {
        base.VisiableChange(value);
        // The whole block needs value to be true, so only becoming visible is passed on; hiding is
        // not forwarded to the dynamic logic.
        if(value && !string.IsNullOrEmpty(DynamicPrefabName) && !string.IsNullOrEmpty(DynamicClassType))
        {
            // The prefab is created only once; later visible changes reuse it.
            if(mControl == null && mPars == null && mCacheObje == null)
            {
                GameObject item = PrefabPool.instance.GetPrefabByKeyName(string.Format("CommonUI/{0}", DynamicPrefabName));
                mCacheObje = GameObject.Instantiate( item ) as GameObject;
                
                Transform trans = mCacheObje.transform;
                // The instance is parented under mOffset, and its local position, rotation and
                // scale are reset to identity.
                trans.parent = mOffset.transform;
                trans.localPosition = Vector3.zero;
                trans.localRotation = Quaternion.identity;
                trans.localScale = Vector3.one;

                GameUtil.RefreshShader( mCacheObje );

                mPars = mCacheObje.GetComponent<BindingParams>();
                // When the prefab's BindingParams names its own dynamic component, that component
                // is resolved by BindingParams, and the call is routed through mPars below.
                if (mPars == null || string.IsNullOrEmpty(mPars.dynamicComponentName))
                {
                    string logicName = DynamicClassType;
                    mTypeLogic = assemblyMrg.GetClassTypeByName(logicName);
                    if (mTypeLogic != null)
                    {
                        mControl = mCacheObje.AddComponent(mTypeLogic);
                    }
                    else
                    {
                        mControl = mCacheObje.AddComponent(logicName);
                    }
                    if (mTypeLogic == null || mControl == null)
                    {
                        if (mControl == null)
                        {
                            mControl = mCacheObje.GetComponent(logicName);
                        }
                        // If neither AddComponent nor GetComponent gave a component, mControl is
                        // null here and GetType throws NullReferenceException.
                        mTypeLogic = mControl.GetType();
                    }
                }
            }
            if (mTypeLogic != null && mControl != null)
            {
                ReflectionUtil.InvokeMember(mTypeLogic, "VisiableChange", mControl, new object[] { value });
            }
            else if(mPars != null)
            {
                mPars.InvokeMethod("VisiableChange", new object[] { value }); 
            }
        }
    }
}
