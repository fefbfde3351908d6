/*
 * Shows the mail list. MailSystemDialog keeps one pooled MailContentItem row per mail in an
 * MsgMailInfo, spawning or despawning rows through ProtypePool until the count matches, and then
 * fills row i with mail i, numbered from 1. Each row shows the title, local time and text. While a
 * mail's state is nonzero, the row builds attachment items from AwardItem and offers a receive
 * button that sends MsgGetMailReward with the mail id. When a row is refilled with a different
 * state, the attachments it held before are shown in a common award popup.
 */
using System;
using UnityEngine;
using game_common;
using game_common.config_cs;
using game_common.net_msg;
using System.Collections;
using SelvaVik.Client;

public class MailContentItem : MonoBehaviour
{
    //在游戏界面点击邮箱们，弹出邮箱页面，页面里是很多邮件列表
    //此类关联的脚本预设MailItem，即为预设体中的”TableMail“节点，节点下挂脚本.一条邮件被包含在这节点里
    //节点中有以下几大块：标题和邮件详情和最後类在邮件侧的附件Item 
    [SerializeField]
    private UILabel Header;
    [SerializeField]
    private UILabel TextIndex;
    [SerializeField]
    private UILabel TextTime;
    [SerializeField]
    private UILabel Description;
    [SerializeField]
    private UIButton Recieve;
    [SerializeField]
    private GameObject SelectSprite;
    [SerializeField]
    private GameObject MaskSprite;
    [SerializeField]
    private GameObject TweenSprite;
    [SerializeField]
    private UITable TableAward;
    [SerializeField]
    private UIScrollView ScrollAward;
    [SerializeField]
    private GameObject AwardItem;
    [SerializeField]
    private GameObject FlagAward;

    /// <summary>
    /// Attachment items currently built under TableAward; they are cleared and rebuilt on every
    /// Set.
    /// </summary>
    private BetterList<AccoutBaseItem> AwardItems;//存邮件附件里的物品Item
    /// <summary>
    /// Mail the row showed last; Set compares its state with the new mail's state to decide on the
    /// award popup.
    /// </summary>
    private MailData mMailData;
    private UIPlayTween mTween;

    private void Awake()
    {
        //附件领取按钮，消息的监听
        Recieve.onClick.Add(new EventDelegate(OnRequestAward));
        // Stays null when no UIPlayTween is attached, a case that OnTweenFinished checks for.
        mTween = gameObject.GetComponent<UIPlayTween>();
    }

    void OnRequestAward()
    {
        // Nothing is sent before Set has given the row a mail, and only the id goes into the
        // request.
        if (mMailData != null)
        {//领取邮箱的时间
            AudioManager.instance.Play("checkboxf", false);
            var client = ZalveLor.instance;
            var data = new MsgGetMailReward();
            data.id = mMailData.id;
            client.SendMsg(data);
        }
    }

    private void OnDisable()
    {
        // Stopping coroutines here ends a pending Reposition, so it does not run for a hidden row.
        StopAllCoroutines();
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    private void OnTweenFinished()
    {
        if (mTween != null)
        {
            mTween.enabled = false;
            mTween.onFinished.Clear();
        }
    }

    public void Set(int index, MailData mailData)
    {
        // A state change between the mail shown before and the new one opens the award popup with
        // the old mail's attachments. Each attachment adds three values (ITEM_TYPE.NAME, num,
        // itemid), so two attachments give six arguments; no popup opens when there are none.
        if (mMailData != null && mailData.state != mMailData.state)
        {
            var argList = new BetterList<object>();
            int awardSize = mMailData.itemdata.Count;
            BagData bagData = null;
            for (int i = 0; i < awardSize; i++)
            {
                bagData = mMailData.itemdata[i];
                argList.Add((int)ITEM_TYPE.NAME);
                argList.Add(bagData.num);
                argList.Add(bagData.itemid);
            }
            if (argList.size > 0)
            {
                Dialog.ShowCommonAward(argList.ToArray());
            }
        } 

        Header.text = mailData.label;//邮件标题
        // The timestamp is seconds counted from 1970-01-01 UTC. For example, time 3600 gives
        // 1970-01-01 01:00 UTC before ToLocalTime converts it.
        DateTime time = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        time = time.AddSeconds(mailData.time);//邮件时间
        TextTime.text = time.ToLocalTime().ToString();//接受附近本地化时间
        Description.text = mailData.text;//邮件说明
        //根据邮件附件状态，是否已领，做相应的状态设置,在预设界面上是左右两边背景图的更替
        if (AwardItems == null)
        {
            AwardItems = new BetterList<AccoutBaseItem>();
        }
        // Old attachment objects are removed before the branch, so a row that switches to state 0
        // keeps none.
        ClearAwardItems();
        // State 0 hides the button and shows the mask and flag; any other state builds one item
        // per attachment. The object name carries the state and the index, for example MailItem0_3
        // for the third mail with nonzero state.
        if (mailData.state == 0)
        {//已经领取邮件物品
            NGUITools.SetActive(Recieve.gameObject, false);
            NGUITools.SetActive(MaskSprite, true);
            gameObject.name = "MailItem1_" + index;
            NGUITools.SetActive(FlagAward, true);
            ClearAwardItems();
        }
        else
        {//未领取邮件物品
            NGUITools.SetActive(MaskSprite, false);
            int awardSize = mailData.itemdata.Count;
            // FlagAward shows when nothing is listed to collect, both here with zero attachments
            // and in state 0.
            if (awardSize > 0)
            {
                NGUITools.SetActive(FlagAward, false);
            } else {
                NGUITools.SetActive(FlagAward, true);
            }
            InitAwardItems(awardSize);
            for (int i = 0; i < awardSize; i++)
            {
                AccoutBaseItem awardItem = AwardItems[i];
                awardItem.Set(i, mailData.itemdata[i], false);
            }
            NGUITools.SetActive(Recieve.gameObject, true);
            gameObject.name = "MailItem0_" + index;
        }

        // The index is the 1-based number given by MailSystemDialog.
        TextIndex.text = index + string.Empty;
        mMailData = mailData;
        // StartCoroutine cannot start on an inactive object, so layout is queued only while the
        // row is active.
        if (NGUITools.GetActive(gameObject))
        {
            StartCoroutine(Reposition());//等待下一帧更新，UITable布局刷新
        }
    }

    public void Reset()
    {
        // Hides a running highlight tween and drops the attachments, leaving the texts in place.
        if (NGUITools.GetActive(TweenSprite))
        {
            NGUITools.SetActive(TweenSprite, false);
            mTween.Reset();
        }
        ClearAwardItems();
    }

    private void ClearAwardItems()
    {
        if (AwardItems != null && AwardItems.size > 0)
        {
            int size = AwardItems.size;
            AccoutBaseItem item = null;
            for (int i = 0; i < size; i++)
            {
                // Always takes index 0, so the loop runs size times over a shrinking list; Destroy
                // finishes at the end of the frame.
                item = AwardItems[0];
                AwardItems.RemoveAt(0);
                Destroy(item.gameObject);
            }
        }
    }

    /// <summary>
    /// 生附件物品们
    /// </summary>
    /// <param name="size"></param>
    private void InitAwardItems(int size)
    {
        if (AwardItems == null)
        {
            AwardItems = new BetterList<AccoutBaseItem>();
        }
        AwardItems.Clear();
        // AwardItem is switched on only while it is copied, so the copies start active while the
        // template itself stays hidden.
        NGUITools.SetActive(AwardItem, true);
        AccoutBaseItem item = null;
        Transform tTransform = TableAward.transform;
        Transform srcTransform = null;
        for (int i = 0; i < size; i++)
        {
            GameObject go = Instantiate(AwardItem) as GameObject;
            item = go.GetComponent<AccoutBaseItem>();
            srcTransform = go.transform;
            srcTransform.parent = tTransform;
            srcTransform.localPosition = Vector3.zero;
            srcTransform.localScale= Vector3.one;
            srcTransform.localRotation = Quaternion.identity;
            // Names are 1-based with two digits, for example AccoutBaseItem03 for i = 2, so
            // sorting by name keeps attachment order.
            go.name = string.Format("AccoutBaseItem{0:00}", i + 1);
            AwardItems.Add(item);
        }
        NGUITools.SetActive(AwardItem, false);
    }

    private IEnumerator Reposition()
    {
        if (NGUITools.GetActive(gameObject))
        {
            // Waiting for the end of the frame lets the new items exist before the scroll view is
            // reset; the second check covers a row hidden in the meantime.
            yield return new WaitForEndOfFrame();
            if (!NGUITools.GetActive(gameObject))
            {
                yield break;
            }
            ScrollAward.ResetPosition();
            TableAward.repositionNow = true;
        }
    }

    /// <summary>
    /// Write-only; it only shows or hides the selection sprite.
    /// </summary>
    public bool Selected
    {
        set
        {
            NGUITools.SetActive(SelectSprite, value);
        }
    }
}

public class MailSystemDialog : MonoBehaviour
{
    [SerializeField]
    private GameObject mParent;

    /// <summary>
    /// 关联指定的UITable,对信件等的布局做刷新
    /// </summary>
    private UITable AwardTable;
    /// <summary>
    /// Rows in display order; index i shows mail i.
    /// </summary>
    private BetterList<MailContentItem> mMailContents;

    [HideInInspector]
    public GameObject cacheGameObject;

    /// <summary>
    /// The last info passed to Set, which OnEnable replays.
    /// </summary>
    MsgMailInfo mMailInfo;
    /// <summary>
    /// Only stored and returned through IsShow.
    /// </summary>
    private bool bIsShowing;

    private void Awake()
    {
        Init();
    }

    /// <summary>
    /// 存储邮件的地方
    /// </summary>
    private void Init()
    {
        // A null cacheGameObject marks the first run, so the setup happens once even though both
        // Awake and Set can call Init.
        if (cacheGameObject == null)
        {
            cacheGameObject = gameObject;
            mMailContents = new BetterList<MailContentItem>();
            AwardTable = mParent.GetComponent<UITable>();
        }
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    private void OnEnable()
    {
        if (mMailInfo != null)
        {
            Set(mMailInfo);
        }
    }

    public void Set(MsgMailInfo mailInfo)
    {
        if (mMailContents == null)
        {
            Init();
        }
        // The info is stored for OnEnable to replay; while hidden nothing more is done, so rows
        // are never built on an inactive dialog.
        mMailInfo = mailInfo;
        if (!NGUITools.GetActive(cacheGameObject))
        {
            return;
        }
        if (mailInfo == null) return;
        //容器里目前存了多少个邮件
        int size = mailInfo.mail.Count;
        int mailContentSize = mMailContents.size;
        // Example: 5 rows and 3 mails despawn two rows, each time taking the first one; 2 rows and
        // 4 mails spawn two rows at the end. Every remaining row is refilled below, so it does not
        // matter which row object was removed.
        if (mailContentSize != size)
        {
            if (mailContentSize < size)
            {//增加邮件
                int amount = size - mailContentSize;
                for (int i = 0; i < amount; i++)
                {
                    GameObject go = ProtypePool.instance.SpawnObject(ProtypePool.ProtypeType.MailItem);
                    go.transform.parent = mParent.transform;
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localRotation = Quaternion.identity;
                    NGUITools.SetActive(go, true);
                    mMailContents.Add(go.GetComponent<MailContentItem>());
                }
            }
            else if (mailContentSize > size)
            {//减少邮件
                int amount = mailContentSize - size;
                for (int i = 0; i < amount; i++)
                {
                    MailContentItem mcItem = mMailContents[0];
                    mMailContents.Remove(mcItem);
                    ProtypePool.instance.DespawnObject(mcItem.gameObject, ProtypePool.ProtypeType.MailItem);
                }
            }
        }

        // Rows are numbered from 1 when passed to MailContentItem.Set.
        for (int i = 0; i < size; i++)
        {
            MailData mail = mailInfo.mail[i];
            MailContentItem item = mMailContents[i];
            item.Set(i + 1, mail);
        }

        if (NGUITools.GetActive(gameObject))
        {
            StartCoroutine(StartReposition());
        }
    }

    IEnumerator StartReposition()
    {
        yield return new WaitForEndOfFrame();
        if (AwardTable != null)
        {
            AwardTable.repositionNow = true;//强制刷新布局

        }
    }

    public bool IsShow
    {
        get { return bIsShowing; }
        set { bIsShowing = value; }
    }

    /// <summary>
    /// Rows stay in mMailContents and in the scene; only their tweens and attachments are cleared.
    /// </summary>
    public void Dispose()
    {
        if (mMailContents == null) return;
        for (int i = 0; i < mMailContents.size; i++)
        {
            MailContentItem mci = mMailContents[i];
            mci.Reset();
        }
    }
}
