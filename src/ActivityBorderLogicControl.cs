/*
 * Shows the activity panel for the activity view and hides it otherwise. On the first successful
 * show it instantiates the ActivityDynamic prefab under the inherited offset, attaches a logic
 * component by name, and caches both the instance and its type. Every show then calls that
 * component's Init with no arguments through reflection. Daily-sign and exchange-code network
 * messages are forwarded to the component only while the panel is visible. The daily-sign message
 * is deferred to the end of the frame by a coroutine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Reflection;
using game_common.net_msg;

public class ActivityBorderLogicControl : BaseUIControl
{
    [SerializeField]
    GameObject RootPanel;

    /// <summary>
    /// Stays null until a build succeeds, so a missing prefab makes the next show try again.
    /// </summary>
    object mActivityControl = null;
    Type mTypeLogic = null;
    GameObject mCacheObje = null;

    AssemblyManager assemblyMrg;

    void Awake()
    {
        base.Awake();
        UnVisiable();

        assemblyMrg = AssemblyManager.Instance;
    }

    public override void UpdateView(int view)
    {
        base.UpdateView(view);

        if (view == ViewManager.ACTIVITY_VIEW)
        {
            Visiable();
        }
        else
        {
            UnVisiable();
        }
    }

    public new void Visiable()
    {
        base.Visiable();

        if (mActivityControl == null)
        {
            GameObject prefabMain = PrefabPool.instance.GetPrefabByKeyName("CommonUI/ActivityDynamic");
            if (prefabMain == null)
            {
                return;
            }

            mCacheObje = GameObject.Instantiate(prefabMain) as GameObject;
            Transform cached = mCacheObje.transform;
            cached.parent = mOffset.transform;
            cached.localPosition = Vector3.zero;
            cached.localRotation = Quaternion.identity;
            cached.localScale = Vector3.one;

            GameUtil.RefreshShader(mCacheObje);

            string scriptName = "ActivityDynamicLogic";

            mTypeLogic = assemblyMrg.GetClassTypeByName(scriptName);
            if (mTypeLogic != null)
            {
                mActivityControl = mCacheObje.AddComponent(mTypeLogic);
            }
            else
            {
                mActivityControl = mCacheObje.AddComponent(scriptName);
            }

            // Recovers the type from the instance when the name lookup failed. If the add returned
            // null, an existing component with that name is fetched first.
            if (mTypeLogic == null || mActivityControl == null)
            {
                if (mActivityControl == null)
                {
                    mActivityControl = mCacheObje.GetComponent(scriptName);
                }

                mTypeLogic = mActivityControl.GetType();
            }
        }

        // Only the type is checked here, and Init is invoked without arguments.
        if (mTypeLogic != null)
        {
            mTypeLogic.InvokeMember("Init", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null,
                mActivityControl, null);
        }
    }

    /// <summary>
    /// Only hides the offset; nothing is forwarded to the logic component on hide.
    /// </summary>
    new public void UnVisiable()
    {
        base.UnVisiable();
    }

    public void UpdateDailySign(MsgDailySign dailySign)
    {
        // StartCoroutine fails on an inactive GameObject, so the message is dropped while this
        // object is inactive.
        if (NGUITools.GetActive(this.gameObject))
        {
            StartCoroutine(StartUpdateDailySign(dailySign));
        }
    }

    private IEnumerator StartUpdateDailySign(MsgDailySign dailySign)
    {
        // Visibility is checked again after the wait because the panel may have been hidden during
        // the frame.
        yield return new WaitForEndOfFrame();

        if (mTypeLogic != null && IsVisiable)
        {
            object[] args = new object[] { dailySign };
            mTypeLogic.InvokeMember("UpdateDailySign", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null,
                mActivityControl, args);
        }
    }

    public void OnResponseExchangeCode(MsgExchangeCode response)
    {
        // Responses that arrive while the panel is hidden, or before the first build, are dropped.
        if (mTypeLogic != null && IsVisiable)
        {
            object[] args = new object[] { response };
            mTypeLogic.InvokeMember("OnResponseExchangeCode", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null,
                mActivityControl, args);
        }
    }
}
