/*
 * Keeps at most one pooled reward popup on screen at a time, held in a static slot. A new request
 * first stops the current popup's animation, and the new icon is shown from the hide callback once
 * EffectEnd has despawned the old one.
 */
using UnityEngine;

public class BattleAlertIcon : AlertEffectController 
{
	public enum BattleAlertIconType
	{
		Gold,
		Score,
		Coin,
		Energy
	}

	public UISprite iconSprite;

	public UILabel numText;

	private static BattleAlertIcon mCurrentIcon;
	
	private System.Action hideCallback;

	public static void Show(BattleAlertIconType type, int num)
	{
		if (mCurrentIcon != null) {
			// This runs from EffectEnd after the old icon is despawned, so the slot is cleared
			// before the new icon fills it.
			mCurrentIcon.HideIcon(delegate {
				mCurrentIcon = null;
				ShowEx(type, num);
			});
		} else {
			ShowEx(type, num);
		}
	}

	private static void ShowEx(BattleAlertIconType type, int num)
	{
		GameObject op = PoolManager.Instance.SpawnObject(PoolObjectType.BattleAlertIconSprite);
		op.SetActive(true);
		mCurrentIcon = op.GetComponent<BattleAlertIcon>();
		mCurrentIcon.ShowIcon(type, num);
		
		Dialog.PopUp(op);
	}

	public void ShowIcon(BattleAlertIconType type, int num)
	{
		if (type == BattleAlertIconType.Gold) {
			iconSprite.spriteName = "zuanshidatubiao";
		} else if (type == BattleAlertIconType.Score) {
			iconSprite.spriteName = "gongjidatubiao";
		} else if (type == BattleAlertIconType.Coin) {
			iconSprite.spriteName = "junfeidatubiao";
		} else if (type == BattleAlertIconType.Energy) {
			iconSprite.spriteName = "tilidatubiao";
		}
		
		// e.g. num 15 shows "+15".
		numText.text = "+" + num.ToString();
		
		PlayAnim(null);
	}
	
	private void HideIcon(System.Action callback)
	{
		hideCallback = callback;
		
		StopAnim();
	}

	protected override void EffectEnd()
	{
		base.EffectEnd();
		
		PoolManager.DespawnObject(gameObject, false);
		
		// The callback is cleared after use, so a later EffectEnd on the reused pooled object does
		// not replay it.
		if (hideCallback != null) {
			hideCallback();
			hideCallback = null;
		}
	}
}
