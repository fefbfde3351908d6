using UnityEngine;

/// <summary>
/// 玩家信息Item绑定类
/// </summary>
public class PlayerInfoBinding : BindingParams 
{
	/// <summary>
	/// 金币
	/// </summary>
	[SerializeField] private UILabel      Gold;
	/// <summary>
	/// 银币
	/// </summary>
	[SerializeField] private UILabel      Coin;
	/// <summary>
	/// 等级
	/// </summary>
	[SerializeField] private UILabel      Level;
	/// <summary>
	/// 名称
	/// </summary>
	[SerializeField] private UILabel      Name;
	/// <summary>
	/// 战功
	/// </summary>
	[SerializeField] private UILabel      AchieveValue;
	/// <summary>
	/// 等级图标
	/// </summary>
	[SerializeField] private UISprite     Achieve;
	/// <summary>
	/// 头像
	/// </summary>
	[SerializeField] private UISprite     HeadIcon;
	/// <summary>
	/// 能量刻度条
	/// </summary>
	[SerializeField] private UIEnergyProgress Energy;
	/// <summary>
	/// 邮件盒子图标
	/// </summary>
	[SerializeField] private GameObject MailNew;
	/// <summary>
	/// 邮件数量Label
	/// </summary>
	[SerializeField] private UILabel    MailNum;
	/// <summary>
	/// 商店按钮
	/// </summary>
	[SerializeField] private GameObject ButtonShop;
	/// <summary>
	/// 功能返回按钮
	/// </summary>
	[SerializeField] private GameObject ButtonReturn;
	/// <summary>
	/// 显示地图全屏按钮
	/// </summary>
	[SerializeField] private GameObject ButtonFull;
	/// <summary>
	/// 显示能量介绍详细
	/// </summary>
	[SerializeField] private GameObject ButtonEnergy;
	/// <summary>
	/// 打开邮箱按钮
	/// </summary>
	[SerializeField] private GameObject ButtonMail;
	/// <summary>
	/// 主界面商店父面板
	/// </summary>
	[SerializeField] private Transform ShopPanel;
	/// <summary>
	/// 商店光效
	/// </summary>
	[SerializeField] private GameObject ShopShine;
	/// <summary>
	/// 玩家头像边框
	/// </summary>
	[SerializeField] private UISprite HeadBound;
	/// <summary>
	/// vip等级
	/// </summary>
	[SerializeField] private UISprite HeadVIP;

}
