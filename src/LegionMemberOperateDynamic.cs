/*
 * Fills an action panel for one other guild member, with actions for profile lookup, adding or
 * removing a friend, kicking, and appointing or relieving a deputy. SetData fills the labels and
 * chooses the visible buttons from the local player's rank, then sizes the border to the number of
 * visible rows. Clicks send requests through ZalveLor. The three response listeners registered in
 * Awake update the friend and appoint labels when a reply concerns the shown member. mMember is
 * set only by SetData, so clicks and responses expect SetData to have accepted a member first.
 */
using UnityEngine;
using SelvaVik.Client;
using game_common.net_msg;
using ProtoBuf.Net;

public class LegionMemberOperateDynamic : MonoBehaviour
{
	[SerializeField]
	UILabel Name;
	[SerializeField]
	UILabel Level;
	[SerializeField]
	UILabel LegionName;
	[SerializeField]
	UILabel LineState;
	[SerializeField]
	UILabel Appoint;
	[SerializeField]
	UILabel AddFriend;
	[SerializeField]
	UIButton Button1;
	[SerializeField]
	UIButton Button2;
	[SerializeField]
	UIButton Button3;
	[SerializeField]
	UIButton Button4;
	[SerializeField]
	UISprite Border;
	[SerializeField]
	UISprite HeadVip;
	[SerializeField]
	UISprite HeadBound;
	[SerializeField]
	UISprite Head;
	
	/// <summary>
	/// Whether the shown member is a deputy; the set-member response uses the old value to choose
	/// the appoint button's tint.
	/// </summary>
	private bool mIsDeputy = false;
	private GuildMember mMember;
	void Awake()
	{
		ZalveLor.instance.AddMessageListener<MsgResponseAddFriend>(OnResponseAddFriend);
		ZalveLor.instance.AddMessageListener<MsgResponseRemoveFriend>(OnResponseRemoveFriend);
		ZalveLor.instance.AddMessageListener<MsgResponseSetGuildMember>(OnResponseSetGuildMember);
		
		// Button1 to Button4 map to player info, friend toggle, kick and appoint.
		Button1.onClick.Add(new EventDelegate(OnClickPlayerInfo));
		Button2.onClick.Add(new EventDelegate(OnClickAddFriend));
		Button3.onClick.Add(new EventDelegate(OnClickDropout));
		Button4.onClick.Add(new EventDelegate(OnClickAppoint));
	}
	
	void OnClickPlayerInfo()
	{
		Dialog.ShowWaiting(string.Empty,10f);
		AudioManager.instance.Play("checkboxf",false);
		
		// Sets the next view to player info before requesting the member's summary; the panel
		// closes without waiting for the reply.
		ViewManager.instance.ViewNextState = ViewManager.PLAYER_INFO_VIEW;
		
		MsgRequestFriendSummary msg=new MsgRequestFriendSummary();
		msg.playerid=mMember.playerid;
		ZalveLor.instance.SendMsg(msg);
		
		Dialog.CloseWindow(gameObject,DialogState.Cancel);			
	}
	
	void OnClickAddFriend()
	{
		// A null IsFollow result means the member is not followed, so the click adds; anything
		// else removes.
		if(FriendsManager.instance.IsFollow(mMember.playerid) == null)
		{
			FriendsManager.OnRequestAddFriend(mMember.playerid);
		}
		else
		{
			FriendsManager.OnRequestRemoveFriend(mMember.playerid);
		}
	}
	
	void OnClickDropout()
	{
		Dialog.ShowMessage(string.Format(StringUtil.SURE_TO_DROP_OUT_OTHER,mMember.name),"系统提示",delegate(DialogState state) {
			if(state == DialogState.Ok)
			{
				Dialog.ShowWaiting(string.Empty,10f);
				AudioManager.instance.Play("checkboxf",false);
				
				MsgRequestSetGuildMember message=new MsgRequestSetGuildMember();
				message.member = mMember;
				// kick = 1 turns this set-member request into a removal of the member.
				message.kick = 1;
				ZalveLor.instance.SendMsg(message);
			}
			else
			{
				// On cancel this panel is shown again.
				Dialog.ShowWindow(gameObject,false,true,DialogFadeType.FromCenter);
			}
		},"确定","取消");
	}
	
	void OnClickAppoint()
	{
		var guildInfo = LocalGuildInfo.instance;
		
		if(guildInfo == null)
		{
			return;
		}

		Dialog.ShowWaiting(string.Empty,10f);
		AudioManager.instance.Play("checkboxf",false);
				
		// A current deputy is relieved by sending guild_level 0; anyone else is appointed with 99.
		if(guildInfo.Deputy1 != null && (mMember.playerid == guildInfo.Deputy1.playerid))
		{
			// The stored member object is modified in place before it is sent.
			mMember.guild_level = 0;
			
			MsgRequestSetGuildMember message=new MsgRequestSetGuildMember();
			message.member = mMember;
			ZalveLor.instance.SendMsg(message);	
			
			Dialog.Alert(string.Format(StringUtil.RELEIVED_MSG,mMember.name));
		}
		else if(guildInfo.Deputy2 != null && (mMember.playerid == guildInfo.Deputy2.playerid))
		{
			mMember.guild_level = 0;
			
			MsgRequestSetGuildMember message=new MsgRequestSetGuildMember();
			message.member = mMember;
			ZalveLor.instance.SendMsg(message);	
			
			Dialog.Alert(string.Format(StringUtil.RELEIVED_MSG,mMember.name));
		}
		else if(guildInfo.Deputy1 == null || guildInfo.Deputy2 == null)
		{
			mMember.guild_level = 99;
			
			MsgRequestSetGuildMember message=new MsgRequestSetGuildMember();
			message.member = mMember;
			ZalveLor.instance.SendMsg(message);	
			
			Dialog.Alert(string.Format(StringUtil.APPOINT_MSG,mMember.name));
		}
	}
	
	public void SetData(object kData)
	{
		GuildMember member = kData as GuildMember;
		
		if(member == null) return;
		
		LocalGuildInfo kGuildInfo = LocalGuildInfo.instance;
		
		if(kGuildInfo == null) return;
		
		// The local player's own entry is rejected and leaves the panel unfilled.
		if(member.playerid == PlayerData.instance.playerId) return;
		
		mMember = member;
		
		// Height counts button rows: 2 base (info and friend), +2 for the president (kick and
		// appoint), +1 when a level-99 viewer can kick.
		int Height = 2;
		
		if(kGuildInfo.LocalGuildData.president == PlayerData.instance.playerId)
		{
			Height += 2;
			
			NGUITools.SetActive(Button4.gameObject,true);
			NGUITools.SetActive(Button3.gameObject,true);
			
			if(kGuildInfo.Deputy1 != null && kGuildInfo.Deputy1.playerid == mMember.playerid)
			{
				mIsDeputy = true;
				
				Appoint.text = "卸任副团长";
			}
			else if(kGuildInfo.Deputy2 != null && kGuildInfo.Deputy2.playerid == mMember.playerid)
			{
				mIsDeputy = true;
				
				Appoint.text = "卸任副团长";
			}
			else
			{
				mIsDeputy = false;
				
				Appoint.text = "任命副团长";
				
				// With both deputy slots filled the appoint button is tinted black, otherwise
				// white.
				if(kGuildInfo.Deputy1 != null && kGuildInfo.Deputy2 != null)
				{
					NGUITools.ApplySpriteColor(Button4.gameObject,Color.black);
				}
				else
				{
					NGUITools.ApplySpriteColor(Button4.gameObject,Color.white);
				}
			}
		}
		else
		{
			NGUITools.SetActive(Button4.gameObject,false);
			
			// For non-presidents only a level-99 viewer may kick, and only members whose level is
			// neither 99 nor 100; appoint is always hidden.
			if(LocalGuildInfo.instance.SelfInGuile.guild_level == 99)
			{
				if(mMember.guild_level == 99 || mMember.guild_level == 100)
				{
					NGUITools.SetActive(Button3.gameObject,false);
				}
				else
				{
					Height ++;
					
					NGUITools.SetActive(Button3.gameObject,true);
				}
			}
			else
			{
				NGUITools.SetActive(Button3.gameObject,false);
			}
		}
		
		if(FriendsManager.instance.IsFollow(mMember.playerid) == null)
		{
			AddFriend.text = "添加好友";
		}
		else
		{
			AddFriend.text = "移除好友";			
		}

		Name.text = mMember.name;
		
		Level.text = string.Format("Lv{0}",mMember.level);
		
		LegionName.text = PlayerData.instance.playerInfo.guild_name;
		
		// Any positive offline_time selects PLAYER_STATE[0]; zero selects PLAYER_STATE[1].
		if(mMember.offline_time > 0)
		{
			LineState.text = StringUtil.PLAYER_STATE[0];
		}
		else
		{
			LineState.text = StringUtil.PLAYER_STATE[1];
		}
		
		Head.atlas = ProtypePool.instance.GetAtlas(ProtypePool.AtlasType.HeadAtlas);
		
		Head.spriteName = NameAndHeadUpdater.GetImageByHeadType(mMember.headtype);
		
		// Frame index rises every 3 VIP levels: level 0 gives 1, levels 1 to 3 give 2, and level 5
		// gives ceil(1.67)+1 = 3.
		HeadBound.spriteName = "VIP/HeadBound" + (Mathf.Ceil((float)mMember.viplevel/3f)+1);
		
		HeadVip.spriteName = "VIP/VIP" + mMember.viplevel.ToString();
		// Each row adds 80: 2 rows give 280 and 4 rows give 440. Moving the center down by half
		// the height keeps the top edge at y = 200, e.g. 200 - 140 = 60 for height 280.
		Border.height = 120 + 80 * Height;
		
		var pos = Border.transform.localPosition;
		pos.y = 200 - Border.height * 0.5f;
		
		Border.transform.localPosition = pos;
	}
	
	void OnResponseAddFriend(Msg msg, MsgRouter target)
	{
		MsgResponseAddFriend response = msg as MsgResponseAddFriend;
		
		if(response == null)
			return;
		
		// Only a successful reply (fail_id 0) about the shown member flips the label.
		if(response.data.playerid == mMember.playerid && response.fail_id == 0)
		{
			AddFriend.text = "移除好友";
		}
	}
	
	void OnResponseRemoveFriend(Msg msg, MsgRouter target)
	{
		MsgResponseRemoveFriend response = msg as MsgResponseRemoveFriend;
		
		if(response == null)
			return;
		
		if(response.playerid == mMember.playerid && response.fail_id == 0)
		{
			AddFriend.text = "添加好友";	
		}
	}
	
	void OnResponseSetGuildMember(Msg msg, MsgRouter target)
	{
		MsgResponseSetGuildMember response = msg as MsgResponseSetGuildMember;
		
		if(response == null || response.member == null) return;
		
		LocalGuildInfo kGuildInfo = LocalGuildInfo.instance;

		// Acts only when the local player is president, the reply has no fail_reason, and it
		// concerns the shown member.
		if(kGuildInfo.LocalGuildData != null && kGuildInfo.LocalGuildData.president == PlayerData.instance.playerId && string.IsNullOrEmpty(response.fail_reason) )
		{
			if(response.member.playerid == mMember.playerid)
			{
				if(response.member.guild_level == 99)
				{
					mIsDeputy = true;
					
					Appoint.text = "卸任副团长";
				}
				else
				{
					// mIsDeputy still holds the previous state here: a member who was a deputy
					// gets a white button; otherwise it is black when both deputy slots are
					// filled.
					if(!mIsDeputy
						&& kGuildInfo.Deputy1 != null && kGuildInfo.Deputy2 != null)
					{
						NGUITools.ApplySpriteColor(Button4.gameObject,Color.black);
					}
					else
					{
						NGUITools.ApplySpriteColor(Button4.gameObject,Color.white);
					}
					
					mIsDeputy = false;
					
					Appoint.text = "任命副团长";
				}
			}
		}
	}
}
