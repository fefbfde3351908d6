/*
 * Drives one garage panel shared by four view states: arsenal, arsenal1, tank coat and tank
 * update. On first show it adds the ArsenalGarage prefab under RootPanel and takes two components
 * from it: TankViewControl for display and TankUpdateControl for the lists. Selection events from
 * the update control flow through OnSelectTankItem into the view control. Notice listeners for
 * back requests, coat data and unlock info are registered in Awake and released in OnDestroy.
 * UpdateData picks which list to fill from the current view state. The sell and put-to-library
 * responses close the comparison window and show coin awards taken from the cached tanks.
 */
using UnityEngine;
using System;
using System.Reflection;
using game_common.net_msg;

public class ArsenalBorderLogicControl : BaseUIControl
{
    /// <summary>
    /// Display side of the garage prefab. It stays null until the first Visiable.
    /// </summary>
    TankViewControl mViewControl;
    /// <summary>
    /// List and selection side of the prefab. Its OnSelectTankCallback is hooked on creation and
    /// unhooked in OnDestroy.
    /// </summary>
    TankUpdateControl mUpdateControl;
    /// <summary>
    /// The sell and put-to-library responses act only while this is set, and they close it and
    /// clear it.
    /// </summary>
    TankDataConpare mDataConpare;

    [SerializeField]
    GameObject RootPanel;

    /// <summary>
    /// Scene object tagged Ground. It is found in Start, passed to the view control and reactivated
    /// on every reset.
    /// </summary>
    GameObject Ground;

    /// <summary>
    /// Tank whose sell coins the put-to-library response shows as an award.
    /// </summary>
    TankData mOldCacheTank;
    /// <summary>
    /// Tank whose sell coins the sell response shows when they are nonzero. Both cached tanks are
    /// cleared after either response.
    /// </summary>
    TankData mNewCacheTank;

    void Awake()
    {
        base.Awake();

        // Calls the base hide directly rather than this class's override, so the tank-model notice
        // and ResetAll do not run during Awake.
        base.UnVisiable();

        // Each Listen here must be matched by a Release in OnDestroy.
        Notice.OnRequestBack.Listen(OnRequestBack);
        Notice.OnRequestCoatData.Listen(OnRequestCoatData);
        Notice.OnUpdateTankUnlockInfo.Listen(OnUpdateTankUnlockInfo);
    }

    void Start()
    {
        // Stays null if no object carries the tag.
        Ground = GameObject.FindGameObjectWithTag("Ground");
    }

    void OnDestroy()
    {
        Notice.OnRequestBack.Release(OnRequestBack);
        Notice.OnRequestCoatData.Release(OnRequestCoatData);
        Notice.OnUpdateTankUnlockInfo.Release(OnUpdateTankUnlockInfo);

        if (mUpdateControl != null)
        {
            mUpdateControl.OnSelectTankCallback -= OnSelectTankItem;
        }
    }

    void OnRequestBack()
    {
        // Back requests are handled only in the four garage states. The view switches to
        // STATE_TANK only when OnRequestBackView returns true.
        if (ViewManager.instance.ViewState == StateMgr.STATE_ARSENAL || ViewManager.instance.ViewState == StateMgr.SATE_TANK_COAT 
            || ViewManager.instance.ViewState == StateMgr.STATE_TANK_UPDATE || ViewManager.instance.ViewState == StateMgr.STATE_ARSENAL1)
        {
            if (mViewControl != null && mViewControl.OnRequestBackView())
            {
                GarageConst.DetailShow = false;
                Notice.OnSwitchToView.Fire(StateMgr.STATE_TANK);
            }
        }
    }

    public override void UpdateView(int view)
    {
        base.UpdateView(view);

        // All four states use this same panel.
        if (view == StateMgr.STATE_ARSENAL || view == StateMgr.SATE_TANK_COAT ||
            view == StateMgr.STATE_TANK_UPDATE || view == StateMgr.STATE_ARSENAL1)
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
        base.Visiable ();
		
        if (mViewControl == null)
        {
            // Adds the prefab as a child of RootPanel. Both components are read from that one
            // root, and either may be null.
            GameObject viewControl = NGUITools.AddChild(RootPanel, PrefabPool.instance.GetPrefabByKeyName("CommonUI/ArsenalGarage"));
            mViewControl = viewControl.GetComponent<TankViewControl>();
            mUpdateControl = viewControl.GetComponent<TankUpdateControl>();
            if (mUpdateControl != null)
            {
                mUpdateControl.OnSelectTankCallback += OnSelectTankItem;
            }
            if (mViewControl != null)
            {
                mViewControl.SetSceneGround(Ground);
            }

            GameUtil.RefreshShader(viewControl);
        }

        if (mViewControl != null)
        {
            NGUITools.SetActive(mViewControl.gameObject, true);
        }
    }

    /// <summary>
    /// Clears both controls' data, reactivates the ground, sets CurrentTank to 0 and resets the
    /// garage view type to NONE. It is called only from UnVisiable.
    /// </summary>
    void ResetAll()
    {
        if (mUpdateControl != null)
        {
            mUpdateControl.ResetData();
        }
        if (mViewControl != null)
        {
            mViewControl.ResetData();
        }

        NGUITools.SetActive(Ground, true);

        GarageConst.CurrentTank = 0;
        GarageConst.garageView = GarageConst.ViewType.NONE;
    }

    new public void UnVisiable()
    {
        // The hide work runs only when the panel goes from visible to hidden.
        if (IsVisiable)
        {
            // Fires the tank-model load notice for the player's battling tank type before the
            // reset.
            Notice.OnLoadTankModalByType.Fire(TankManager.instance.BattlingTankType, false);

            ResetAll();

            base.UnVisiable();
        }
    }

    /// <summary>
    /// The tank argument is read only in the tank-update branch, where it must not be null. The
    /// other branches ignore it.
    /// </summary>
    public void UpdateData(TankData tank=null)
    {
        if (mUpdateControl != null)
        {
            if (ViewManager.instance.ViewState == StateMgr.SATE_TANK_COAT)
            {
                TankManager tankMgr = TankManager.instance;
                mUpdateControl.UpdateTankData(tankMgr.GetTanks(true, GarageConst.TANK_CATEGORY_BATTLE).ToArray()
                     , GarageConst.CurrentTank);

                // CurrentTank serves as the initial selection and is then cleared to 0, so the
                // next update does not reuse it.
                GarageConst.CurrentTank = 0;
            }

            else if (ViewManager.instance.ViewState == StateMgr.STATE_ARSENAL)
            {
                GarageManager garageMgr = GarageManager.instance;
                // Passes 0 as the second argument, whereas OnRequestCoatData passes the tank's
                // type here.
                mUpdateControl.UpdateGarageData(garageMgr.GetGarages(), 0);
            }
			else if(ViewManager.instance.ViewState == StateMgr.STATE_ARSENAL1)
			{
				GarageSuperManager superGarageMgr = GarageSuperManager.instance;
                mUpdateControl.UpdateGarageSuperData(superGarageMgr.GetGarages(), 0);
			}
            else if (ViewManager.instance.ViewState == StateMgr.STATE_TANK_UPDATE)
            {
                CoatManager coatMgr = CoatManager.instance;
                mUpdateControl.UpdateCoatData(coatMgr.GetTankCoats(tank.type), tank);
            }
        }
    }

    void OnRequestCoatData(TankData tank, bool coat)
    {
        // Ignored when the controls are not built or no tank is given.
        if (mUpdateControl == null || tank == null)
        {
            return;
        }

        mUpdateControl.ResetData();

        // With coat true it switches to tank update and loads that tank's coats. With coat false
        // it switches to the arsenal and loads the garages with the tank's type.
        if (coat)
        {
            Notice.OnSwitchToView.Fire(StateMgr.STATE_TANK_UPDATE);
            CoatManager coatMgr = CoatManager.instance;
            mUpdateControl.UpdateCoatData(coatMgr.GetTankCoats(tank.type), tank);
        }
        else
        {
            Notice.OnSwitchToView.Fire(StateMgr.STATE_ARSENAL);
            GarageManager garageMgr = GarageManager.instance;
            mUpdateControl.UpdateGarageData(garageMgr.GetGarages(), tank.type);
        }
    }

    public void UpdateBlueprintInfo()
    {
        // Acts only in the coat state. It re-sets the view control from the selected item,
        // refreshes the battle-tank list through UpdateTankDataOnly, and then refreshes the
        // blueprint display.
        if (mUpdateControl != null && mViewControl != null && ViewManager.instance.ViewState == StateMgr.SATE_TANK_COAT)
        {
            TankManager tankMgr = TankManager.instance;
            TankItem tankItem = mUpdateControl.mSelectTank;
            if (tankItem != null)
            {
                mViewControl.Set(tankItem.Get(), PartType.Part);
            }
            mUpdateControl.UpdateTankDataOnly(tankMgr.GetTanks(true, GarageConst.TANK_CATEGORY_BATTLE).ToArray());

            mViewControl.UpdateBlueprintInfo();
        }
    }

    public void UpdateTankTempData(TankData tankTempData)
    {
        if (tankTempData != null)
        {
            GameObject task = Instantiate(PrefabPool.instance.GetPrefabByKeyName("CommonUI/DialogAwardTank")) as GameObject;
            if (task == null)
            {
                return;
            }

            GameUtil.RefreshShader(task);
            string scriptName = "TankAwardLogic";
            object control = null;
            // Looks up the type by name. If the lookup fails, the component is added by its string
            // name, and if that returns null, an existing component with that name is fetched.
            Type mType = AssemblyManager.Instance.GetClassTypeByName(scriptName);
            if (mType != null)
            {
                control = task.AddComponent(mType);
            }
            else
            {
                control = task.AddComponent(scriptName);
            }
            if (control == null)
            {
                control = task.GetComponent(scriptName);
            }

            // The type is taken from the attached instance so that Set is invoked on whichever
            // component was actually added.
            mType = control.GetType();
            if (mType != null && control != null)
            {
                object[] args = new object[] {tankTempData};
                mType.InvokeMember("Set", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null,
                    control, args);
            }

            // Shows the award dialog. The Ok state plays the checkboxf sound, and every other
            // state does nothing.
            Dialog.ShowWindow(task, true, true, DialogFadeType.FromCenter, (DialogState state) =>
            {
                if (state == DialogState.Ok)
                {
                    AudioManager.instance.Play("checkboxf", false);
                }
            });
        }
    }

    public void ResponseSellTank()
    {
        if (mDataConpare != null)
        {
            mDataConpare.CloseWindow();
            mDataConpare = null;

            // The award list is a triple of award kind, amount and asset. For example, a sellcoin
            // of 500 gives [AWARD_ITEM, 500, Gold].
            BetterList<object> contents = new BetterList<object>();
            // The new tank's coins are shown only when they are nonzero.
            if (mNewCacheTank != null && mNewCacheTank.sellcoin != 0)
            {
                contents.Add(CommonAward.AWARD_ITEM);
                contents.Add(mNewCacheTank.sellcoin);
                contents.Add(AssetID.Gold);

                Dialog.ShowCommonAward(contents.ToArray());
            }
            mOldCacheTank = null;
            mNewCacheTank = null;
        }
    }

    public void OnResponsePutTankToLibrary()
    {
        if (mDataConpare != null)
        {
            mDataConpare.CloseWindow();
            mDataConpare = null;

            // Shows the old tank's coins whenever it is cached, even when sellcoin is 0.
            if (mOldCacheTank != null)
            {
                BetterList<object> contents = new BetterList<object>();
                contents.Add(CommonAward.AWARD_ITEM);
                contents.Add(mOldCacheTank.sellcoin);
                contents.Add(AssetID.Gold);

                Dialog.ShowCommonAward(contents.ToArray());
            }
            mOldCacheTank = null;
            mNewCacheTank = null;
        }
    }

    void OnSelectTankItem(BaseObject item, PartType type, TankData tank)
    {
        if (mViewControl != null)
        {
            // Calls the overload without a tank when the selection event carries none.
            if (tank == null)
            {
                mViewControl.Set(item, type);
            }
            else
            {
                mViewControl.Set(item, type, tank);
            }
        }
    }

    void OnUpdateTankUnlockInfo()
    {
        // Refreshes only in STATE_ARSENAL. UpdateData is called without a tank, which reaches the
        // garage branch.
        if (ViewManager.instance.ViewState == StateMgr.STATE_ARSENAL)
        {
            UpdateData();
        }
    }
}
