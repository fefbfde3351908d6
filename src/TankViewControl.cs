/*
 * Switches the tank detail area among its sub-views (lock, unlock, make, garage/coat, super
 * garage, super lock) based on ViewManager's state, the chosen object and its PartType. Set picks
 * the view: in PART_VIEW it shows the unlock or make view for a Tank and swaps ground objects and
 * camera clear flags. In other states it shows the lock or garage view, or the super-lock or
 * super-garage view, depending on HadTank. UpdateView hides and shows the sub-views and records
 * the active type in mCurrentType and GarageConst.garageView. Notice events and the quick button
 * move between part and tank states and back out of the make and coat views.
 */
using game_common.net_msg;
using UnityEngine;

public class TankViewControl : BaseUIControl
{
    [SerializeField]
    private TankLockview mLockview = null;
    [SerializeField]
    private TankUnLockview mUnlockview = null;
    [SerializeField]
    private TankMakeview mMakeview = null;
    [SerializeField]
    private TankGarageview mGarageview = null;
    [SerializeField]
    private TankGarageSuperview mGarageSuperview = null;
    [SerializeField]
    private TankSuperLockview mSuperLockview = null;
    [SerializeField]
    private UISprite QuickIcon = null;
    [SerializeField]
    private UILabel QuickLabel = null;
    [SerializeField]
    private UIButton ButtonQuickBack = null;
    [SerializeField]
    private GameObject TankGround = null;
    [SerializeField]
    private GameObject BottomItem = null;
    private BaseUIControl mCurrentView;
    /// <summary>
    /// Active sub-view type; NONE after ResetData and after a back request that leaves the area.
    /// </summary>
    private GarageConst.ViewType mCurrentType;
    /// <summary>
    /// Part shown in the make view, kept so that a later Set while the make view is open refreshes
    /// the same part.
    /// </summary>
    private TankPartType mCurrPartType;
    /// <summary>
    /// Object from the last Set call; back actions and coat handling read it, so it is stored
    /// before any early return in Set.
    /// </summary>
    private BaseObject mBaseObject = null;
    private Camera mMainCamera = null;
    private PartType mCurrType;
    /// <summary>
    /// Given through SetSceneGround; the part view hides it and shows TankGround, other views do
    /// the opposite.
    /// </summary>
    private GameObject mSceneGround = null;
    private void Awake()
    {
        // Camera.main is read once here, so later clear-flag changes go to whichever camera was
        // main at Awake.
        mMainCamera = Camera.main;
        AddOrRemoveListeners(true);
        EventDelegate.Add(ButtonQuickBack.onClick, OnClickQuickAction);
    }
    private void OnDestroy()
    {
        AddOrRemoveListeners(false);
    }
    /// <summary>
    /// One method registers (true) or releases (false) both Notice listeners, keeping Awake and
    /// OnDestroy symmetric.
    /// </summary>
    private void AddOrRemoveListeners(bool bVal)
    {
        Notice.OnTrigleTankSpin.ListenOrRelease(OnBackFromMakeAction, bVal);
        Notice.OnSelectSpecialPart.ListenOrRelease(OnSpecialPart, bVal);
    }
    public void SetSceneGround(GameObject scene)
    {
        mSceneGround = scene;
    }
    public GarageConst.ViewType ViewType
    {
        get { return mCurrentType; }
    }
    void OnBackFromMakeAction()
    {
        var curType = ViewManager.instance.ViewState;
        // Acts only in the part, tank and coat states.
        if (curType != ViewManager.PART_VIEW && curType != ViewManager.TANK_VIEW && curType != ViewManager.COAT_VIEW)
        {
            return;
        }
        if (mCurrentType == GarageConst.ViewType.MAKEVIEW)
        {
            AudioManager.instance.Play("Hub_Click", false);
            // Leaves the make view for the unlock view and clears the part type before Set; since
            // mCurrentType is no longer MAKEVIEW, Set refreshes the unlock view with the stored
            // tank.
            UpdateView(GarageConst.ViewType.UNLOCKVIEW);
            mCurrPartType = TankPartType.None;
            Set(mBaseObject as Tank, mCurrType);
        }
        else if (mCurrentType == GarageConst.ViewType.COATVIEW)
        {
            AudioManager.instance.Play("Hub_Click", false);
            TankData tankdata = mBaseObject.GetNetObject() as TankData;
            // In the coat view it asks for coat data of the stored object's tank.
            Notice.OnRequestCoatData.Fire(tankdata, false);
        }
    }
    void OnSpecialPart(TankPartType type)
    {
        // Special parts apply only when the stored object is a Tank; otherwise the view is left as
        // is.
        Tank tank = mBaseObject as Tank;
        if (tank == null)
        {
            return;
        }
        UpdateView(GarageConst.ViewType.MAKEVIEW);
        mCurrPartType = type;
        mMakeview.Set(tank.TankType, type);
    }
    void OnClickQuickAction()
    {
        var kCurType = ViewManager.instance.ViewState;
        if (kCurType == ViewManager.TANK_VIEW)
        {
            // Only the tank-to-part switch sends ResetAll to parent objects; the part-to-tank
            // switch instead cancels any chosen special part.
            SendMessageUpwards("ResetAll");

            AudioManager.instance.Play("Hub_Click", false);
            ViewManager.instance.ViewNextState = ViewManager.PART_VIEW;
            TankUpdater.UpdateBlueprintInfo(-1);
        }
        else if (kCurType == ViewManager.PART_VIEW)
        {
            AudioManager.instance.Play("Hub_Click", false);
            ViewManager.instance.ViewNextState = ViewManager.TANK_VIEW;
            TankUpdater.UpdateTankUnlockInfo();
            TankUpdater.UpdateTankInfo(-1);
            Notice.OnCancelSpecialPart.Fire();
        }
    }
    /// <summary>
    /// Returns false when the back step is handled here and true once every sub-view is hidden, so
    /// the caller can leave the area. From make it switches to LOCKVIEW and re-runs Set. In
    /// PART_VIEW, Set then replaces that with the unlock view, because the current type is no
    /// longer MAKEVIEW.
    /// </summary>
    public bool OnRequestBackView()
    {
        if (mCurrentType == GarageConst.ViewType.MAKEVIEW)
        {
            UpdateView(GarageConst.ViewType.LOCKVIEW);
            Set(mBaseObject as Tank, mCurrType);
            return false;
        }
        else if (mCurrentType == GarageConst.ViewType.COATVIEW)
        {
            if (mBaseObject != null)
            {
                TankData net = mBaseObject.GetNetObject() as TankData;
                Notice.OnRequestCoatData.Fire(net, false);
            }
            return false;
        }
        else
        {
            UpdateView(GarageConst.ViewType.NONE);
            return true;
        }
    }
    public void Set(BaseObject obj, PartType type)
    {
        mBaseObject = obj;
        mCurrType = type;
        var kCurType = ViewManager.instance.ViewState;
        if (kCurType == ViewManager.PART_VIEW)
        {
            NGUITools.SetActive(TankGround, true);
            NGUITools.SetActive(mSceneGround, false);
            // The part view clears only depth so the tank ground shows over what is already drawn;
            // other states restore the skybox.
            mMainCamera.clearFlags = CameraClearFlags.Depth;
            Tank tank = obj as Tank;
            if (tank == null)
            {
                return;
            }
            GarageConst.CurrentTank = tank.TankType;
            // While the make view is open it stays open and shows the stored part for this tank;
            // otherwise the unlock view is shown.
            if (mCurrentType == GarageConst.ViewType.MAKEVIEW)
            {
                mMakeview.Set(tank.TankType, mCurrPartType);
            }
            else
            {
                UpdateView(GarageConst.ViewType.UNLOCKVIEW);
                mUnlockview.Set(tank);
            }
            NGUITools.SetActive(ButtonQuickBack.gameObject, true);
            QuickIcon.spriteName = "Tank/TankKu";
            QuickIcon.MakePixelPerfect();
            QuickLabel.text = "车 库";
        }
        else
        {
            // Types other than Tank and TankSuper (such as Coat) change no sub-view here, but
            // still hide the quick button and restore the scene ground below; the early returns
            // skip that restoration.
            if (mCurrType == PartType.Tank)
            {
                Garage garage = obj as Garage;
                if (garage == null)
            {
                return;
            }
                int tankType = garage.Type;
                GarageConst.CurrentTank = tankType;
                Tank infoUnlock = TankManager.instance.GetTankByType(tankType);
                if (infoUnlock == null)
                {
                    return;
                }
                // HadTank decides between the lock view and the garage view for the garage's tank.
                if (!infoUnlock.HadTank)
                {
                    UpdateView(GarageConst.ViewType.LOCKVIEW);
                    mLockview.Set(garage);
                }
                else
                {
                    UpdateView(GarageConst.ViewType.GARAGEVIEW);
                    mGarageview.Set(garage);
                }
            }
            else if (mCurrType == PartType.TankSuper)
            {
                GarageSuper suparGarage = obj as GarageSuper;
                if (suparGarage == null)
            {
                return;
            }
                int tankType = suparGarage.Type;
                GarageConst.CurrentTank = tankType;
                Tank infoUnlock = TankManager.instance.GetTankByType(tankType);
                if (infoUnlock == null)
                {
                    return;
                }
                if (!infoUnlock.HadTank)
                {
                    UpdateView(GarageConst.ViewType.SUPERLOCKVIEW);
                    mSuperLockview.Set(suparGarage);
                }
                else
                {
                    UpdateView(GarageConst.ViewType.GARAGESUPERVIEW);
                    mGarageSuperview.Set(suparGarage);
                }
            }
            NGUITools.SetActive(ButtonQuickBack.gameObject, false);
            NGUITools.SetActive(mSceneGround, true);
            NGUITools.SetActive(TankGround, false);
            mMainCamera.clearFlags = CameraClearFlags.Skybox;
        }
    }
    /// <summary>
    /// Tank is forwarded to the two-argument Set and Coat opens the coat view; every other type
    /// does nothing here.
    /// </summary>
    public void Set(BaseObject obj, PartType type, TankData tank)
    {
        if (type == PartType.Tank)
        {
            Set(obj, PartType.Tank);
        }
        else if (type == PartType.Coat)
        {
            Coat coat = obj as Coat;
            if (mBaseObject == null)
            {
                // Without a stored object the garage of the battling tank is used.
                mBaseObject = GarageManager.instance.GetGarageByType(TankManager.instance.BattlingTankType);
            }
            // A stored object that is not a Garage gives way to the garage of the painted tank; a
            // null here means that no garage matches either tank.
            Garage tugar = mBaseObject as Garage;
            if (tugar == null && tank != null)
            {
                tugar = GarageManager.instance.GetGarageByType(tank.type);
            }
            if (tugar == null)
            {
                return;
            }
            GarageConst.CurrentTank = tugar.Type;
            UpdateView(GarageConst.ViewType.COATVIEW);
            // The coat view is the garage view given a coat; GetViewByType maps both types to
            // mGarageview.
            mGarageview.Set(tugar, coat);
        }
    }
    public void UpdateBlueprintInfo()
    {
        // Blueprint changes are forwarded only while the make view is shown.
        if (mCurrentType == GarageConst.ViewType.MAKEVIEW)
        {
            mMakeview.UpdateBlueprintInfo();
        }
    }
    /// <summary>
    /// Resets state only; sub-views are not hidden here, and BottomItem is shown again.
    /// </summary>
    public void ResetData()
    {
        NGUITools.SetActive(BottomItem, true);
        mBaseObject = null;
        mCurrentView = null;
        mCurrentType = GarageConst.ViewType.NONE;
        GarageConst.garageView = GarageConst.ViewType.NONE;
        mCurrPartType = TankPartType.None;
        mMainCamera.clearFlags = CameraClearFlags.Skybox;
    }
    public void UpdateView(GarageConst.ViewType type)
    {
        // When the type changes, every view type from 1 to 7 other than the requested one is
        // hidden; when it is the same, nothing is hidden or shown again. Going from GARAGEVIEW to
        // COATVIEW hides mGarageview here and shows it again below, so it ends visible.
        for (int i = 1; i <= 7; i++)
        {
            if ((int)type != i && mCurrentType != type)
            {
                UnUisiableView((GarageConst.ViewType)i);
            }
        }
        // Hides the previous view in case its type is outside the range covered by the loop.
        if (mCurrentType != GarageConst.ViewType.NONE && type != mCurrentType)
        {
            UnUisiableView(mCurrentType);
        }
        if (type != GarageConst.ViewType.NONE && type != mCurrentType)
        {
            VisiableView(type);
        }
        // The unlock, make, lock and super-lock views turn the detail panel off; other views leave
        // GarageConst.DetailShow unchanged.
        if (type == GarageConst.ViewType.UNLOCKVIEW)
        {
            GarageConst.DetailShow = false;
        }
        if (type == GarageConst.ViewType.MAKEVIEW)
        {
            GarageConst.DetailShow = false;
        }
        if (type == GarageConst.ViewType.LOCKVIEW)
        {
            GarageConst.DetailShow = false;
        }
        if (type == GarageConst.ViewType.SUPERLOCKVIEW)
        {
            GarageConst.DetailShow = false;
        }
        // BottomItem is hidden only in the make view and shown in every other view.
        if (type == GarageConst.ViewType.MAKEVIEW)
        {
            NGUITools.SetActive(BottomItem, false);
        }
        else
        {
            NGUITools.SetActive(BottomItem, true);
        }
        mCurrentType = type;
        GarageConst.garageView = type;
    }
    void UnUisiableView(GarageConst.ViewType type)
    {
        // Tries each concrete view type in turn; a null view, as for NONE, does nothing.
        BaseUIControl detailinfo = GetViewByType(type);
        var temp = detailinfo as TankLockview;
        if (temp != null)
        {
            temp.UnVisiable();
        }
        var temp1 = detailinfo as TankUnLockview;
        if (temp1 != null)
        {
            temp1.UnVisiable();
        }
        var temp2 = detailinfo as TankMakeview;
        if (temp2 != null)
        {
            temp2.UnVisiable();
        }
        var temp3 = detailinfo as TankGarageview;
        if (temp3 != null)
        {
            temp3.UnVisiable();
        }
        var temp4 = detailinfo as TankGarageSuperview;
        if (temp4 != null)
        {
            temp4.UnVisiable();
        }
        var temp5 = detailinfo as TankSuperLockview;
        if (temp5 != null)
        {
            temp5.UnVisiable();
        }
    }
    void VisiableView(GarageConst.ViewType type)
    {
        BaseUIControl detailinfo = GetViewByType(type);
        var temp = detailinfo as TankLockview;
        if (temp != null)
        {
            temp.Visiable();
        }
        var temp1 = detailinfo as TankUnLockview;
        if (temp1 != null)
        {
            temp1.Visiable();
        }
        var temp2 = detailinfo as TankMakeview;
        if (temp2 != null)
        {
            temp2.Visiable();
        }
        var temp3 = detailinfo as TankGarageview;
        if (temp3 != null)
        {
            temp3.Visiable();
        }
        var temp4 = detailinfo as TankGarageSuperview;
        if (temp4 != null)
        {
            temp4.Visiable();
        }
        var temp5 = detailinfo as TankSuperLockview;
        if (temp5 != null)
        {
            temp5.Visiable();
        }
    }
    /// <summary>
    /// Maps a view type to its sub-view; GARAGEVIEW and COATVIEW share mGarageview, and NONE or any
    /// unmapped value gives null.
    /// </summary>
    BaseUIControl GetViewByType(GarageConst.ViewType type)
    {
        BaseUIControl currentView = null;
        switch (type)
        {
            case GarageConst.ViewType.LOCKVIEW:
                currentView = mLockview;
                break;
            case GarageConst.ViewType.UNLOCKVIEW:
                currentView = mUnlockview;
                break;
            case GarageConst.ViewType.MAKEVIEW:
                currentView = mMakeview;
                break;
            case GarageConst.ViewType.GARAGEVIEW:
            case GarageConst.ViewType.COATVIEW:
                currentView = mGarageview;
                break;
            case GarageConst.ViewType.GARAGESUPERVIEW:
                currentView = mGarageSuperview;
                break;
            case GarageConst.ViewType.SUPERLOCKVIEW:
                currentView = mSuperLockview;
                break;
        }
        return currentView;
    }
}
