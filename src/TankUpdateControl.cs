/*
 * Drives a horizontally scrolled list of items for four kinds of content: tanks (PartType.Part),
 * garages (Tank), super garages (TankSuper) and coats. Each Update*Data method lays out the item
 * count and fills the items. If the object is active, it then starts a coroutine that waits one
 * fixed update, repositions the items, and either reports the kept selection through
 * OnSelectTankCallback or selects a default item. Later selection changes come from
 * UICenterOnChild's onCenter event. OnGeometryUpdated filters these by item index and passes them
 * to OnSelectTankItem, which marks items selected, fires Notice events and invokes the callback.
 * Switching to a different content type slides the bottom bar in and clears the selection state
 * through ResetData.
 */
using System.Collections;
using game_common.net_msg;
using UnityEngine;

public class TankUpdateControl : MonoBehaviour
{
    /// <summary>
    /// Receives the chosen object and the content type; only the coat branch passes a TankData (the
    /// one given to UpdateCoatData), and every other caller passes null.
    /// </summary>
    public delegate void SelectTankDelegate(BaseObject tank, PartType type, TankData data);
    public SelectTankDelegate OnSelectTankCallback = null;
    [SerializeField]
    private UIScrollView ScrollView = null;
    [SerializeField]
    private TankItemControl TankItemCtr = null;
    [SerializeField]
    private GameObject Bottom = null;
    [SerializeField]
    private UIToggle ToggleSelected = null;
    /// <summary>
    /// Both are looked up in Awake among ScrollView's children; if no UICenterOnChild is found,
    /// centring never drives selection and only the Update*Data methods pick items.
    /// </summary>
    private UIPanel mTankPanel = null;
    private UICenterOnChild mCenter = null;
    [HideInInspector]
    public TankItem mSelectTank;
    private PartType mCurrentType;
    /// <summary>
    /// Stays false until an Update*Data call and goes false again in ResetData, so centring events
    /// that arrive before any data is loaded are ignored.
    /// </summary>
    private bool bUpateData = false;
    private TankData mCurrentTank = null;
    /// <summary>
    /// Index of the last item handled by OnSelectTankItem, or -1 when none; it stops repeated
    /// centring on the same item from re-firing selection.
    /// </summary>
    private int mIndexItem = -1;
    private void Awake()
    {
        mTankPanel = ScrollView.GetComponentInChildren<UIPanel>();
        mCenter = ScrollView.GetComponentInChildren<UICenterOnChild>();
        if (mCenter != null)
        {
            // Paired with the removal in OnDestroy so the centring component never calls back into
            // a destroyed control.
            mCenter.onCenter += OnGeometryUpdated;
        }
    }
    private void OnDestroy()
    {
        if (mCenter != null)
        {
            mCenter.onCenter -= OnGeometryUpdated;
        }
    }
    /// <summary>
    /// Builds a fresh clip each call, with ease-in-out curves on localPosition x and y between the
    /// two times, and plays it on kObj, adding an Animation component first if there is none.
    /// </summary>
    private void MoveAnimation2D(GameObject kObj, float fTimeStart, float fTimeEnd, Vector3 vMoveFrom, Vector3 vMoveTo)
    {
        AnimationCurve curveX = AnimationCurve.EaseInOut(fTimeStart, vMoveFrom.x, fTimeEnd, vMoveTo.x);
        AnimationCurve curveY = AnimationCurve.EaseInOut(fTimeStart, vMoveFrom.y, fTimeEnd, vMoveTo.y);
        AnimationClip clip = new AnimationClip();
        clip.SetCurve("", typeof(Transform), "localPosition.x", curveX);
        clip.SetCurve("", typeof(Transform), "localPosition.y", curveY);
        Animation anim = kObj.GetComponent<Animation>();
        if (anim == null)
        {
            anim = kObj.AddComponent<Animation>();
        }
        anim.AddClip(clip, "MoveInfoAnimation");
        kObj.GetComponent<Animation>().Play("MoveInfoAnimation");
    }
    private void TweenBottom()
    {
        UIWidget uiInfo = GetComponent<UIWidget>();
        // Moves Bottom relative to half this widget's height; with a height of 600 it goes from y
        // = -400 (100 below the lower edge) to y = -236 (64 above it) over 0.3 seconds.
        MoveAnimation2D(Bottom, 0f, 0.3f, new Vector3(0f, -uiInfo.height * 0.5f - 100f, 0f), new Vector3(0f, -uiInfo.height * 0.5f + 64f, 0f));
    }
    private void OnGeometryUpdated(GameObject obj)
    {
        // Ignores centring before data is loaded and null centred objects.
        if (!bUpateData || obj == null)
        {
            return;
        }
        TankItem item = obj.GetComponent<TankItem>();
        int index = item.mIndex;
        // Centring the same item twice in a row calls OnSelectTankItem once; mIndexItem is still
        // refreshed either way.
        if (mIndexItem != index)
        {
            OnSelectTankItem(index, mCurrentType);
        }
        mIndexItem = index;
    }
    /// <summary>
    /// Plays the select sound and then branches on content type; every branch visits all items,
    /// marks the match selected and the others unselected. In the Part branch, index is compared
    /// with a tank's TankType. The other branches compare it with each item's mIndex.
    /// </summary>
    private void OnSelectTankItem(int index, PartType type)
    {
        AudioManager.instance.Play("select", false);
        if (type == PartType.Part)
        {
            // Walks every tank returned by the manager and finds its item by TankType, so items of
            // tanks not in this list keep their selection flag.
            var tanks = TankManager.instance.GetTanks(true, 1).ToArray();
            if (tanks == null)
            {
                return;
            }
            foreach (var tank in tanks)
            {
                if (tank == null)
                {
                    continue;
                }
                TankItem tankItem = TankItemCtr.TankItemByIndex(tank.TankType);
                if (index == tank.TankType && tankItem != null)
                {
                    tankItem.IsSelected = true;
                    // A missing config returns at once, leaving later items untouched and
                    // mIndexItem unchanged.
                    BlueprintTankBaseInfo cfg = BlueprintTankBaseInfo.ReadConfigItem(tank.TankType);
                    if (cfg == null)
                    {
                        return;
                    }
                    mSelectTank = tankItem;
                    // Display == 1 loads the tank's model and announces the selection; any other
                    // value clears the model with type 0 and shows an alert instead, but the
                    // callback below still runs in both cases.
                    if (cfg.Display == 1)
                    {
                        Notice.OnLoadTankModalByType.Fire(tank.TankType, true);
                        Notice.OnSelectTankChange.Fire(tank.TankType, PartType.Tank, 0);
                    }
                    else
                    {
                        Notice.OnLoadTankModalByType.Fire(0, false);
                        Dialog.Alert("坦克暂时未开放，敬请期待");
                    }
                    if (OnSelectTankCallback != null)
                    {
                        OnSelectTankCallback(tank, type, null);
                    }
                }
                else if (tankItem != null)
                {
                    tankItem.IsSelected = false;
                }
            }
            // Records the handled index, but if the chosen item holds no object both are cleared
            // so the next centring on it is handled again.
            mIndexItem = index;
            if (mSelectTank != null && mSelectTank.Get() == null)
            {
                mSelectTank = null;
                mIndexItem = -1;
            }
        }
        else if (type == PartType.Tank)
        {
            // Garages are only null-checked here; the items themselves come from
            // TankItemCtr.TankItemList and each item's object is cast to Garage.
            Garage[] garages = GarageManager.instance.GetGarages();
            TankItem curitem = TankItemCtr.TankItemByIndex(index);
            if (garages == null || curitem == null)
            {
                return;
            }
            Garage garage = null;
            foreach (TankItem item in TankItemCtr.TankItemList)
            {
                curitem = item;
                if (item == null)
                {
                    continue;
                }
                if (item.mIndex == index)
                {
                    mSelectTank = item;
                    curitem.IsSelected = true;
                    garage = item.Get() as Garage;
                    TankData net = garage.GetNetObject() as TankData;
                    BlueprintTankBaseInfo cfg = garage.GetConfig() as BlueprintTankBaseInfo;
                    if (cfg == null)
                    {
                        return;
                    }
                    // Both branches load the model with the garage's type; only Display == 1 also
                    // fires OnSelectTankChange, otherwise an alert is shown.
                    if (cfg.Display == 1)
                    {
                        Notice.OnLoadTankModalByType.Fire(garage.Type, false);
                        Notice.OnSelectTankChange.Fire(garage.Type, PartType.Tank, 0);
                    }
                    else
                    {
                        Notice.OnLoadTankModalByType.Fire(garage.Type, false);
                        Dialog.Alert("坦克暂时未开放，敬请期待");
                    }
                    if (OnSelectTankCallback != null)
                    {
                        OnSelectTankCallback(garage, type, null);
                    }
                }
                else
                {
                    curitem.IsSelected = false;
                }
            }
        }
        else if (type == PartType.TankSuper)
        {
            // Super garages have no Display check: any matching item whose config is a
            // TimeTankBaseInfo loads its model and fires OnSelectTankChange with PartType.Tank.
            GarageSuper[] superGarages = GarageSuperManager.instance.GetGarages();
            TankItem curitem = TankItemCtr.TankItemByIndex(index);
            if (superGarages == null || curitem == null)
            {
                return;
            }
            GarageSuper superGarage = null;
            foreach (TankItem item in TankItemCtr.TankItemList)
            {
                curitem = item;
                if (item == null)
                {
                    continue;
                }
                if (item.mIndex == index)
                {
                    mSelectTank = item;
                    curitem.IsSelected = true;
                    superGarage = item.Get() as GarageSuper;
                    TimeTankBaseInfo cfg = superGarage.GetConfig() as TimeTankBaseInfo;
                    if (cfg == null)
                    {
                        return;
                    }
                    Notice.OnLoadTankModalByType.Fire(superGarage.Type, false);
                    Notice.OnSelectTankChange.Fire(superGarage.Type, PartType.Tank, 0);
                    if (OnSelectTankCallback != null)
                    {
                        OnSelectTankCallback(superGarage, type, null);
                    }
                }
                else
                {
                    curitem.IsSelected = false;
                }
            }
        }
        else if (type == PartType.Coat)
        {
            // Coats fire OnSelectTankChange with tank type 0 and the coat's type, and pass
            // mCurrentTank (set in UpdateCoatData) to the callback.
            TankItem curitem = null;
            Coat coat = null;
            foreach (TankItem item in TankItemCtr.TankItemList)
            {
                if (item == null)
                {
                    continue;
                }
                curitem = item;
                if (item.mIndex == index)
                {
                    mSelectTank = item;
                    curitem.IsSelected = true;
                    coat = item.Get() as Coat;
                    Notice.OnSelectTankChange.Fire(0, PartType.Coat, coat.Type);
                    if (OnSelectTankCallback != null)
                    {
                        OnSelectTankCallback(coat, type, mCurrentTank);
                    }
                }
                else
                {
                    curitem.IsSelected = false;
                }
            }
        }
        return;
    }
    /// <summary>
    /// Refreshes item contents in place without relayout, selection changes or coroutines; it
    /// indexes TankItemList by array position, so the list must already hold at least
    /// tankData.Length items.
    /// </summary>
    public void UpdateTankDataOnly(Tank[] tankData)
    {
        if (tankData == null)
        {
            return;
        }
        for (int i = 0; i < tankData.Length; i++)
        {
            Tank tank = tankData[i];
            TankItem item = TankItemCtr.TankItemList[i];
            if (item != null)
            {
                item.Set(tank, tank.TankType);
            }
        }
        ToggleSelected.value = true;
    }
    public void UpdateTankData(Tank[] tankData, int currTank)
    {
        if (tankData == null)
        {
            return;
        }
        // Entering Part from another type slides the bottom bar in and clears selection, scroll
        // position and pending coroutines; refreshing the same type keeps the current selection.
        if (mCurrentType != PartType.Part)
        {
            TweenBottom();
            ResetData();
        }
        // Set after ResetData, which clears it, so centring is handled again for the new content.
        bUpateData = true;
        ToggleSelected.value = true;
        mCurrentType = PartType.Part;
        int datalist = tankData.Length;
        // Relayout only when the count changes, so a refresh of the same size reuses the existing
        // items.
        if (datalist != TankItemCtr.Size)
        {
            TankItemCtr.LayoutTankItem(datalist);
        }
        for (int i = 0; i < datalist; i++)
        {
            Tank td = tankData[i];
            TankItem item = null;
            // Guards against a layout that produced fewer items than tanks.
            if (i < TankItemCtr.Size)
            {
                item = TankItemCtr.TankItemList[i];
            }
            if (item != null)
            {
                item.Set(td, td.TankType);
            }
        }
        // Coroutines cannot start on an inactive object, so while hidden the list is filled but no
        // default selection is made.
        if (NGUITools.GetActive(this.gameObject))
        {
            StartCoroutine("onUpdateTankData", currTank);
        }
    }
    /// <summary>
    /// Waits one fixed update before Reposition so the items laid out above are in place before the
    /// selection is reported or made.
    /// </summary>
    IEnumerator onUpdateTankData(int currTank)
    {
        yield return new WaitForFixedUpdate();
        TankItemCtr.Reposition();
        // A kept selection that still holds an object is reported again through the callback;
        // otherwise a default item is chosen.
        if (mSelectTank != null && mSelectTank.Get() != null)
        {
            if (OnSelectTankCallback != null)
            {
                OnSelectTankCallback(mSelectTank.Get() as Tank, PartType.Part, null);
            }
        }
        else
        {
            int tanktype = currTank;
            TankItem tankItem = null;
            // currTank 0 means no requested type: the battling tank is used if it is not a super
            // tank, otherwise tank type 1, and if neither lookup finds a tank the type stays 0.
            if (tanktype == 0)
            {
                Tank tmptank = null;
                if (!TankManager.instance.IsTankSuper(TankManager.instance.BattlingTankType))
                {
                    tmptank = TankManager.instance.GetTankByType(TankManager.instance.BattlingTankType);
                }
                if (tmptank == null)
                {
                    tmptank = TankManager.instance.GetTankByType(1);
                }
                if (tmptank != null)
                {
                    tanktype = tmptank.TankType;
                }
            }
            tankItem = TankItemCtr.TankItemByType(tanktype);
            if (tankItem != null)
            {
                tankItem.OnSelected();
            }
        }
    }
    /// <summary>
    /// Lays out one more item than there are garages, capped by BlueprintTankBaseInfo.Size; 5
    /// garages with a cap of 8 give 6 items, and only the first 5 are filled here.
    /// </summary>
    public void UpdateGarageData(Garage[] garageData, int currGarage)
    {
        if (garageData == null)
        {
            return;
        }
        if (mCurrentType != PartType.Tank)
        {
            TweenBottom();
            ResetData();
        }
        bUpateData = true;
        ToggleSelected.value = true;

        mCurrentType = PartType.Tank;
        int datalist = garageData.Length;
        int listSize = Mathf.Min(datalist + 1, BlueprintTankBaseInfo.Size);
        if (listSize != TankItemCtr.Size)
        {
            TankItemCtr.LayoutTankItem(listSize);
        }
        TankItem item = null;
        for (int i = 0; i < datalist; i++)
        {
            Garage gd = garageData[i];
            item = TankItemCtr.TankItemList[i];
            if (item != null)
            {
                // Garage items take their array position as second argument, which
                // OnSelectTankItem later matches against mIndex.
                item.Set(gd, i);
            }
        }
        if (NGUITools.GetActive(this.gameObject))
        {
            StartCoroutine("onUpdateGarageData", currGarage);
        }
    }
    IEnumerator onUpdateGarageData(int currGarage)
    {
        yield return new WaitForFixedUpdate();
        TankItemCtr.Reposition();
        if (mSelectTank != null && mSelectTank.Get() != null)
        {
            if (OnSelectTankCallback != null)
            {
                OnSelectTankCallback(mSelectTank.Get() as Garage, PartType.Tank, null);
            }
        }
        else
        {
            // Same fallback as onUpdateTankData: battling tank if not super, else type 1.
            int tanktype = currGarage;
            TankItem tankItem = null;
            if (tanktype == 0)
            {
                Tank tmptank = null;
                if (!TankManager.instance.IsTankSuper(TankManager.instance.BattlingTankType))
                {
                    tmptank = TankManager.instance.GetTankByType(TankManager.instance.BattlingTankType);
                }
                if (tmptank == null)
                {
                    tmptank = TankManager.instance.GetTankByType(1);
                }
                if (tmptank != null)
                {
                    tanktype = tmptank.TankType;
                }
            }
            tankItem = TankItemCtr.TankItemByType(tanktype);
            if (tankItem != null)
            {
                tankItem.OnSelected();
            }
        }
    }
    /// <summary>
    /// Unlike the other Update*Data methods, this turns ToggleSelected off and caps the count at
    /// TimeTankBaseInfo.Size, so extra super garages are not shown.
    /// </summary>
    public void UpdateGarageSuperData(GarageSuper[] garageData, int currGarage)
    {
        if (garageData == null)
        {
            return;
        }
        if (mCurrentType != PartType.TankSuper)
        {
            TweenBottom();
            ResetData();
        }
        bUpateData = true;
        ToggleSelected.value = false;
        mCurrentType = PartType.TankSuper;
        int datalist = Mathf.Min(garageData.Length, TimeTankBaseInfo.Size);
        if (datalist != TankItemCtr.Size)
        {
            TankItemCtr.LayoutTankItem(datalist);
        }
        TankItem item = null;
        for (int i = 0; i < datalist; i++)
        {
            GarageSuper gd = garageData[i];
            item = TankItemCtr.TankItemList[i];
            if (item != null)
            {
                item.Set(gd, i);
            }
        }
        if (NGUITools.GetActive(this.gameObject))
        {
            StartCoroutine("onUpdateGarageSuperData", currGarage);
        }
    }
    IEnumerator onUpdateGarageSuperData(int currGarage)
    {
        yield return new WaitForFixedUpdate();
        TankItemCtr.Reposition();
        if (mSelectTank != null && mSelectTank.Get() != null)
        {
            if (OnSelectTankCallback != null)
            {
                OnSelectTankCallback(mSelectTank.Get() as GarageSuper, PartType.TankSuper, null);
            }
        }
        else
        {
            int curitemType = currGarage;
            TankItem tankItem = null;
            // Fallback is the reverse of the non-super one: the battling tank is used only if it
            // is a super tank, otherwise type 101, and the item is found by super type.
            if (curitemType == 0)
            {
                Tank tmptank = null;
                if (TankManager.instance.IsTankSuper(TankManager.instance.BattlingTankType))
                {
                    tmptank = TankManager.instance.GetTankByType(TankManager.instance.BattlingTankType);
                }
                if (tmptank == null)
                {
                    tmptank = TankManager.instance.GetTankByType(101);
                }
                if (tmptank != null)
                {
                    curitemType = tmptank.TankType;
                }
            }
            tankItem = TankItemCtr.TankItemBySuperType(curitemType);
            if (tankItem != null)
            {
                tankItem.OnSelected();
            }
        }
    }
    /// <summary>
    /// Unlike the other Update*Data methods, this selects synchronously with no coroutine, and it
    /// loads the painted tank's model before choosing an item.
    /// </summary>
    public void UpdateCoatData(Coat[] coatData, TankData tank)
    {
        if (coatData == null)
        {
            return;
        }
        if (mCurrentType != PartType.Coat)
        {
            TweenBottom();
            ResetData();
        }
        bUpateData = true;
        ToggleSelected.value = true;
        mCurrentTank = tank;
        mCurrentType = PartType.Coat;
        int datalist = coatData.Length;
        if (datalist != TankItemCtr.Size)
        {
            TankItemCtr.LayoutTankItem(datalist);
        }
        TankItem item = null;
        for (int i = 0; i < datalist; i++)
        {
            Coat ct = coatData[i];
            item = TankItemCtr.TankItemList[i];
            if (item != null)
            {
                item.Set(ct, i);
            }
        }
        Notice.OnLoadTankModalByType.Fire(tank.type, false);
        if (mSelectTank != null && mSelectTank.Get() != null)
        {
            if (OnSelectTankCallback != null)
            {
                OnSelectTankCallback(mSelectTank.Get() as Coat, PartType.Coat, mCurrentTank);
            }
        }
        else
        {
            TankData td = tank;
            int typecoat = 0;
            // Uses the tank's current coating type when it is positive, else 0, and selects the
            // item found for that coat type.
            if (td != null && td.type_curcoating > 0)
            {
                typecoat = td.type_curcoating;
            }
            item = TankItemCtr.TankItemByCoatType(typecoat);
            if (item != null)
            {
                item.OnSelected();
            }
        }
    }
    /// <summary>
    /// Clears selection and content type so the next Update*Data call of any type counts as a
    /// switch, and stops ignoring nothing: bUpateData goes false until new data arrives.
    /// </summary>
    public void ResetData()
    {
        mSelectTank = null;
        mIndexItem = -1;
        mCurrentType = PartType.None;
        bUpateData = false;
        if (mTankPanel)
        {
            // Scrolls the list back to its start; position and clipOffset are reset together so
            // the clip region stays in step with the moved panel.
            Vector3 newPosition = mTankPanel.cachedTransform.localPosition;
            newPosition.x = 0f;
            mTankPanel.cachedTransform.localPosition = newPosition;
            mTankPanel.clipOffset = Vector2.zero;
        }
        // Cancels any pending default-selection coroutine so it cannot select an item from the
        // previous content.
        StopAllCoroutines();
    }
}
