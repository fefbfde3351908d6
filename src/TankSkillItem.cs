/*
 * Shows one skill as an icon and a name label, and opens a tooltip for it on press. Set stores the
 * skill, derives IsUnlock from Value and tints the icon to match. The press handler registered in
 * Awake reads that stored skill.
 */
using UnityEngine;
using game_common.net_msg;

/// <summary>
/// summary:
///     坦克技能界面
/// </summary>


public class TankSkillItem : MonoBehaviour
{
    public enum SkillType
    {
       Locked = 0,//未解锁
       UnLock,      //已解锁
    }

    [SerializeField]
    private UISprite SkillIcon;

    [SerializeField]
    private UILabel SkillValue;

    SkillObject mSkillData = null;

    private void Awake()
    {
        UIEventListener.Get(gameObject).onPress = OnPressSkillItem;
    }

    /// <summary>
    /// 设定显示数据
    /// </summary>
    /// <param name="data"></param>
    public void Set(SkillObject data)
    {
        mSkillData = data;
        if (mSkillData != null)
        {
            SkillIcon.spriteName = "Parts/Skill" + mSkillData.Type;
            NGUITools.SetActive(SkillIcon.gameObject, true);

            // IsUnlock is recomputed on every Set and written onto the passed object itself, so a
            // Value of 0 or less marks the skill locked and a black icon.
            if (mSkillData.Value >0)
            {
                mSkillData.IsUnlock = true;
            }
            else
            {
                mSkillData.IsUnlock = false;
            }

            // Type indexes SkillObject.SkillName directly, so only Types 0 to 2 are in range; Type
            // 1 shows the first named skill.
            SkillValue.text = SkillObject.SkillName[data.Type];

            if (mSkillData.IsUnlock)
            {
                SkillIcon.color = Color.white;
            }
            else
            {
                SkillIcon.color = Color.black;
            }
        }
        else
        {
            // A null skill hides the icon; a later Set with data shows it again.
            NGUITools.SetActive(SkillIcon.gameObject, false);
            SkillValue.text = string.Empty;
        }
    }

    /// <summary>
    /// 技能显示点击响应
    /// </summary>
    /// <param name="go"></param>
    /// <param name="press"></param>
    void OnPressSkillItem(GameObject go, bool press)
    {
        // A press opens the tip only when none is showing and a skill is set; a release, or a
        // press while a tip is open, closes the tooltip.
        if (press && !TooltipLogicControl.instance.IsShowTip)
        {                               
            if (mSkillData != null)
            {
                AudioManager.instance.Play("click", false);
                TooltipLogicControl.instance.ShowSkillItemTip(mSkillData);
            }

        }
        else
        {
            TooltipLogicControl.instance.ClosTooltip();
        }
    }
}
