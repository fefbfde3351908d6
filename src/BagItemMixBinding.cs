/*
 * Holds inspector references for the item mixing panel. These cover the source and result icons,
 * counts and names, and the mix cost. They also cover the add and minus buttons, count label, text
 * input and slider for the mix quantity, and the mix button.
 */
using UnityEngine;

public class BagItemMixBinding : BindingParams 
{
    [SerializeField]
    private UISprite ItemFormIcon;
    [SerializeField]
    private UISprite ItemToIcon;

    [SerializeField]
    private UILabel ItemFormNum;
    [SerializeField]
    private UILabel ItemToNum;

    [SerializeField]
    private UILabel ItemFormName;
    [SerializeField]
    private UILabel ItemToName;
    [SerializeField]
    private UILabel ItemMixCost;

    [SerializeField]
    private UIButton ItemAdd;
    [SerializeField]
    private UIButton ItemMinus;
    [SerializeField]
    private UILabel ItemMixNum;
    [SerializeField]
    private UIButton ButtonMix;

    [SerializeField]
    private UIInput InputNum;
    [SerializeField]
    private UISlider SliderNum; 
}
