/*
 * Shows one coating's buy or equip state for one tank and handles its two buttons. Set stores the
 * coat and tank, then fills either the owned view (remaining time and equip state) or the shop
 * view (price and duration). Update refreshes the remaining time every 15 seconds for an owned
 * coat with nonzero Type. Buying and equipping both require the shown tank to be the battling
 * tank. A purchase first shows a confirmation dialog unless the daily Coat_Buy value is set, and
 * only then calls TankUpdater.BuyCoating.
 */
using System;
using UnityEngine;

public class TimeBuyUpdater : MonoBehaviour
{
    [SerializeField] private UIToggle EquipBuy;
    [SerializeField] private UILableSprite BuyCost;
    [SerializeField] private UILabel LeftTime;
    [SerializeField] private UIButton ButtonBuy;
    [SerializeField] private UIButton ButtonEquip;
    [SerializeField] private UILabel EquipState;
    [SerializeField] private UISlider TimeProgress;
    [SerializeField] private UILabel LabelTitle;

    protected Coat mCoat;
    protected game_common.net_msg.TankData mTank;
    /// <summary>
    /// Countdown to the next refresh; it starts at 0, so the first Update refreshes at once.
    /// </summary>
    private float mElapsedTime;

    void Awake()
    {
        EventDelegate.Add(ButtonBuy.onClick, OnRequestBuyCoat);
        EventDelegate.Add(ButtonEquip.onClick, OnRequestEquipCoat);
    }

    void Update()
    {
        mElapsedTime -= Time.deltaTime;
        if (mElapsedTime > 0)
        {
            return;
        }

        // The 15 s reset happens before the checks, so frames that skip the refresh still wait the
        // full interval.
        mElapsedTime = 15;	
		
		if(mCoat == null || mTank == null)
        {
            return;
        }
		
		// Coats with Type 0 and coats the tank doesn't own get no periodic refresh.
		if(mCoat.Type == 0 || mCoat.IsOwned(mTank) == false)
        {
            return;
        }
		
		UpdateEquipTime();
    }
 
    private void OnRequestEquipCoat()
    {
        if(mCoat == null || mTank == null)
        {
            return;
        }
        // An already equipped coat does nothing and plays no sound.
        if (mCoat.IsEquipInTank(mTank))
        {
            //已装备
            return;
        }
        // Only the battling tank can change its coating. For any other tank the checkboxf sound
        // plays, and an alert names the tank when its blueprint config exists.
        if (mTank.type != TankManager.instance.BattlingTankType)
        {
            AudioManager.instance.Play("checkboxf", false);
            BlueprintTankBaseInfo tank = BlueprintTankBaseInfo.ReadConfigItem(mTank.type);
            if (tank != null)
                Dialog.Alert(string.Format("选择的 [FFFF00]{0}[-] 坦克未出战,不能操作!请先出战", tank.Name));
            return;
        }

        AudioManager.instance.Play("select", false);
        TankUpdater.EquipCoating(mTank.type, mCoat.Type);
    }

    private void OnRequestBuyCoat()
    {
        if (mCoat == null || mTank == null)
        {
            return;
        }
        // An owned coat can't be bought again, so the button does nothing.
        if (mCoat.IsOwned(mTank))
        {
            return;
        }
        if (mTank.type != TankManager.instance.BattlingTankType)
        {
            AudioManager.instance.Play("checkboxf", false);
            BlueprintTankBaseInfo tank = BlueprintTankBaseInfo.ReadConfigItem(mTank.type);
            if (tank != null)
                Dialog.Alert("选择的 [FFFF00]" + tank.Name + "[-] 坦克未出战,不能操作!请先出战");
            return;
        }

        // The price comes from the coat's config; without a Coats config the purchase stops with
        // no feedback.
        Coats cf = mCoat.GetConfig() as Coats;
        if(cf == null)
        {
            return;
        }
        // When IsEnoughGold fails, only the checkboxf sound plays.
        if(PlayerData.instance.IsEnoughGold(cf.Price) == false)
        {
            AudioManager.instance.Play("checkboxf", false);
            return;
        }
        // CheckLocalData returns true only when the daily Coat_Buy value is already set. Otherwise
        // it opens the confirmation dialog, and the purchase happens from that dialog's OK
        // callback instead.
        if (CheckLocalData())
        {
            ActionBuyCoat(cf.Type);

        }
    }

    void ActionBuyCoat(int coattype)
    {
        AudioManager.instance.Play("Buy_Coats", false);
        TankUpdater.BuyCoating(mTank.type, coattype);
    }

    public void Set(Coat kCoat, game_common.net_msg.TankData kTankData)
    {
        // Null arguments return early and leave the previous coat and tank in place.
        if(kCoat == null || kTankData == null)
        {
            return;
        }
        mCoat = kCoat;
        mTank = kTankData;
		
		if(mCoat.IsOwned(mTank))
        {
            EquipBuy.value = false;
            LabelTitle.text = "剩余时间";
            if (mCoat.IsEquipInTank(mTank))
            {
                //已装备
                EquipState.text = "已装备";
            }
            else
            {
                EquipState.text = "装备";
            }
            UpdateEquipTime();
        }
        else
        {
            Coats cf = mCoat.GetConfig() as Coats;
            if(cf == null)
            {
                // A missing Coats config leaves the toggle and shop labels as they were.
                return;
            }
            EquipBuy.value = true;
            LabelTitle.text = "持续时间";
            BuyCost.text = cf.Price.ToString();
            LeftTime.text = FormatTime((uint)cf.Time);
        }
    }

    private void UpdateEquipTime()
    {
        // A TimeOnEquiped result of 4399 shows the permanent-coating text and leaves the progress
        // bar untouched.
        if (mCoat.TimeOnEquiped(mTank) == 4399u)
        {
            LeftTime.text = "永久涂装";
        }
        else
        {
            // Remaining time is TimeCanEquip minus TimeHadEquip, clamped at 0. Example: 3600 and
            // 900 give 2700 left and a progress of 1 - 2700/3600 = 0.25.
            uint iLeft = mCoat.TimeCanEquip > mCoat.TimeHadEquip(mTank) ? mCoat.TimeCanEquip - mCoat.TimeHadEquip(mTank) : 0;
            if (iLeft > 0)
            {
                LeftTime.text = this.FormatTime(iLeft);
            }
            else
            {
                // With no time left, only a Type 0 coat switches to the permanent text; otherwise
                // the label keeps its old text.
                if (mCoat.Type == 0)
                {
                    LeftTime.text = "永久涂装";
                }
            }
            TimeProgress.value = 1 - (float)iLeft / (float)mCoat.TimeCanEquip;
        }
    }

    private string FormatTime(uint value)
    {
        // The nonzero parts of the converted value are joined with day, hour and minute suffixes
        // and no separators, so parts {1, 2, 0} give "1天2小时". Any value under 60 is replaced by
        // "1分". A larger value whose three parts are all zero yields an empty string.
        uint[] result = TimerTicker.ConverTimeString(value);
        string strValue = string.Empty;
        if (result[0] > 0)
        {
            strValue += string.Format("{0}天", result[0]);
        }
        if (result[1] > 0)
        {
            strValue += string.Format("{0}小时", result[1]);
        }
        if (result[2] > 0)
        {
            strValue += string.Format("{0}分", result[2]);
        }
        if (value < 60)
        {
            strValue = string.Format("{0}分", 1);
        }

        return strValue;
    }

    private bool CheckLocalData()
    {
        bool isDayNotice = LocalData.instance.GetDaylyValue("Coat_Buy");

        if (mCoat == null)
        {
            return false;
        }

        // When the daily value is unset, the dialog is built and shown and false is returned, so
        // the caller does not buy directly.
        if (!isDayNotice)
        {
            //每日提示
            GameObject commonDialog = (GameObject)GameObject.Instantiate(PrefabPool.instance.GetPrefabByKeyName("CommonUI/DialogComfirm"));
            GameUtil.RefreshShader(commonDialog);
            string className = "TankOperateNotice";
            System.Type typeLogic = null;
            object control = null;

            // The dialog's logic component is resolved as in HegemonyRankItem: by type from
            // AssemblyManager, then by name, then as an existing component.
            typeLogic = AssemblyManager.Instance.GetClassTypeByName(className);
            if (null != typeLogic)
            {
                control = commonDialog.AddComponent(typeLogic);
            }
            else
            {
                control = commonDialog.AddComponent(className);
            }

            if (null == control)
                control = commonDialog.GetComponent(className);

            typeLogic = control.GetType();
            object[] setParms = new object[0];

            Coats info = mCoat.GetConfig() as Coats;

            // Set receives, in order, the price, the prompt text, an empty string and 1.
            setParms = new object[] { info.Price, string.Format("确定花费[FFFF00]{0}[-]钻石购买当前涂装?", info.Price),string.Empty, 1 };

            typeLogic.InvokeMember("Set", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance
                       , null, control, setParms);

            Dialog.ShowWindow(commonDialog, true, true, DialogFadeType.FromCenter, delegate(DialogState state)
            {
                if (DialogState.Ok == state)
                {
                    // On OK, the dialog's IsCheck result becomes the new daily Coat_Buy value, and
                    // the coat type read when the dialog opened is bought. Any other state buys
                    // nothing.
                    bool isToggle = (bool)typeLogic.InvokeMember("IsCheck", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance
                        , null, control, null);

                    LocalData.instance.SetDailyValue("Coat_Buy",isToggle);
                    ActionBuyCoat(info.Type);

                }
            });

            // The checkboxf sound plays each time the dialog opens.
            AudioManager.instance.Play("checkboxf", false);
        }

        return isDayNotice;
    }
}
