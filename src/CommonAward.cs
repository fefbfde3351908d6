/*
 * Queues award entries parsed from a JSON string and plays them one at a time as a popup showing
 * an icon and a "+N" amount. Set appends entries and starts the UpdateAndPlayer coroutine, which
 * waits PALY_TIME, takes the first queued entry, fills the icon through UpdateData, then plays a
 * sound and the animation. When the animation finishes, OnAnimationFinish starts the next entry;
 * once the queue is empty, it hides the object and clears isShowed. mListAward is the queue shared
 * by these steps, and StopAllCoroutines in Set cancels any pending delay before a new one starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 通用奖励
/// </summary>
public class CommonAward : MonoBehaviour
{
    [SerializeField]
    private UISprite ItemIcon;

    [SerializeField]
    private UILabel ItemNum;

    [SerializeField]
    private UIPlayAnimation PlayAnimation;

    [SerializeField]
    private GameObject AnimatorObjec;

    [HideInInspector]
    public GameObject cacheGameObject;

    /// <summary>
    /// Pending awards in arrival order; the head is removed as each one is shown.
    /// </summary>
    private BetterList<AwardItem> mListAward;

    private bool isShowed = false;

    void Awake()
    {
        // Chains the playback so that every finished animation triggers the next queued award.
        PlayAnimation.onFinished.Add(new EventDelegate(OnAnimationFinish));
        cacheGameObject = this.gameObject;
    }

    private void OnAnimationFinish()
    {
        // The next award is played only while the object is still active. Otherwise the remaining
        // queue is kept and the popup is hidden and marked as not showing.
        if (mListAward != null && mListAward.size>0 && NGUITools.GetActive(cacheGameObject))
        {
            StartCoroutine("UpdateAndPlayer", PALY_TIME);
        }
        else
        {
            NGUITools.SetActive(cacheGameObject, false);
            isShowed = false;
        }
    }

    /// <summary>
    /// 控制动画时间
    /// </summary>
    private const float PALY_TIME = 0.5f;

    // Award kind of the coins from selling a tank (kind 1, shown with the gold icon).
    public const int AWARD_ITEM = CommonAwardType.Gold;

    /// <summary>
    /// True only when a playback was started and the object is active; the non-short-circuit &amp;
    /// evaluates both sides.
    /// </summary>
    public bool IsShow { get { return isShowed & NGUITools.GetActive(cacheGameObject); } }

    /// <summary>
    /// 接受消息
    /// </summary>
    public void Set(string data)
    {
        StopAllCoroutines();
        // isShowed is set even when data is empty, so an empty call just resumes playing whatever
        // is still queued.
        isShowed = true;
        if (!string.IsNullOrEmpty(data))
        {
            if (mListAward== null)
            {
                mListAward = new BetterList<AwardItem>();
            }

            // Expects an object such as {"data": [{"item":1,"num":100,"id":0}, ...]}. Anything
            // else leaves list null, and the method returns without starting playback.
            Dictionary<string, object> dic = MiniJSON.Json.Deserialize(data) as Dictionary<string, object>;

            List<object> list = null;

            if (dic!=null && dic.ContainsKey("data"))
            {
                 list = dic["data"] as List<object>;
            }

            if (list==null)
            {
                return;
            }

            for (int i=0;i<list.Count;i++)
            {
                Dictionary<string, object> dicR = list[i] as Dictionary<string, object>;
                // Entries missing any of the three keys are skipped. int.Parse throws on a value
                // that is not an integer, which ends the method before playback starts and keeps
                // the entries already added.
                if (dicR!=null && dicR.ContainsKey("item") && dicR.ContainsKey("num") && dicR.ContainsKey("id"))
                {
                    mListAward.Add(new AwardItem() { 
                      Item=int.Parse(dicR["item"].ToString()),
                       Num=int.Parse(dicR["num"].ToString()),
                        Id=int.Parse(dicR["id"].ToString())
                    });
                }
            }
        }

        // Playback starts only when the popup object is already active; entries queued on an
        // inactive object wait for a later Set.
        if (NGUITools.GetActive(cacheGameObject))
        {
            StartCoroutine("UpdateAndPlayer", PALY_TIME);
        }
    }

    private IEnumerator UpdateAndPlayer(float second)
    {
        // The animated part is hidden for the delay and re-enabled just before the next award is
        // filled in.
        NGUITools.SetActive(AnimatorObjec, false);
        yield return new WaitForSeconds(second);
        NGUITools.SetActive(AnimatorObjec, true);

        if (mListAward!=null && mListAward.size>0)
        {
            AwardItem item = mListAward[0];
            mListAward.RemoveAt(0);
            NGUITools.SetActive(cacheGameObject, true);
            UpdateData(item);
            AudioManager.instance.Play("Quest_Complete", false);
            // resetOnPlay restarts the animation from its beginning for each award.
            PlayAnimation.resetOnPlay = true;
            PlayAnimation.Play(true,false);
        }
    }

    private void UpdateData(AwardItem item)
    {
        // Cleared first, so an unmatched kind, or kind 8 or 9 with no config row, leaves no
        // sprite. For unmatched kinds the amount text also keeps its previous value.
        ItemIcon.spriteName = string.Empty;
        int iTemp = 0;
        string s = string.Empty;

        ConsumeItemConfig consumeInfo=null;

        // item.Item selects the icon source. Kinds 1, 2, 3, 7, 10 and 11 use fixed sprites, kinds
        // 4 and 5 use coat and sign icons by Id, and kind 6 uses a tank icon by Id. Kinds 8 and 9
        // read ConsumeItemConfig for the sprite and color.
        switch (item.Item)
        {
            case 1:
                ItemIcon.atlas = ProtypePool.instance.GetAtlas(ProtypePool.AtlasType.IconAtlas);
                ItemNum.text = "+" + item.Num;
                ItemIcon.spriteName = "BigIcon/GoldIcon";
                ItemIcon.MakePixelPerfect();
                ItemIcon.color = Color.white;
                break;
            case 3:
                ItemIcon.atlas = ProtypePool.instance.GetAtlas(ProtypePool.AtlasType.IconAtlas);
                ItemNum.text = "+" + item.Num;
                ItemIcon.spriteName = "BigIcon/CoinIcon";
                ItemIcon.MakePixelPerfect();
                ItemIcon.color = Color.white;
                break;
            case 2:
                ItemIcon.atlas = ProtypePool.instance.GetAtlas(ProtypePool.AtlasType.IconAtlas);
                ItemNum.text = "+" + item.Num;
                ItemIcon.spriteName = "BigIcon/ScoreIcon";
                ItemIcon.MakePixelPerfect();
                ItemIcon.color = Color.white;
                break;
            case 4:
                Coats coat = Coats.ReadConfigItem(item.Id);
                // Coat ids up to 28 are in CoatAtlas and higher ids in CoatAtlas2; for example, Id
                // 30 gives sprite Icon/Coat_30 from CoatAtlas2.
                if (item.Id<=28)
                {
                    ItemIcon.atlas = ProtypePool.instance.GetAtlas(ProtypePool.AtlasType.CoatAtlas);
                }
                else
                {
                    ItemIcon.atlas = ProtypePool.instance.GetAtlas(ProtypePool.AtlasType.CoatAtlas2);
                }
                
                ItemIcon.spriteName = "Icon/Coat_" + item.Id;
                ItemIcon.MakePixelPerfect();
                // Only the coat and sign cases set the icon's transform scale.
                ItemIcon.transform.localScale = 0.6f*Vector3.one;
                ItemNum.text = "+" + item.Num;
                ItemIcon.color = Color.white;
                break;
            case 5:
                ItemIcon.atlas = ProtypePool.instance.GetAtlas(ProtypePool.AtlasType.CoatAtlas);
                Signs signInfo=Signs.ReadConfigItem(item.Id);
                ItemIcon.spriteName = "Icon/Sign_" + item.Id;
                ItemIcon.transform.localScale = 0.6f * Vector3.one;
                ItemIcon.MakePixelPerfect();
                ItemNum.text = "+" + item.Num;
                ItemIcon.color = Color.white;
                break;
            case 6:
                ItemIcon.atlas = ProtypePool.instance.GetAtlas(ProtypePool.AtlasType.IconAtlas);
                ItemIcon.spriteName = "Icon/Tank_"+item.Id;
                ItemIcon.MakePixelPerfect();
                ItemNum.text = "+" + item.Num;
                ItemIcon.color = Color.white;
                break;
            case 7:
                ItemIcon.atlas = ProtypePool.instance.GetAtlas(ProtypePool.AtlasType.IconAtlas);
                ItemNum.text = "+" + item.Num;
                ItemIcon.spriteName = "Icon/EnergyIcon";
                ItemIcon.MakePixelPerfect();
                ItemIcon.color = Color.white;
                break;
            case 8:
                ItemIcon.atlas = ProtypePool.instance.GetAtlas(ProtypePool.AtlasType.IconAtlas);
                ItemNum.text = "+" + item.Num;
                consumeInfo = ConsumeItemConfig.ReadConfigItem(item.Id);
                if (consumeInfo != null)
                {
                    ItemIcon.spriteName = string.Format("Icon/{0}", consumeInfo.ItemIcon);
                    ItemIcon.MakePixelPerfect();
                    // The icon is tinted by the item's priority, which indexes
                    // GameUtil.TANK_LEVEL.
                    ItemIcon.color = GameUtil.TANK_LEVEL[consumeInfo.ItemPriority];
                }
                break;
            case 9:
                ItemIcon.atlas = ProtypePool.instance.GetAtlas(ProtypePool.AtlasType.IconAtlas);
                ItemNum.text = "+" + item.Num;
                consumeInfo = ConsumeItemConfig.ReadConfigItem(item.Id);
                if (consumeInfo != null)
                {
                    // Kind 9 differs from kind 8 only by the "Props" prefix on the sprite name.
                    ItemIcon.spriteName = string.Format("Icon/Props{0}", consumeInfo.ItemIcon);
                    ItemIcon.MakePixelPerfect();
                    ItemIcon.color = GameUtil.TANK_LEVEL[consumeInfo.ItemPriority];
                }
                break;
            case 10:
                ItemIcon.atlas = ProtypePool.instance.GetAtlas(ProtypePool.AtlasType.IconAtlas);
                ItemNum.text = "+" + item.Num;
                ItemIcon.spriteName = "BigIcon/GuildMoney";
                ItemIcon.MakePixelPerfect();
                ItemIcon.color = Color.white;
                break;
            case 11:
                ItemIcon.atlas = ProtypePool.instance.GetAtlas(ProtypePool.AtlasType.IconAtlas);
                ItemNum.text = "+" + item.Num;
                ItemIcon.spriteName = "BigIcon/GuildScore";
                ItemIcon.MakePixelPerfect();
                ItemIcon.color = Color.white;
                break;
        }
    }
}
