/*
 * Wraps a fixed array of shop item rows and fills them from shop data by index. It also sends
 * store-info and month-card requests to the server, showing a ten-second waiting dialog after each
 * send.
 */
using UnityEngine;
using SelvaVik.Client;
using game_common;
using net_msg = game_common.net_msg;

public class ShopControl
{
    ShopItem[] mItems;

    public ShopControl(ShopItem[] items)
    {
        mItems = items;
    }

    public void Set(ShopInfo[] infos)
    {
        int size = mItems.Length;
        for (int i =0; i < size; i++)
        {
            ShopItem item = mItems[i];
            // Rows past the end of infos, or all rows when infos is null, get null; extra infos
            // are ignored. For example, 4 rows with 2 infos leave rows 2 and 3 set to null.
            ShopInfo info = (infos == null || infos.Length <= i)
                ? null : infos[i];
            item.Set(info);
        }
    }

    public void RequestStoreInfo()
    {
        net_msg.MsgRequestStoreInfo msg = new net_msg.MsgRequestStoreInfo();
        ZalveLor client = ZalveLor.instance;
        client.SendMsg(msg);
        Dialog.ShowWaiting(string.Empty, 10f);
    }


    public void RequestMonthCardState()
    {
        net_msg.MsgMonthCardState msg = new net_msg.MsgMonthCardState();
        ZalveLor client = ZalveLor.instance;
        client.SendMsg(msg);
        Dialog.ShowWaiting(string.Empty, 10f);
    }
}
