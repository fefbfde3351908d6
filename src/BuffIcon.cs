/*
 * Shows a buff in the UI. SetBuffData fills the icon and labels from the static BuffDefine table
 * and resets the radial timer. When cooldown was requested, Update then drains the timer sprite
 * over the buff's duration. BuffDefine builds its lookup table once, on the first request, and
 * returns null for type ids it does not list.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuffIcon : MonoBehaviour {
	
	public UISprite timerSprite;
	
	public UISprite iconSprite;

	public UILabel funcLabel;

	public UILabel desLabel;

	/// <summary>
	/// This is the UISprite on this same object, refreshed together with the child widgets in
	/// AdjustPosition.
	/// </summary>
	private UISprite mSprite;

	private bool mIsCooldown = false;

	private float mTimer = 0f;

	private float mTime = 0f;

	void Awake()
	{
		mSprite = GetComponent<UISprite>();
	}
	
	public void SetBuffData(uint type, bool cooldown)
	{
		BuffDefine buffDefine = BuffDefine.GetBuffDefine(type);
		// An unknown type leaves every widget and the timer state unchanged.
		if (buffDefine != null) {
			mTimer = 0f;
			mTime = buffDefine.time;
			mIsCooldown = cooldown;
			// The timer starts full; without cooldown it stays full, because Update does nothing.
			timerSprite.fillAmount = 1f;
			
			funcLabel.text = buffDefine.func;
			desLabel.text = buffDefine.des;
			iconSprite.spriteName = buffDefine.icon;
		}
	}
	
	public void AdjustPosition()
	{
		// MarkAsChanged flags each NGUI widget to rebuild its geometry on the next update.
		mSprite.MarkAsChanged();
		timerSprite.MarkAsChanged();
		iconSprite.MarkAsChanged();
		funcLabel.MarkAsChanged();
		desLabel.MarkAsChanged();
	}
	
	private void Update()
	{
		if (mIsCooldown) {
			mTimer += Time.deltaTime;
			if (mTimer < mTime) {
				// Fill follows 1 - sin(90° · t/T), so it drops fastest at the start: with T = 30
				// and t = 15, sin 45° ≈ 0.707 gives about 0.29.
				timerSprite.fillAmount = 1f-Mathf.Sin(90f * mTimer/mTime * Mathf.Deg2Rad);
			}
			else {
				timerSprite.fillAmount = 0f;
				mIsCooldown = false;
			}
		}
	}
}

public class BuffDefine
{
	/// <summary>
	/// Built lazily on the first GetBuffDefine call and kept in the static field afterwards.
	/// </summary>
	private static Dictionary<uint, BuffDefine> _buffList = null;
	
	public BuffDefine(string strIcon, uint iType, float fTime, string strFunc, string strDes, string strBg = "")
	{
		icon = strIcon;
		type = iType;
		time = fTime;
		func = strFunc;
		des = strDes;
		bg = strBg;
	}
	
	public string icon;
	
	public uint type;
	
	public float time;
	
	public string func;
	
	public string des;

	public string bg;
	
	public static BuffDefine GetBuffDefine(uint iType)
	{
		if (_buffList == null)
		{
			_buffList = new Dictionary<uint, BuffDefine>();
			_buffList[1] = new BuffDefine("attackBuf", 1, 30f, "+30%", "攻击力");
			_buffList[2] = new BuffDefine("moveBuf", 2, 10f, "+50%", "行驶速度");
			_buffList[4] = new BuffDefine("fireBuf", 4, 15f, "-30%", "开火时间");
			_buffList[10] = new BuffDefine("bufOutFire", 10, 10f, "", "修理中");
			_buffList[11] = new BuffDefine("bufOutFire", 11, 10f, "", "灭火中");
			_buffList[15] = new BuffDefine("Icon/Skill1", 15, 0, "", "1级装甲", "Icon/SkillBorder1");
			_buffList[16] = new BuffDefine("Icon/Skill1", 16, 0, "", "2级装甲", "Icon/SkillBorder1");
			_buffList[17] = new BuffDefine("Icon/Skill1", 17, 0, "", "3级装甲", "Icon/SkillBorder1");
			_buffList[18] = new BuffDefine("Icon/Skill2", 18, 0, "", "1级攻击", "Icon/SkillBorder2");
			_buffList[19] = new BuffDefine("Icon/Skill2", 19, 0, "", "2级攻击", "Icon/SkillBorder2");
			_buffList[20] = new BuffDefine("Icon/Skill2", 20, 0, "", "3级攻击", "Icon/SkillBorder2");
			_buffList[21] = new BuffDefine("Icon/Skill3", 21, 0, "", "1级移速", "Icon/SkillBorder3");
			_buffList[22] = new BuffDefine("Icon/Skill3", 22, 0, "", "2级移速", "Icon/SkillBorder3");
			_buffList[23] = new BuffDefine("Icon/Skill3", 23, 0, "", "3级移速", "Icon/SkillBorder3");
			_buffList[24] = new BuffDefine("Icon/Skill4", 24, 0, "", "1级正防御", "Icon/SkillBorder4");
			_buffList[25] = new BuffDefine("Icon/Skill4", 25, 0, "", "2级正防御", "Icon/SkillBorder4");
			_buffList[26] = new BuffDefine("Icon/Skill4", 26, 0, "", "3级正防御", "Icon/SkillBorder4");
			_buffList[27] = new BuffDefine("Icon/Skill5", 27, 0, "", "1级侧防御", "Icon/SkillBorder5");
			_buffList[28] = new BuffDefine("Icon/Skill5", 28, 0, "", "2级侧防御", "Icon/SkillBorder5");
			_buffList[29] = new BuffDefine("Icon/Skill5", 29, 0, "", "3级侧防御", "Icon/SkillBorder5");
			_buffList[30] = new BuffDefine("Icon/Skill6", 30, 0, "", "1级后防御", "Icon/SkillBorder6");
			_buffList[31] = new BuffDefine("Icon/Skill6", 31, 0, "", "2级后防御", "Icon/SkillBorder6");
			_buffList[32] = new BuffDefine("Icon/Skill6", 32, 0, "", "3级后防御", "Icon/SkillBorder6");
		}
		
		// Ids without an entry, such as 3 or 12, return null.
		if (_buffList.ContainsKey(iType))
			return _buffList[iType];
		
		return null;
	}
}
