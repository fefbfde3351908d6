/*
 * Holds the Inspector-assigned references of the social panel as a BindingParams subclass with no
 * methods of its own. It covers three toggles, the list, find and chat containers with their
 * prefabs and tables, and the input fields, buttons and cooldown sprites.
 */
using UnityEngine;
/// <summary>
/// 社交逻辑层绑定数据
/// </summary>
public class SocialPanelBinding : BindingParams
{
    /// <summary>
    /// The toggles, find input and buttons, enter button and both cooldown sprites are protected so
    /// subclasses can reach them; the rest stay private.
    /// </summary>
    [SerializeField]
    protected UIToggle ToggleF;

    [SerializeField]
    protected UIToggle ToggleL;

    [SerializeField]
    protected UIToggle ToggleN;

    [SerializeField]
    private Transform ListParent;

    [SerializeField]
    private UIGrid ListTable;

    [SerializeField]
    private GameObject PreListItem;

    [SerializeField]
    private GameObject FindView;

    [SerializeField]
    private GameObject NormalView;

    [SerializeField]
    private GameObject ChatView;

    [SerializeField]
    private GameObject InfoView;

    [SerializeField]
    private GameObject PreFindItem;

    [SerializeField]
    private Transform FindParent;

    [SerializeField]
    private UITable FindTable;

    [SerializeField]
    private GameObject PreChatItem;

    [SerializeField]
    private Transform ChatParent;

    [SerializeField]
    private UITable ChatTable;

    [SerializeField]
    private GameObject TipCount;

    [SerializeField]
    private UIButton ButtonClamp;

    [SerializeField]
    protected UIInput InputFind;

    [SerializeField]
    protected UIButton ButtonFind;

    [SerializeField]
    protected UIButton ButtonEnter;

    [SerializeField]
    protected UISprite SliderCool;

    [SerializeField]
    protected UISprite ChatCool;

    [SerializeField]
    private UIInput InputChat;

    [SerializeField]
    private UIButton ButtonSend;

    [SerializeField]
    private UILabel SocialTitle;
}
