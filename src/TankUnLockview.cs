/*
 * Shows a tank's part slots and base properties, and points the player at the next part that can
 * be strengthened. Set fills the PartItems and toggles a quality effect, then calls
 * CheckStrenghtPart. That method walks part types from 1 upward, one per PartItem, and sets mType
 * to the first one whose next upgrade the bag can afford, counting maxed parts in iMaxNum on the
 * way. The label and the strengthen button both read mType and iMaxNum: a chosen part fires
 * selection notices, and with none chosen and fewer than four maxed parts a dialog offers shop or
 * battle.
 */
using UnityEngine;
using Oz.Bundle;

//坦克装备图鉴
public class TankUnLockview:BaseUIControl
{

    [SerializeField]
    private TankPartItme[] PartItems;
    [SerializeField]
    private TankBaseProperty TankProperty;


    [SerializeField]
    private UIButton ButtonStrenght;


    [SerializeField]
    private UILabel StrenghtState;

    [SerializeField]
    private GameObject TankLevelEffect;
    

    Tank mTank;
    /// <summary>
    /// Part chosen by the last CheckStrenghtPart; None when no part can be strengthened or the tank
    /// has no blueprint data.
    /// </summary>
    TankPartType mType = TankPartType.None;

    /// <summary>
    /// Count of parts already at GameUtil.TANK_MAX_STRE; 4 or more counts as fully strengthened.
    /// </summary>
    int iMaxNum = 0;

    private void Awake()
    {
        base.Awake();
        EventDelegate.Add(ButtonStrenght.onClick, OnClickStrenghtAction);
    }

    void OnClickStrenghtAction()
    {
        AudioManager.instance.Play("Hub_Click", false);
        // With a part chosen, the click selects that part and fires the special-part notice; with
        // none and iMaxNum under 4 a dialog offers the shop on Ok or battle on Cancel; when all
        // parts are maxed the click only plays the sound.
        if (mType != TankPartType.None)
        {
            Notice.OnSelectTank.Fire((int)mType, PartType.Part);
            Notice.OnSelectSpecialPart.Fire(mType);
        }
        else
        {
            if (iMaxNum < 4)
            {
                Dialog.ShowMessage("强化所需的[00FF00]材料[-]不足,\n可通过以下途径获得",
                    "系统提示",
                    state =>
                    {
                        if (state == DialogState.Cancel)//战斗
                        {
                            Notice.OnSwitchToView.Fire(ViewManager.BATTLE_SEL_VIEW);
                            AudioManager.instance.Play("Hub_Click", false);
                        }
                        else if (state == DialogState.Ok)
                        {
                            Notice.OnShowShopView.Fire(true, 3);
                            AudioManager.instance.Play("Hub_Click", false);
                        }
                    }, "商城", "战斗");
            }
        }
    }

    public void Set(Tank tank)
    {
        mTank = tank;

        // A null tank only clears mTank; missing config or blueprint data returns before iMaxNum
        // is reset, so the label and mType keep their last values.
        if (tank != null)
        {
            BlueprintTankBaseInfo config = tank.GetConfig() as BlueprintTankBaseInfo;
            game_common.net_msg.TankBlueprintData data = tank.GetNetObject() as game_common.net_msg.TankBlueprintData;
            
            if (config == null||data==null)
            {
                return;
            }

           
            // Reset here because CheckStrenghtPart only ever increments it.
            iMaxNum = 0;

            //设置配件
            if (data != null)
            {
                int iOffset = 0;
                // Slot i shows part type i+1, the same order CheckStrenghtPart walks.
                for (int i = 0; i < PartItems.Length; i++)
                {
                    iOffset = i + 1;
                    PartItems[i].Set(data, (TankPartType)(iOffset));
                }               
            }
                       
            Notice.OnSelectTank.Fire(5, PartType.Part);

            game_common.net_msg.TankData mTankData = TankManager.instance.GetTankDataByType(tank.TankType);

            if (mTankData!=null)
            {
                TankProperty.Set(mTankData);

                // Quality above 7 turns the level effect on; a missing tank data entry turns it
                // off.
                if (mTankData.quality > 7)
                {
                    NGUITools.SetActive(TankLevelEffect, true);
                }
                else
                {
                    NGUITools.SetActive(TankLevelEffect, false);
                }
            }
            else
            {
                NGUITools.SetActive(TankLevelEffect, false);
            }
         
            //检查强化部件
            CheckStrenghtPart(tank);

            // MAX wins over a chosen part; otherwise the index names the part through
            // Part.PART_NAME, and 0, which is None, shows the missing-material text.
            int index = (int)mType;
                          
            if (iMaxNum >= 4)
            {
                StrenghtState.text = "强化 MAX";
            }
            else if (index != 0)
            {
                StrenghtState.text = string.Format("可强化部位：{0}", Part.PART_NAME[index]);
            }
            else
            {

                StrenghtState.text = "缺少强化所需的材料";
            }
        }
    }
    
    public  void CheckStrenghtPart(Tank tank)
    {
        // Cleared first, so a null tank or missing blueprint data leaves None.
        mType = TankPartType.None;

        if (tank == null)
        {
            return;
        }

        game_common.net_msg.TankBlueprintData data = tank.GetNetObject() as game_common.net_msg.TankBlueprintData;

        if (data ==null)
        {
            return;
        }
        ConsumeItemConfig mConsumeConfig = null;
        int iItemCost = 0;
        int iItemHas = 0;
        // Each part compares its level with GameUtil.TANK_MAX_STRE: below it, the upgrade row
        // keyed by TankType*100 plus level gives the item and count, and the part qualifies when
        // the bag holds at least that many; at or above it, iMaxNum grows. Tank type 12 at level 3
        // reads key 1203.
        for(int i=0;i<PartItems.Length;i++)
        {
            TankPartType mPartType = (TankPartType)(i + 1);
           
            switch (mPartType)
            {
                case TankPartType.PaoGuan:

                    if (data.level_damage < GameUtil.TANK_MAX_STRE)
                    {
                        UpDamageConfig mLevelConfId = UpDamageConfig.ReadConfigItem(tank.TankType * 100 + data.level_damage);
                       

                        if (mLevelConfId != null)
                        {
                            mConsumeConfig = ConsumeItemConfig.ReadConfigItem(mLevelConfId.RequireItem);
                            iItemCost = mLevelConfId.ItemNum;
                            iItemHas = PlayerData.instance.HasBagItemNum( mLevelConfId.RequireItem);
                            if (iItemCost <= iItemHas)
                            {
                                //是否可以强化 
                                mType = TankPartType.PaoGuan;
                            }
                        }
                    }
                    else
                    {
                        //是否已经最强化
                        iMaxNum++;
                    }
                    break;
                case TankPartType.PaoTa:
                    
                    // The same check as the first case, using the reload level and its own config
                    // table.
                    if (data.level_reload_cd < GameUtil.TANK_MAX_STRE)
                    {
                        UpReloadConfig mLevelConfId = UpReloadConfig.ReadConfigItem(tank.TankType * 100 + data.level_reload_cd);

                        if (mLevelConfId != null)
                        {
                            mConsumeConfig = ConsumeItemConfig.ReadConfigItem(mLevelConfId.RequireItem);
                            iItemCost = mLevelConfId.ItemNum;
                            iItemHas = PlayerData.instance.HasBagItemNum(mLevelConfId.RequireItem);
                            if (iItemCost <= iItemHas)
                            {
                                //是否可以强化 
                                mType = TankPartType.PaoTa;
                            }
                        }
                    }
                    else
                    {
                        //是否已经最强化
                        iMaxNum++;
                    }
                    break;

                case TankPartType.ZhuangJia:
                    
                    // The same check again, using the max-hp level and its table.
                    if (data.level_maxhp < GameUtil.TANK_MAX_STRE)
                    {
                        UpMaxhpConfig mLevelConfId = UpMaxhpConfig.ReadConfigItem(tank.TankType * 100 + data.level_maxhp);
                        
                        if (mLevelConfId != null)
                        {
                            mConsumeConfig = ConsumeItemConfig.ReadConfigItem(mLevelConfId.RequireItem);
                            iItemCost = mLevelConfId.ItemNum;
                            iItemHas = PlayerData.instance.HasBagItemNum(mLevelConfId.RequireItem);
                            if (iItemCost <= iItemHas)
                            {
                                //是否可以强化 
                                mType = TankPartType.ZhuangJia;
                            }
                        }
                    }
                    else
                    {
                        //是否已经最强化
                        iMaxNum++;
                    }
                    break;
                case TankPartType.YingQin:
                    // The same check with the move-speed level and its table.
                    if (data.level_speed_move < GameUtil.TANK_MAX_STRE)
                    {
                        UpSpeedMoveConfig mLevelConfId =UpSpeedMoveConfig.ReadConfigItem(tank.TankType*100+data.level_speed_move);
                       
                        if (mLevelConfId != null)
                        {
                            mConsumeConfig = ConsumeItemConfig.ReadConfigItem(mLevelConfId.RequireItem);
                            iItemCost = mLevelConfId.ItemNum;
                            iItemHas = PlayerData.instance.HasBagItemNum(mLevelConfId.RequireItem);
                            if (iItemCost <= iItemHas)
                            {
                                //是否可以强化 
                                mType = TankPartType.YingQin;
                            }
                        }
                    }
                    else
                    {
                        //是否已经最强化
                        iMaxNum++;
                    }
                    break;
            }

            // The loop stops at the first part that qualifies, so lower part types win and maxed
            // parts after it are not counted.
            if (mType != TankPartType.None)
            {
                break;
            }
        }
    }
}
