/*
 * Fills a battle invitation prompt with the inviter's name and reports whether its notice checkbox
 * is ticked.
 */
using UnityEngine;

public class BattleNoticeControl : MonoBehaviour 
{
	[SerializeField] UILabel Message;
	[SerializeField] UIToggle CheckNotice;

	public void Set(string name)
	{
		if(Message != null)
		{
			// The name is wrapped in NGUI underline and yellow colour tags.
			Message.text = string.Format("指挥官[u][FFFF00]{0}[-][/u]邀请你激情战场，是否同意?", name);
		}
	}

	public bool IsCheckNotice
	{
		get
		{
			return CheckNotice.value;
		}
	}
}
