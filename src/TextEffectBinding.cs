/*
 * Inspector-wired references for a text effect's item icon, text label and animation objects.
 */
using game_common.net_msg;
using UnityEngine;


public class TextEffectBinding : BindingParams
{
    [SerializeField]
    private UISprite ItemIcon;
    [SerializeField]
    private UILabel ItemText;
    [SerializeField]
    private UIPlayAnimation PlayAnimation;
    [SerializeField]
    private GameObject AnimatorObjec;
}
