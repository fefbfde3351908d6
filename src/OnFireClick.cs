/*
 * Holds the fire button's widgets and forwards clicks to a handler supplied from outside. On Awake
 * it adds a component named OnFireClickImpl through AssemblyManager. InitCallback stores the click
 * handler and passes the serialized widgets to the given initialiser. It must run before the first
 * click, because OnClick invokes the stored handler directly.
 */
using System;
using UnityEngine;

public class OnFireClick : MonoBehaviour
{
    #region delegate
    public delegate void OnClickDelegate();
    public delegate void InitOnFireClickDelegate(UISprite maskSp, UILabel timeLabel ,GameObject fire, UISprite iconSp, GameObject btnChange, UISprite changeIconSp, UILabel changeLabel);

    private OnClickDelegate onClickCallback;
    #endregion

    #region need inspector component
    [SerializeField]
    private UISprite mMaskSprite;
    [SerializeField]
    private UILabel mTimeLabel;
    [SerializeField]
    private GameObject mFire;
    [SerializeField]
    private UISprite mFireIcon;
    [SerializeField]
    private GameObject mBtnChange;
    [SerializeField]
    private UISprite mBtnChangeIcon;
    [SerializeField]
    private UILabel mBtnChangeLabel;
    #endregion

    #region static public api

    public delegate void FireHandler(bool useGoldAmmo);
    /// <summary>
    /// Static hooks with no default handler, shared by every instance of this button.
    /// </summary>
    public static FireHandler OnFire;

    public delegate void SetCoolDownTime(float time ,bool fire);
    public static SetCoolDownTime CoolDownHandler;

    public static Action GoldAmmoDelegate;

    public delegate void FireCoolDownHandler(float t);
    public static FireCoolDownHandler OnCoolDown;

    #endregion


    void Awake()
    {
        AssemblyManager.AddDynamicComponent(this.gameObject, "OnFireClickImpl");
    }

    public void InitCallback(OnClickDelegate clickHandler, InitOnFireClickDelegate initCallback)
    {
        this.onClickCallback = clickHandler;

        initCallback(mMaskSprite, mTimeLabel, mFire, mFireIcon,mBtnChange,mBtnChangeIcon,mBtnChangeLabel);
    }

    public void OnClick()
    {
        onClickCallback();
    }
}
