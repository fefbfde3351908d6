/*
 * Holds inspector references for the backpack panel: the item table, the sell, mix and use
 * buttons, and arrays of tab buttons, tooltip labels and tab toggles.
 */
using UnityEngine;

public class BagpackBindingParams : BindingParams 
{
    [SerializeField]
    private UITable BagTable;

    [SerializeField]
    private UIButton ButtonSell;
    [SerializeField]
    private UIButton ButtonMix;

    [SerializeField]
    private UIButton[] ButtonTabs;
    
    [SerializeField]
    private UILabel[] TextTooltip;

    [SerializeField]
    private UIToggle[] TabToggles;

    [SerializeField]
    private UIButton ButtonUse;
}
