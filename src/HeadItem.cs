/*
 * Displays one selectable head icon with a lock overlay and a highlight that appears only when the
 * item is both selected and unlocked. SetData supplies the head type, sprite and lock state, and
 * the item's own UIToggle drives the highlight through OnSelectionChange.
 */
using UnityEngine;

public class HeadItem : DynamicComponent
{
    private UISprite SpriteHeadIcon;
    private UISprite SpriteUnlocked;
    private UISprite SpriteLocked;

    private bool m_bUnlocked;

    private uint m_uiHeadType;


    /// <summary>
    /// 初始化
    /// </summary>
    private void Awake()
    {
        BindingParams kComponent = GetComponent<BindingParams>();

        SpriteHeadIcon = kComponent.Get<UISprite>("SpriteHeadIcon");
        SpriteUnlocked = kComponent.Get<UISprite>("SpriteUnlocked");
        SpriteLocked = kComponent.Get<UISprite>("SpriteLocked");

        AddOrRemoveListeners(true);

        // Until SetData runs, the item shows as locked with no highlight.
        if (SpriteLocked != null)
        {
            NGUITools.SetActive(SpriteLocked.gameObject, true);
        }

        if (SpriteUnlocked != null)
        {
            NGUITools.SetActive(SpriteUnlocked.gameObject, false);
        }
    }

    /// <summary>
    /// 反初始化
    /// </summary>
    private void OnDestroy()
    {
        AddOrRemoveListeners(false);
    }

    /// <summary>
    /// 添加或删除监听器
    /// </summary>
    private void AddOrRemoveListeners(bool bVal)
    {
        UIToggle toggleComp = GetComponent<UIToggle>();
        if (toggleComp != null)
        {
            EventDelegate.AddOrRemove(toggleComp.onChange, OnSelectionChange, bVal);
        }
    }

    /// <summary>
    /// 选中状态变更
    /// </summary>
    private void OnSelectionChange()
    {
        UIToggle toggleTarget = UIToggle.current;
        if (toggleTarget == null)
        {
            return;
        }

        if (SpriteUnlocked == null)
        {
            return;
        }

        // Deselecting always hides the highlight; selecting shows it only for unlocked items, so a
        // locked item stays plain when chosen.
        if (!toggleTarget.value)
        {
            NGUITools.SetActive(SpriteUnlocked.gameObject, false);
        }
        else
        {
            if (m_bUnlocked)
            {
                NGUITools.SetActive(SpriteUnlocked.gameObject, true);
            }
        }
    }

    /// <summary>
    /// 头像类型
    /// </summary>
    public uint HeadType { get { return m_uiHeadType; } }

    /// <summary>
    /// The lock overlay follows bUnlocked at once, but the highlight is updated only on the next
    /// toggle change.
    /// </summary>
    public void SetData(uint uiHeadType, string strIcon, bool bUnlocked)
    {
        m_bUnlocked = bUnlocked;
        m_uiHeadType = uiHeadType;

        SpriteHeadIcon.spriteName = strIcon;

        if (SpriteLocked != null)
        {
            NGUITools.SetActive(SpriteLocked.gameObject, !bUnlocked);
        }
    }
}
