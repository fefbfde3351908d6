/*
 * Highlights a set of scene objects for one guide step. When the manager fires OnResponseGuideStep
 * with this component's GuideStep, each TipObject moves to layer 14 and is reparented under the
 * manager's ParentTrans. A hand tip prefab is then spawned at GuidePosi. When
 * OnResponseGuildStepComplete fires for the same step, the objects return to layer 0 and to their
 * recorded parents, and the hand tip is destroyed. Listeners are added in Awake and released in
 * OnDestroy.
 */
using UnityEngine;
using SelvaVik.Client;
using game_common.net_msg;

public class NewPlayerGuideLoginc : MonoBehaviour
{
    private const int DIFF_Y = 0;

    [SerializeField]
    private Transform[] TipObject;
    [SerializeField]
    private int TipStep;

    /// <summary>
    /// Compared as an int with the step numbers the manager fires, so its integer value selects the
    /// one step this object reacts to.
    /// </summary>
    [SerializeField]
    private GUIDE_STEP GuideStep;
    [SerializeField]
    private Transform GuidePosi;

    private BetterList<Transform> mOriginPrarent;
    private GameObject mHandTip;

    void Awake()
    {
        Notice.OnResponseGuideStep.Listen(OnResponseGuideStep);
        Notice.OnResponseGuildStepComplete.Listen(OnResponseGuideStepComplete);
        mOriginPrarent = new BetterList<Transform>();
    }
    void OnDestroy()
    {
        Notice.OnResponseGuideStep.Release(OnResponseGuideStep);
        Notice.OnResponseGuildStepComplete.Release(OnResponseGuideStepComplete);
         mOriginPrarent = null;
    }

    /// <summary>
    /// 响应指引
    /// </summary>
    private void OnResponseGuideStep(int step)
    {
        if (step == (int)GuideStep)
        {
            Vector3 pos = Vector3.zero;
            int index = 0;
            foreach (Transform item in TipObject)
            {
                NGUITools.SetLayer(item.gameObject, 14);

                // Original parents are recorded for every item, in item order, so the restore
                // loop can index them by item position.
                mOriginPrarent.Add(item.parent);
                if (item.parent != NewPlayerGuideManager.instance.ParentTrans)
                {
                    // The item is turned off and on around the reparent so its enable logic runs
                    // again under the new parent.
                    NGUITools.SetActive(item.gameObject, false);
                    item.parent = NewPlayerGuideManager.instance.ParentTrans;
                    NGUITools.SetActive(item.gameObject, true);
                }
                index++;
            }

            // Any previous hand tip is replaced, so this component keeps at most one.
            if (mHandTip != null)
            {
                GameObject.Destroy(mHandTip);
            }

            mHandTip = NGUITools.AddChild(NewPlayerGuideManager.instance.ParentTrans.gameObject, PrefabPool.instance.GetPrefabByKeyName("CommonUI/GuideHandTip"));
            NGUITools.SetActive(mHandTip, true);
            // World position is copied, so the tip sits over GuidePosi whatever the new parent's
            // transform is.
            mHandTip.transform.position = GuidePosi.position;
        }
    }

    private void OnResponseGuideStepComplete(int step)
    {
        if (step == (int)GuideStep)
        {
            Vector3 pos = Vector3.zero;
            Transform parent = null;
            int index = 0;
            
            // No parents were recorded, so there is nothing to restore.
            if (mOriginPrarent.size == 0)
            {
                if (mHandTip != null)
                {
                    GameObject.Destroy(mHandTip);
                }
                return;
            }

            foreach (Transform item in TipObject)
            {
                // Layer 0 is set for every item, whatever layer it had before highlighting.
                NGUITools.SetLayer(item.gameObject, 0);

                // Parents are read from the start of the list by item position, pairing item i
                // with the i-th recorded parent.
                parent = mOriginPrarent[index];
                if (item.parent != parent)
                {
                    NGUITools.SetActive(item.gameObject, false);
                    item.parent = parent;
                    NGUITools.SetActive(item.gameObject, true);
                }
                index++;
            }

            // The hand tip is removed last, after all items are back in place.
            if (mHandTip != null)
            {
                GameObject.Destroy(mHandTip);
            }
        }
    }
}
