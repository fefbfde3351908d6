/*
 * Drives the VIP screen each time it is shown. The first show finds the labels, wires the buttons,
 * clones one gift row per VipGift and adds the network and player-info listeners. Every show then
 * fills the level and exp from the player data and asks the server for the day's times and the
 * bought gifts. Replies arrive through the listeners, which update the labels or switch gift rows
 * to bought. OnDestroy removes the listeners only if the first show added them.
 */
using System;
using UnityEngine;
using SelvaVik.Client;
using ProtoBuf.Net;
using game_common.net_msg;

/// <summary>
/// The VIP screen's logic, added by name by VIPBorderLogicControl to the CommonUI/VIPDynamic prefab
/// and called by it through reflection (VisiableChange). It shows the player's VIP level and exp
/// (VipLevel), the privileges' times left today (MsgGetVipDayLeftTimes), one row per VIP gift
/// (VipGift: Gifts/Gift&lt;Level&gt; with its Price, Buy button and Bought flag, MsgVipGiftBuyRecord,
/// MsgBuyVipGift); ButtonPour pours energy into VIP exp (MsgEnergyPourInto) and ButtonRedBread opens
/// the red packet panel CommonUI/RedBreadView.
/// </summary>
public class VIPDynamicLogic : MonoBehaviour
{
    UILabel mLevel;
    UILabel mExp;
    UILabel mTimes;
    bool mEventInit = false;

    public void VisiableChange(bool value)
    {
        // Hiding the screen does nothing; the rows and listeners stay for the next show.
        if (!value)
        {
            return;
        }
        // Must run before the requests below so the listeners exist when their replies arrive.
        InitEvent();
        UpdateData(PlayerData.instance.playerInfo);
        ZalveLor.instance.SendMsg(new MsgGetVipDayLeftTimes());
        ZalveLor.instance.SendMsg(new MsgVipGiftBuyRecord());
    }

    void InitEvent()
    {
        if (mEventInit)
        {
            return;
        }
        // Set first so the rows and listeners are made once, however often the screen is shown.
        mEventInit = true;
        mLevel = FindChild<UILabel>("Level");
        mExp = FindChild<UILabel>("Exp");
        mTimes = FindChild<UILabel>("Times");
        Transform pour = transform.Find("ButtonPour");
        if (pour != null)
        {
            UIEventListener.Get(pour.gameObject).onClick = go => ZalveLor.instance.SendMsg(new MsgEnergyPourInto());
        }
        Transform redBread = transform.Find("ButtonRedBread");
        if (redBread != null)
        {
            UIEventListener.Get(redBread.gameObject).onClick = OnClickRedBread;
        }
        Transform template = transform.Find("Gifts/Gift");
        VipGift[] gifts = VipGift.ToArray();
        // Sorted by ascending Level, so rows are added in level order whatever order ToArray
        // gives.
        Array.Sort(gifts, (a, b) => a.Level.CompareTo(b.Level));
        foreach (VipGift gift in gifts)
        {
            GameObject row = NGUITools.AddChild(template.parent.gameObject, template.gameObject);
            // The row name carries the gift's level, which is also its id, and SetBought finds the
            // row by that name.
            row.name = "Gift" + gift.Level;
            NGUITools.SetActive(row, true);
            row.transform.Find("Price").GetComponent<UILabel>().text = gift.Gold.ToString();
            NGUITools.SetActive(row.transform.Find("Bought").gameObject, false);
            // A fresh local per gift, so each Buy button's lambda sends its own level rather than
            // the last one.
            uint id = (uint)gift.Level;
            UIEventListener.Get(row.transform.Find("Buy").gameObject).onClick = go => ZalveLor.instance.SendMsg(new MsgBuyVipGift() { id = id });
        }
        AddOrRemoveListeners(true);
    }

    void OnDestroy()
    {
        if (mEventInit)
        {
            AddOrRemoveListeners(false);
        }
    }

    void AddOrRemoveListeners(bool bVal)
    {
        ZalveLor net = ZalveLor.instance;
        net.AddOrRemoveListener<MsgGetVipDayLeftTimes>(OnDayLeftTimes, bVal);
        net.AddOrRemoveListener<MsgEnergyPourInto>(OnEnergyPourInto, bVal);
        net.AddOrRemoveListener<MsgVipGiftBuyRecord>(OnGiftBuyRecord, bVal);
        net.AddOrRemoveListener<MsgBuyVipGift>(OnBuyVipGift, bVal);
        Notice.OnPlayerInfoUpdate.ListenOrRelease(UpdateData, bVal);
    }

    T FindChild<T>(string path) where T : Component
    {
        Transform child = transform.Find(path);
        return child != null ? child.GetComponent<T>() : null;
    }

    /// <summary>The level, and the exp against the next level's TotalExp (the exp alone at the top level).</summary>
    void UpdateData(PlayerInfo playerInfo)
    {
        if (playerInfo == null)
        {
            return;
        }
        if (mLevel != null) mLevel.text = "VIP" + playerInfo.viplevel;
        // Example: level 3 with 120 exp and a level-4 TotalExp of 200 shows VIP3 and 120/200; with
        // no level-4 item the exp shows as 120.
        VipLevel next = VipLevel.ReadConfigItem((int)playerInfo.viplevel + 1);
        if (mExp != null) mExp.text = next != null ? playerInfo.vipexp + "/" + next.TotalExp : playerInfo.vipexp.ToString();
    }

    void OnDayLeftTimes(Msg msg, MsgRouter target)
    {
        MsgGetVipDayLeftTimes times = msg as MsgGetVipDayLeftTimes;
        string text = string.Empty;
        // Names and times are paired up to the shorter list. Names A, B with times 2, 5 give two
        // lines, A 2 and B 5, and no pairs give empty text.
        for (int i = 0; i < times.name.Count && i < times.times.Count; i++)
        {
            text += (i > 0 ? "\n" : string.Empty) + times.name[i] + " " + times.times[i];
        }
        if (mTimes != null) mTimes.text = text;
    }

    void OnEnergyPourInto(Msg msg, MsgRouter target)
    {
        MsgEnergyPourInto response = msg as MsgEnergyPourInto;
        if (response.result != (uint)game_common.ErrorCodes.NO_ERROR)
        {
            Dialog.AlertServerErrorCode(response.result);
            return;
        }
        // On success the day's times are asked for again, so the Times label follows the pour.
        ZalveLor.instance.SendMsg(new MsgGetVipDayLeftTimes());
    }

    void OnGiftBuyRecord(Msg msg, MsgRouter target)
    {
        foreach (uint id in ((MsgVipGiftBuyRecord)msg).buy)
        {
            // Ids without a matching row are ignored by SetBought.
            SetBought(id);
        }
    }

    void OnBuyVipGift(Msg msg, MsgRouter target)
    {
        MsgBuyVipGift response = msg as MsgBuyVipGift;
        if (response.result != (uint)game_common.ErrorCodes.NO_ERROR)
        {
            Dialog.AlertServerErrorCode(response.result);
            return;
        }
        SetBought(response.id);
    }

    /// <summary>A bought gift shows its Bought flag instead of its Buy button.</summary>
    void SetBought(uint id)
    {
        Transform row = transform.Find("Gifts/Gift" + id);
        if (row != null)
        {
            NGUITools.SetActive(row.Find("Buy").gameObject, false);
            NGUITools.SetActive(row.Find("Bought").gameObject, true);
        }
    }

    void OnClickRedBread(GameObject go)
    {
        GameObject panel = Instantiate(PrefabPool.instance.GetPrefabByKeyName("CommonUI/RedBreadView")) as GameObject;
        Dialog.ShowWindow(panel, true, true);
    }
}
