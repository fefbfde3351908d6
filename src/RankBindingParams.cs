/*
 * Declares private serialized references to the legion and person panels, their position tweens, a
 * count tip object and two rank label arrays, all filled in through the inspector.
 */
using UnityEngine;

public class RankBindingParams : BindingParams {
    [SerializeField]
    private GameObject LegionPanel;
    [SerializeField]
    private GameObject PersonPanel;
    [SerializeField]
    private TweenPosition PersonTween;
    [SerializeField]
    private TweenPosition LegionTween;
    [SerializeField]
    private GameObject TipCount;
    [SerializeField]
    private UILabel[] playerRankLabel;
    [SerializeField]
    private UILabel[] guildRankLabel;

}
