/*
 * Edits a short text: the button toggles between showing a label and editing an input. Leaving
 * edit mode, or submitting the input, passes the input value to onSubmitCallback. Every change to
 * the input is filtered through NameSelector and trimmed to MaxSize characters.
 */
using UnityEngine;


public class UICommonEditor : MonoBehaviour
{
    [SerializeField]
    private UIToggle ToggleEditor;
    [SerializeField]
    private UIInput ContentInput;
    [SerializeField]
    private UILabel ContentLabel;
    [SerializeField]
    private UIButton ButtonEditor;

    private int iMaxSize = 8;
    //是否可以进行编辑
    private bool bEditable = true;
    //点击回车或者慢慢网户外
    public ContentEditorCallback onSubmitCallback;

    public int MaxSize
    {
        set { iMaxSize = value; }
    }

    public bool Editable
    {
        set { bEditable = value; }
    }


    void Start()
    {
        // Handlers are registered in Start, so the serialized references must be assigned by then.
        EventDelegate.Add(ButtonEditor.onClick, OnClickEditor);
        EventDelegate.Add(ContentInput.onSubmit, OnSubmit);
        EventDelegate.Add(ContentInput.onChange, OnContentChange);
    }

    private void OnClickEditor()
    {
        // When editing is disabled, clicks are ignored and the toggle does not change.
        if (bEditable)
        {
            ToggleEditor.value = !ToggleEditor.value;
            if (ToggleEditor.value)
            {
                //当input这个选中时候直接从Lable附带数据进入
                if (!string.IsNullOrEmpty(ContentLabel.text))
                {
                    // Entering edit mode copies the label text into the input, unless the label is
                    // empty.
                    ContentInput.value = ContentLabel.text;
                }
            }
            else
            {
                // Toggling off counts as a submit.
                OnSubmit();
            }
        }
    }

    private void OnSubmit()
    {
        if (onSubmitCallback != null)
        {
            onSubmitCallback(ContentInput.value);
        }
    }

    void OnContentChange()
    {
        string str = ContentInput.value;
        str = NameSelector.instance.MatchFilter(str);
        ContentLabel.UpdateNGUIText();
        // Drops trailing characters until the length fits; with the default of 8, "abcdefghij"
        // becomes "abcdefgh".
        for (; str.Length > iMaxSize; str = str.Substring(0, str.Length - 1)) ;
        ContentInput.value = str;
    }
}
