/*
 * Shows the account panel when the view manager switches to the account view, and hides it for any
 * other view. The panel's content is built lazily the first time the panel is shown. The prefab is
 * instantiated under the offset object inherited from BaseUIControl, and a logic component is
 * attached to it by name. After that the component is driven only through reflective calls to its
 * public Init, UpdateAccoutInfo and UnVisiable methods. Once the component exists, it and its type
 * stay cached, so later shows skip the build and only call Init again.
 */
using UnityEngine;
using System;
using System.Reflection;
using game_common.net_msg;

public class AccoutBorderLogicControl : BaseUIControl
{
    [SerializeField]
    GameObject RootPanel;
    [SerializeField]
    GameObject AccountTankCamera;

    /// <summary>
    /// Logic component instance. It stays null until a build succeeds, and while it is null every
    /// Visiable call tries to build again.
    /// </summary>
    object mAccountControl = null;
    /// <summary>
    /// Runtime type used for every reflective call. While it is null, UpdateAccoutInfo and
    /// UnVisiable forward nothing.
    /// </summary>
    Type mTypeLogic = null;
    GameObject mCacheObje = null;

    AssemblyManager assemblyMrg;
	
	void Awake()
	{
		base.Awake();
		// Hides the panel at startup. mTypeLogic is still null here, so no reflective call is
		// made.
		UnVisiable();

        assemblyMrg = AssemblyManager.Instance;
	}

	public override void UpdateView(int view)
	{
		base.UpdateView(view);

		if(view == ViewManager.ACCOUT_VIEW)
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
		base.Visiable ();

        if (mAccountControl == null)
        {
            GameObject prefabMain = PrefabPool.instance.GetPrefabByKeyName("CommonUI/AccountDynamic");
            // When the prefab is missing, the method returns before Init and leaves the instance
            // null, so the next show retries the build.
            if (prefabMain == null)
            {
                return;
            }

            mCacheObje = GameObject.Instantiate(prefabMain) as GameObject;
            Transform cached = mCacheObje.transform;
            // Parents the content under mOffset so it follows the offset's active state. The local
            // transform is reset so the content sits at the parent's origin with unit scale.
            cached.parent = mOffset.transform;
            cached.localPosition = Vector3.zero;
            cached.localRotation = Quaternion.identity;
            cached.localScale = Vector3.one;

            GameUtil.RefreshShader(mCacheObje);

            string scriptName = "AccountDynamicLogic";

            // Looks up the type by name first. If the lookup fails, the component is added by its
            // string name instead.
            mTypeLogic = assemblyMrg.GetClassTypeByName(scriptName);
            if (mTypeLogic != null)
            {
                mAccountControl = mCacheObje.AddComponent(mTypeLogic);
            }
            else
            {
                mAccountControl = mCacheObje.AddComponent(scriptName);
            }

            // Recovers the type from the instance when the lookup failed. If the add returned
            // null, an existing component with that name is fetched first.
            if (mTypeLogic == null || mAccountControl == null)
            {
                if (mAccountControl == null)
                {
                    mAccountControl = mCacheObje.GetComponent(scriptName);
                }

                mTypeLogic = mAccountControl.GetType();
            }
        }

        if (mTypeLogic != null && mAccountControl != null)
        {
            // Init receives the tank camera object and runs on every show, not only after the
            // first build.
            object[] args = new object[] { AccountTankCamera };
            mTypeLogic.InvokeMember("Init", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null,
                mAccountControl, args);
        }
	}

	public void UpdateAccoutInfo(DungeonPlayerInfo dungeonPlayerInfo)
	{
		object[] args = new object[]{dungeonPlayerInfo};
		// The update is dropped until the panel has been built at least once.
		if(mTypeLogic != null)
		{
			mTypeLogic.InvokeMember("UpdateAccoutInfo", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null,
                mAccountControl, args);
		}
	}

	/// <summary>
	/// Hides the base method with new, so a call made through a BaseUIControl reference runs the
	/// base version and skips the reflective UnVisiable.
	/// </summary>
	public new void UnVisiable()
	{
		// Forwards only while visible, so repeated hides do not notify the logic component again
		// before the offset is turned off.
		if(mTypeLogic != null && IsVisiable)
		{
			mTypeLogic.InvokeMember ("UnVisiable", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null,
                mAccountControl, null);
		}
		
		base.UnVisiable ();
	}
}
