/*
 * Holds inspector-assigned references for the shop prefab: tab toggles and views, gold and coin
 * item rows, and the VIP recharge header with its progress bar and labels. The class declares no
 * logic of its own.
 */
using UnityEngine;

public class ShopBindingParams : BindingParams {
    [SerializeField]
    UIToggle[] ToggleTabs;
    [SerializeField]
    GameObject[] ShopViews;
    [SerializeField]
    ShopItem[] GoldItems;
    [SerializeField]
    ShopItem[] CoinItems;

    [SerializeField]
    GameObject[] Controls;
    [SerializeField]
    UILabel Descrption;


    [SerializeField]
    GameObject[] TabContent;

    [SerializeField]
    UISprite VipPrev;
    [SerializeField]
    UISprite VipNext;
    [SerializeField]
    UILabel RechargeNum;
    [SerializeField]
    UIButton ButtonVip;
    [SerializeField]
    UIProgressBar ProgressExp;
    [SerializeField]
    UIToggle ToggleHeader;

    [SerializeField]
    UILabel TotalRecharge;
    [SerializeField]
    UILabel ProgressValue;

}
