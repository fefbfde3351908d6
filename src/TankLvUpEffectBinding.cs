/*
 * Inspector-wired references for the before and after level badges and the level-up animation
 * objects.
 */
using game_common.net_msg;
using UnityEngine;


public class TankLvUpEffectBinding : BindingParams
{
    [SerializeField]
    private UISprite LevelBefore;
    [SerializeField]
    private UISprite LevelAfter;
    [SerializeField]
    private UIPlayAnimation PlayAnimation;
    [SerializeField]
    private GameObject AnimatorObjec;
}
