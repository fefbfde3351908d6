/*
 * Lets the player pick a head type from rows grouped by level and request the change. Awake binds
 * the widgets through BindingParams, registers the network and button listeners, and InitData
 * builds ten rows from ItemTemplate and files each selectable head type into the row that matches
 * its configured Level. Toggling an item runs OnSelectionChange, which stores m_iSelHeadType and
 * refreshes the preview, the price and limit labels, and the gray state of the confirm button.
 * OnClickConfirm sends that stored type through NameAndHeadUpdater, and a MsgChangeHeadType reply
 * with NO_ERROR closes the window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using game_common;
using game_common.config_cs;
using game_common.net_msg;
using SelvaVik.Client;

public class DialogChangeHeadType : DynamicComponent 
{
    private GameObject ItemTemplate;
    private GameObject HeadIcon;
    private UIButton ButtonConfirm;
    private UITable TableGrid;
    private UILabel LabelIconLimit;
    private UILabel LabelState;

    /// <summary>
    /// Starts at zero and is set only by OnSelectionChange; OnClickConfirm reads its config again
    /// on each press.
    /// </summary>
    private uint m_iSelHeadType;
    /// <summary>
    /// One control per level row, in order, so index n holds the row for config Level n + 1.
    /// </summary>
    private BetterList<HeadSubItemsCtrl> m_kItemsCtrl;

    void Awake()
    {
        BindingParams tParams = GetComponent<BindingParams>();
        ItemTemplate = tParams.Get<Transform>("ItemTemplate").gameObject;
        HeadIcon = tParams.Get<Transform>("HeadIcon").gameObject;
        ButtonConfirm = tParams.Get<UIButton>("ButtonConfirm");
        TableGrid = tParams.Get<UITable>("TableGrid");
        LabelIconLimit = tParams.Get<UILabel>("LabelIconLimit");
        LabelState = tParams.Get<UILabel>("LabelState");

        // Listeners are added here and removed in OnDestroy with the same delegates, so the two
        // calls must stay paired.
        AddOrRemoveListeners(true);
        InitData();
    }

    void OnDestroy()
    {
        AddOrRemoveListeners(false);
    }

    private void AddOrRemoveListeners(bool bVal)
    {
        ZalveLor.instance.AddOrRemoveListener<MsgChangeHeadType>(OnMsgChangeHeadType, bVal);
        EventDelegate.AddOrRemove(ButtonConfirm.onClick, OnClickConfirm, bVal);
    }

    private void InitData()
    {
        m_kItemsCtrl = new BetterList<HeadSubItemsCtrl>();
        // The template is switched on only while copies are made, so each Instantiate copy starts
        // active; it is hidden again afterwards so it never shows as a row itself.
        NGUITools.SetActive(ItemTemplate, true);
        ////////////////////////////////////////////////////////////////////////////////
        // 创建格子去放头像
        for (int count = 0; count < 10; count++)
        {
            GameObject newObject = Instantiate(ItemTemplate) as GameObject;
            newObject.name = string.Format("Container{0}", count);
            // Local position, rotation and scale are reset after reparenting so each copy takes
            // the table's own scale; the table places it later in Reposition.
            newObject.transform.parent = TableGrid.transform;
            newObject.transform.localPosition = Vector3.zero;
            newObject.transform.localRotation = Quaternion.identity;
            newObject.transform.localScale = Vector3.one;
            HeadSubItemsCtrl oSubCtrl = newObject.GetComponent<HeadSubItemsCtrl>();
            m_kItemsCtrl.Add(oSubCtrl);
            // 设置等级范围
            oSubCtrl.SetLevel(count);
        }
        NGUITools.SetActive(ItemTemplate, false);
        ////////////////////////////////////////////////////////////////////////////////
        // 初始化头像
        uint iHeadType = PlayerData.instance.playerInfo.headtype;
        BetterList<uint> kUnlockedHeadType = NameAndHeadUpdater.GetSelectableHeadType();
        HeadTypeConfig oHeadTypeConfig = HeadTypeConfig.ReadConfigItem((int)iHeadType);
        // The player's current head type is kept only when its config exists, is displayed and its
        // MinLevel is reached; otherwise the first selectable type is treated as current.
        if (oHeadTypeConfig == null || oHeadTypeConfig.Display <= 0 || PlayerData.instance.playerInfo.level < oHeadTypeConfig.MinLevel)
        {
            iHeadType = kUnlockedHeadType[0];
        }
        for (int i = 0; i < kUnlockedHeadType.size; i++)
        {
            uint iHeadTypeNow = kUnlockedHeadType[i];
            HeadTypeConfig oHeadTypeConfigNow = HeadTypeConfig.ReadConfigItem((int)iHeadTypeNow);
            if (oHeadTypeConfigNow == null)
            {
                continue;
            }
            // Config Level must lie between 1 and the row count of 10. For example, Level 3 goes
            // to m_kItemsCtrl[2], while Level 0 or 11 leaves the type out of the dialog.
            if (oHeadTypeConfigNow.Level <= 0 || oHeadTypeConfigNow.Level > m_kItemsCtrl.size)
            {
                continue;
            }
            HeadSubItemsCtrl oSubCtrl = m_kItemsCtrl[oHeadTypeConfigNow.Level - 1];
            // Passes the candidate, the current type and OnSelectionChange, which expects to run
            // from a UIToggle change because it reads UIToggle.current.
            oSubCtrl.AddHeadType(iHeadTypeNow, iHeadType, OnSelectionChange);
        }
        StartCoroutine(Reposition());
    }

    IEnumerator Reposition()
    {
        // Waits one fixed update before layout, then lays out each row before the outer table so
        // the table works with the rows' final contents.
        yield return new WaitForFixedUpdate();
        for (int cnt = 0; cnt < m_kItemsCtrl.size; cnt++)
        {
            HeadSubItemsCtrl oItemCtrl = m_kItemsCtrl[cnt];
            oItemCtrl.Reposition();
        }
        TableGrid.Reposition();
    }

    private void OnSelectionChange()
    {
        UIToggle tTog = UIToggle.current;
        // The change is raised for the toggle being switched off as well; only the one turned on
        // updates the preview.
        if (!tTog.value)
        {
            return;
        }
        HeadItem oHeadItem = tTog.GetComponent<HeadItem>();
        if (oHeadItem == null)
        {
            return;
        }
        ////////////////////////////////////////////////////////////////////////////////
        // 获得选择头像的类型，并读取头像数据
        m_iSelHeadType = oHeadItem.HeadType;
        HeadTypeConfig oHeadConf = HeadTypeConfig.ReadConfigItem((int)m_iSelHeadType);
        if (oHeadConf == null)
        {
            return;
        }
        // Only the level decides the confirm button's gray state; the price has no effect on it.
        bool isLevelOk = true;
        if (PlayerData.instance.playerInfo.level < oHeadConf.MinLevel)
        {
            isLevelOk = false;
        }
        // 按等级是否满足设置更改头像的按钮
        if (isLevelOk)
        {
            GameObjectEM.ExClearGray(ButtonConfirm.gameObject);
        }
        else
        {
            GameObjectEM.ExApplyGray(ButtonConfirm.gameObject);
        }
        ////////////////////////////////////////////////////////////////////////////////
        // 设置预览头像，等级解锁条件，价格
        HeadItem oIconHeadItem = HeadIcon.GetComponent<HeadItem>();
        oIconHeadItem.SetData(m_iSelHeadType, oHeadConf.Image, isLevelOk);
        // Price 0 counts as free, and any other price counts as paid.
        if (oHeadConf.Price == 0)
        {
            LabelState.text = "(免费头像)";
        }
        else
        {
            LabelState.text = "(付费头像)";
        }
        // Free heads show the level requirement, and paid heads show the cost; the text turns red
        // when the condition fails. Example: Price 50 with goldnum 40 gives the red cost text.
        if (oHeadConf.Price == 0)
        {
            if (isLevelOk)
            {
                LabelIconLimit.text = string.Format("[CEEFFF]指挥官Lv{0}以上[-]", oHeadConf.MinLevel);
            }
            else
            {
                LabelIconLimit.text = string.Format("[FF0000]指挥官Lv{0}以上[-]", oHeadConf.MinLevel);
            }
        }
        else
        {
            if (oHeadConf.Price <= PlayerData.instance.playerInfo.goldnum)
            {
                LabelIconLimit.text = string.Format("[CEEFFF]花费{0}钻石开启[-]", oHeadConf.Price);
            }
            else
            {
                LabelIconLimit.text = string.Format("[FF0000]花费{0}钻石开启[-]", oHeadConf.Price);
            }
        }
    }

    private void OnClickConfirm()
    {
        HeadTypeConfig oHeadConf = HeadTypeConfig.ReadConfigItem((int)m_iSelHeadType);
        if (oHeadConf == null)
        {
            return;
        }
        // The level is checked again at click time; a shortfall shows the INSUFFICIENT_ROLE_LEVEL
        // alert and sends nothing.
        if (PlayerData.instance.playerInfo.level < oHeadConf.MinLevel)
        {
            Dialog.AlertServerErrorCode((uint)ErrorCodes.INSUFFICIENT_ROLE_LEVEL);
            return;
        }
        NameAndHeadUpdater.instance.ChangeHeadType(m_iSelHeadType);
    }

    void OnMsgChangeHeadType(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target)
    {
        MsgChangeHeadType oMsg = msg as MsgChangeHeadType;
        if (oMsg == null)
        {
            return;
        }
        // Any other result leaves the dialog open.
        if (oMsg.result == (uint)ErrorCodes.NO_ERROR)
        {
            Dialog.CloseWindow(gameObject, DialogState.Cancel);
        }
    }
}
