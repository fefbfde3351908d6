/*
 * Binding parameters for the season ranking screen: references to its title, condition label,
 * ranked player labels, award items, ranking and match panels, scroll grid, own-rank row and the
 * switch controls between match and ranking.
 */
using UnityEngine;

/// <summary>
/// No logic lives here; every field is a private serialized reference assigned through the Unity
/// inspector.
/// </summary>
public class HegemonyBindingParams : BindingParams
{
    /// <summary>
    ///     赛季争夺榜UI绑定参数
    /// </summary>
    [SerializeField]
    private UISprite Title;      //三界争霸赛赛排行榜标题   

    [SerializeField]
    private UILabel Condition;    //领取赛季排行榜的条件

    [SerializeField]
    private UILabel[] RankPlayer;  //排行榜排名玩家

    [SerializeField]
    private GameObject[] AwardItem;  //奖励物品

    [SerializeField]
    private GameObject RankBorder;   //左右两边的两个边框

    [SerializeField]
    private GameObject RankPanel;   //赛季争夺排行榜界面

    [SerializeField]
    private GameObject MatchPanel;   //赛季争夺比赛界面

    [SerializeField]
    private GameObject MatchButton;  //赛季争夺比赛入口按钮

    [SerializeField]
    private CustomGrid RankGrid;    //排行榜滚动列表

    [SerializeField]
    private GameObject SelfRankItem;  //自己排名条目

    [SerializeField]
    private GameObject MatchState;   //比赛状态

    [SerializeField]
    private GameObject SlicedMatch;   //切磋比赛

    [SerializeField]
    private GameObject SlicedRank;   //切磋排行

    [SerializeField]
    private GameObject SlicedTitle;   //切磋按钮标题
}
