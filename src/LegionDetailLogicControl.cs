/*
 * Opens the guild detail view for a guild chosen by name. Any code can invoke the static
 * onClickLegionRankItem delegate; this instance, subscribed in Start, then sends a guild data
 * request and marks LEGION_DETAIL_VIEW as the next view. The response handler builds and fills the
 * detail view.
 */
using UnityEngine;
using SelvaVik.Client;
using ProtoBuf.Net;
using game_common.net_msg;
/// <summary>
/// 公会客户端数据逻辑处理类
/// </summary>
public class LegionDetailLogicControl : BaseUIControl
{
	public delegate void ClickLegionRankItem(string name);
	/// <summary>
	/// Static, so the subscription has to be removed in OnDestroy to drop the delegate's reference
	/// to a destroyed instance.
	/// </summary>
	public static ClickLegionRankItem onClickLegionRankItem;

	[SerializeField] private GameObject RootPanel;
	private LegionDetailVewControl mLegionDetailViewControl;

	void Start()
	{
		ZalveLor.instance.AddMessageListener<MsgResponseGuildData>(OnResponseGuildData);
		onClickLegionRankItem += OnClickLegionRankItem;
	}

	void OnDestroy()
	{
		onClickLegionRankItem -= OnClickLegionRankItem;
		ZalveLor.instance.RemoveMessageListener<MsgResponseGuildData>(OnResponseGuildData);
	}

	public override void UpdateView (int view)
	{
		if(view == ViewManager.LEGION_DETAIL_VIEW)
		{
			Visiable();
		}else
		{
			UnVisiable();
		}
	}

	//rank quest guild
	void OnClickLegionRankItem (string name)
	{
		Dialog.ShowWaiting(string.Empty, 10f);
		MsgRequestGuildData msg = new MsgRequestGuildData();
		msg.name = name;
		ZalveLor.instance.SendMsg(msg);
		ViewManager.instance.ViewNextState = ViewManager.LEGION_DETAIL_VIEW;
	}

	/// <summary>
	/// 公会客户端响应
	/// 获取更新公会数据.
	/// </summary>
	/// <param name="msg">Message.</param>
	/// <param name="target">Target.</param>
	void OnResponseGuildData(Msg msg, MsgRouter target)
	{
		MsgResponseGuildData response = msg as MsgResponseGuildData;
		if(response == null) return ;
		// Responses are ignored unless the pending view is still LEGION_DETAIL_VIEW. The view is
		// created once under RootPanel and then reused.
		if ( ViewManager.instance.ViewNextState == ViewManager.LEGION_DETAIL_VIEW)
		{
			if(mLegionDetailViewControl == null)
			{
				GameObject obj = NGUITools.AddChild(RootPanel,PrefabPool.instance.GetPrefabByKeyName("CommonUI/LegionDetail"));
				mLegionDetailViewControl = obj.GetComponent<LegionDetailVewControl>();
				GameUtil.RefreshShader(obj);
			}
			Notice.OnSwitchToView.Fire(ViewManager.LEGION_DETAIL_VIEW);
			mLegionDetailViewControl.Set(response.guild);
		}
	}
}
