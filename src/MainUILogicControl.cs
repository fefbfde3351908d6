using UnityEngine;
using SelvaVik.Client;
using ProtoBuf.Net;
using game_common.net_msg;

/// <summary>
/// The lobby's screen router, added by MainUIStartControl in the GameUI scene: every screen switch
/// (Notice.OnSwitchToView, through ViewManager) is handed to each BaseUIControl of the lobby, which
/// shows or hides itself for that view id. The lobby opens on the main view; a player summary for
/// the profile (Notice.OnShowDeltailInfoView) opens the profile view; a shortage prompt
/// (Notice.OnShowShopView) opens the shop on its tab. The top bar (InfoBorderLogicControl)
/// is told each view its Return button is on; the server's notices (MsgNotice) scroll across the lobby
/// through OverallNoticeControl.
/// </summary>
public partial class MainUILogicControl : MonoBehaviour
{
    void Awake()
    {
        ViewManager.instance.Initalize();
        ViewManager.instance.OnUpdateViewCallback += OnUpdateView;
        Notice.OnShowDeltailInfoView.Listen(OnShowDetailInfoView);
        Notice.OnShowShopView.Listen(OnShowShopView);
        ZalveLor.instance.AddOrRemoveListener<MsgNotice>(OnResponseNotice, true);
        ListenGarage(true);
    }

    void Start()
    {
        // back from a battle, its result is shown first
        Notice.OnSwitchToView.Fire(PlayerData.instance.dungeonPlayerInfo != null ? ViewManager.ACCOUT_VIEW : ViewManager.MAIN_VIEW);
    }

    void OnDestroy()
    {
        ViewManager.instance.OnUpdateViewCallback -= OnUpdateView;
        Notice.OnShowDeltailInfoView.Release(OnShowDetailInfoView);
        Notice.OnShowShopView.Release(OnShowShopView);
        ZalveLor.instance.AddOrRemoveListener<MsgNotice>(OnResponseNotice, false);
        ListenGarage(false);
    }

    /// <summary>
    /// The notice text scrolls; its ext (a link), when there is one, is what its action button carries.
    /// A link clicked in the text or on the button opens in the browser.
    /// </summary>
    void OnResponseNotice(Msg msg, MsgRouter target)
    {
        MsgNotice notice = msg as MsgNotice;
        if (notice != null)
        {
            OverallNoticeControl.instance.Notice(notice.notice, OnClickNoticeUrl, notice.ext);
        }
    }

    void OnClickNoticeUrl(object url)
    {
        Application.OpenURL(url.ToString());
    }

    /// <summary>A player summary arrived for the profile: the profile view (15) is shown.</summary>
    void OnShowDetailInfoView(bool show)
    {
        if (show && ViewManager.instance.ViewState != ViewManager.PLAYER_INFO_VIEW)
        {
            Notice.OnSwitchToView.Fire(ViewManager.PLAYER_INFO_VIEW);
        }
    }

    /// <summary>A shortage prompt asked for the shop (view 10) on one of its tabs.</summary>
    void OnShowShopView(bool show, int tab)
    {
        if (!show)
        {
            return;
        }
        Notice.OnSwitchToView.Fire(ViewManager.SHOP_VIEW);
        ShopBorderLogicControl shop = FindObjectOfType(typeof(ShopBorderLogicControl)) as ShopBorderLogicControl;
        if (shop != null)
        {
            shop.SelectShopTab(tab);
        }
    }

    void OnUpdateView(int view)
    {
        Object[] controls = FindObjectsOfType(typeof(BaseUIControl));
        foreach (Object control in controls)
        {
            BaseUIControl ui = control as BaseUIControl;
            if (ui != null)
            {
                ui.UpdateView(view);
            }
            InfoBorderLogicControl info = control as InfoBorderLogicControl;
            if (info != null)
            {
                info.UpdateReturnView(view);
            }
        }
        // The military (17) and hegemony (18) screens have no UpdateView of their own: shown here for their view.
        foreach (MilitaryBorderLogicControl military in FindObjectsOfType(typeof(MilitaryBorderLogicControl)))
        {
            if (view == ViewManager.MILITARY_VIEW) military.Visiable(); else military.UnVisiable();
        }
        foreach (HegemonyBorderLogicControl hegemony in FindObjectsOfType(typeof(HegemonyBorderLogicControl)))
        {
            if (view == ViewManager.HEGEMONY_VIEW) hegemony.Visiable(); else hegemony.UnVisiable();
        }
        // the legion war screen is no BaseUIControl: it takes the switch through its own OnUpdateView
        if (LegionWarBorderCtrl.Instance != null)
        {
            LegionWarBorderCtrl.Instance.OnUpdateView(view);
        }
    }
}
