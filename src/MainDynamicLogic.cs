using UnityEngine;

/// <summary>
/// The lobby hub's logic, added by name by MainBorderLogicControl to the CommonUI/MainDynamic prefab and
/// called by it through reflection (InitEvent, Visiable, UnVisiable). Each function button under
/// ButtonFunc switches to its screen through Notice.OnSwitchToView; the red dots under MainTips follow
/// Notice.OnResponseTipCount, starting from the counts TIPLogicManagerImpl already holds. A new
/// account (ViewManager.NeedShowNameSelect) is first shown the create-name dialog CommonUI/DialogChangeNameAndHead.
/// </summary>
public class MainDynamicLogic : MonoBehaviour
{
    /// <summary>Button name under ButtonFunc, and the view it opens.</summary>
    static readonly string[] ButtonNames = { "Tank", "Battle", "Shop", "Legion", "Rank", "Bagpack", "Military", "Activity", "Task", "Hegemony" };
    static readonly int[] ButtonViews =
    {
        ViewManager.TANK_VIEW, ViewManager.BATTLE_SEL_VIEW, ViewManager.SHOP_VIEW, ViewManager.LEGION_VIEW,
        ViewManager.RANK_PLAYER_VIEW, ViewManager.BAGPACK_VIEW, ViewManager.MILITARY_VIEW, ViewManager.ACTIVITY_VIEW,
        ViewManager.TASK_VIEW, ViewManager.HEGEMONY_VIEW,
    };

    bool mEventInit = false;

    public void InitEvent()
    {
        if (mEventInit)
        {
            return;
        }
        mEventInit = true;
        for (int i = 0; i < ButtonNames.Length; i++)
        {
            Transform button = transform.Find("ButtonFunc/" + ButtonNames[i]);
            if (button != null)
            {
                int view = ButtonViews[i];
                UIEventListener.Get(button.gameObject).onClick = go => Notice.OnSwitchToView.Fire(view);
            }
        }
        Notice.OnResponseTipCount.Listen(OnTipCount);
        // the tips counted before the hub was built (the login's tank updates)
        TIPLogicManagerImpl tips = TIPLogicManager.instance as TIPLogicManagerImpl;
        if (tips != null)
        {
            tips.ResendTips();
        }
        ShowNameSelect();
    }

    void OnDestroy()
    {
        if (mEventInit)
        {
            Notice.OnResponseTipCount.Release(OnTipCount);
        }
    }

    public void Visiable()
    {
        ShowNameSelect();
    }

    public void UnVisiable()
    {
    }

    /// <summary>The red dot MainTips/&lt;TipType&gt; shows while its count is above zero.</summary>
    void OnTipCount(TipType type, int count)
    {
        Transform tip = transform.Find("MainTips/" + type);
        if (tip != null)
        {
            NGUITools.SetActive(tip.gameObject, count > 0);
        }
    }

    /// <summary>A new account chooses its name and portrait once, on its first time in the lobby.</summary>
    void ShowNameSelect()
    {
        GameSceneManagerImpl manager = GameSceneManager.instance as GameSceneManagerImpl;
        if (!ViewManager.NeedShowNameSelect)
        {
            if (manager != null)
            {
                manager.OfferTutorial();
            }
            return;
        }
        ViewManager.NeedShowNameSelect = false;
        GameObject prefab = PrefabPool.instance.GetPrefabByKeyName("CommonUI/DialogChangeNameAndHead");
        GameObject dialog = Instantiate(prefab) as GameObject;
        // the tutorial is offered once the name is chosen (the dialog closes itself with Cancel)
        Dialog.ShowWindow(dialog, true, true, DialogFadeType.FromCenter, state =>
        {
            if (state != DialogState.Close && manager != null)
            {
                manager.OfferTutorial();
            }
        });
    }
}
