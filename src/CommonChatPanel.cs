/*
 * Declares two BindingParams subclasses that only hold Inspector-assigned UI references, one for
 * the chat panel and one for a single chat entry. Neither adds any method of its own.
 */
using UnityEngine;

using SelvaVik.Client;
using game_common.net_msg;
/// <summary>
/// 聊天逻辑
/// </summary>
public class ChatBindingParams : BindingParams
{
    /// <summary>
    /// Protected references can be read by subclasses. The private ones further down are reachable
    /// only inside this class or through serialization.
    /// </summary>
    [SerializeField]
    protected UIToggle ToggleGlobal;

    [SerializeField]
    protected UIToggle ToggleLegion;

    [SerializeField]
    protected UIToggle ToggleSystem;

    [SerializeField]
    protected GameObject LegionJion;

    [SerializeField]
    protected Transform Parent;

    [SerializeField]
    protected GameObject ChatTipCount;

    [SerializeField]
    protected UIButton ButtonClamp;

    [SerializeField]
    protected UITable TableUpdate;

    [SerializeField]
    protected UIInput ChatInput;

    [SerializeField]
    protected UIButton ChatSend;

    [SerializeField]
    protected GameObject PreChatItem;

    [SerializeField]
    protected GameObject InfoBorder;

    [SerializeField]
    protected UISprite ChatCool;

    [SerializeField]
    private GameObject NoticeItem;

    [SerializeField]
    private UITable TableNotice;

    [SerializeField]
    private UIButton ButtonAction;

    [SerializeField]
    private Transform PoolParent;
}

/// <summary>
/// 聊天组件
/// </summary>
public class ChatItemBinding : BindingParams
{
    /// <summary>
    /// All references of a chat entry are private and serialized, so they are set on the prefab in
    /// the Inspector.
    /// </summary>
    [SerializeField]
    private Transform Border;

    [SerializeField]
    private UISprite SpriteBorder;

    [SerializeField]
    private UISprite SpriteLight;

    [SerializeField]
    private UISprite Icon;

    [SerializeField]
    private UILabel Name;

    [SerializeField]
    private UILabel Times;

    [SerializeField]
    private UILabel Content;

    [SerializeField]
    private GameObject TipCount;

    [SerializeField]
    private GameObject ExtendFunc;
}
