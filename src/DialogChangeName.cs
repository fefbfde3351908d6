/*
 * Dialog for renaming the player. The input starts with the current name, or with a random name
 * from NameAndHeadUpdater when the name still equals the account name. Each edit is run through
 * NameSelector's filter and written back, and the confirm button is grayed while IsNameValid
 * rejects the text. Confirm validates again and sends ChangeName; a MsgChangeName reply with
 * NO_ERROR closes the window.
 */
using UnityEngine;
using SelvaVik.Client;

public class DialogChangeName : DynamicComponent 
{
    private UIInput InputName;
    private UIButton ButtonConfirm;
    private UIButton ButtonRandom;
    private UILabel LabelExceptInfo;

    void Awake()
    {
        BindingParams tParams = GetComponent<BindingParams>();
        InputName = tParams.Get<UIInput>("InputName");
        ButtonConfirm = tParams.Get<UIButton>("ButtonConfirm");
        ButtonRandom = tParams.Get<UIButton>("ButtonRandom");
        LabelExceptInfo = tParams.Get<UILabel>("LabelExceptInfo");
        AddOrRemoveListeners(true);
        // A name equal to the account name is treated as not yet chosen, so a random suggestion
        // based on the head type replaces it.
        if (PlayerData.instance.playerInfo.name != PlayerData.instance.accountName)
        {
            InputName.value = PlayerData.instance.playerInfo.name;
        }
        else
        {
            InputName.value = NameAndHeadUpdater.RandomName(PlayerData.instance.playerInfo.headtype);
        }
    }

    void OnDestroy()
    {
        AddOrRemoveListeners(false);
    }

    private void AddOrRemoveListeners(bool bVal)
    {
        EventDelegate.AddOrRemove(ButtonRandom.onClick, OnClickRandomName, bVal);
        EventDelegate.AddOrRemove(ButtonConfirm.onClick, OnClickComfirm, bVal);
        EventDelegate.AddOrRemove(InputName.onChange, OnInputNameChanged, bVal);
        ZalveLor.instance.AddOrRemoveListener<game_common.net_msg.MsgChangeName>(OnMsgChangeName, bVal);
    }

    public void OnClickRandomName()
    {
        AudioManager.instance.Play("checkboxf", false);
        InputName.value = NameAndHeadUpdater.RandomName(PlayerData.instance.playerInfo.headtype);
    }

    public void OnClickComfirm()
    {
        // Validity is checked again at click time; an invalid name shows an alert and no request
        // is sent.
        if (!NameAndHeadUpdater.IsNameValid(InputName.value))
        {
            Dialog.Alert(StringUtil.ENTER_RIGHT_NAME);
            return;
        }
        AudioManager.instance.Play("checkboxf", false);
        NameAndHeadUpdater.instance.ChangeName(InputName.value);
    }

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
        var goodName = NameSelector.instance.MatchFilter(InputName.value);
        // The filtered text replaces what was typed before the button state is worked out from it.
        InputName.value = goodName;
        SetEnable(NameAndHeadUpdater.IsNameValid(goodName));
    }

    private void OnMsgChangeName(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target)
    {
        game_common.net_msg.MsgChangeName oMsg = msg as game_common.net_msg.MsgChangeName;
        if (oMsg == null)
        {
            return;
        }
        // Other results leave the dialog open.
        if (oMsg.result == (uint)game_common.ErrorCodes.NO_ERROR)
        {
            Dialog.CloseWindow(gameObject, DialogState.Cancel);
        }
    }
}
