/*
 * Hosts the beta activity panel. When the activity view is shown, it asks a CommonActivityLoader
 * to load the base prefab and the activity sub-prefabs, then builds the panel from what the loader
 * reports back. OnLoadComplete instantiates the base panel and keeps its BindingParams in mPar,
 * and each later sub-prefab is handed to mPar through SetSubView. All calls into the panel go
 * through BindingParams.InvokeMethod by method name. The seven-quest count is stored so it can be
 * replayed whenever the panel becomes visible.
 */
using UnityEngine;
using System;

public class CommonActivityBorderLogic : BaseUIControl
{
    /// <summary>
    /// 活动控制器
    /// </summary>
    private object mActivityControl;

    /// <summary>
    /// 资源加载器
    /// </summary>
    private CommonActivityLoader mLoader;

    /// <summary>
    /// 绑定数据
    /// </summary>
    private BindingParams mPar;

    /// <summary>
    /// 活动信息
    /// </summary>
    private CActivityInfo mActivityInfo;

    /// <summary>
    /// Last count passed to UpdateSevenQuestState; only whether it is above zero reaches the panel.
    /// </summary>
    private int iCount = 0;

    void Awake()
    {
        base.Awake();

        UnVisiable();

        //初始化资源加载器
        mLoader = GetComponent<CommonActivityLoader>();
        // An existing loader on the object is reused; otherwise one is added here, so Visiable can
        // rely on it.
        if (mLoader == null)
        {
            mLoader = gameObject.AddComponent<CommonActivityLoader>();
        }
    }

    public override void UpdateView(int view)
    {
        base.UpdateView(view);

        if (view == ViewManager.BETA_ACTIVITY_VIEW)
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

        // Loading starts only while the loader has not finished. CActivityInfo.Size is the number
        // of numbered activity bundles to load.
        if (mLoader != null && !mLoader.IsLoadComplete)
        {
            int iSize = CActivityInfo.Size;
            mLoader.LoadAssetBundle(OnLoadComplete, iSize);
        }

        // On the first show mPar is still null, because the loader's coroutine waits a frame
        // before reporting. These calls therefore only take effect on later shows.
        if (mPar != null)
        {
            mPar.InvokeMethod("Visiable", null);
            mPar.InvokeMethod("UpdateSevenQuestState", new object[] { iCount > 0 });
        }
        
    }

    private void OnLoadComplete(string activity, UnityEngine.Object objects)
    {
        if (string.IsNullOrEmpty(activity))
        {
            return;
        }
        //加载视图
        if (activity.IndexOf("base") != -1)
        {
            GameObject gObj = Instantiate(objects) as GameObject;
            if (gObj!=null)
            {
                Transform t = gObj.transform;
                t.parent = mOffset.transform;
                t.localPosition = Vector3.zero;
                t.localRotation = Quaternion.identity;
                t.localScale = Vector3.one;
            }
            mPar = gObj.GetComponent<BindingParams>();
            if (mPar!=null)
            {
                mPar.InvokeMethod("Initialize", null);
            }
        }
        else if (activity.IndexOf("1")!=-1)
        {
            // Sub-views are dropped if the base panel was not bound; the loader always reports the
            // base bundle before any numbered one.
            if (mPar!=null)
            {
                object[] par = new object[] { 2, objects };
                mPar.InvokeMethod("SetSubView", par);
            }
            
        }
        else if (activity.IndexOf("2")!=-1)
        {
            if (mPar != null)
            {
                object[] par = new object[] { 3, objects };
                 mPar.InvokeMethod("SetSubView", par);
            }
        }
        else if (activity.IndexOf("3")!=-1)
        {
            if (mPar != null)
            {
                object[] par = new object[] { 4, objects };
                 mPar.InvokeMethod("SetSubView", par);
            }
        }
        else if (activity.IndexOf("4")!=-1)
        {
            if (mPar != null)
            {
                // For example, "activity4" becomes SetSubView(1, prefab), while "activity1" to
                // "activity3" go to slots 2 to 4 and "activity5" to slot 5.
                object[] par = new object[] { 1, objects };
                mPar.InvokeMethod("SetSubView", par);
            }
        }
        else if (activity.IndexOf("5")!=-1)
        {
            if (mPar != null)
            {
                object[] par = new object[] { 5, objects };
                mPar.InvokeMethod("SetSubView", par);
            }
        }
    }

    public void UpdateSevenQuestState(int count)
    {
        iCount = count;
        if (IsVisiable && mPar!=null)
        {
            mPar.InvokeMethod("UpdateSevenQuestState", new object[] { iCount > 0 });
        }
        
    }
}
