/*
 * Holds inspector references for one daily-sign entry. These cover the count, cost and rate
 * labels, the icon, the extra marker and the reward button. They also include the selection light
 * and effect.
 */
using UnityEngine;

public class SignItemBinding : BindingParams 
{
    [SerializeField]
    private UILabel ReNum;
    [SerializeField]
    private UILabel Cost;
    [SerializeField]
    private UISprite Icon;
    [SerializeField]
    private GameObject Extra;
    [SerializeField]
    private UILabel Rate;
	[SerializeField]
	private UIButton RewardButton;
    [SerializeField]
    private GameObject SelectLight;
    [SerializeField]
    private GameObject SelectEffect;
}
