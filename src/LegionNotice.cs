/*
 * Shows a guild's introduction text and lets a member at guild_level 100 edit it. A toggle
 * switches between display and editing; the edit button flips it, and turning editing off submits.
 * Input is filtered and trimmed on every change to fit the display width. Submission copies the
 * text into a new GuildData whose other fields come from the local guild data, and sends it as a
 * set-guild request.
 */
using UnityEngine;
using SelvaVik.Client;
using game_common.net_msg;
using ProtoBuf.Net;

public class LegionNotice : MonoBehaviour {
	[SerializeField]
	UIInput NoticeInput;
	[SerializeField]
	UILabel NoticeContent;
	[SerializeField]
	UIToggle NoticeEditor;
	[SerializeField]
	UIButton Editable;
	[SerializeField]
	UILabel InputContent;
	
	int maxSize;
	

	
	GuildData mGuildData;
	
	void Awake()
	{
		NoticeInput.onChange.Add(new EventDelegate(OnInputNameChanged));		
		NoticeEditor.onChange.Add(new EventDelegate(OnEditorChanged));
		EventDelegate.Add(Editable.onClick,OnClickEditorAction);
		// The display label's width at Awake is the pixel limit that input is trimmed to.
		maxSize = NoticeContent.width;
		// Submit handlers configured on the input are dropped here, and OnSubmit is added in
		// Start.
		NoticeInput.onSubmit.Clear();
	}
	
	void Start()
	{
		NoticeInput.onSubmit.Add(new EventDelegate(OnSubmit));
	}
	public void Set(GuildData guildData)
	{
		if(guildData != null)
		{
			NoticeEditor.value = false;
			
			if(string.IsNullOrEmpty(guildData.info))
			{
				// Empty info is replaced in the passed object itself, not only on the label.
				guildData.info = "军团介绍!";
			}
			
			NoticeContent.text = guildData.info;
		}
		mGuildData = guildData;
	}
	
	void OnEditorChanged()
	{
		AudioManager.instance.Play("checkboxf",false);
		
		// When editing starts with an empty input, the input is prefilled with the current text.
		if(NoticeEditor.value && string.IsNullOrEmpty(NoticeInput.value) && mGuildData != null)
		{		
			NoticeInput.value = mGuildData.info;
		}
	}
	
	void OnClickEditorAction()
	{
		if(mGuildData != null)
		{
			AudioManager.instance.Play("checkboxf",false);
			
			GuildMember localPlayerInfo = LocalGuildInfo.instance.SelfInGuile;
			
			if(localPlayerInfo.guild_level == 100)
			{
				NoticeEditor.value = !NoticeEditor.value;
				
				if(NoticeEditor.value==false)
				{
					OnSubmit();
				}
			}
		}
	}
	
	void OnInputNameChanged()
	{
		string text = NoticeInput.value;
		
		text=NameSelector.instance.MatchFilter(text);
		
		InputContent.UpdateNGUIText();
		// UpdateNGUIText loads InputContent's font settings for the measurement; one trailing
		// character is removed at a time until the printed width fits maxSize.
		while(NGUIText.CalculatePrintedSize(text).x > maxSize)
		{
			text=text.Substring(0, text.Length-1);
		}

		NoticeInput.value = text; 
	}
	
	public void OnSubmit()
	{
		// Runs only once editing has been turned off; the input is filtered and trimmed again
		// before it is copied.
		if(!NoticeEditor.value)
		{
			OnInputNameChanged();
			
			NoticeContent.text = NoticeInput.value;
			
			NoticeInput.value = string.Empty;
			
			GuildData guildData = LocalGuildInfo.instance.LocalGuildData;
			
			// Only info, free_join, rank and flag are set; every other field of the new GuildData
			// keeps its default.
			GuildData newGuildData = new GuildData();
			
			if(newGuildData != null)
			{
				newGuildData.info = NoticeContent.text;
				newGuildData.free_join = guildData.free_join;
				newGuildData.rank = guildData.rank;
				newGuildData.flag = guildData.flag;
				
				MsgRequestSetGuild message = new MsgRequestSetGuild();
				message.guild = newGuildData;
				
				ZalveLor.instance.SendMsg (message);
				Dialog.ShowWaiting (string.Empty, 10.0f);
			}
		}
	}
}
