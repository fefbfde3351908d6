/*
 * Shows a tank's special-coat slot in the garage, and its button opens the coat view for that
 * tank. Set uses the equipped coat if it is special; otherwise it takes the first owned special
 * coat found in the tank's timed coats. It then either shows that coat's icon with an equipped or
 * unequipped badge, or shows only the add icon.
 */
using game_common.net_msg;
using UnityEngine;

public class TankDecorative : UnityEngine.MonoBehaviour
{
    [SerializeField]
    private GameObject AddIcon = null;
    [SerializeField]
    private UISprite CoatIcon = null;
    [SerializeField]
    private UISprite EquipIcon = null;
    [SerializeField]
    private UIButton ButtonEquip = null;

    // base data  
    private TankData mTankData;
    /// <summary>
    /// The coat currently on the tank, looked up in Set. It may be null.
    /// </summary>
    private Coat mCoat;

    #region Unity3D函数
    private void Awake()
    {
        EventDelegate.Add(ButtonEquip.onClick, OnClickGotoCoatView);
    }

    // 点击，去涂装装备界面  
    private void OnClickGotoCoatView()
    {
        AudioManager.instance.Play("checkboxf");
        // When the coat view is already open, only the click sound plays. Otherwise the next view
        // state is set before the tank info request, and mTankData must already have been set by
        // Set.
        if (GarageConst.garageView == GarageConst.ViewType.COATVIEW)
        {
            return;
        }
        ViewManager.instance.ViewNextState = ViewManager.COAT_VIEW;
        TankUpdater.UpdateTankInfo(mTankData.type);
    }

    // 设置数据源，由外面调用 
    public void Set(TankData tank)
    {
        mTankData = tank;
        if (mTankData != null)
        {
            Coat currentSpecial = null;
            mCoat = CoatManager.instance.GetCoatByType(tank.type_curcoating);
            // If the equipped coat is missing or not special, the first owned special coat in
            // time_coats wins, so the list order decides the result when several qualify.
            if (mCoat == null || mCoat.IsSpecial() == false)      // 说明不是特殊涂装  
            {
                // 获得当前坦克,所拥有的特殊涂装  
                foreach (TimeData timeData in mTankData.time_coats)
                {
                    if (timeData == null)
                        continue;
                    Coat temp = CoatManager.instance.GetCoatByType(timeData.type);
                    if (temp.IsSpecial() && temp.IsOwned(tank))        // 如果是特殊涂装，并且拥有了该涂装，跳出循环  
                    {
                        currentSpecial = temp;
                        break;
                    }
                }
            }
            else
            {
                currentSpecial = mCoat;
            }

            // 设置图片源  
            if (currentSpecial != null && currentSpecial.Type > 0)
            {
                NGUITools.SetActive(CoatIcon.gameObject, true);
                NGUITools.SetActive(AddIcon, false);
                NGUITools.SetActive(EquipIcon.gameObject, true);
                CoatIcon.atlas = currentSpecial.Atlas;
                CoatIcon.spriteName = "Icon/Coat_" + currentSpecial.Type;
                // ZhuanShu2 is used when the special coat is equipped on this tank, and ZhuanShu1
                // when it is not.
                if (currentSpecial.IsEquipInTank(tank))
                {
                    EquipIcon.spriteName = "Tank/ZhuanShu2";
                }
                else
                {
                    EquipIcon.spriteName = "Tank/ZhuanShu1";
                }

            }
            else
            {
                // With no special coat, the icons are hidden and the badge is reset, so the next
                // special coat that shows starts from the unequipped sprite.
                NGUITools.SetActive(CoatIcon.gameObject, false);
                NGUITools.SetActive(AddIcon, true);
                NGUITools.SetActive(EquipIcon.gameObject, false);
                EquipIcon.spriteName = "Tank/ZhuanShu1";
            }
        }
    }

    #endregion
}
