/*
 * Shows the backpack panel for the bag state and hides it otherwise. On the first successful show
 * it instantiates BagpackDynamic under the inherited offset and attaches a logic component by
 * name. Every show then calls that component's Reset through reflection and pushes the player's
 * bag info with UpdateBag. UpdateBag can also be called from outside to refresh the contents, but
 * it forwards only while the panel is built and visible.
 */
using UnityEngine;
using System;
using game_common.net_msg;

public class BagpackBorderLogicControl : BaseUIControl
{
    [SerializeField]
    GameObject RootPanel;

    /// <summary>
    /// Stays null until a build succeeds. When the prefab is missing, Visiable returns before Reset
    /// and UpdateBag run.
    /// </summary>
    object mBagpackControl = null;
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

		if(view == StateMgr.STATE_BAG)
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

        if (mBagpackControl == null)
        {
            GameObject prefabMain = PrefabPool.instance.GetPrefabByKeyName("CommonUI/BagpackDynamic");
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

            string scriptName = "BagpackDynamicControl";

            mTypeLogic = assemblyMrg.GetClassTypeByName(scriptName);
            if (mTypeLogic != null)
            {
                mBagpackControl = mCacheObje.AddComponent(mTypeLogic);
            }
            else
            {
                mBagpackControl = mCacheObje.AddComponent(scriptName);
            }

            // If the add returned null, an existing component with that name is fetched. The type
            // is then always re-read from the instance, even when the name lookup succeeded.
            if (mBagpackControl == null)
            {
                mBagpackControl = mCacheObje.GetComponent(scriptName);
            }
            mTypeLogic = mBagpackControl.GetType();
        }

        if (mTypeLogic != null && mBagpackControl != null)
        {
            mTypeLogic.InvokeMember("Reset", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance, null,
               mBagpackControl, null);
        }

        // Runs after base.Visiable has activated the offset, so the visibility guard in UpdateBag
        // passes.
        UpdateBag();
	}

    public void UpdateBag()
    {
        // Requires the type, visibility and instance together. Calls made while hidden are
        // dropped, and the next show pushes fresh data anyway.
        if (mTypeLogic != null && IsVisiable && mBagpackControl != null)
        {
            object[] args = new object[] { PlayerData.instance.playerBagInfo};
            mTypeLogic.InvokeMember("UpdateBag", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance, null,
                mBagpackControl, args);
        }
    }

    /// <summary>
    /// Hides the base method with new and only turns the offset off.
    /// </summary>
    new public void UnVisiable()
    {
        base.UnVisiable();
    }
}
