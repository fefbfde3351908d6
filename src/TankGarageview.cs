/*
 * The garage panel for one tank. Set(Garage) fills the tank view: properties, the decorative coat
 * slot, the battling toggle and the fighting value. Set(Garage, Coat) switches the toggle for the
 * coat view and passes the coat to TimeBuyer. The detail panel slides between x 455 (closed) and
 * 285 (open); its state is shared through GarageConst.DetailShow and restored without animation
 * whenever the view becomes visible. The buttons lead to the part and super views or equip the
 * current tank for battle.
 */
using game_common.net_msg;
using UnityEngine;
using SelvaVik.Client;
using System;

public class TankGarageview : BaseUIControl
{
    public enum GarageView
    {
        TankView = 1,
        CoatView = 2,
    }

    [SerializeField]
    private TankBaseProperty TankProperty = null;
    [SerializeField]
    private UIButton ButtonToPart = null;
    [SerializeField]
    private UIButton ButtonFightTank = null;
    [SerializeField]
    private UIButton ButtonToTankSuper = null;      // 跳转到坦克超级页面的按钮  

    [SerializeField]
    private TankDecorative Decorative = null;

    [SerializeField]
    private UIToggle ToggleControl = null;

    [SerializeField]
    private UIToggle ToggleFight = null;

    [SerializeField]
    private TimeBuyUpdater TimeBuyer = null;

    [SerializeField]
    private PropertyItem[] Property = null;

    [SerializeField]
    private GameObject InfoPanel = null;

    [SerializeField]
    private UIButton ButtonDetail = null;

    [SerializeField]
    private UILabel TankGrade = null;

    [SerializeField]
    private GameObject TankLevelEffect = null;

    private Garage mGarage;
    private GarageView mViewType;

    /// <summary>
    /// False means the panel sits at x 455 (closed); true means x 285 (open).
    /// </summary>
    private bool bDetail = false;

    #region Unity3D函数
    private void Awake()
    {
        base.Awake();
        EventDelegate.Add(ButtonToPart.onClick, OnClickGotoPartAction);
        EventDelegate.Add(ButtonFightTank.onClick, OnClickEquipTankAction);
        EventDelegate.Add(ButtonDetail.onClick, OnClickDetailInfo);
        EventDelegate.Add(ButtonToTankSuper.onClick, onClickGotoTankSuper);      
    }

    // 显示详情  
    private void OnClickDetailInfo()
    {
        // The button is mirrored while details are open. DetailShow is written before
        // OnMoveDetailInfo flips bDetail.
        if (bDetail)
        {
            ButtonDetail.transform.localScale = Vector3.one;
        }
        else
        {
            ButtonDetail.transform.localScale = new Vector3(-1, 1, 1);
        }
        GarageConst.DetailShow = !bDetail;
        OnMoveDetailInfo();
        AudioManager.instance.Play("click");
    }

    // 移动详细信息图片  
    private void OnMoveDetailInfo()
    {
        Vector3 moveFrom, moveTo;


        // With bDetail false the panel moves from 455 to 285 (opening); with bDetail true it moves
        // from 285 to 455 (closing).
        moveTo = new Vector3(285, 40, 0);       // 实据中转坐标  
        moveFrom = new Vector3(455, 40, 0);     // 坐标  
        if (bDetail)
        {
            moveFrom = new Vector3(285, 40, 0);       // 实据中转坐标  
            moveTo = new Vector3(455, 40, 0);     // 坐标  
        }

        OnMoveAnimation(moveFrom, moveTo);
        bDetail = !bDetail;
    }

    /// <summary>
    /// On becoming visible, the panel snaps to the DetailShow position with no animation, so the
    /// open state carries over between views. Hiding does nothing.
    /// </summary>
    protected override void VisiableChange(bool value)
    {
        if (value == true)
        {
            if (!GarageConst.DetailShow)
            {
                bDetail = GarageConst.DetailShow;
                InfoPanel.transform.localPosition = new Vector3(455, 40, 0);     // 坐标
                ButtonDetail.transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                bDetail = GarageConst.DetailShow;
                InfoPanel.transform.localPosition = new Vector3(285, 40, 0);     // 坐标
                ButtonDetail.transform.localScale = new Vector3(-1, 1, 1);
            }
        }
    }

    // 重置这个试图，以便下次打开显示 
    private void ResetView()
    {
        // Forcing bDetail to true makes OnMoveDetailInfo slide the panel to 455 and leave bDetail
        // false. DetailShow is not changed here.
        bDetail = true;
        ButtonDetail.transform.localScale = Vector3.one;
        OnMoveDetailInfo();
    }

    // 使用动画的才插值更改位置  
    private void OnMoveAnimation(Vector3 vMoveFrom, Vector3 vMoveTo)
    {
        // A new clip is built on every call, with eased 0.3 s curves for x and y.
        AnimationClip clip = new AnimationClip();
        clip.ClearCurves();

        float time1 = 0.0f;
        float time2 = 0.3f;
        float time = 0.3f;
        AnimationCurve curveX = AnimationCurve.EaseInOut(time1, vMoveFrom.x, time, vMoveTo.x);
        AnimationCurve curveY = AnimationCurve.EaseInOut(time1, vMoveFrom.y, time, vMoveTo.y);

        clip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", curveX);
        clip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", curveY);

        Animation ani = InfoPanel.GetComponent<Animation>();
        if (ani == null)
        {
            ani = InfoPanel.AddComponent<Animation>();
        }
        ani.AddClip(clip, "MoveInfoAnimation");
        InfoPanel.GetComponent<Animation>().Play("MoveInfoAnimation");
    }

    // 跳转到坦克零件页面  
    void OnClickGotoPartAction()
    {
        AudioManager.instance.Play("checkboxf");
        ViewManager.instance.ViewNextState = ViewManager.PART_VIEW;
        TankUpdater.UpdateBlueprintInfo(-1);
    }

    // 装备坦克的点击回调  
    void OnClickEquipTankAction()
    {
        // Acts only after Set(Garage) has stored a garage. The waiting dialog is shown before the
        // equip request.
        if (mGarage != null)
        {
            Dialog.ShowWaiting(string.Empty, 10);
            AudioManager.instance.Play("checkboxf");
            TankUpdater.EquipTank(mGarage.Type);
        }
    }

    // 跳转到坦克超级页面  
    void onClickGotoTankSuper()
    {
        AudioManager.instance.Play("checkboxf");
        ViewManager.instance.ViewNextState = ViewManager.TANK_SUPER_VIEW;
        // The unlock info is requested before the tank info.
        TankUpdater.UpdateTankUnlockInfo();
        TankUpdater.UpdateTankInfo(-1);
    }

    // 设置数据源是Garage  
    public void Set(Garage garage)
    {
        mViewType = GarageView.TankView;
        mGarage = garage;

        // The view is filled only when both the garage and the player info exist; otherwise only
        // mViewType and mGarage change.
        if (mGarage != null && PlayerData.instance.playerInfo != null)
        {
            // 切换滑动按钮{小球必须在左边，object显示}  
            ToggleControl.value = true;


            int carType = garage.Type;
            // 获取坦克数据源  
            TankData tankData = TankManager.instance.GetTankDataByType(carType);
            if (tankData != null)
            {
                // The panel is made visible before it is filled.
                if (!IsVisiable)
                {
                    Visiable();
                }
                // TankProperty  
                TankProperty.Set(tankData);

                // Uses the tank's quality here, while TankGarageSuperview uses the config level;
                // both show the effect above 7.
                if (tankData.quality > 7)
                {
                    NGUITools.SetActive(TankLevelEffect, true);
                }
                else
                {
                    NGUITools.SetActive(TankLevelEffect, false);
                }

                // Decorative coat  
                Decorative.Set(tankData);

                // 坦克是否装备参战  
                if (carType == TankManager.instance.BattlingTankType)
                {
                    ToggleFight.value = true;
                }
                else
                {
                    ToggleFight.value = false;
                }

                // set property 
                for (int i = 0; i < 6; i++)
                {
                    Property[i].SetProp(carType, i + 5);
                }

                // grade set 
                TankGrade.text = String.Format("[Lv{0}]", GameUtil.NumberFormat((BlueprintTankBaseInfo.ReadConfigItem(carType)).FightingValue));
            }
        }
    }

    // view's data sources reference coat instance  
    public void Set(Garage garage, Coat coat)
    {
        // This overload does not update mGarage, so the equip button keeps acting on the garage
        // from the last Set(Garage). garage must not be null.
        mViewType = GarageView.TankView;

        // 切换滑动按钮{小球必须在左边，object显示}  
        ToggleControl.value = false;

        int carType = garage.Type;
        // 获取坦克数据源  
        TankData tankData = TankManager.instance.GetTankDataByType(carType);
        if (tankData != null)
        {
            // TankProperty  
            TankProperty.Set(tankData);

            // Decorative coat  
            Decorative.Set(tankData);

            // set purchase times updaater  
            TimeBuyer.Set(coat, tankData);
        }
    }
    #endregion
}
