/*
 * Lets the player pick a name and a level-1 head type, then submits both in sequence. Awake binds
 * the widgets, subscribes to button, input and network events, and fills the icon list from
 * NameAndHeadUpdater.GetSelectableHeadType. Confirm sends the name first. Only when the server
 * accepts it does OnResponseChangeName send the head type, and a successful head-type reply closes
 * the window. m_iHeadType follows the selected toggle, and m_strLastName records that the rename
 * already succeeded, so a retry resends only the head type; the actual sends and the PlayerData
 * updates go through NameAndHeadUpdater, which listens for the same replies.
 */
using UnityEngine;
using game_common.net_msg;
using SelvaVik.Client;
using ProtoBuf.Net;

using GameCacheConfig;




public class DialogChangeNameAndHead : DynamicComponent
{
    #region Private Members

    /// <summary>
    /// 子Item
    /// </summary>
    private GameObject ItemTemplate;

    /// <summary>
    /// 姓名输入
    /// </summary>
    private UIInput InputName;

    /// <summary>
    /// 随机按钮
    /// </summary>
    private UIButton ButtonRandom;

    /// <summary>
    /// 确定按钮
    /// </summary>
    private UIButton ButtonConfirm;

    /// <summary>
    /// 例外文本
    /// </summary>
    private UILabel LabelExceptInfo;

    /// <summary>
    /// 网格列表
    /// </summary>
    private UIGrid TableGrid;

    #endregion


    /// <summary>
    /// 头像类型
    /// </summary>
    private uint m_iHeadType;

    // 是否已经改了名字
    private string m_strLastName;

    // 头像图标列表
    private BetterList<HeadItem> m_kHeadItems;


    #region Unity Methods

    /// <summary>
    /// 初始化
    /// </summary>
    private void Awake()
    {
        BindingParams kComponent = GetComponent<BindingParams>();

        ItemTemplate = kComponent.Get<Transform>("ItemTemplate").gameObject;
        InputName = kComponent.Get<UIInput>("InputName");
        ButtonRandom = kComponent.Get<UIButton>("ButtonRandom");
        ButtonConfirm = kComponent.Get<UIButton>("ButtonConfirm");
        LabelExceptInfo = kComponent.Get<UILabel>("LabelExceptInfo");
        TableGrid = kComponent.Get<UIGrid>("TableGrid");

        // OnDestroy calls the same method with false, removing exactly this set of listeners.
        AddOrRemoveListeners(true);

        InitData();
    }

    private void OnDestroy()
    {
        AddOrRemoveListeners(false);
    }

    #endregion


    /// <summary>
    /// 添加或删除监听器
    /// </summary>
    private void AddOrRemoveListeners(bool bVal)
    {
        // Both replies are also handled by NameAndHeadUpdater, which writes PlayerData and shows
        // errors; here they only drive the dialog's own request chain.
        ZalveLor.instance.AddOrRemoveListener<MsgChangeName>(OnResponseChangeName, bVal);
        ZalveLor.instance.AddOrRemoveListener<MsgChangeHeadType>(OnResponseChangeHeadType, bVal);

        EventDelegate.AddOrRemove(ButtonRandom.onClick, OnClickRandomName, bVal);
        EventDelegate.AddOrRemove(ButtonConfirm.onClick, OnClickConfirm, bVal);
        EventDelegate.AddOrRemove(InputName.onChange, OnInputNameChanged, bVal);
    }

    private void InitData()
    {
        m_iHeadType = PlayerData.instance.playerInfo.headtype;

        // A name equal to the account name counts as never chosen, so a random name matching the
        // gender of the current head type is offered instead.
        if (PlayerData.instance.playerInfo.name != PlayerData.instance.accountName)
        {
            InputName.text = PlayerData.instance.playerInfo.name;
        }
        else
        {
            InputName.text = NameAndHeadUpdater.RandomName(m_iHeadType);            
        }

        m_kHeadItems = new BetterList<HeadItem>();

        // The shared list is sorted by config level, show order and id; only entries whose config
        // Level is 1 get an item below.
        BetterList<uint> kList = NameAndHeadUpdater.GetSelectableHeadType();

        // The template is activated so its clones start active, and it is hidden again after the
        // loop.
        NGUITools.SetActive(ItemTemplate.gameObject, true);

        for (int i = 0; i < kList.size; ++i)
        {
            uint uiHeadType = kList[i];

            HeadTypeConfig conf = HeadTypeConfig.ReadConfigItem((int)uiHeadType);
            if (conf == null)
            {
                return;
            }

            if (conf.Level != 1)
            {
                continue;
            }

            GameObject kGameObj = Instantiate(ItemTemplate) as GameObject;

            // Names follow the item count, e.g. Item0, Item1, matching each item's index in
            // m_kHeadItems.
            kGameObj.name = string.Format("Item{0}", m_kHeadItems.size);
            kGameObj.transform.parent = TableGrid.transform;
            kGameObj.transform.localPosition = Vector3.zero;
            kGameObj.transform.localRotation = Quaternion.identity;
            kGameObj.transform.localScale = Vector3.one;


            // Only the toggle of the player's current head type starts selected. HeadItem
            // subscribes to this same toggle's onChange for its own highlight.
            UIToggle toggleComp = kGameObj.GetComponent<UIToggle>();
            EventDelegate.Add(toggleComp.onChange, OnSelectionChange);
            if (uiHeadType == PlayerData.instance.playerInfo.headtype)
            {       
                toggleComp.startsActive = true;                
            }
            else
            {
                toggleComp.startsActive = false;                
            }

            HeadItem coolDownComp = kGameObj.GetComponent<HeadItem>();
            m_kHeadItems.Add(coolDownComp);
            // Passing false marks every item here as locked, so HeadItem shows its lock sprite and
            // never its unlocked highlight.
            coolDownComp.SetData(uiHeadType, conf.Image, false);
        }

        NGUITools.SetActive(ItemTemplate.gameObject, false);
    }   

    /// <summary>
    /// 选择项发生变更时
    /// </summary>
    void OnSelectionChange()
    {
        // UIToggle.current is the toggle whose change is being dispatched; deselection events
        // return early, so sound and head type change only for the newly selected item.
        UIToggle kToggle = UIToggle.current;
        if (kToggle == null)
        {
            return;
        }

        // 选中时才播放点击音效
        if (!kToggle.value)
        {
            return;
        }

        AudioManager.instance.Play("click",false);

        HeadItem coolDownComponent = kToggle.GetComponent<HeadItem>();
        if (coolDownComponent == null)
        {
            return;
        }

        m_iHeadType = coolDownComponent.HeadType;
    }

    /// <summary>
    /// 点击随机名字按钮
    /// </summary>
    private void OnClickRandomName()
    {
        AudioManager.instance.Play("checkboxf",false);

        // The random name follows the gender of the currently selected head type, not the one
        // saved on the server.
        InputName.value = NameAndHeadUpdater.RandomName(m_iHeadType);
    }

    private void OnClickConfirm()
    {
        // Null or empty means the rename has not yet succeeded in this dialog, so the name is
        // validated and sent; the head-type request then follows from OnResponseChangeName.
        if (string.IsNullOrEmpty(m_strLastName))
        {
            if (!NameAndHeadUpdater.IsNameValid(InputName.value))
            {
                Dialog.Alert(StringUtil.ENTER_RIGHT_NAME);
                return;
            }

            AudioManager.instance.Play("checkboxf",false);
            
            NameAndHeadUpdater.instance.ChangeName(InputName.value);
        }
        else
        {
            // The rename already went through, so only the head type is sent again.
            NameAndHeadUpdater.instance.ChangeHeadType(m_iHeadType);
        }
    }

    /// <summary>
    /// Only greys or restores the confirm button; OnClickConfirm checks the name again on its own.
    /// </summary>
    private void SetEnable(bool bEnable)
    {
        if (bEnable)
        {
            GameObjectEM.ExClearGray(ButtonConfirm.gameObject);
        }
        else
        {
            GameObjectEM.ExApplyGray(ButtonConfirm.gameObject);
        }
    }

    private void OnInputNameChanged()
    {
        // The filtered text replaces what was typed, and the button state follows whether the
        // filtered result passes IsNameValid.
        string strName = NameSelector.instance.MatchFilter(InputName.value);

        InputName.value = strName;

        SetEnable(NameAndHeadUpdater.IsNameValid(strName));
    }

    /// <summary>
    /// 收到改名响应网络消息
    /// </summary>
    private void OnResponseChangeName(Msg msg, MsgRouter target)
    {
        MsgChangeName kGameMsg = msg as MsgChangeName;
        if (kGameMsg == null)
        {
            return;
        }

        // Result 0 is success; on failure NameAndHeadUpdater shows the error code, and the dialog
        // stays open with m_strLastName unchanged.
        if (kGameMsg.result == 0)
        {
            m_strLastName = kGameMsg.newname;
            
            // The head type is sent only after the rename is accepted, chaining the two requests.
            NameAndHeadUpdater.instance.ChangeHeadType(m_iHeadType);
        }
    }

    /// <summary>
    /// 收到改头像响应网络消息
    /// </summary>
    private void OnResponseChangeHeadType(Msg msg, MsgRouter target)
    {
        MsgChangeHeadType kGameMsg = msg as MsgChangeHeadType;
        if (kGameMsg == null)
        {
            return;
        }

        // The window closes only on a successful head-type reply, which ends the chain.
        if (kGameMsg.result == 0)
        {
            // 修改成功
            Dialog.CloseWindow(gameObject, DialogState.Cancel);
        }
    }
}
