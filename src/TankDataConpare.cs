/*
 * Compares an old and a new tank side by side and offers sell, put-into-library and rebuild
 * actions. Set must run first, because each button sends its server message, behind a waiting
 * dialog, only after a new tank has been stored.
 */
using game_common.net_msg;
using SelvaVik.Client;
using UnityEngine;

public class TankDataConpare : MonoBehaviour
{
    [SerializeField]
    TankBaseProperty Property1;
    [SerializeField]
    TankBaseProperty Property2;
    [SerializeField]
    UIButton ButtonSell;
    [SerializeField]
    UIButton ButtonRebuild;
    [SerializeField]
    UIButton ButtonAdd;
    [SerializeField]
    UILableSprite RebuildCost;

    TankData mOldTank;
    TankData mNewData;

    CustomWindow mWindow;

    void Awake()
    {
        EventDelegate.Add(ButtonSell.onClick, OnClickSellAction);
        EventDelegate.Add(ButtonRebuild.onClick, OnClickRebuildAction);
        EventDelegate.Add(ButtonAdd.onClick, OnClickAddAction);

        mWindow = GetComponent<CustomWindow>();
    }

    void OnClickSellAction()
    {
        if (mNewData != null)
        {
            Dialog.ShowWaiting(string.Empty, 10);
            ZalveLor client = ZalveLor.instance;
            MsgSellTank msg = new MsgSellTank();
            msg.type = mNewData.type;
            // The sell request carries the new tank's type with action 1.
            msg.action = 1;
            client.SendMsg(msg);
        }
    }

    void OnClickAddAction()
    {
        if (mNewData != null)
        {
            Dialog.ShowWaiting(string.Empty, 10);
            ZalveLor client = ZalveLor.instance;
            MsgPutTankToLibrary msg = new MsgPutTankToLibrary();
            // This message and the rebuild request carry no tank fields.
            client.SendMsg(msg);
        }
    }

    void OnClickRebuildAction()
    {
        if (mNewData != null)
        {
            Dialog.ShowWaiting(string.Empty, 10);
            MsgRefreshTankAttribute msg = new MsgRefreshTankAttribute();
            ZalveLor.instance.SendMsg(msg);
        }
    }

    public void Set(TankData oldTank, TankData newTank, int refresh)
    {
        mOldTank = oldTank;
        mNewData = newTank;
        Property1.Set(oldTank);
        Property2.Set(newTank);
        // The refresh argument is shown as the rebuild cost.
        RebuildCost.text = refresh.ToString();
    }

    public void CloseWindow()
    {
        // Does nothing when no CustomWindow sits on the same object.
        if (mWindow != null)
        {
            mWindow.CloseWindow(DialogState.Ok);
        }
    }
}
