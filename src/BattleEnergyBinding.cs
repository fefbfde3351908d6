/*
 * Inspector-wired references for the energy cost label, its animation trigger and the animated
 * object.
 */
using game_common.net_msg;
using UnityEngine;

public class BattleEnergyBinding : BindingParams
{
    [SerializeField]
    private UILabel CostNum;
    [SerializeField]
    private UIPlayAnimation PlayAnimation;
    [SerializeField]
    private GameObject AnimatorObjec;
}
