/*
 * Shows a guild's details and a sorted member list, and lets a player without a guild ask to join
 * it. Set stores the guild data, fills the header through LegionDetailView, sorts the members with
 * SortFunc and makes sure there is one row per member. It then fills the rows in order and
 * repositions the table one fixed update later. Join responses arrive through a listener that
 * Awake registers and OnDestroy removes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LegionDetailVewControl : BaseUIControl
{
	[SerializeField] private UITable TableGrid;
	[SerializeField] private GameObject MemberItem;
	[SerializeField] private UIScrollView ScrollView;
	[SerializeField] private LegionDetailView DetailView;
	[SerializeField] private UIButton JoinGuildButton;

	private game_common.net_msg.GuildData mGuildData;
	private game_common.net_msg.GuildMember[] mMemberList;
	private BetterList<LegionDetailItem> mMemberItems;
	private Transform mParent;

	void Awake()
	{
		base.Awake();
		mParent = TableGrid.transform;
		// The template row stays hidden, and each clone is activated when it is created.
		NGUITools.SetActive(MemberItem,false);
		SelvaVik.Client.ZalveLor.instance.AddMessageListener<game_common.net_msg.MsgResponseJoinGuild>(OnResponseJoinGuild);
	}

	void OnDestroy()
	{
		SelvaVik.Client.ZalveLor.instance.RemoveMessageListener<game_common.net_msg.MsgResponseJoinGuild>(OnResponseJoinGuild);
	}

	/// <summary>
	/// Orders online members first, then the president, then higher guild_level, viplevel,
	/// fighting_capacity, contribution, level, score and offline_time, with ascending playerid as
	/// the last tie-break. For two online non-president members with guild_level 3 and 1, the
	/// level-3 member sorts first.
	/// </summary>
	int SortFunc(game_common.net_msg.GuildMember left,game_common.net_msg.GuildMember right)
	{
		if(left.offline_time == 0 && right.offline_time > 0) return -1;
		if(left.offline_time > 0 && right.offline_time == 0) return 1;
		if(left.playerid == mGuildData.president) return -1;
		if(right.playerid == mGuildData.president) return 1;
		if(left.guild_level > right.guild_level) return -1;
		if(left.guild_level < right.guild_level) return 1;
		if(left.viplevel > right.viplevel) return -1;
		if(left.viplevel < right.viplevel) return 1;
		if(left.fighting_capacity > right.fighting_capacity) return -1;
		if(left.fighting_capacity < right.fighting_capacity) return 1;
		if(left.contribution > right.contribution) return -1;
		if(left.contribution < right.contribution) return 1;
		if(left.level > right.level) return -1;
		if(left.level < right.level) return 1;
		if(left.score > right.score) return -1;
		if(left.score < right.score) return 1;
		if(left.offline_time > right.offline_time) return -1;
		if(left.offline_time < right.offline_time) return 1;
		return left.playerid.CompareTo(right.playerid);
	}

	public void Set(game_common.net_msg.GuildData guildData)
	{
		mGuildData = guildData;
		if(mGuildData == null) return ;
		
		// The join button shows only when the local player has no guild name.
		JoinGuildButton.gameObject.SetActive(string.IsNullOrEmpty(PlayerData.instance.playerInfo.guild_name));
		
		DetailView.Set(guildData);
		//成员排序
		mMemberList = guildData.member.ToArray();
		BetterList<game_common.net_msg.GuildMember> list = new BetterList<game_common.net_msg.GuildMember>();
		list.AddRange(mMemberList);
		list.Sort(SortFunc);
		mMemberList = list.ToArray();
		OnCheckMemberItem(mMemberList);
		int i = 0;
		LegionDetailItem item = null;
		foreach(game_common.net_msg.GuildMember member in mMemberList)
		{
			// There is a row for every member here, because OnCheckMemberItem has just made the
			// row count equal the member count.
			item = mMemberItems[i];
			item.SetData(member);
			i++;
		}
		StartCoroutine(StartReposition());
	
	}

	IEnumerator StartReposition()
	{
		// Waits one fixed update after the rows are filled before the table repositions them.
		yield return new WaitForFixedUpdate();
		TableGrid.repositionNow = true;
	}

	private void OnCheckMemberItem(game_common.net_msg.GuildMember[] members)
	{
		if(mMemberItems == null)
		{
			mMemberItems = new BetterList<LegionDetailItem>();
		}
		int num = members.Length;
		int count = mMemberItems.size;
		LegionDetailItem lItem = null;
		// Rows are rebuilt only when the count changes. With 5 rows and 6 members, all 5 are
		// destroyed and 6 new ones are created; an equal count reuses the existing rows.
		if(num != count)
		{
			for(int i = count - 1; i >= 0; --i)
			{
				lItem = mMemberItems.Pop();
				Destroy(lItem.cacheGameObject);
			}
			ScrollView.ResetPosition();

			for(int i = 0 ; i < num; i ++)
			{
				GameObject obj = Instantiate(MemberItem) as GameObject;
				obj.name = "MemberItem"+i;
				obj.SetActive(true);
				lItem = obj.GetComponent<LegionDetailItem>();
				lItem.cacheTransform.parent = mParent;
				lItem.cacheTransform.localPosition = Vector3.zero;
				lItem.cacheTransform.localRotation = Quaternion.identity;
				lItem.cacheTransform.localScale = Vector3.one;
				mMemberItems.Add(lItem);
			}
		}
	}

	public void OnClickJoinGuild()
	{
		if( ! string.IsNullOrEmpty(PlayerData.instance.playerInfo.guild_name))
			return ; 
		
		SelvaVik.Client.ZalveLor client = SelvaVik.Client.ZalveLor.instance;
		game_common.net_msg.MsgRequestJoinGuild msg = new game_common.net_msg.MsgRequestJoinGuild();
		msg.name = mGuildData.name;
		client.SendMsg(msg);
		// The requested guild name is stored in LocalGuildInfo before the wait dialog appears.
		LocalGuildInfo.instance.ApplyGuildName = mGuildData.name;
		Dialog.ShowWaiting(string.Empty, 10f);
	}

	public void OnResponseJoinGuild(ProtoBuf.Net.Msg msg,ProtoBuf.Net.MsgRouter target)
	{
		game_common.net_msg.MsgResponseJoinGuild response = msg as game_common.net_msg.MsgResponseJoinGuild;
		if(response == null) return ;
		
		// An empty fail_reason counts as success and hides the join button; a failure leaves the
		// button visible.
		if(string.IsNullOrEmpty(response.fail_reason))
		{
			JoinGuildButton.gameObject.SetActive(false);
		}
	}
}
