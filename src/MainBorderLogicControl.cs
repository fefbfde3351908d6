/*
 * On Awake, instantiates the CommonUI/MainDynamic prefab under mOffset, attaches a
 * MainDynamicLogic component looked up by name through AssemblyManager, and calls its InitEvent by
 * reflection. UpdateView shows the control only for ControllerType.Main_siege. Showing slides the
 * window in from the right and calls the logic's Visiable when the fade ends. Hiding calls the
 * logic's UnVisiable and fades out, and the base UnVisiable runs after the fade, or at once when
 * no showing fade is active.
 */
using UnityEngine;
using game_common.config_cs;
using System;
using System.Reflection;
using game_common;

/// <summary>
/// 攻城UI中的左下角,周边UI这部分的显示，代表节点MainDynamic
/// </summary>
public class MainBorderLogicControl : BaseUIControl
{
    [SerializeField]
    private GameObject RootPanel;

    private OffsetFadeWindow mFadeWindow;
    /// <summary>
    /// Held as object because its type is found at run time; every call on it goes through
    /// mMainLogic.InvokeMember.
    /// </summary>
    private object mMainControl;
    private Type mMainLogic;
    private GameObject mCacheObje;
    private AssemblyManager assemblyMrg;
   

    private new void Awake()
    {
        mCacheObje = gameObject;
        assemblyMrg = AssemblyManager.Instance;
        // base.Awake runs first, and InitMainTypeLoginc then parents the prefab to the inherited
        // mOffset.
        base.Awake();
        InitMainTypeLoginc();
        mFadeWindow = GetComponentInChildren<OffsetFadeWindow>();
        if (mFadeWindow != null)
        {
            mFadeWindow.OnFadeFinishCallback += OnFadeFinish;
        }
    }

    private void OnFadeFinish()
    {
        // A finished Hiding fade completes the hide in the base class; a finished Showing fade
        // tells the logic that it is visible.
        if (mFadeWindow.Phase == BaseFadeWindow.DialogPhase.Hiding)
        {
            base.UnVisiable();
        }
        else if (mFadeWindow.Phase == BaseFadeWindow.DialogPhase.Showing)
        {
            if (mMainLogic != null && mMainControl != null)
            {
                mMainLogic.InvokeMember("Visiable", BindingFlags.Instance | BindingFlags.InvokeMethod | BindingFlags.Public, null, mMainControl, null);
            }
        }
    }

    private void InitMainTypeLoginc()
    {
        if (mMainControl == null || mMainLogic == null)
        {
            GameObject tPrefab = PrefabPool.instance.GetPrefabByKeyName("CommonUI/MainDynamic");
            mCacheObje = Instantiate(tPrefab) as GameObject;
            Transform tObjetT = mCacheObje.transform;
            tObjetT.parent = mOffset.transform;
            tObjetT.localPosition = Vector3.zero;
            tObjetT.localRotation = Quaternion.identity;
            tObjetT.localScale = Vector3.one;
            GameUtil.RefreshShader(mCacheObje);
            string tTypeName = "MainDynamicLogic";
            mMainLogic = assemblyMrg.GetClassTypeByName(tTypeName);
            // If the type lookup fails, the component is added by its name string. If that returns
            // null too, an existing component with that name is fetched and its runtime type kept,
            // so mMainLogic matches the component.
            if (mMainLogic != null)
            {
                mMainControl = mCacheObje.AddComponent(mMainLogic);
            }else{
                mMainControl = mCacheObje.AddComponent(tTypeName);
            }
            if (mMainLogic == null || mMainControl == null)
            {
                if (mMainControl == null)
                {
                    mMainControl = mCacheObje.GetComponent(tTypeName);
                }
                mMainLogic = mMainControl.GetType();
            }
        }
        if (mMainLogic != null && mMainControl != null)
        {
            // InitEvent, Visiable and UnVisiable are looked up by name as public instance methods
            // without arguments; InvokeMember throws if one is not found.
            mMainLogic.InvokeMember("InitEvent", BindingFlags.Instance | BindingFlags.InvokeMethod | BindingFlags.Public, null, mMainControl, null);
        }
    }

    public override void UpdateView(int view)
    {
        if (view == (int)ControllerType.Main_siege)
        {
            Visiable();
        }
        else
        {
            UnVisiable();
        }
    }
    
    public void Visiable()
    {
        base.Visiable();
        if (mFadeWindow != null)
        {
            mFadeWindow.Fade(true, DialogFadeType.FromRight);
        }
    }

    public void UnVisiable()
    {
        if (mMainLogic != null)
        {
            mMainLogic.InvokeMember("UnVisiable", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, mMainControl, null);
        }
        // Without a fade window, or when its phase is not Showing, the base hide runs at once.
        if (mFadeWindow != null && mFadeWindow.Phase == BaseFadeWindow.DialogPhase.Showing)
        {
            mFadeWindow.Fade(false, DialogFadeType.FromRight);
        }
        else
        {
            base.UnVisiable();
        }
    }
}
