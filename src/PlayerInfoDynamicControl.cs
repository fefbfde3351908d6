using UnityEngine;
using SelvaVik.Client;
using ProtoBuf.Net;
using game_common.net_msg;

/// <summary>
/// The lobby's top bar, added by InfoBorderLogicControl to the CommonUI/InfoDynamic prefab and
/// called by it through reflection. It shows the player's name, portrait, level, gold (coinnum),
/// diamonds (goldnum) and unread mail count, and refreshes them whenever the server updates the
/// player (MsgUpdatePlayer, or PlayerData's update notice). Children it fills: Name, Head, Level,
/// Gold, Diamond, Energy (the fuel out of the level's most), Mail (with its count label MailNum), the Return button, and the Setting button.
/// It keeps the player's mailbox (asked for with an empty MsgMailInfo, again on MsgNewMail): Mail
/// shows the unclaimed mails and opens the CommonUI/MailSystemDialog; the VIP label shows the VIP
/// level and opens the VIP screen (view C_VIEW_1).
/// </summary>
public class PlayerInfoDynamicControl : MonoBehaviour
{
    UILabel mName;
    UISprite mHead;
    UILabel mLevel;
    UILabel mGold;
    UILabel mDiamond;
    GameObject mMail;
    UILabel mMailNum;
    UILabel mVip;
    UIEnergyProgress mEnergy;
    MsgMailInfo mMailInfo;
    MailSystemDialog mMailDialog;
    GameObject mReturn;
    int mReturnView = ViewManager.MAIN_VIEW;
    bool mEventInit = false;

    void InitEvent()
    {
        mName = FindChild<UILabel>("Name");
        mHead = FindChild<UISprite>("Head");
        mLevel = FindChild<UILabel>("Level");
        mGold = FindChild<UILabel>("Gold");
        mDiamond = FindChild<UILabel>("Diamond");
        mMailNum = FindChild<UILabel>("Mail/MailNum");
        Transform mail = transform.Find("Mail");
        mMail = mail != null ? mail.gameObject : null;
        mVip = FindChild<UILabel>("VIP");
        mEnergy = FindChild<UIEnergyProgress>("Energy");
        Transform back = transform.Find("Return");
        mReturn = back != null ? back.gameObject : null;

        if (!mEventInit)
        {
            mEventInit = true;
            Notice.OnPlayerInfoUpdate.Listen(UpdateData);
            ZalveLor.instance.AddOrRemoveListener<MsgUpdatePlayer>(OnUpdatePlayer, true);
            if (mReturn != null)
            {
                UIEventListener.Get(mReturn).onClick = OnClickReturn;
            }
            // The portrait opens the own profile (view 15) and the Setting button the settings (view 8).
            if (mHead != null)
            {
                UIEventListener.Get(mHead.gameObject).onClick = OnClickHead;
            }
            Transform setting = transform.Find("Setting");
            if (setting != null)
            {
                UIEventListener.Get(setting.gameObject).onClick = go => Notice.OnSwitchToView.Fire(ViewManager.SETTING_VIEW);
            }
            ZalveLor.instance.AddOrRemoveListener<MsgMailInfo>(OnMailInfo, true);
            ZalveLor.instance.AddOrRemoveListener<MsgNewMail>(OnNewMail, true);
            if (mMail != null)
            {
                UIEventListener.Get(mMail).onClick = OnClickMail;
            }
            if (mVip != null)
            {
                UIEventListener.Get(mVip.gameObject).onClick = go => Notice.OnSwitchToView.Fire(ViewManager.C_VIEW_1);
            }
        }
        UpdateMailState(0);
        ZalveLor.instance.SendMsg(new MsgMailInfo());
        UpdateReturnView(ViewManager.MAIN_VIEW);
        UpdateData(PlayerData.instance.playerInfo);
    }

    void OnDestroy()
    {
        if (mEventInit)
        {
            Notice.OnPlayerInfoUpdate.Release(UpdateData);
            ZalveLor.instance.AddOrRemoveListener<MsgUpdatePlayer>(OnUpdatePlayer, false);
            ZalveLor.instance.AddOrRemoveListener<MsgMailInfo>(OnMailInfo, false);
            ZalveLor.instance.AddOrRemoveListener<MsgNewMail>(OnNewMail, false);
        }
    }

    T FindChild<T>(string path) where T : Component
    {
        Transform child = transform.Find(path);
        return child != null ? child.GetComponent<T>() : null;
    }

    void OnUpdatePlayer(Msg msg, MsgRouter target)
    {
        MsgUpdatePlayer update = msg as MsgUpdatePlayer;
        if (update != null && update.playerinfo != null)
        {
            UpdateData(update.playerinfo);
        }
    }

    void UpdateData(PlayerInfo playerInfo)
    {
        if (playerInfo == null)
        {
            return;
        }
        if (mName != null) mName.text = playerInfo.name;
        if (mLevel != null) mLevel.text = playerInfo.level.ToString();
        if (mHead != null) mHead.spriteName = NameAndHeadUpdater.GetImageByHeadType(playerInfo.headtype);
        if (mGold != null) mGold.text = MoneyText(playerInfo.coinnum);
        if (mDiamond != null) mDiamond.text = MoneyText(playerInfo.goldnum);
        if (mVip != null) mVip.text = "VIP" + playerInfo.viplevel;
        // the fuel the player has out of the most its level holds
        PlayerLevel level = PlayerLevel.ReadConfigItem((int)playerInfo.level);
        if (mEnergy != null && level != null)
        {
            mEnergy.Step = level.Energy;
            mEnergy.Value = playerInfo.energy;
        }
    }

    void UpdateData(MsgResponCriticalEle responCriticalEle)
    {
        UpdateData(PlayerData.instance.playerInfo);
    }

    /// <summary>Above 100000 the amount is shown in units of 10000 with two decimals, as in battle.</summary>
    static string MoneyText(uint num)
    {
        if (num > 100000)
        {
            return ((float)num / 10000).ToString("f2") + StringUtil.MONEY_WAN;
        }
        return num.ToString();
    }

    void UpdateMailState(int num)
    {
        if (mMailNum != null) mMailNum.text = num.ToString();
        if (mMail != null) NGUITools.SetActive(mMail, num > 0);
    }

    /// <summary>The mailbox came: Mail counts the unclaimed mails, and an open mail dialog shows them.</summary>
    void OnMailInfo(Msg msg, MsgRouter target)
    {
        mMailInfo = msg as MsgMailInfo;
        int unclaimed = 0;
        foreach (MailData mail in mMailInfo.mail)
        {
            if (mail.state != 0) unclaimed++;
        }
        UpdateMailState(unclaimed);
        if (mMailDialog != null)
        {
            mMailDialog.Set(mMailInfo);
        }
    }

    void OnNewMail(Msg msg, MsgRouter target)
    {
        ZalveLor.instance.SendMsg(new MsgMailInfo());
    }

    void OnClickMail(GameObject go)
    {
        if (mMailDialog == null)
        {
            GameObject dialog = Instantiate(PrefabPool.instance.GetPrefabByKeyName("CommonUI/MailSystemDialog")) as GameObject;
            mMailDialog = dialog.GetComponent<MailSystemDialog>();
            Dialog.ShowWindow(dialog, true, true);
        }
        mMailDialog.Set(mMailInfo);
    }

    /// <summary>The view the Return button is on (the router tells each one); it is hidden on the main view.</summary>
    void UpdateReturnView(int view)
    {
        mReturnView = view;
        if (mReturn != null) NGUITools.SetActive(mReturn, view != ViewManager.MAIN_VIEW && view != ViewManager.NONE);
    }

    void OnClickHead(GameObject go)
    {
        if (PlayerInfoLogicController.onClickPlayerRankItem != null)
        {
            PlayerInfoLogicController.onClickPlayerRankItem(PlayerData.instance.playerId);
        }
    }

    /// <summary>The view first takes one step back itself (Notice.OnRequestBack); a view that stays returns to the main view.</summary>
    void OnClickReturn(GameObject go)
    {
        // the garage's views (ArsenalBorderLogicControl) step back inside themselves, the last step to the main view
        int view = ViewManager.instance.ViewState;
        bool garage = view == StateMgr.STATE_ARSENAL || view == StateMgr.SATE_TANK_COAT || view == StateMgr.STATE_TANK_UPDATE || view == StateMgr.STATE_ARSENAL1;
        Notice.OnRequestBack.Fire();
        if (!garage && ViewManager.instance.ViewState == mReturnView)
        {
            Notice.OnSwitchToView.Fire(ViewManager.MAIN_VIEW);
        }
    }

    void OnResponseChangeName(MsgChangeName response)
    {
        if (response != null && response.result == 0 && mName != null)
        {
            mName.text = response.newname;
        }
    }

    void OnResponseChangeHeadType(MsgChangeHeadType response)
    {
        if (response != null && response.result == 0 && mHead != null)
        {
            mHead.spriteName = NameAndHeadUpdater.GetImageByHeadType(response.headtype);
        }
    }
}
