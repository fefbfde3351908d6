using UnityEngine;

/// <summary>
/// Window shown by Dialog.ShowWindow: it fades in the way its DIALOG_INFO says, its OK and
/// Cancel buttons (and the modal layer, when Dialog makes it clickable) close it with Ok, Cancel
/// or Close, and at the end of the fade out it hands itself back to Dialog (mDestroyCallback,
/// which destroys it when autoDestroy) and then reports the result to the caller's callback.
/// A window faded in without Dialog (no DIALOG_INFO) is just hidden when closed, and so is one
/// closed while not shown.
/// </summary>
public class CustomWindow : BaseFadeWindow
{
    [SerializeField]
    protected GameObject mButtonOk;
    [SerializeField]
    protected GameObject mButtonCancel;

    public DIALOG_INFO mDialogInfo;

    protected DialogState mState = DialogState.None;

    private GameObject mModal;
    private bool mButtonsHooked = false;
    private bool mShown = false;

    public Vector3 Position
    {
        set { vPosition = value; }
    }

    /// <summary>What the check callback reports; CheckWindow answers with its toggle.</summary>
    protected virtual bool IsChecked
    {
        get { return false; }
    }

    new public void Awake()
    {
        base.Awake();
    }

    protected virtual void Start()
    {
        HookButtons();
    }

    private void HookButtons()
    {
        if (mButtonsHooked)
        {
            return;
        }
        mButtonsHooked = true;
        if (mButtonOk != null)
        {
            UIEventListener.Get(mButtonOk).onClick += OnClickOk;
        }
        if (mButtonCancel != null)
        {
            UIEventListener.Get(mButtonCancel).onClick += OnClickCancel;
        }
    }

    private void OnClickOk(GameObject go)
    {
        CloseWindow(DialogState.Ok);
    }

    private void OnClickCancel(GameObject go)
    {
        CloseWindow(DialogState.Cancel);
    }

    private void OnClickModal(GameObject go)
    {
        CloseWindow(DialogState.Close);
    }

    /// <summary>
    /// A click on the modal layer behind the window closes it with Close.
    /// </summary>
    public void SetModal(GameObject modal)
    {
        ReleaseModal();
        mModal = modal;
        if (mModal != null)
        {
            UIEventListener.Get(mModal).onClick += OnClickModal;
        }
    }

    private void ReleaseModal()
    {
        if (mModal != null)
        {
            UIEventListener.Get(mModal).onClick -= OnClickModal;
        }
        mModal = null;
    }

    public override void WindowFadeIn()
    {
        HookButtons();
        mState = DialogState.None;
        if (mDialogInfo != null)
        {
            mFadeType = mDialogInfo.mFadeType;
            mWindwoSize = mDialogInfo.mWindwoSize;
        }
        base.WindowFadeIn();
    }

    protected override void OnFadeIn()
    {
        base.OnFadeIn();
        mShown = true;
    }

    /// <summary>
    /// Fades the window out; the result goes to the callbacks once the fade ends. A window already
    /// closing ignores further calls, and one that is not shown is only hidden.
    /// </summary>
    public void CloseWindow(DialogState state)
    {
        if (mPhase == DialogPhase.FadeOut)
        {
            return;
        }
        if (!mShown)
        {
            NGUITools.SetActive(gameObject, false);
            return;
        }
        mState = state;
        ReleaseModal();
        if (mDialogInfo != null)
        {
            mFadeType = mDialogInfo.mFadeType;
        }
        WindowFadeOut();
    }

    public override void OnFadeFinish()
    {
        if (mPhase != DialogPhase.FadeOut)
        {
            base.OnFadeFinish();
            return;
        }
        mPhase = DialogPhase.None;
        mShown = false;
        ReleaseModal();
        DIALOG_INFO info = mDialogInfo;
        if (info == null)
        {
            NGUITools.SetActive(gameObject, false);
            return;
        }
        if (info.mDestroyCallback != null)
        {
            info.mDestroyCallback(info);
        }
        else if (info.autoDestroy)
        {
            NGUITools.Destroy(gameObject);
        }
        if (!info.autoDestroy && this != null)
        {
            NGUITools.SetActive(gameObject, false);
        }
        if (info.mCallback != null)
        {
            info.mCallback(mState);
        }
        if (info.mCheckCallback != null)
        {
            info.mCheckCallback(mState, IsChecked);
        }
    }
}
