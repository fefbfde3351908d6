/*
 * Shows a left-side bar in the main and legion war views, sliding it in from the left through a
 * child OffsetFadeWindow. Its content prefab is created on the first show. While the window is
 * showing, UnVisiable starts a fade-out and OnFadeFinish completes the hide when the hiding phase
 * ends; otherwise it hides at once.
 */
using UnityEngine;

public class SlicedLeftLogicControl : BaseUIControl
{
    OffsetFadeWindow mFadeWindow;
    BindingParams mPars;

    void Awake()
    {
        base.Awake();

        mFadeWindow = GetComponentInChildren<OffsetFadeWindow>();
        if (mFadeWindow != null)
        {
            mFadeWindow.OnFadeFinishCallback += OnFadeFinish;
        }

    }

    void OnDestroy()
    {
        // Removes the callback registered in Awake, so the window does not call back into a
        // destroyed control.
        if (mFadeWindow != null)
        {
            mFadeWindow.OnFadeFinishCallback -= OnFadeFinish;
        }

    }

    protected override void VisiableChange(bool value)
    {
        base.VisiableChange(value);
        if (value)
        {
            if (mPars == null)
            {
                GameObject prefab = PrefabPool.instance
                    .GetPrefabByKeyName("CommonUI/SlicedLeftDynamic");
                GameObject objScen = Instantiate(prefab) as GameObject;
                Transform tran = objScen.transform;
                tran.parent = mOffset.transform;
                tran.localPosition = Vector3.zero;
                tran.localRotation = Quaternion.identity;
                tran.localScale = Vector3.one;
                GameUtil.RefreshShader(objScen);
                NGUITools.SetActive(objScen, true);
                // The content's BindingParams is kept as the marker that the build has happened;
                // nothing else here reads it.
                mPars = objScen.GetComponent<BindingParams>();
            }
        }
    }

    public override void UpdateView(int view)
    {
        if (view == ViewManager.LEGION_WAR_VIEW || view == ViewManager.MAIN_VIEW)
            Visiable();
        else
            UnVisiable();
    }
    public void Visiable()
    {
        base.Visiable();
        if (mFadeWindow != null)
        {
            mFadeWindow.Fade(true, DialogFadeType.FromLeft);
        }
    }

    public void UnVisiable()
    {
        if (mFadeWindow != null && mFadeWindow.Phase == BaseFadeWindow.DialogPhase.Showing)
        {
            mFadeWindow.Fade(false, DialogFadeType.FromLeft);

        }
        else
        {
            base.UnVisiable();
        }
    }

    void OnFadeFinish()
    {
        // Fade-in completions are ignored; only the end of a fade-out hides the control.
        if (mFadeWindow.Phase == BaseFadeWindow.DialogPhase.Hiding)
        {
            base.UnVisiable();
        }
    }
}
