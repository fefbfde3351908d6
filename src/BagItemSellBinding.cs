/*
 * Holds inspector references for the sell panel. These cover the quantity input, the add and minus
 * buttons and the slider, and the item's cost, icon, name and count labels. They also include the
 * sell button.
 */
using UnityEngine;

public class BagItemSellBinding : BindingParams 
{
    [SerializeField]
    private UIInput InputNum;
    [SerializeField]
    private UIButton ButtonAdd;
    [SerializeField]
    private UIButton ButtonMinus;

    [SerializeField]
    private UILabel ItemCost;
    [SerializeField]
    private UISprite ItemIcon;
    [SerializeField]
    private UILabel ItemName;
    [SerializeField]
    private UILabel ItemNum;
    [SerializeField]
    private UIButton ButtonSell;
    [SerializeField]
    private UISlider SliderNum;
}
