/*
 * Offers legion creation and joining. Init links it to LegionBorderLogicControl and shows a level
 * tip below level 10. Create requires level 10, and join is refused with a countdown while the
 * rejoin wait runs. Both actions play a sound and ask the border control to switch view 0.2
 * seconds later.
 */
using UnityEngine;
using SelvaVik.Client;
using System.Collections;

public class LegionOperatorControl : MonoBehaviour
{
	[SerializeField]
	private GameObject ModalLevelTip;
	
	private LegionBorderLogicControl mLegionBorderLogic;
	
	private GameObject cacheGo;
	public GameObject cacheGameObject
	{
		get
		{
			if(cacheGo == null)
			{
				cacheGo = gameObject;
			}
			return cacheGo;
		}
	}

	public void Init(LegionBorderLogicControl mainLogic)
	{
		mLegionBorderLogic = mainLogic;
		
		if(PlayerData.instance.playerInfo != null)
		{
			bool enable = PlayerData.instance.playerInfo.level >= 10;
			NGUITools.SetActive(ModalLevelTip,!enable);
		}
	}
	
	public void OnCreateAction()
	{
		if(PlayerData.instance.playerInfo != null && NGUITools.GetActive(gameObject))
		{
			uint playerLevel = PlayerData.instance.playerInfo.level;
			
			if(playerLevel >= 10)
			{
				// Started by name, so the string must match the UpdateView coroutine's name.
				StartCoroutine("UpdateView",LegionViewType.CreatorView);
			}
		}
	}
	
	public void OnJionAction()
	{
		uint remainSecond = PlayerData.instance.playerInfo.canjoinguildtime;
		
		// A zero canjoinguildtime skips the wait check.
		if(remainSecond != 0)
		{
			// The seconds are added to 1970-01-01 08:00 and the wait ends 23h59m later. For
			// example, 3600 gives 09:00 on the first day and an end at 08:59 the next day.
			System.DateTime dt = new System.DateTime(1970, 1, 1);
			System.DateTime dtUtcMil= dt.AddHours(8.0);
			uint timeU = PlayerData.instance.playerInfo.canjoinguildtime;
			System.DateTime dtBack = dtUtcMil.AddSeconds(timeU);
			///从退出军团时间加24小时
			System.DateTime dtBack2 = dtBack.AddHours(23.0).AddMinutes(59);
			System.TimeSpan ts = dtBack2 - TimerTicker.instance.Now;
			
			if(ts.Ticks > 0)
			{
			string message = string.Empty;
			// ts.Hours ignores whole days; only a positive span reaches here.
			if(ts.Hours > 0)
			{
				message += string.Format ("{0}小时", ts.Hours) + string.Format ("{0}分", ts.Minutes) + string.Format("{0}秒",ts.Seconds);
			}					
			else if(string.IsNullOrEmpty(message) && ts.Minutes > 0)
			{					
				message += string.Format ("{0}分", ts.Minutes) + string.Format("{0}秒",ts.Seconds);
			}
			else
			{
				// A span of 1h05m03s shows hours, minutes and seconds; a span of 42 s shows
				// seconds only.
				message += string.Format("{0}秒",ts.Seconds);
			}
			
			Dialog.Alert(string.Format("退出军团后需要等待[FFFF00]{0}[-]后才能加入军团",message));
			
			return;
			}
		}
		
		if(NGUITools.GetActive(gameObject))
		{
			StartCoroutine("UpdateView",LegionViewType.SearcheView);
		}
	}
	
	IEnumerator UpdateView(LegionViewType type)
	{		
		AudioManager.instance.Play("fuel_full",false);
		
		yield return new WaitForSeconds(0.2f);
		
		// mLegionBorderLogic stays null until Init has run.
		if(mLegionBorderLogic != null)
		{
			mLegionBorderLogic.UpdateView(type);
		}
	}
}
