/*
 * Shows a bottom bar only in the main view, sliding it in from below and out again through an
 * OffsetFadeWindow found among its children. Hiding is deferred: while the window is showing,
 * UnVisiable starts a fade-out, and OnFadeFinish completes the hide once the hiding phase ends.
 * The bar's content is a prefab created on first show. A seven-quest flag cached from
 * UpdateSevenQuestState is pushed to that content by reflection whenever the bar is visible.
 */
using UnityEngine;

public class SlicedBottomLogicControl : BaseUIControl {
    OffsetFadeWindow mFadeWindow;
    BindingParams mPars;
    /// <summary>
    /// Last count received; only whether it is above zero reaches the content.
    /// </summary>
    int iSevenCount = 0;

	void Awake () {
        base.Awake();

        mFadeWindow = GetComponentInChildren<OffsetFadeWindow>();
        if (mFadeWindow != null)
        {
            mFadeWindow.OnFadeFinishCallback += OnFadeFinish;
        }

	}

    void OnDestroy()
    {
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
                    .GetPrefabByKeyName("CommonUI/SlicedBottomDynamic");
                GameObject objScen = Instantiate(prefab) as GameObject;
                // A failed instantiation returns with mPars still null, so the build is retried on
                // the next show.
                if (objScen == null)
                {
                    return;
                }
                GameUtil.RefreshShader(objScen);
                Transform tran = objScen.transform;
                // base.Awake is called again when mOffset is still unset, and the new object is
                // parented only if mOffset exists afterwards.
                if (mOffset == null)
                {
                    base.Awake();
                }
                if (mOffset != null)
                {
                    tran.parent = mOffset.transform;
                    tran.localPosition = Vector3.zero;
                    tran.localRotation = Quaternion.identity;
                    tran.localScale = Vector3.one;
                }
                NGUITools.SetActive(objScen, true);
                mPars = objScen.GetComponent<BindingParams>();
            }
            if (IsVisiable && mPars != null)
            {
                mPars.InvokeMethod("UpdateSevenQuestState", iSevenCount > 0);
            }
        }
    }

    public void UpdateSevenQuestState(int count)
    {
        iSevenCount = count;
        if (IsVisiable && mPars != null)
        {
            
            mPars.InvokeMethod("UpdateSevenQuestState", iSevenCount > 0);
        }
    }

    public override void UpdateView(int view)
    {
        if (view == ViewManager.MAIN_VIEW)
            Visiable();
        else
            UnVisiable();
    }

    public void Visiable()
    {
        base.Visiable();
        // If a fade-out is still running, both offsets are zeroed and mOffset is moved to y -400
        // before the fade in from below starts.
        if (mFadeWindow != null && mFadeWindow.Phase == BaseFadeWindow.DialogPhase.Hiding)
        {
            mFadeWindow.OffsetTo = new Vector3(0f, 0f);
            mFadeWindow.OffsetFrom = new Vector3(0f, 0f);
            mOffset.transform.localPosition = new Vector3(0f, -400f);
        }
        if (mFadeWindow != null)
        {
            mFadeWindow.Fade(true, DialogFadeType.FromDown);
        }
    }

    public void UnVisiable()
    {
        if (mFadeWindow != null && mFadeWindow.Phase == BaseFadeWindow.DialogPhase.Showing)
        {
            mFadeWindow.Fade(false, DialogFadeType.FromDown);

        }
        else
        {
            base.UnVisiable();
        }
    }

    void OnFadeFinish()
    {
        if (mFadeWindow.Phase == BaseFadeWindow.DialogPhase.Hiding)
        {
            base.UnVisiable();
        }
    }

    public void UpdateDialySign()
    {
        if(mPars!=null)
            mPars.InvokeMethod("UpdateDialySign", null);
    }
}
