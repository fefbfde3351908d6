/*
 * A tab button for one tank, showing an icon built from the tank's current coat and sign. Clicks
 * are passed to the owner's callback, and the IsSelected setter toggles the highlight sprite. Set
 * runs three steps in order, coat, special coat, then sign, and each step may overwrite the sprite
 * left by the one before.
 */
using game_common.net_msg;
using System;
using UnityEngine;

public class TankDeckTab :  UnityEngine.MonoBehaviour
{

    [SerializeField]
    private UIButton ButtonTab = null;
    [SerializeField]
    private GameObject AddSprite = null ;
    [SerializeField]
    private UISprite IconSprite = null;
    [SerializeField]
    private GameObject SelectSprite = null;


    // 回调函数，坦克标签栏按钮  
    public delegate void OnClickDeckTab(TankDeckTab tab);

    /// <summary>
    /// Backing field for the write-only IsSelected property; this class never reads it.
    /// </summary>
    private Boolean bSelcted = false;
    private OnClickDeckTab mClickCallback;

    private void Awake()
    {
        EventDelegate.Add(ButtonTab.onClick, OnClickDeckTabAction);
    }
    public Boolean IsSelected
    {
        set
        {
            bSelcted = value;
            if (bSelcted)
            {
                NGUITools.SetActive(SelectSprite, true);
            }
            else
            {
                NGUITools.SetActive(SelectSprite, false);
            }
        }
    }

    // 设置回调函数  
    public void SetClickTabAction(OnClickDeckTab callback)
    {
        mClickCallback = callback;
    }

    // 点击回调函数  
    private void OnClickDeckTabAction()
    {
        if (mClickCallback != null)
        {
            mClickCallback(this);
        }
    }

    // 设置装备图片  
    public void Set(TankData tank)
    {
        // A null tank leaves the previous icon and add sprite as they were.
        if (tank == null)
            return;

        // tankBaseInfo  
        BlueprintTankBaseInfo tankBaseInfo = BlueprintTankBaseInfo.ReadConfigItem(tank.type);

        Coat coat = CoatManager.instance.GetCoatByType(tank.type_curcoating);
        // Coat type 0 short-circuits before IsSpecial, so the coat is only dereferenced for a
        // nonzero type.
        if (tank.type_curcoating != 0 && !coat.IsSpecial())
        {
            NGUITools.SetActive(AddSprite, false);
            IconSprite.spriteName = "Icon/Coat_" + tank.type_curcoating;
            IconSprite.MakePixelPerfect();
        }
        else
        {
            NGUITools.SetActive(AddSprite, true);
            IconSprite.spriteName = "Icon/Coat_" + 0;
            IconSprite.MakePixelPerfect();
        }

        Coat specialCoat = CoatManager.instance.GetCoatByType(tank.type_curcoating);
        // Together with the block above, any nonzero coat ends up as Coat_<type> with the add
        // sprite hidden, special or not. Coat 0 ends up as Coat_0 with the add sprite shown.
        if (tank.type_curcoating != 0 && specialCoat.IsSpecial())
        {
            NGUITools.SetActive(AddSprite, false);
            IconSprite.spriteName = "Icon/Coat_" + tank.type_curcoating;
            IconSprite.MakePixelPerfect();
        }
        else if (tank.type_curcoating == 0)
        {
            NGUITools.SetActive(AddSprite, true);
            IconSprite.spriteName = "Icon/Coat_" + 0;
            IconSprite.MakePixelPerfect();
        }

        // A nonzero sign overrides the coat icon: coat 5 with sign 3 ends on Sign_3. The else-if
        // tests the coat, so coat 0 with sign 0 ends on Sign_0, and a nonzero coat with sign 0
        // keeps the coat icon.
        if (tank.type_cursign != 0)
        {
            NGUITools.SetActive(AddSprite, false);
            IconSprite.spriteName = "Icon/Sign_" + tank.type_cursign;
            IconSprite.MakePixelPerfect();
        }
        else if (tank.type_curcoating == 0)
        {
            NGUITools.SetActive(AddSprite, true);
            IconSprite.spriteName = "Icon/Sign_" + 0;
            IconSprite.MakePixelPerfect();
        }
    }
}
