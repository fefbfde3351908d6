/*
 * Holds inspector-assigned function buttons and tip objects for the main interface.
 */
using UnityEngine;

public class MainBindingParams : BindingParams
{
    [SerializeField]
    private UIButton[] ButtonFunc;
    [SerializeField]
    private GameObject[] MainTips;
}
