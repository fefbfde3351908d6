/*
 * Shows one coat or sign option for a tank in a deck list and lets the player buy or equip it.
 * SetData picks the part kind by casting the BaseObject to Coat or Sign, then fills the icon,
 * price and remaining-time labels, and arms a per-second countdown when a minute or less is left.
 * Selection comes from OnCenter or a click: the owner's callback runs first, then IsSelected fires
 * Notice.OnSelectTankChange. The buy button acts only on a selected item, and only when no other
 * tank is battling; it then sends an equip or buy message through ZalveLor and shows a waiting
 * dialog. Update drives UpdateEquipTime, which asks the server once for fresh tank info when the
 * time reaches zero.
 */
using game_common.net_msg;
using System;
using UnityEngine;

public class TankDeckItem : MonoBehaviour
{
    [SerializeField]
    private UISprite Icon = null;
    [SerializeField]
    private UILableSprite Cost = null;
    [SerializeField]
    private GameObject Selected = null;
    [SerializeField]
    private UILabel TextTime = null;
    [SerializeField]
    private UILabel TextState = null;
    [SerializeField]
    private UIButton ButtonBuy = null;


    // 回调函数，选中配件回调  
    public delegate void OnSelectDeckItem(TankDeckItem item);

    /// <summary>
    /// Set by SetSelectCallback. While it is null, OnClick does nothing, so a click can never
    /// select the item.
    /// </summary>
    private OnSelectDeckItem onSelectDeckItem;

    /// <summary>
    /// Either a Coat or a Sign. SetData and the buy path branch on which cast succeeds; any other
    /// BaseObject leaves the labels and part type untouched.
    /// </summary>
    private BaseObject mDeckItemData;
    private TankData mTankData = null;

    private UICenterOnClick mCenter;
    /// <summary>
    /// Sent together with mType in Notice.OnSelectTankChange when the item becomes selected.
    /// </summary>
    PartType mPartType;      // 组装配件的类型  

    [HideInInspector]
    public int mType;           // 具体配件类型  

    // 是否被点击  
    private Boolean bSelcted = false;

    #region Unity3D函数
    private void Awake()
    {
        // OnCenter calls this component, so it must sit on the same GameObject; if it is missing,
        // OnCenter throws.
        mCenter = base.GetComponent<UICenterOnClick>();
        EventDelegate.Add(ButtonBuy.onClick, OnClickBuyAction);
    }

    private void OnClickBuyAction()
    {

        // A click on an item that is not selected is ignored. Selection only happens through
        // OnCenter or OnClick.
        if(!IsSelected)
        {
            return;
        }

        if (mTankData == null)
            return;

        // 检查是否正在出战去中  
        if (TankManager.instance.BattlingTankData != null && mTankData.type != TankManager.instance.BattlingTankData.type)
        {
            BlueprintTankBaseInfo data = BlueprintTankBaseInfo.ReadConfigItem(mTankData.type);
            if (data != null)
            {
                Dialog.Alert(string.Format("选择的 [FFFF00]{0}[-] 坦克未出战,不能操作!请先出战", data.Name));

            }
            return;
        }


        // 钱不够就不判断了，通知服务端完成  
        int Price = 0;
        Coat coat = mDeckItemData as Coat;

        if(null != coat && !coat.IsOwned(mTankData))
        {
            Coats coatInfo = coat.GetConfig() as Coats;
            if (null != coatInfo)
            {
                Price = coatInfo.Price;
            }
        }
        Sign sign = mDeckItemData as Sign;
        if(null != sign && !sign.IsOwned(mTankData))
        {
            Signs signs = sign.GetConfig() as Signs;
            if (null != signs)
            {
                Price = signs.Price;
            }
        }

        if (!PlayerData.instance.IsEnoughGold(Price))
        {
            return;
        }




        if (mDeckItemData != null)
        {
            if (coat != null)
            {
                // Owned but not equipped sends an equip request. Owned and already equipped falls
                // through both branches, so nothing is sent.
                if (coat.IsOwned(mTankData) && !coat.IsEquipInTank(mTankData))
                {
                    // 说明拥有这个涂装，但是没有装备，则装备之  
                    MsgEquipCoating msgEquip = new MsgEquipCoating();
                    msgEquip.type = coat.Type;
                    SelvaVik.Client.ZalveLor.instance.SendMsg(msgEquip);
                    Dialog.ShowWaiting(string.Empty, float.MaxValue);
                    AudioManager.instance.Play("Buy_Coats");
                    Dialog.ShowWaiting(string.Empty, 10);
                }
                else if (!coat.IsOwned(mTankData))      // 说明还没有拥有这个涂装  
                {
                    Coats coatInfo = coat.GetConfig() as Coats;
                    if (null != coatInfo)
                    {
                        int needGold = coatInfo.Price;
                        // The gold is checked a second time, against the same config price, before
                        // the buy request is sent.
                        if (PlayerData.instance.IsEnoughGold(needGold))
                        {
                            // 购买请求  
                            MsgBuyCoating msgBuy = new MsgBuyCoating();
                            msgBuy.type = coat.Type;
                            SelvaVik.Client.ZalveLor.instance.SendMsg(msgBuy);
                            Dialog.ShowWaiting(string.Empty, float.MaxValue);
                            AudioManager.instance.Play("OffLine_coins");
                            Dialog.ShowWaiting(string.Empty, 10);
                        }
                    }
                }
            }

            Sign sign2 = mDeckItemData as Sign;
            if (sign2 != null)
            {
                // Owned and not equipped sends the equip request. The next if sends a buy request
                // only for an unowned sign.
                if (sign2.IsOwned(mTankData) && !sign2.IsEquipInTank(mTankData))
                {
                    MsgEquipSign msgEquip = new MsgEquipSign();
                    msgEquip.type = sign2.Type;
                    SelvaVik.Client.ZalveLor.instance.SendMsg(msgEquip);
                    Dialog.ShowWaiting(string.Empty, float.MaxValue);
                    AudioManager.instance.Play("Buy_Signs");
                }

                // No second gold check is made here; the buy relies on the Price check made above.
                if (!sign2.IsOwned(mTankData))
                {
                    MsgBuySign msgBuy = new MsgBuySign();
                    msgBuy.type = sign2.Type;
                    SelvaVik.Client.ZalveLor.instance.SendMsg(msgBuy);
                    Dialog.ShowWaiting(string.Empty, float.MaxValue);
                    AudioManager.instance.Play("OffLine_coins");
                    Dialog.ShowWaiting(string.Empty, 10);
                }
            }
           
        }
    }

    /// <summary>
    /// Selects the item from code. It centres the item through UICenterOnClick, then takes the same
    /// path as a click.
    /// </summary>
    public void OnCenter()
    {
        mCenter.OnClick();
        OnClick();
    }

    /// <summary>
    /// Selecting shows the highlight and fires the notice, but only when both tank and part data
    /// have been set. Deselecting only hides the highlight.
    /// </summary>
    public Boolean IsSelected
    {
        get { return bSelcted; }
        set
        {
            bSelcted = value;
            if (bSelcted)
            {
                NGUITools.SetActive(Selected, true);
                 if (mTankData != null && mDeckItemData != null)
                {
                    Notice.OnSelectTankChange.Fire(mTankData.type,mPartType,mType);
                }
            }
            else
            {
                NGUITools.SetActive(Selected, false);

            }
        }
    }

    // 设置回调函数  
    public void SetSelectCallback(OnSelectDeckItem callback)
    {
        onSelectDeckItem = callback;
    }

    // 设置所包装的零配件模块的数据源，数据是Coat，Sign  
    public void SetData(BaseObject data, TankData tank)
    {
        // Both flags are reset so that a reused item stops the countdown of its old data and can
        // again trigger one refresh request.
        mDeckItemData = data;
        mTankData = tank;
        bHadRefresh = false;
        bLessOneMinute = false;

        Coat coat = data as Coat;
        if (coat != null)
        {
            mPartType = PartType.Coat;
            mType = coat.Type;
            Icon.spriteName = "Icon/Coat_" + coat.Type;
            Icon.MakePixelPerfect();
            // Type 0 is treated as always available: no price and no time are shown, only the
            // equip prompt while it is not equipped. The return also skips the Sign block.
            if (coat.Type == 0)
            {
                if (!coat.IsEquipInTank(mTankData))
                {
                    TextState.text = "触摸装备";
                }
                else
                {
                    TextState.text = string.Empty;
                }

                NGUITools.SetActive(Cost.gameObject, false);
                TextTime.text = string.Empty;
                return;
            }

            if (coat.IsOwned(tank))
            {
                NGUITools.SetActive(Cost.gameObject, false);
                if (!coat.IsEquipInTank(mTankData))
                {
                    TextState.text = "触摸装备";
                }
                else
                {
                    TextState.text = string.Empty;
                }
                // 超过一分钟。就显示分  
                uint timeInterval = coat.TimeCanEquip > coat.TimeHadEquip(mTankData) ? coat.TimeCanEquip - coat.TimeHadEquip(mTankData) : 0;

                if (timeInterval > 60)
                {
                    TextTime.text = string.Format("{0}分", timeInterval / 60);
                }
                else
                {
                    bLessOneMinute = true;
                    TextTime.text = "不足" + string.Format("{0}秒", timeInterval);
                }
            }
            else     // 未拥有过  
            {
                NGUITools.SetActive(Cost.gameObject, true);
                TextState.text = "触摸购买";

                Coats coatInfo = coat.GetConfig() as Coats;
                if (null != coatInfo)
                {
                    Cost.text = coatInfo.Price.ToString();
                }
                // An unowned coat shows its full duration in whole minutes, rounded down: 3600 s
                // gives 60, and 90 s gives 1.
                TextTime.text = string.Format("{0}分", coat.TimeCanEquip / 60);
            }
        }

        // 装饰  
        Sign sign = data as Sign;
        if (sign != null)
        {
            mPartType = PartType.Sign;
            mType = sign.Type;
            Icon.spriteName = "Icon/Sign_" + sign.Type;
            Icon.MakePixelPerfect();
            if (sign.Type == 0)
            {
                if (!sign.IsEquipInTank(mTankData))
                {
                    TextState.text = "触摸装备";
                }
                else
                {
                    TextState.text = string.Empty;
                }

                NGUITools.SetActive(Cost.gameObject, false);
                TextTime.text = string.Empty;
                return;
            }

            if (sign.IsOwned(tank))
            {
                NGUITools.SetActive(Cost.gameObject, false);
                if (!sign.IsEquipInTank(mTankData))
                {
                    TextState.text = "触摸装备";
                }
                else
                {
                    TextState.text = string.Empty;
                }
                // 超过一分钟。就显示分  
                uint timeInterval = sign.TimeCanEquip > sign.TimeHadEquip(mTankData) ? sign.TimeCanEquip - sign.TimeHadEquip(mTankData) : 0;

                if (timeInterval > 60)
                {
                    TextTime.text = string.Format("{0}分", timeInterval / 60);
                }
                else
                {
                    bLessOneMinute = true;
                    TextTime.text = "不足" + string.Format("{0}秒", timeInterval);
                }
            }
            else     // 未拥有过  
            {
                NGUITools.SetActive(Cost.gameObject, true);
                TextState.text = "触摸购买";

                Signs Info = sign.GetConfig() as Signs;
                if (null != Info)
                {
                    Cost.text = Info.Price.ToString();
                }
                // Same rule as for coats: the full sign duration in whole minutes, rounded down.
                TextTime.text = string.Format("{0}分", sign.TimeCanEquip / 60);
            }
        }
    }

    // 清理当前的数据源  
    public void ClearData()
    {
    }

    // 点击按钮  
    private void OnClick()
    {
        // The owner's callback runs before IsSelected is set, so the owner handles the click
        // before the selection notice fires.
        if (onSelectDeckItem != null)
        {
            onSelectDeckItem(this);
            IsSelected = true;
        }
    }

    private void UpdateEquipTime()
    {
        // If the data is neither a Sign nor a Coat, or mTankData is null, timeInterval stays 0 and
        // the refresh request below is still made.
        uint timeInterval = 0;
        Sign sign = mDeckItemData as Sign;
        if (sign != null && mTankData != null)
        {
            timeInterval = sign.TimeCanEquip > sign.TimeHadEquip(mTankData) ? sign.TimeCanEquip - sign.TimeHadEquip(mTankData) : 0;

            if (timeInterval > 60)
            {
                TextTime.text = string.Format("{0}分", timeInterval / 60);
            }
            else
            {
                bLessOneMinute = true;
                TextTime.text = "不足" + string.Format("{0}秒", timeInterval);
            }
        }

        Coat coat = mDeckItemData as Coat;
        if (coat != null && mTankData != null)
        {
            timeInterval = coat.TimeCanEquip > coat.TimeHadEquip(mTankData) ? coat.TimeCanEquip - coat.TimeHadEquip(mTankData) : 0;

            if (timeInterval > 60)
            {
                TextTime.text = string.Format("{0}分", timeInterval / 60);
            }
            else
            {
                bLessOneMinute = true;
                TextTime.text = "不足" + string.Format("{0}秒", timeInterval);
            }
        }

        // timeInterval is uint, so this only matches exactly 0. bHadRefresh limits the request to
        // one per SetData, and it asks for the battling tank's type, not mTankData's.
        if(timeInterval <= 0)
        {
            if( bHadRefresh == false)
            {
                bHadRefresh = true;
                if(TankManager.instance.BattlingTankData != null)
                {
                    var type = TankManager.instance.BattlingTankData.type;
                    var message = new game_common.net_msg.MsgUpdateTankInfo();
                    message.type = type;
                    SelvaVik.Client.ZalveLor.instance.SendMsg(message);
                    Dialog.ShowWaiting(string.Empty, 10);
                }
            }
        }
    }

    /// <summary>
    /// Set by SetData or UpdateEquipTime when a minute or less remains; only SetData clears it.
    /// Update ticks only while it is true.
    /// </summary>
    bool bLessOneMinute = false;     // 是否小于一分钟  
    /// <summary>
    /// Set once the zero-time refresh has been sent, so later ticks do not resend
    /// MsgUpdateTankInfo.
    /// </summary>
    bool bHadRefresh = false;
    float timeStamp = 0;

    /// <summary>
    /// timeStamp adds up NGUI's real-time deltas. On the first ticking frame (timeStamp 0) the
    /// label is refreshed at once. After that, each time the total passes 1 second, 1 is subtracted
    /// and the label is refreshed. Example: 1.02 becomes 0.02 and one update runs.
    /// </summary>
    protected void Update()
    {
        if(bLessOneMinute)
        {
            if (timeStamp >= 60 || timeStamp == 0)
            {
                if (timeStamp >= 60)
                {
                    timeStamp = timeStamp - 60;

                }

                UpdateEquipTime();

            }


            if (bLessOneMinute)
            {
                if (timeStamp > 1.0f)
                {
                    timeStamp = timeStamp - 1;
                    UpdateEquipTime();

                }
            }
            
            timeStamp = timeStamp + RealTime.deltaTime;
        }

    }
    #endregion
}
