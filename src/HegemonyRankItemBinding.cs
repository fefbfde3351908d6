/*
 * Holds inspector-assigned NGUI sprites, labels and a click target for one hegemony rank row, with
 * no logic of its own.
 */
using UnityEngine;

/// <summary>
/// 霸主赛项Item列表元素绑定类
/// </summary>
public class HegemonyRankItemBinding : BindingParams 
{
	[SerializeField] private UISprite	  RankIcon;
	[SerializeField] private UILabel	  RankText;
	[SerializeField] private UISprite	  Level;
	[SerializeField] private UILabel      Name;
	[SerializeField] private UILabel      Victory;
	[SerializeField] private UILabel      DestroyTimes;
	[SerializeField] private UILabel      Score;
	[SerializeField] private GameObject   ClickObje;
}
