// Stand-in for NGUI's input controls: UIButton, UIToggle, UIProgressBar/UISlider, UIInput, UIPopupList. Values are kept and their delegate lists really run.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    bool mEnabled = true;

    /// <summary>A disabled button ignores taps (see UICamera.Notify).</summary>
    public bool isEnabled { get { return mEnabled && enabled; } set { mEnabled = value; } }

    /// <summary>The tap message: runs onClick with UIButton.current set to this button.</summary>
    public void OnClick()
    {
        if (!isEnabled) return;
        UIButton previous = current;
        current = this;
        EventDelegate.Execute(onClick);
        current = previous;
    }
}

/// <summary>A check box; toggles sharing a non-zero group behave as radio buttons.</summary>
public class UIToggle : MonoBehaviour
{
    public static UIToggle current;
    static readonly List<UIToggle> sEnabled = new List<UIToggle>();

    public int group;
    public bool startsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool mIsActive;
    bool mStarted;

    /// <summary>
    /// Before Start a value only sets startsActive; Start applies it and notifies. A grouped toggle
    /// cannot be switched off directly (switch another one on instead).
    /// </summary>
    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted) startsActive = value;
            else if (group == 0 || value) Set(value);
        }
    }

    void OnEnable() { if (!sEnabled.Contains(this)) sEnabled.Add(this); }
    void OnDisable() { sEnabled.Remove(this); }

    void Start()
    {
        if (mStarted) return;
        mStarted = true;
        mIsActive = !startsActive;
        Set(startsActive);
    }

    /// <summary>The tap message: flips the value.</summary>
    public void OnClick()
    {
        if (enabled) value = !value;
    }

    void Set(bool state)
    {
        if (mIsActive == state) return;
        if (state && group != 0)
        {
            foreach (UIToggle other in sEnabled.ToArray())
                if (other != this && other != null && other.group == group && other.mStarted) other.Set(false);
        }
        mIsActive = state;
        UIToggle previous = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = previous;
    }
}

public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == mValue) return;
            mValue = v;
            UIProgressBar previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = previous;
        }
    }
}

public class UISlider : UIProgressBar { }

/// <summary>A text field; typing is setting value (the label shows it).</summary>
public class UIInput : MonoBehaviour
{
    public static UIInput current;

    public UILabel label;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            string v = value ?? "";
            if (v == mValue) return;
            mValue = v;
            if (label == null) label = GetComponentInChildren<UILabel>();
            if (label != null) label.text = v;
            Notify(onChange);
        }
    }

    public string text { get { return value; } set { this.value = value; } }

    void Notify(List<EventDelegate> list)
    {
        UIInput previous = current;
        current = this;
        EventDelegate.Execute(list);
        current = previous;
    }
}

/// <summary>A drop-down list; picking an entry is setting value.</summary>
public class UIPopupList : MonoBehaviour
{
    public static UIPopupList current;

    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    string mSelected;

    public string value
    {
        get { return mSelected; }
        set
        {
            if (mSelected == value) return;
            mSelected = value;
            UIPopupList previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = previous;
        }
    }
}
