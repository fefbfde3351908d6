using UnityEngine;
using SelvaVik.Game.Logic;

/// <summary>
/// Border logic control for the VIP panel; all behaviour comes from the base class.
/// </summary>
public class VIPBorderLogicControl : DynamicBorderLogicBase
{
    public VIPBorderLogicControl() { ; }
}
