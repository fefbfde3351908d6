/*
 * Keeps one global notice line and a queue of pending texts. Notice creates the NoticeItem under
 * the Popup object on first use and plays it, or queues the text while another notice is
 * scrolling. Each finished scroll either shows the next queued text with Set or, when the queue is
 * empty, closes the item.
 */
using UnityEngine;


public class OverallNoticeControl : MonoBehaviour
{
    private static OverallNoticeControl mInstance;
    private NoticeItem mNotice;
    [SerializeField]
    private GameObject Parent;
    private EventDelegate.CallbackArg mCallback;
    private BetterList<string> mCacheNotice = new BetterList<string>();
    
    public static OverallNoticeControl instance
    {
        get
        {
            if (mInstance == null)
            {
                // Uses an instance already in the scene if there is one, otherwise creates a
                // persistent object carrying this component.
                mInstance = FindObjectOfType<OverallNoticeControl>();
            }
            if (mInstance == null)
            {
                GameObject obj = new GameObject("_OverallNoticeControl");
                mInstance = obj.AddComponent<OverallNoticeControl>();
                DontDestroyOnLoad(obj);
            }
            return mInstance;
        }
    }

    private void Awake()
    {
        if (mInstance == null)
        {
            mInstance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // Only the extra component is removed; its GameObject stays.
            Destroy(this);
        }
    }

    private void OnEnable()
    {
        if (mInstance == null)
        {
            mInstance = this;
        }
    }

    public void Notice(string content,EventDelegate.CallbackArg callback = null, object data = null)
    {
        // Notices arriving during the tutorial are dropped, not queued.
        if (TutorialManager.Instance.IsPlayTutorial)
            return;
        mCallback = callback;
        // Parent is looked up by tag when not assigned; if none is found, the notice is dropped.
        if(Parent == null )
            Parent = GameObject.FindGameObjectWithTag("Popup");
        if (Parent != null)
        {
            if (mNotice == null)
            {
                GameObject go = NGUITools.AddChild(Parent, PrefabPool.instance.GetPrefabByKeyName("CommonUI/NoticeOverall"));
                NGUITools.SetLayer(go, 12);
                mNotice = go.GetComponent<NoticeItem>();
            }
            if(mNotice.IsPlaying)
            {
                // Only the text is queued; the callback and data passed with it are not stored
                // alongside.
                mCacheNotice.Add(content);
                return;
            }
            mNotice.cacheTransfer.localPosition = new Vector3(0,175f,0);
            NGUITools.SetActive(mNotice.cacheGameObject, true);
            mNotice.OnClickCallback = mCallback;
            mNotice.ExtraData = data;
            mNotice.SetAndPlay(content, new EventDelegate(OnTweenFinish));
        }
    }

    private void OnTweenFinish()
    {
        if(mNotice != null)
        {
            if (mCacheNotice.size == 0)
            {
                mNotice.Close();
                mCallback = null;
            }
            else
            {
                string content = mCacheNotice[0];
                mCacheNotice.RemoveAt(0);
                // Set restarts the scroll without replaying the open animation, and passing this
                // same handler chains on to the next queued text.
                mNotice.Set(content, new EventDelegate(OnTweenFinish));
            }
        }
    }

}
