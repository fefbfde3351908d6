using UnityEngine;

/// <summary>
/// The activities' base view (view 20), added by the BindingParams of ActivityBase_prefab, which
/// CommonActivityBorderLogic loads from the bundle activitybase and calls: each activity's view is set
/// under Views in its slot (SetSubView), and Tip shows a seven-day quest whose reward can be taken.
/// The views ask for their own state each time they show.
/// </summary>
public class ActivityBaseDynamicLogic : MonoBehaviour
{
    Transform mViews;
    GameObject mTip;

    public void Initialize()
    {
        mViews = transform.Find("Views");
        mTip = transform.Find("Tip").gameObject;
    }

    public void Visiable()
    {
    }

    public void UpdateSevenQuestState(bool show)
    {
        NGUITools.SetActive(mTip, show);
    }

    public void SetSubView(int slot, Object prefab)
    {
        GameObject view = NGUITools.AddChild(mViews.gameObject, prefab as GameObject);
        view.name = "View" + slot;
    }
}
