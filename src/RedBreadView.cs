/*
 * Shows the RedBread panel: the gold count, a send button, an auto-send toggle, and send and
 * receive tabs that share one grid of at most 10 rows cloned from a hidden template item. Data
 * comes from RedBreadManager. Notice events from RedBreadUpdater and the widgets' own events
 * trigger redraws, and sends go back through RedBreadUpdater. Awake wires everything up and draws
 * the current state, and OnDestroy releases the same listeners.
 */
using UnityEngine;
using System.Collections;

public class RedBreadView : DynamicComponent
{
    private const int MAX_RECORD_NUM = 10; 

    private GameObject Item;
    private UILabel LabelDiamondNum;
    private UIButton ButtonSend;    
    private UIToggle ToggleAutoSend;    
    private UIGrid TableGrid;
    private UILabel LabelNoRecord;
    private UIToggle ToggleSendTab;
    private UIToggle ToggleRecvTab;
    private UIScrollView ScrollView;
    
    private float m_fElapsedTime;
    private BetterList<RedBreadItem> m_kItemList;
    private RedBreadManager m_kRBMgr;

	void Awake ()
    {
        BindingParams kBP = GetComponent<BindingParams>();
        // Widgets must be looked up before AddOrRemoveListeners, which subscribes to ButtonSend,
        // ToggleAutoSend and the tab toggles.
        Item = kBP.Get<Transform>("Item").gameObject;
        LabelDiamondNum = kBP.Get<UILabel>("LabelDiamondNum");        
        ButtonSend = kBP.Get<UIButton>("ButtonSend");
        ToggleAutoSend = kBP.Get<UIToggle>("ToggleAutoSend");
        TableGrid = kBP.Get<UIGrid>("TableGrid");
        LabelNoRecord = kBP.Get<UILabel>("LabelNoRecord");
        ToggleSendTab = kBP.Get<UIToggle>("ToggleSendTab");
        ToggleRecvTab = kBP.Get<UIToggle>("ToggleRecvTab");
        ScrollView = kBP.Get<UIScrollView>("ScrollView");

        // The template stays hidden; Resize clones it into TableGrid.
        NGUITools.SetActive(Item, false);
        m_kItemList = new BetterList<RedBreadItem>();
        AddOrRemoveListeners(true);
        // Reading the manager may send the first data request. The current state is drawn right
        // away and drawn again when the reply's Notice arrives.
        m_kRBMgr = RedBreadManager.instance;
        OnMsgGetRedBreadData();
	}
    
    void OnDestroy()
    {
        AddOrRemoveListeners(false);
    }

    void AddOrRemoveListeners(bool bVal)
    {
        Notice.OnMsgSendRedBread.ListenOrRelease(OnMsgSendRedBread, bVal);
        // A sender-side receipt and a successful receive each redraw only their own list.
        Notice.OnMsgSendRedBreadRecved.ListenOrRelease(UpdateSendList, bVal);
        Notice.OnMsgRecvRedBread.ListenOrRelease(UpdateRecvList, bVal);
        Notice.OnMsgGetRedBreadData.ListenOrRelease(OnMsgGetRedBreadData, bVal);
        Notice.OnMsgRedBreadGoldChanged.ListenOrRelease(OnMsgRedBreadGoldChanged, bVal);
        EventDelegate.AddOrRemove(ButtonSend.onClick, OnClickSendRedBread, bVal);
        EventDelegate.AddOrRemove(ToggleAutoSend.onChange, OnToggleAutoSendChanged, bVal);
        // A tab's onChange runs its list update, which returns early unless that tab is now
        // checked, so unchecking a tab does nothing.
        EventDelegate.AddOrRemove(ToggleSendTab.onChange, UpdateSendList, bVal);
        EventDelegate.AddOrRemove(ToggleRecvTab.onChange, UpdateRecvList, bVal);
    }
    void Update()
    {
        // Rechecks the send button every 15 seconds of frame time, so it ungreys once the cooldown
        // passes even if no message arrives. After 15.02 seconds it refreshes and the count
        // restarts at 0.
        m_fElapsedTime += Time.deltaTime;
        if(m_fElapsedTime < 15.0f)
        {
            return;
        }
        m_fElapsedTime = 0;
        UpdateSendButton();
    }
    public void UpdateSendList()
    {
        if(!ToggleSendTab.value)
        {
            return;
        }
        int iRecordNum = Mathf.Min(m_kRBMgr.SendNum, MAX_RECORD_NUM);
        Resize(iRecordNum);
        NGUITools.SetActive(LabelNoRecord.gameObject, iRecordNum <= 0);
        if(iRecordNum <= 0)
        {
            LabelNoRecord.text = StringUtil.RED_BREAD_NO_SEND_RECORD;
        }
        // Row i-1 gets record SendNum-i, so the rows run in reverse. With 3 records, row 0
        // shows record 2. The index is measured from the end of the list, so once there are more
        // than 10 records the latest 10 are shown.
        for(int i = 1; i <= iRecordNum; ++i)
        {
            RedBreadItem kRBItem = m_kItemList[i - 1];
            game_common.net_msg.RedBreadData kRBData = m_kRBMgr.GetSendRecordByIndex(m_kRBMgr.SendNum - i);
            if(kRBItem == null || kRBData == null)
            {
                continue;
            }
            kRBItem.SetData(kRBData);
        }
    }
    public void UpdateRecvList()
    {
        if(!ToggleRecvTab.value)
        {
            return;
        }
        int iRecordNum = Mathf.Min(m_kRBMgr.RecvNum, MAX_RECORD_NUM);
        Resize(iRecordNum);
        NGUITools.SetActive(LabelNoRecord.gameObject, iRecordNum <= 0);
        if(iRecordNum <= 0)
        {
            LabelNoRecord.text = StringUtil.RED_BREAD_NO_RECV_RECORD;
        }
        // Same reversed mapping as the send list, with the newest receive record in row 0.
        for(int i = 1; i <= iRecordNum; ++i)
        {
            RedBreadItem kRBItem = m_kItemList[i - 1];
            game_common.net_msg.RedBreadData kRBData = m_kRBMgr.GetRecvRecordByIndex(m_kRBMgr.RecvNum - i);
            if(kRBItem == null || kRBData == null)
            {
                continue;
            }
            kRBItem.SetData(kRBData);
        }
    }
    void OnMsgSendRedBread()
    {
        UpdateSendButton();
    }
    void UpdateSendButton()
    {
        bool bSend = true;
        if(m_kRBMgr.GoldNum <= 0)
        {
            bSend = false;
            // Having no gold also forces the auto-send toggle off.
            ToggleAutoSend.value = false;
        }
        if(!m_kRBMgr.IsSendCoolDown())
        {
            bSend = false;
        }
        if(!bSend)
        {
            // Grey when gold is 0 or the cooldown has not passed; otherwise clear.
            ButtonSend.gameObject.ExApplyGray();
        }
        else
        {
            ButtonSend.gameObject.ExClearGray();
        }
    }
    void OnMsgGetRedBreadData()
    {
        // Both list updates run, but only the one for the checked tab draws.
        UpdateSendList();
        UpdateRecvList();
        OnMsgRedBreadGoldChanged();
        ToggleAutoSend.value = m_kRBMgr.AutoSend;
    }
    void OnMsgRedBreadGoldChanged()
    {
        LabelDiamondNum.text = m_kRBMgr.GoldNum.ToString();
        UpdateSendButton();
    }
    public void OnClickSendRedBread()
    {
        if(m_kRBMgr.GoldNum <= 0)
        {
            // With no gold, only a player at VIP level 0 gets an alert; others get no feedback.
            // SendRedBread still checks the cooldown.
            if(PlayerData.instance.playerInfo.viplevel == 0)
            {
                Dialog.Alert(StringUtil.RED_BREAD_NOT_VIP);
            }
            return;
        }
        RedBreadUpdater.instance.SendRedBread();
    }
    public void OnToggleAutoSendChanged()
    {
        // Turning auto-send on with no gold is undone. Otherwise the choice is stored in the
        // manager before the server is told, because the server's reply does not update it.
        if(m_kRBMgr.GoldNum <= 0 && ToggleAutoSend.value)
        {
            if(PlayerData.instance.playerInfo.viplevel == 0)
            {
                Dialog.Alert(StringUtil.RED_BREAD_NOT_VIP);
            }
            ToggleAutoSend.value = false;
            return;
        }
        m_kRBMgr.AutoSend = ToggleAutoSend.value;
        RedBreadUpdater.instance.SetAutoSendState(ToggleAutoSend.value);
    }
    void Resize(int iNewSize)
    {
        int iOrgSize = m_kItemList.size;
        // Shrinking removes and destroys rows from the front of the list; the list updates then
        // refill the remaining rows from row 0.
        if(iNewSize < iOrgSize)
        {
            for(int i = 0; i < (iOrgSize - iNewSize); ++i)
            {
                RedBreadItem kItem = m_kItemList[0];
                m_kItemList.RemoveAt(0);
                if(kItem != null)
                {
                    Object.Destroy(kItem.gameObject);
                }
            }
        }
        else if(iNewSize > iOrgSize)
        {
            // The template is active only while cloning and is hidden again afterwards. Clone
            // names restart at Item0 on every grow, so growing from 2 to 5 rows adds Item0, Item1
            // and Item2 beside the existing rows.
            NGUITools.SetActive(Item, true);
            Transform kTransform = TableGrid.transform;
            for(int i = 0; i < (iNewSize - iOrgSize); ++i)
            {
                GameObject kGO = Instantiate(Item) as GameObject;
                kGO.name = string.Format("Item{0}", i);
                kGO.transform.parent = kTransform;
                kGO.transform.localPosition = Vector3.zero;
                kGO.transform.localRotation = Quaternion.identity;
                kGO.transform.localScale = Vector3.one;
                NGUITools.SetActive(kGO, true);
                // A clone without a RedBreadItem is stored as null, and the list updates skip it.
                RedBreadItem kItem = kGO.GetComponent<RedBreadItem>();
                m_kItemList.Add(kItem);
            }
            NGUITools.SetActive(Item, false);
        }
        StartCoroutine(StartReposition());
    }
    IEnumerator StartReposition()
    {
        // Object.Destroy takes effect at the end of the frame. Waiting one fixed update lets the
        // grid lay out, and the scroll view reset, without the removed rows.
        yield return new WaitForFixedUpdate();
        TableGrid.Reposition();
        ScrollView.ResetPosition();
    }
}
