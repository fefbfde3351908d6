/*
 * Fills one guild member row from a GuildMember and requests that member's details when the row is
 * clicked. Offline members (offline_time above zero) get grey text, the first sliced background
 * and black-tinted level and post sprites. Online members get white text and the second
 * background.
 */
using UnityEngine;
using SelvaVik.Client;

public class LegionDetailItem : GridItem
{
	[SerializeField] private UISprite VIPLevel;
	[SerializeField] private UILabel Name;
	[SerializeField] private UISprite Levle;
	[SerializeField] private UISprite Posts;
	[SerializeField] private UILabel Combat;
	[SerializeField] private UILabel Contribute;
	[SerializeField] private UISprite SlicedSprite;
	[SerializeField] private UISprite SlicedSprite2;

	private game_common.net_msg.GuildMember mMember;

	public override void SetData (object data)
	{
		// The previous member is cleared first, so data that is null or not a GuildMember leaves
		// mMember null and the row's widgets untouched.
		ClearData();
		mMember = data as game_common.net_msg.GuildMember;
		if(mMember == null) return ;
		Color color = Color.white;
		if(mMember.offline_time > 0) color = Color.gray;

		Name.text = mMember.name;
		Name.color = color;
		Combat.text = mMember.fighting_capacity.ToString();
		Combat.color = color;
		Contribute.text = mMember.contribution.ToString();
		Contribute.color = color;
		VIPLevel.spriteName = string.Format("Icon/vip{0}",mMember.viplevel);
		Posts.spriteName = "UI/Post"+mMember.guild_level;
		// The level is padded to three digits, so level 7 gives the sprite Level/dj007.
		Levle.spriteName = string.Format("Level/dj{0:000}",mMember.level);
		Posts.MakePixelPerfect();
		if(mMember.offline_time > 0)
		{
			SlicedSprite.gameObject.SetActive(true);
			SlicedSprite2.gameObject.SetActive(false);
			NGUITools.ApplySpriteColor(Levle.gameObject,Color.black);
			NGUITools.ApplySpriteColor(Posts.gameObject,Color.black);
		}else{
			SlicedSprite.gameObject.SetActive(false);
			SlicedSprite2.gameObject.SetActive(true);
			NGUITools.ApplySpriteColor(Levle.gameObject,Color.white);
			NGUITools.ApplySpriteColor(Posts.gameObject,Color.white);
		}	
	}
	
	public override void ClearData ()
	{
		mMember = null;
	}

	// click player item
	public void OnClickPlayerItem()
	{
		if(mMember != null)
		{
			AudioManager.instance.Play("checkboxf");
			Dialog.ShowWaiting(string.Empty, 10f);
			// ViewNextState is set to PLAYER_INFO_VIEW before the summary request for this
			// member's playerid is sent.
			ViewManager.instance.ViewNextState = ViewManager.PLAYER_INFO_VIEW;
			ZalveLor client = ZalveLor.instance;
			game_common.net_msg.MsgRequestFriendSummary msg = new game_common.net_msg.MsgRequestFriendSummary();
			msg.playerid = mMember.playerid;
			client.SendMsg(msg);
		}
	}
}
