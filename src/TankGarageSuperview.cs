/*
 * An info panel for one tank in the super view. Set looks up the tank by type and fills the base
 * properties, six property rows, the battling toggle, the level effect and the fighting-value
 * label. The detail button slides InfoPanel between x 455 and 285 and stores the state in
 * GarageConst.DetailShow, which TankGarageview reads when it becomes visible. The other buttons
 * switch to the tank view or set this tank as the battling one.
 */
using UnityEngine;
using game_common.net_msg;
using System;

public class TankGarageSuperview : BaseUIControl
{
    [SerializeField]
    private GameObject InfoPanel = null;
    [SerializeField]
    private PropertyItem[] Property = null;
    [SerializeField]
    private UILabel TankGrade = null;

    [SerializeField]
    private TankBaseProperty TankProperty = null;

    [SerializeField]
    private UIButton ButtonDetail = null;
    [SerializeField]
    private UIButton ButtonToTank = null;
    [SerializeField]
    private UIButton ButtonSetBattle = null;
    [SerializeField]
    private UIButton ButtonBattling = null;

    [SerializeField]
    private UIToggle ToggleFight = null;

    [SerializeField]
    private GameObject TankLevelEffect = null;

    // hide member data  
    private int m_iTankType;

    /// <summary>
    /// Starts false and flips on every OnMoveDetailInfo call.
    /// </summary>
    private bool bDetail;

    #region Unity3D函数
    private void Awake()
    {
        base.Awake();
        EventDelegate.Add(ButtonDetail.onClick, OnClickDetailInfo);
        EventDelegate.Add(ButtonToTank.onClick, OnClickGotoTank);
        EventDelegate.Add(ButtonSetBattle.onClick, OnClickSetBattle);
    }

    // 显示详情  
    private void OnClickDetailInfo()
    {
        // The button is mirrored while details are open. DetailShow is written before the move,
        // because OnMoveDetailInfo flips bDetail afterwards.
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
        Vector3 posRecover, posUpdate;

        posRecover = new Vector3(285, 40, 0);       // 坐标  
        posUpdate = new Vector3(455, 40, 0);     // 坐标  
        // When bDetail is true the panel slides from 285 to 455; when it is false it slides from
        // 455 to 285.
        if (bDetail)
        {
            MoveAnimation2D(InfoPanel, 0, 0.3f, posRecover, posUpdate);
        }
        else
        {
            MoveAnimation2D(InfoPanel, 0, 0.3f, posUpdate, posRecover);
        }
        bDetail = !bDetail;
    }

    // 2D UGUI移动动画  
    private void MoveAnimation2D(GameObject kObj, float fTimeStart, float fTimeEnd,
                               Vector3 vMoveFrom, Vector3 vMoveTo)
    {
        // Eased curves run from fTimeStart to fTimeEnd (0 to 0.3 s here) for x and y only; z is
        // not animated.
        AnimationCurve curveX = AnimationCurve.EaseInOut(fTimeStart, vMoveFrom.x, fTimeEnd, vMoveTo.x);
        AnimationCurve curveY = AnimationCurve.EaseInOut(fTimeStart, vMoveFrom.y, fTimeEnd, vMoveTo.y);

        AnimationClip clip = new AnimationClip();
        clip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", curveX);
        clip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", curveY);

        // An Animation component is added on first use and reused after that.
        Animation ani = kObj.GetComponent<Animation>();
        if (ani == null)
        {
            ani = kObj.AddComponent<Animation>();
        }
        ani.AddClip(clip,"MoveInfoAnimation");
        kObj.GetComponent<Animation>().Play("MoveInfoAnimation");
    }

    // go to tank界面  
    private void OnClickGotoTank()
    {
        AudioManager.instance.Play("checkboxf");
        ViewManager.instance.ViewNextState = ViewManager.TANK_VIEW;
        TankUpdater.UpdateTankInfo(-1);
    }

    // 装备坦克出战  
    private void OnClickSetBattle()
    {
        AudioManager.instance.Play("checkboxf");
        TankUpdater.EquipTank(m_iTankType);
    }

    // 设置坦克类型，由外调用 
    public void Set(GarageSuper tank)
    {
        // The type is stored before the lookups, so OnClickSetBattle uses it even if Set returns
        // early.
        m_iTankType = tank.Type;
        // 获取坦克数据源  
        Tank kTank = TankManager.instance.GetTankByType(m_iTankType);
        if (kTank == null)
            return;

        TimeTankBaseInfo timeTankBaseInfo = kTank.GetConfig() as TimeTankBaseInfo;
        if (timeTankBaseInfo == null)
            return;


        NGUITools.SetActive(InfoPanel, true);

        // The level effect shows only for config level 8 and above.
        NGUITools.SetActive(TankLevelEffect, timeTankBaseInfo.Level > 7);

        // TankProperty  
        TankProperty.Set(kTank);

        // set property 
        for (int i = 0; i < 6; i++)
        {
            Property[i].SetProp(m_iTankType, i + 5);
        }

        // 是否出战  
        ToggleFight.value = m_iTankType == TankManager.instance.BattlingTankType;

        // grade set 
        TankGrade.text = String.Format("[Lv{0}]", GameUtil.NumberFormat(timeTankBaseInfo.FightingValue));
    }


    #endregion
}
