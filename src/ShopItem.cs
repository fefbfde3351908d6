/*
 * Displays one shop offer and handles buying it. Set fills the labels and icon from a ShopInfo and
 * keeps that info for GetReward. GetReward either asks to confirm a gold-for-coin exchange and
 * sends it on confirmation, or starts a payment for gold offers. For month-card offers, holding a
 * press on SlicedBorder shows a tooltip after half a second, and release or drag cancels it.
 */
using UnityEngine;
using System.Collections;
using game_common;
using net_msg = game_common.net_msg;

public class ShopItem : MonoBehaviour
{
    [SerializeField]
    UILabel ReNum;
    [SerializeField]
    UILabel Cost;
    [SerializeField]
    UISprite Icon;
    [SerializeField]
    GameObject Extra;
    [SerializeField]
    UILabel Rate;
    [SerializeField]
    UIButton RewardButton;
    [SerializeField]
    GameObject SlicedBorder;


    ShopInfo mInfo;
    bool isTip = false;

    public void Set(ShopInfo info)
    {
        // Cleared first, so a null info leaves the row with no offer. GetReward and OnPress then
        // return early, while the labels keep their old text.
        mInfo = null;
        if (info != null)
        {
            if(info.ReType == ShopType.Coin)
            {
                Rate.text = "多送" + info.Extra.ToString() + "%";
                ReNum.text = "x" + info.Num.ToString();
                Cost.text = info.Cost.ToString();
                Icon.spriteName =  "Icon/ShopIcon" + info.Id;
                // Icon ids above 5 share the icon for 5, so Id 7 gives ShopIcon5.
                if (info.Id > 5)
                {
                    Icon.spriteName = "Icon/ShopIcon" + 5;
                }
                Icon.MakePixelPerfect();
            }
            else if (info.ReType == ShopType.Gold)
            {
                if (info.Month)
                {
                    Rate.text = "每日领取奖励";
                    if (SlicedBorder != null)
                    {
                        // Press and drag handlers are attached only for month-card offers.
                        UIEventListener.Get(SlicedBorder).onPress = OnPress;
                        UIEventListener.Get(SlicedBorder).onDrag = onDrag;
                    }
                    // A positive day count replaces the default text with the remaining days.
                    if (info.Days > 0)
                    {
                        Rate.text = string.Format("[00FF00]剩余{0}天[-]", info.Days);
                    }
                    ReNum.text = string.Format(StringUtil.SHOP_MONTH, info.Num.ToString());
                }
                else
                {
                    Rate.text = string.Format("首次另赠{0}", info.Num.ToString());
                    ReNum.text ="x" + info.Num.ToString();
                }
                
                
                Cost.text = info.Cost.ToString();
                if (info.Id > 5)
                {
                    Icon.spriteName = "Icon/ShopCoin" + 5;
                }
                else
                {
                    Icon.spriteName = "Icon/ShopCoin" + info.Id;
                }
                Icon.MakePixelPerfect();
            }
            // The Extra marker is shown for both kinds of offer whenever Extra is positive.
            NGUITools.SetActive(Extra, info.Extra > 0);
            mInfo = info;
        }
    }

    public void GetReward()
    {
        if (mInfo == null) return;

        if (mInfo.ReType == ShopType.Coin)
        {
            // If the cost is not covered, nothing happens; the confirmation opens only when
            // IsEnoughGold passes.
            if (PlayerData.instance.IsEnoughGold(mInfo.Cost))
            {
                AudioManager.instance.Play("checkboxf",false);
                Dialog.ShowMessage(
                    string.Format("确定花费[00ff00]{0}[-]{1}兑换[00ff00]{2}[-]{3}?",
                        mInfo.Cost.ToString(),"钻石",mInfo.Num.ToString(),"军费"),
                    "系统提示", OnConfirmBuy,"确定","取消");
            }
        }
        else
        {
            AudioManager.instance.Play("checkboxf", false);
            Dialog.ShowWaiting(string.Empty, 2f);
            // Gold offers skip confirmation and go straight to payment with the entry's Id and
            // Cost.
            PlayerData.instance.Pay(mInfo.Id, mInfo.Cost);
        }
    }

    void OnConfirmBuy(DialogState state)
    {
        if (state == DialogState.Ok)
        {
            AudioManager.instance.Play("checkboxf", false);
            SelvaVik.Client.ZalveLor client = SelvaVik.Client.ZalveLor.instance;
            net_msg.MsgExchangeCoin msg = new net_msg.MsgExchangeCoin();
            // The exchange is identified by Id, which for coin entries is the StoreConfig Type.
            msg.type = mInfo.Id;
            client.SendMsg(msg);
            Dialog.ShowWaiting(string.Empty, 10f);
        }
    }

    void OnPress(GameObject go, bool press)
    {
        if (mInfo == null || mInfo.Month == false) return;

        TooltipLogicControl tipLgc = TooltipLogicControl.instance;
        if (press)
        {
            if (NGUITools.GetActive(gameObject))
            {
                StartCoroutine(StartShowTip());
            }
        }else{
            // Releasing stops a pending delayed tip and closes any tooltip already shown.
            StopAllCoroutines();
            
            tipLgc.ClosTooltip();
        }
    }

    IEnumerator StartShowTip()
    {
        yield return new WaitForSeconds(0.5f);
        TooltipLogicControl tipLgc = TooltipLogicControl.instance;
        // Skipped if a tooltip is already up when the delay ends.
        if (!tipLgc.IsShowTip)
        {
            tipLgc.ShowShopItemTip();
            isTip = true;
        }
        
    }

    void onDrag(GameObject go, Vector2 drag)
    {
        // Dragging cancels only the pending tip; a tip already shown stays until release.
        StopAllCoroutines();
    }

}
