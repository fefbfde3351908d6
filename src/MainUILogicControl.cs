using UnityEngine;

/// <summary>
/// The lobby's screen router, added by MainUIStartControl in the GameUI scene: every screen switch
/// (Notice.OnSwitchToView, through ViewManager) is handed to each BaseUIControl of the lobby, which
/// shows or hides itself for that view id. The lobby opens on the main view; a player summary for
/// the profile (Notice.OnShowDeltailInfoView) opens the profile view.
/// </summary>
public class MainUILogicControl : MonoBehaviour
{
    void Awake()
    {
        ViewManager.instance.Initalize();
        ViewManager.instance.OnUpdateViewCallback += OnUpdateView;
        Notice.OnShowDeltailInfoView.Listen(OnShowDetailInfoView);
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
    }

    /// <summary>A player summary arrived for the profile: the profile view (15) is shown.</summary>
    void OnShowDetailInfoView(bool show)
    {
        if (show && ViewManager.instance.ViewState != ViewManager.PLAYER_INFO_VIEW)
        {
            Notice.OnSwitchToView.Fire(ViewManager.PLAYER_INFO_VIEW);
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
        }
    }
}
