/*
 * Holds inspector references for the battle medal info window: the parent transform, scroll table,
 * fade window and base UI control.
 */
using UnityEngine;

public class BattleMedalInfoBinding : BindingParams 
{
    [SerializeField]
    private Transform Parent;
    [SerializeField]
    private UITable ScrollTable;
    [SerializeField]
    private OffsetFadeWindow Window;
    [SerializeField]
    private BaseUIControl BaseUI;
}
