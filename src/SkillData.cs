/*
 * Holds skill records and their display tables: SkillName and SkillDesc are indexed by a skill's
 * Type, so slot 0 is an empty placeholder, and SkillDataPool lists preset skills by type and lock
 * level.
 */
using UnityEngine;

/// <summary>
/// 技能数据
/// </summary>
public class SkillObject
{
    public int Type;
    public string Name;
    public int Value;
    public string LockLevel;
    public string Description;
    public bool IsUnlock;

    public static readonly string[] SkillName = { string.Empty, "防御", "重创" };
    /// <summary>
    /// Each description has a {0} slot for a value and wraps it in colour markup.
    /// </summary>
    public static readonly string[] SkillDesc = {string.Empty, "有[FFFF00]{0}[-]概率使敌方的攻击无法击穿自身的装甲 ", 
                                                 "在精确瞄准模式下瞄准要害有[FFFF00]{0}[-]概率对敌人造成重创" };
}

public class SkillDataPool
{
    public static SkillObject[] SkillData = new SkillObject[]
    {
        new SkillObject() { Type=1,LockLevel="S"},
        new SkillObject() { Type=2,LockLevel="R"},
        null,
    };
}
