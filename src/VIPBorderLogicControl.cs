using UnityEngine;
using SelvaVik.Game.Logic;

/// <summary>
/// Border logic control for the VIP panel; all behaviour comes from the base class. The scene's
/// values: the VIP screen is view C_VIEW_1, the prefab CommonUI/VIPDynamic with VIPDynamicLogic.
/// </summary>
public class VIPBorderLogicControl : DynamicBorderLogicBase
{
    public VIPBorderLogicControl() { DynamicPrefabName = "VIPDynamic"; DynamicClassType = "VIPDynamicLogic"; ViewIndex = ViewManager.C_VIEW_1; }
}
