/*
 * Shows one notice line that scrolls from right to left, with an optional VIP icon and action
 * button. Set starts the position tween directly, while SetAndPlay disables it and plays the open
 * animation instead; both attach the caller's finish delegate to the tween. Before each notice,
 * VIP icons left from the previous one are destroyed, and the action button is shown or hidden
 * based on ExtraData. Clicks on links or on the button pass their data to OnClickCallback, and
 * Close reverses the animation and drops the callbacks.
 */
using System.Collections.Generic;
using UnityEngine;



public class NoticeItem : MonoBehaviour
{

    [SerializeField]
    private UILabel Content;

    [SerializeField]
    private UIPlayTween TweenPlayer;

    [SerializeField]
    private TweenPosition PositionTween;

    [SerializeField]
    private UIPlayAnimation PlayAniamtion;

    [SerializeField]
    private UIURLTriger mURLTriger;

    [SerializeField]
    private float TweenFrom;

    [SerializeField]
    private float TweenTo;

    [SerializeField]
    private UIButton ButtonAction;

    [HideInInspector]
    public GameObject cacheGameObject;
    [HideInInspector]
    public Transform cacheTransfer;
    /// <summary>
    /// True from Set or SetAndPlay until Close; OverallNoticeControl queues new texts while it is
    /// set.
    /// </summary>
    private bool isPlaying = false;

    public EventDelegate.CallbackArg OnClickCallback;

    [HideInInspector]
    public object ExtraData;

    private List<GameObject> mSpriteList;

    private void Awake()
    {
        cacheGameObject = gameObject;
        cacheTransfer = transform;
        // The tween starts at x 300 or further right, whatever TweenFrom holds.
        PositionTween.from = new Vector3(Mathf.Max(TweenFrom, 300), 0, 0);
        EventDelegate.Add(ButtonAction.onClick, new EventDelegate.Callback(OnClickActionfunc));
        NGUITools.SetActive(ButtonAction.gameObject, false);
    }

    public void Set(string content, EventDelegate OnFinish)
    {
        // With nothing to show, the finish delegate runs at once so the caller can move on to the
        // next notice.
        if (string.IsNullOrEmpty(content) || PositionTween == null)
        {

            OnFinish.Execute();
            return;
        }

        UpdateButtonState();
        Clear();

        if (mURLTriger != null)
        {
            mURLTriger.OnClickUrl = OnClickUrl;
        }
        PositionTween.onFinished.Clear();
        UpdateContent(content);
        // UpdateNGUIText loads the label's font settings into NGUIText, which CalculatePrintedSize
        // uses; the width is measured on content as passed, including any [VIP..] tag.
        Content.UpdateNGUIText();
        Vector2 size = NGUIText.CalculatePrintedSize(content);
        // The end x is at most -300, minus the text width and a 100 margin. Example: TweenTo 0 and
        // width 500 give -900.
        PositionTween.to = new Vector3(Mathf.Min(TweenTo, -300) - size.x - 100, 0, 0);

        // Texts up to 1000 wide take 10 s; wider ones take width × 0.01 s, e.g. 1500 gives 15 s.
        PositionTween.duration = size.x > 1000 ? size.x * 0.01f : 10f;
        PositionTween.ResetToBeginning();
        PositionTween.Play(true);
        PositionTween.onFinished.Add(OnFinish);
        isPlaying = true;

    }

    private void UpdateButtonState()
    {
        // The button appears only when ExtraData is set and its ToString is not empty.
        if (ExtraData == null || string.IsNullOrEmpty(ExtraData.ToString()))
        {
            NGUITools.SetActive(ButtonAction.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(ButtonAction.gameObject, true);
        }
    }

    public void SetAndPlay(string content, EventDelegate OnFinish)
    {
        if (string.IsNullOrEmpty(content) || PositionTween == null)
        {

            OnFinish.Execute();
            return;
        }

        UpdateButtonState();
        Clear();

        if (mURLTriger != null)
        {
            mURLTriger.OnClickUrl = OnClickUrl;
        }

        PositionTween.onFinished.Clear();
        UpdateContent(content);
        Content.UpdateNGUIText();
        Vector2 size = NGUIText.CalculatePrintedSize(content);
        PositionTween.to = new Vector3(Mathf.Min(TweenTo, -300) - size.x - 100, 0, 0);

        PositionTween.duration = size.x > 1000 ? size.x * 0.01f : 10f;
        PositionTween.ResetToBeginning();
        // The tween is left disabled and the UIPlayAnimation is started instead; the finish
        // delegate is still attached to the tween.
        PositionTween.enabled = false;
        PlayAniamtion.Play(true);

        PositionTween.onFinished.Add(OnFinish);
        isPlaying = true;
    }

    private void UpdateContent(string content)
    {
        // Only the first [VIP tag is handled. Example: "Hi [VIP3]Bob" gives head "Hi ", level text
        // "3", and shown text "Hi " plus eight spaces plus "Bob", with the icon placed in the gap.
        int iPos = content.IndexOf("[VIP");
        if (iPos != -1)
        {
            string strHead = content.Substring(0, iPos);
            string strRest = content.Substring(iPos);

            int iSpacePos = strRest.IndexOf("]");
            string nckName = strRest.Substring(0, iSpacePos + 1).Replace("[","").Replace("]","").Replace("VIP","");
            strRest = strRest.Substring(iSpacePos + 1);

            string strSpace = "        ";
            content = strHead + strSpace + strRest;

            Content.text = content;
            // The font is set and NGUIText refreshed so the text before the tag can be measured to
            // place the icon.
            Content.trueTypeFont = GameUtil.CommonFont;
            Content.UpdateNGUIText();
            Vector2 strSize = NGUIText.CalculatePrintedSize(strHead);

            GameObject kGameObj = Instantiate(PrefabPool.instance.GetPrefabByKeyName("CommonUI/VIPIcon")) as GameObject;            
            Transform goTrans = kGameObj.transform;
            goTrans.ExSetParent(Content.transform);

            UISprite sprite = kGameObj.GetComponent<UISprite>();
            if (sprite != null)
            {
                sprite.spriteName = string.Format("VIP/VIP{0}",nckName);
                sprite.depth = Content.depth + 2;
            }

            // The icon sits 23 units past the measured width of the text before the tag and is
            // drawn two depths above the label.
            goTrans.localPosition = new Vector3(strSize.x + 23, 0);      
            if (mSpriteList == null)
                mSpriteList = new List<GameObject>();
            mSpriteList.Add(kGameObj);
        }
        else
        {
            Content.text = content;
        }
    }

    /// <summary>
    /// Removes and destroys every VIP icon added by earlier UpdateContent calls.
    /// </summary>
    private void Clear()
    {
        if (mSpriteList != null)
        {
            while (mSpriteList.Count > 0)
            {
                var item = mSpriteList[0];
                mSpriteList.RemoveAt(0);
                NGUITools.SetActive(item, false);
                NGUITools.Destroy(item);

            }
        }
    }

    private void OnClickActionfunc()
    {
        if (ExtraData != null)
        {
            OnClickUrl(ExtraData);
        }
    }

    private void OnClickUrl(object url)
    {
        if(OnClickCallback != null)
        {
            OnClickCallback(url);
        }
    }

    public void Close()
    {
        // Plays the animation backwards, marks the item idle and clears both click paths.
        PlayAniamtion.Play(false);
        isPlaying = false;
        if (mURLTriger != null)
        {
            mURLTriger.OnClickUrl = null;
        }
        OnClickCallback = null;
    }

    public bool IsPlaying
    {
        get
        {
            return isPlaying;
        }
    }
}
