using UnityEngine;

/// <summary>
/// The lobby's bottom bar logic, added by the BindingParams of the CommonUI/SlicedBottomDynamic
/// prefab and called by SlicedBottomLogicControl through it: the Sign button opens the activity
/// panel (view 19) and SevenDay the downloaded activities (view 20); their red dots show a day not
/// yet signed and a seven-day quest whose reward can be taken.
/// </summary>
public class SlicedBottomDynamicLogic : MonoBehaviour
{
    void Awake()
    {
        Transform sign = transform.Find("Sign");
        if (sign != null)
        {
            UIEventListener.Get(sign.gameObject).onClick = go => Notice.OnSwitchToView.Fire(ViewManager.ACTIVITY_VIEW);
        }
        Transform seven = transform.Find("SevenDay");
        if (seven != null)
        {
            UIEventListener.Get(seven.gameObject).onClick = go => Notice.OnSwitchToView.Fire(ViewManager.BETA_ACTIVITY_VIEW);
        }
        UpdateDialySign();
    }

    public void UpdateSevenQuestState(bool show)
    {
        SetTip("SevenDay/Tip", show);
    }

    public void UpdateDialySign()
    {
        SetTip("Sign/Tip", !ActivityDynamicLogic.SignedToday);
    }

    void SetTip(string path, bool show)
    {
        Transform tip = transform.Find(path);
        if (tip != null)
        {
            NGUITools.SetActive(tip.gameObject, show);
        }
    }
}
