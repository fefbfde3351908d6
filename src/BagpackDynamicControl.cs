/*
 * Keeps three pieces of state: the bag list, the tab and the chosen item id. Any change to them
 * rebuilds every slot. UpdateBag replaces the list, and a tab toggle or a tap on another slot
 * changes the rest; each path ends in Refresh. Refresh falls back to a valid choice and then calls
 * ShowSelected to fill the text and show or hide the buttons. The sell, combine and use actions
 * read the chosen item from PlayerData, not from the cached list. Replies to selling and using are
 * heard from Awake until OnDestroy, and each closes the waiting overlay opened when its request
 * was sent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SelvaVik.Client;
using game_common;
using game_common.net_msg;

/// <summary>
/// The bag (view 16), added by name by BagpackBorderLogicControl to the CommonUI/BagpackDynamic prefab
/// and called by it through reflection: Reset on every show, UpdateBag with PlayerData.playerBagInfo
/// (the server's MsgUpdateBagInfo). Its widgets are the BagpackBindingParams on the prefab root: one
/// CommonUI/BagItem slot per item under BagTable, the TabToggles (0 all, else the ConsumeItemConfig
/// classes), the TextTooltip labels of the chosen item (name, description, sell price), and ButtonSell
/// (the CommonUI/DialogSell dialog, MsgSellItem), ButtonMix (the combine dialog, BagItemMixLogic) and
/// ButtonUse (MsgUseItem), each shown only for an item that allows it (ConsumeItemConfig Coin, Action).
/// Tapping the chosen slot again opens its tooltip.
/// </summary>
public class BagpackDynamicControl : MonoBehaviour
{
    // Action codes of ConsumeItemConfig.
    const string ACTION_USE = "1";
    const string ACTION_MIX = "2";

    BagpackBindingParams mBinding;
    List<BagData> mBag = new List<BagData>();
    /// <summary>
    /// 0 means every item; any other value is compared with ConsumeItemConfig.classes, so toggle
    /// index i shows class i.
    /// </summary>
    int mTab;
    /// <summary>
    /// Item id of the chosen item, 0 for none; Refresh replaces an id that is not in the shown
    /// list.
    /// </summary>
    int mSelected;
    GameObject mSellDialog;
    /// <summary>
    /// Count in the open sell dialog, written by its count picker and read when its sell button
    /// sends.
    /// </summary>
    int mSellNum = 1;

    T Field<T>(string name) where T : class
    {
        return mBinding != null ? mBinding.GetFieldByName(name) as T : null;
    }

    void Awake()
    {
        mBinding = GetComponent<BagpackBindingParams>();
        UIToggle[] tabs = Field<UIToggle[]>("TabToggles") ?? new UIToggle[0];
        for (int i = 0; i < tabs.Length; i++)
        {
            // Copies for the closure: a for loop shares one i, so without them every handler would
            // see the final index.
            int tab = i;
            UIToggle toggle = tabs[i];
            EventDelegate.Add(toggle.onChange, () =>
            {
                // onChange also fires when a toggle turns off and when Reset turns tab 0 on by
                // code; this test skips both cases and a re-pick of the current tab, so the list
                // is rebuilt only on a real change.
                if (toggle.value && tab != mTab)
                {
                    mTab = tab;
                    // Clears the choice so Refresh picks the first item of the new tab.
                    mSelected = 0;
                    Refresh();
                }
            });
        }
        Hook("ButtonSell", OnClickSell);
        Hook("ButtonMix", OnClickMix);
        Hook("ButtonUse", OnClickUse);
        ZalveLor.instance.AddMessageListener<MsgSellItem>(OnResponseSell);
        ZalveLor.instance.AddMessageListener<MsgUseItem>(OnResponseUse);
    }

    void Hook(string button, Action action)
    {
        UIButton b = Field<UIButton>(button);
        if (b != null) UIEventListener.Get(b.gameObject).onClick = go => action();
    }

    void OnDestroy()
    {
        ZalveLor.instance.RemoveMessageListener<MsgSellItem>(OnResponseSell);
        ZalveLor.instance.RemoveMessageListener<MsgUseItem>(OnResponseUse);
    }

    /// <summary>Back to all items, none chosen.</summary>
    public void Reset()
    {
        mTab = 0;
        mSelected = 0;
        UIToggle[] tabs = Field<UIToggle[]>("TabToggles");
        // This runs tab 0's onChange, but mTab is already 0, so the list is not rebuilt here.
        if (tabs != null && tabs.Length > 0) tabs[0].value = true;
    }

    public void UpdateBag(List<BagData> bag)
    {
        // A null list becomes an empty bag so Refresh can filter it.
        mBag = bag ?? new List<BagData>();
        Refresh();
    }

    /// <summary>The slots of the tab's items, by quality and then id; the chosen item stays chosen while held.</summary>
    void Refresh()
    {
        UITable table = Field<UITable>("BagTable");
        if (table == null) return;
        Transform parent = table.transform;
        // Every slot is destroyed and rebuilt, even when only the choice changed.
        for (int i = parent.childCount - 1; i >= 0; i--)
        {
            Destroy(parent.GetChild(i).gameObject);
        }
        // Stacks with a count of 0 are left out.
        List<BagData> shown = mBag.FindAll(b => b.num > 0 && InTab(b.itemid));
        shown.Sort((a, b) =>
        {
            ConsumeItemConfig ca = ConsumeItemConfig.ReadConfigItem(a.itemid), cb = ConsumeItemConfig.ReadConfigItem(b.itemid);
            int pa = ca != null ? ca.ItemPriority : 0, pb = cb != null ? cb.ItemPriority : 0;
            // Higher ItemPriority first, then ascending id; an item with no config counts as
            // priority 0. Items of priority 2 and 1 put the 2 first; two of priority 1 with ids 5
            // and 3 go 3 then 5.
            return pa != pb ? pb.CompareTo(pa) : a.itemid.CompareTo(b.itemid);
        });
        // If the chosen item is no longer shown (sold, used up, or in another tab), the first
        // shown item becomes chosen, or 0 when the tab is empty.
        if (!shown.Exists(b => b.itemid == mSelected))
        {
            mSelected = shown.Count > 0 ? shown[0].itemid : 0;
        }
        GameObject prefab = PrefabPool.instance.GetPrefabByKeyName("CommonUI/BagItem");
        foreach (BagData data in shown)
        {
            GameObject slot = NGUITools.AddChild(table.gameObject, prefab);
            slot.name = "Item" + data.itemid;
            BagItemBindingParams binding = slot.GetComponent<BagItemBindingParams>();
            ConsumeItemConfig config = ConsumeItemConfig.ReadConfigItem(data.itemid);
            if (binding != null)
            {
                UISprite icon = binding.GetFieldByName("ItemIcon") as UISprite;
                if (icon != null && config != null)
                {
                    icon.spriteName = "Icon/" + config.ItemIcon;
                    // The quality colour is the TANK_LEVEL entry at the item's ItemPriority.
                    icon.color = GameUtil.TANK_LEVEL[config.ItemPriority];
                }
                UILabel num = binding.GetFieldByName("ItemNum") as UILabel;
                if (num != null) num.text = data.num.ToString();
                NGUITools.SetActive(binding.GetFieldByName("SelectLight") as GameObject, data.itemid == mSelected);
            }
            // Copied so each slot's handler keeps its own item id.
            int id = data.itemid;
            UIEventListener.Get(slot).onClick = go => OnClickItem(id);
        }
        // Lets the UITable lay out the new slots.
        table.repositionNow = true;
        ShowSelected();
    }

    bool InTab(int itemId)
    {
        if (mTab == 0) return true;
        ConsumeItemConfig config = ConsumeItemConfig.ReadConfigItem(itemId);
        return config != null && config.classes == mTab;
    }

    /// <summary>A tap chooses the item; a tap on the chosen one shows its tooltip.</summary>
    void OnClickItem(int itemId)
    {
        if (itemId == mSelected)
        {
            ConsumeItemConfig config = ConsumeItemConfig.ReadConfigItem(itemId);
            if (config != null) TooltipLogicControl.instance.ShowComsumeItemTip(config);
            return;
        }
        mSelected = itemId;
        Refresh();
    }

    static bool HasAction(ConsumeItemConfig config, string action)
    {
        // Action is a comma list of codes matched whole; "1,2" allows both use and combine.
        return config != null && !string.IsNullOrEmpty(config.Action) && Array.IndexOf(config.Action.Split(','), action) >= 0;
    }

    void ShowSelected()
    {
        ConsumeItemConfig config = ConsumeItemConfig.ReadConfigItem(mSelected);
        UILabel[] texts = Field<UILabel[]>("TextTooltip") ?? new UILabel[0];
        string[] values =
        {
            config != null ? config.ItemName : "",
            config != null ? config.ItemDesc : "",
            config == null ? "" : config.Coin > 0 ? "出售单价: " + config.Coin + "军费" : "不可出售",
        };
        for (int i = 0; i < texts.Length && i < values.Length; i++)
        {
            if (texts[i] != null) texts[i].text = values[i];
        }
        ShowButton("ButtonSell", config != null && config.Coin > 0);
        // Combining needs both the action code and a ConstituteConfig row for the item.
        ShowButton("ButtonMix", HasAction(config, ACTION_MIX) && ConstituteConfig.ReadConfigItem(mSelected) != null);
        ShowButton("ButtonUse", HasAction(config, ACTION_USE));
    }

    void ShowButton(string name, bool shown)
    {
        UIButton button = Field<UIButton>(name);
        if (button != null) NGUITools.SetActive(button.gameObject, shown);
    }

    /// <summary>The sell dialog: how many (1 to all held), the total price; its ButtonSell sends MsgSellItem.</summary>
    void OnClickSell()
    {
        // The entry comes from PlayerData, not from mBag.
        BagData data = PlayerData.instance.GetBagItem(mSelected);
        ConsumeItemConfig config = ConsumeItemConfig.ReadConfigItem(mSelected);
        if (data == null || config == null) return;
        mSellDialog = Instantiate(PrefabPool.instance.GetPrefabByKeyName("CommonUI/DialogSell")) as GameObject;
        BagItemSellBinding binding = mSellDialog.GetComponent<BagItemSellBinding>();
        UISprite icon = binding.GetFieldByName("ItemIcon") as UISprite;
        if (icon != null) icon.spriteName = "Icon/" + config.ItemIcon;
        UILabel name = binding.GetFieldByName("ItemName") as UILabel;
        if (name != null) name.text = config.ItemName;
        UILabel held = binding.GetFieldByName("ItemNum") as UILabel;
        if (held != null) held.text = data.num.ToString();
        UILabel cost = binding.GetFieldByName("ItemCost") as UILabel;
        // The picker runs from 1 to the held count. Each change stores mSellNum and shows the
        // total; 3 of an item priced 50 shows 150.
        Action<int> setNum = BagItemMixLogic.BindCount(binding, "ButtonAdd", "ButtonMinus", "InputNum", "SliderNum", () => data.num, num =>
        {
            mSellNum = num;
            if (cost != null) cost.text = (num * config.Coin).ToString();
        });
        UIButton sell = binding.GetFieldByName("ButtonSell") as UIButton;
        int itemId = data.itemid;
        if (sell != null) UIEventListener.Get(sell.gameObject).onClick = go =>
        {
            ZalveLor.instance.SendMsg(new MsgSellItem() { type = itemId, num = mSellNum });
            Dialog.ShowWaiting(string.Empty, 10f);
        };
        Dialog.ShowWindow(mSellDialog, true, true);
        // BindCount's returned setter resets its count to 0 first, so this first set(1) always
        // fires the change and fills the price.
        setNum(1);
    }

    void OnResponseSell(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target)
    {
        MsgSellItem response = (MsgSellItem)msg;
        Dialog.CloseWaiting();
        if (response.ret != (int)ErrorCodes.NO_ERROR)
        {
            Dialog.AlertServerErrorCode((uint)response.ret);
            return;
        }
        Dialog.Alert("出售成功");
        // Only the most recently opened sell dialog is closed.
        if (mSellDialog != null) Dialog.CloseWindow(mSellDialog, DialogState.Ok);
    }

    /// <summary>The combine dialog for the chosen item, as the garage opens it.</summary>
    void OnClickMix()
    {
        BagData data = PlayerData.instance.GetBagItem(mSelected);
        if (data == null) return;
        GameObject dialog = Instantiate(PrefabPool.instance.GetPrefabByKeyName("CommonUI/DialogMix")) as GameObject;
        GameUtil.RefreshShader(dialog);
        BagItemMixLogic logic = dialog.AddComponent<BagItemMixLogic>();
        // Set finds the ConstituteConfig row by the entry's item id; without one it leaves the
        // dialog unfilled.
        logic.Set(data);
        Dialog.ShowWindow(dialog, true, true, DialogFadeType.FromCenter, null, false, true);
    }

    /// <summary>Uses one of the chosen item.</summary>
    void OnClickUse()
    {
        // Nothing is sent unless at least one is held.
        if (PlayerData.instance.HasBagItemNum(mSelected) <= 0) return;
        ZalveLor.instance.SendMsg(new MsgUseItem() { itemid = mSelected, num = 1 });
        Dialog.ShowWaiting(string.Empty, 10f);
    }

    void OnResponseUse(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target)
    {
        MsgUseItem response = (MsgUseItem)msg;
        Dialog.CloseWaiting();
        if (response.ret != (int)ErrorCodes.NO_ERROR)
        {
            Dialog.AlertServerErrorCode((uint)response.ret);
            return;
        }
        ConsumeItemConfig config = ConsumeItemConfig.ReadConfigItem(response.itemid);
        // The coins gained are EffectNum times the number used in the reply; EffectNum 100 with
        // num 1 reports 100.
        Dialog.Alert(config != null ? string.Format("使用{0},获得{1}军费", config.ItemName, config.EffectNum * response.num) : "使用成功");
    }
}
