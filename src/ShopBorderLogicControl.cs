/*
 * Shows the shop only while the shop view is active, and creates its content on the first show. A
 * prefab is instantiated under mOffset, and a logic component resolved by name is attached to it.
 * Server responses reach this class through public methods, which pass their arguments by
 * reflection to methods of the same name on that component; tab selection is forwarded the same
 * way. Each show also sends a gold-lock request, whose reply arrives through OnResponseGoldLock.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using game_common;
using net_msg = game_common.net_msg;

public class ShopBorderLogicControl : BaseUIControl
{
    [SerializeField]
    GameObject RootPanel;

    /// <summary>
    /// Created once and kept across hides; it stays null until the first show, and that null is
    /// what triggers the build.
    /// </summary>
    object mShopControl;//ShopDynamicLogic
    Type mTypeLogic;
    GameObject mCacheObje;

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
        if (view == ViewManager.SHOP_VIEW)
            Visiable();
        else
            UnVisiable();
    }

    protected override void VisiableChange(bool value)
    {
        base.VisiableChange(value);
        if (value)
        {
            if (mShopControl == null)
            {
                GameObject rankObj = PrefabPool.instance
                    .GetPrefabByKeyName("CommonUI/ShopPanelDynamic");
                mCacheObje = Instantiate(rankObj) as GameObject;
                Transform tran = mCacheObje.transform;
                tran.parent = mOffset.transform;
                tran.localPosition = Vector3.zero;
                tran.localRotation = Quaternion.identity;
                tran.localScale = Vector3.one;
                GameUtil.RefreshShader(mCacheObje);
                string str = "ShopDynamicLogic";
                // Fallback order: a type found by name is added directly, else the component is
                // added by string name. If either is still null, the component is fetched by name
                // and its runtime type is taken.
                mTypeLogic = assemblyMrg.GetClassTypeByName(str);
                if (mTypeLogic != null)
                    mShopControl = mCacheObje.AddComponent(mTypeLogic);
                else
                    mShopControl = mCacheObje.AddComponent(str);
                if (mTypeLogic == null || mShopControl == null)
                {
                    if (mShopControl == null)
                        mShopControl = mCacheObje.GetComponent(str);
                    mTypeLogic = mShopControl.GetType();
                }
            }
            // Sent on every show, not just the first, so the gold-lock state is requested again
            // each time the shop opens.
            SelvaVik.Client.ZalveLor.instance.SendMsg(new net_msg.MsgRequestGoldLock());
        }
    }

    public void SelectShopTab(int index)
    {
        if (mTypeLogic != null && mShopControl != null)
        {
            object[] objList = new object[]
            {
                index
            };
            ReflectionUtil.InvokeMember(mTypeLogic, "OnSelectTabIndex", mShopControl, objList);
        }
    }

    public void OnResponseStoreInfo(List<uint> golds)
    {
        // Replies that arrive while the shop is hidden are dropped rather than queued;
        // SelectShopTab has no such visibility check.
        if (mTypeLogic != null && IsVisiable && mShopControl != null)
        {
            object[] objs = new object[]
            {
                golds
            };
            ReflectionUtil.InvokeMember(mTypeLogic, "OnResponseStoreInfo", mShopControl, objs);
        }
    }

    public void OnResponseMonthCardState(net_msg.MsgMonthCardState response)
    {
        if (mTypeLogic != null && IsVisiable && mShopControl != null)
        {
            object[] objs = new object[]
            {
                response
            };
            ReflectionUtil.InvokeMember(mTypeLogic, "OnResponseMonthCardState", mShopControl, objs);
        }
    }

    public void OnResponseGoldLock(int state)
    {
        if (mTypeLogic != null && IsVisiable && mShopControl != null)
        {
            object[] objs = new object[]
            {
                state
            };
            ReflectionUtil.InvokeMember(mTypeLogic, "OnResponseGoldLock", mShopControl, objs);
        }
    }
}
