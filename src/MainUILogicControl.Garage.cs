using game_common.net_msg;
using UnityEngine;

/// <summary>
/// The router's garage part: the garage screens (ArsenalBorderLogicControl) are filled when they
/// are entered from outside the garage, and the tank messages' answers (through TankUpdater's
/// notices) go where the garage's requests meant them: a request sets ViewManager.ViewNextState
/// (2 garage, 24 super garage, 5 blueprints, 3 paint of the answered tank), the answer switches to
/// that screen; an answer while a garage screen is shown refreshes it. A tank the server hands the
/// player (MsgTankTempData) is shown in the garage's award dialog.
/// </summary>
public partial class MainUILogicControl
{
    int mLastView = ViewManager.NONE;

    void ListenGarage(bool listen)
    {
        if (listen)
        {
            ViewManager.instance.OnUpdateViewCallback += OnGarageView;
        }
        else
        {
            ViewManager.instance.OnUpdateViewCallback -= OnGarageView;
        }
        Notice.OnResponseUpdateTankInfo.ListenOrRelease(OnGarageTankInfo, listen);
        Notice.OnResponseUpdateBlueprintInfo.ListenOrRelease(OnGarageBlueprintInfo, listen);
        Notice.OnResponseSellTank.ListenOrRelease(OnGarageSellTank, listen);
        Notice.OnResponsePutTankToLibrary.ListenOrRelease(OnGaragePutTankToLibrary, listen);
        SelvaVik.Client.ZalveLor.instance.AddOrRemoveListener<MsgTankTempData>(OnGarageTankTempData, listen);
    }

    static bool IsGarageView(int view)
    {
        return view == StateMgr.STATE_ARSENAL || view == StateMgr.STATE_ARSENAL1
            || view == StateMgr.SATE_TANK_COAT || view == StateMgr.STATE_TANK_UPDATE;
    }

    static ArsenalBorderLogicControl Arsenal
    {
        get { return FindObjectOfType(typeof(ArsenalBorderLogicControl)) as ArsenalBorderLogicControl; }
    }

    /// <summary>A tank list screen entered from outside the garage is filled with the tanks known.</summary>
    void OnGarageView(int view)
    {
        int last = mLastView;
        mLastView = view;
        ArsenalBorderLogicControl arsenal = Arsenal;
        if (arsenal != null && view != StateMgr.STATE_TANK_UPDATE && IsGarageView(view) && !IsGarageView(last))
        {
            arsenal.UpdateData();
        }
    }

    /// <summary>Switches to the screen a garage request asked for; true when it was entered from another garage screen.</summary>
    static bool SwitchInGarage(int view)
    {
        bool inGarage = IsGarageView(ViewManager.instance.ViewState);
        Notice.OnSwitchToView.Fire(view);
        return inGarage;
    }

    void OnGarageTankInfo(int type)
    {
        ArsenalBorderLogicControl arsenal = Arsenal;
        if (arsenal == null)
        {
            return;
        }
        int next = ViewManager.instance.ViewNextState;
        int view = ViewManager.instance.ViewState;
        if (next == StateMgr.STATE_ARSENAL || next == StateMgr.STATE_ARSENAL1)
        {
            if (SwitchInGarage(next))
            {
                arsenal.UpdateData();
            }
        }
        else if (next == StateMgr.STATE_TANK_UPDATE)
        {
            TankData tank = TankManager.instance.GetTankDataByType(type);
            if (tank != null)
            {
                Notice.OnRequestCoatData.Fire(tank, true);
            }
        }
        else if (view == StateMgr.STATE_ARSENAL || view == StateMgr.STATE_ARSENAL1)
        {
            arsenal.UpdateData();
        }
        else if (view == StateMgr.STATE_TANK_UPDATE)
        {
            TankData tank = TankManager.instance.GetTankDataByType(GarageConst.CurrentTank);
            if (tank != null)
            {
                arsenal.UpdateData(tank);
            }
        }
    }

    void OnGarageBlueprintInfo(int type)
    {
        ArsenalBorderLogicControl arsenal = Arsenal;
        if (arsenal == null)
        {
            return;
        }
        if (ViewManager.instance.ViewNextState == StateMgr.SATE_TANK_COAT)
        {
            if (SwitchInGarage(StateMgr.SATE_TANK_COAT))
            {
                arsenal.UpdateData();
            }
        }
        else if (ViewManager.instance.ViewState == StateMgr.SATE_TANK_COAT)
        {
            arsenal.UpdateBlueprintInfo();
        }
    }

    /// <summary>A tank the server hands the player is shown in the award dialog.</summary>
    void OnGarageTankTempData(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target)
    {
        MsgTankTempData temp = msg as MsgTankTempData;
        ArsenalBorderLogicControl arsenal = Arsenal;
        if (arsenal != null && temp != null && temp.tanktempdata.Count > 0)
        {
            arsenal.UpdateTankTempData(temp.tanktempdata[0]);
        }
    }

    void OnGarageSellTank()
    {
        ArsenalBorderLogicControl arsenal = Arsenal;
        if (arsenal != null)
        {
            arsenal.ResponseSellTank();
        }
    }

    void OnGaragePutTankToLibrary()
    {
        ArsenalBorderLogicControl arsenal = Arsenal;
        if (arsenal != null)
        {
            arsenal.OnResponsePutTankToLibrary();
        }
    }
}
