/// <summary>
/// Screen ids of the rank and home screens, and the chat type of a red packet notice.
/// </summary>
public static class ConstInt
{
	public enum ViewType
	{
		VT_HOMELAND = ViewManager.MAIN_VIEW,
		VT_RANK_PLAYER = ViewManager.RANK_PLAYER_VIEW,
		VT_RANK_GUID = ViewManager.RANK_GUILD_VIEW,
	}

	/// <summary>
	/// Stored in MsgChat.chattype for notices the client builds itself.
	/// </summary>
	public enum PopupType
	{
		POPUP_REDBREAD = 1,
	}
}
