using UnityEngine;

/// <summary>
/// The lobby's screen router, added by MainUIStartControl in the GameUI scene: every screen switch
/// (Notice.OnSwitchToView, through ViewManager) is handed to each BaseUIControl of the lobby, which
/// shows or hides itself for that view id. The lobby opens on the main view.
/// </summary>
public class MainUILogicControl : MonoBehaviour
{
    void Awake()
    {
        ViewManager.instance.Initalize();
        ViewManager.instance.OnUpdateViewCallback += OnUpdateView;
    }

    void Start()
    {
        Notice.OnSwitchToView.Fire(ViewManager.MAIN_VIEW);
    }

    void OnDestroy()
    {
        ViewManager.instance.OnUpdateViewCallback -= OnUpdateView;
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
