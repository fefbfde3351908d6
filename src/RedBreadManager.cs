/*
 * Keeps the client-side RedBread state: the gold count, the auto-send flag, the time of the last
 * send request, and send and receive record lists with no size limit. RedBreadUpdater writes it
 * from server replies and RedBreadView reads it. Records are only appended, and only Reset clears
 * them.
 */
using UnityEngine;

public class RedBreadManager
{
    private uint m_iGoldNum;
    private uint m_iRecvTimes;
    private uint m_iLastSendTime;
    private bool m_bAutoSend;
    private BetterList<game_common.net_msg.RedBreadData> m_kSendList;
    private BetterList<game_common.net_msg.RedBreadData> m_kRecvList;
    private static RedBreadManager m_kInstance;
    public static RedBreadManager instance
    {
        get
        {
            // m_kInstance is assigned before Reset and the updater call. When
            // RedBreadUpdater.Initialize reads RedBreadManager.instance during this call, it gets
            // this same object instead of recursing. The first access therefore also sends the
            // initial data request.
            if(m_kInstance == null)
            {
                m_kInstance = NSingleton.GetScriptSingleton<RedBreadManager>(true);
                m_kInstance.Reset();
                RedBreadUpdater.instance.GetRedBreadData();
            }
            return m_kInstance;
        }
    }
    public void Reset()
    {
        m_iGoldNum = 0;
        m_iRecvTimes = 0;
        m_iLastSendTime = 0;
        m_bAutoSend = false;
        m_kSendList = new BetterList<game_common.net_msg.RedBreadData>();
        m_kRecvList = new BetterList<game_common.net_msg.RedBreadData>();
    }

    #region Property
    public uint GoldNum
    {
        get { return m_iGoldNum; }
        set { m_iGoldNum = value; }
    }
    /// <summary>
    /// Counts AddRecvRecord calls since the last Reset, so it matches RecvNum.
    /// </summary>
    public uint RecvTimes
    {
        get { return m_iRecvTimes; }
    }
    public bool AutoSend
    {
        get { return m_bAutoSend; }
        set { m_bAutoSend = value; }
    }
    public int SendNum
    {
        get { return m_kSendList.size; }
    }
    public int RecvNum
    {
        get { return m_kRecvList.size; }
    }
    #endregion

    public bool IsSendCoolDown()
    {
        // True once TimerTicker time has reached the last send time plus 300; with a last send at
        // 1000 it is false at 1299 and true at 1300. After Reset the last send time is 0, so it is
        // true from time 300 on.
        return (m_iLastSendTime + 300) <= TimerTicker.instance.time;
    }
    public bool HadRecv(int iPlayerId)
    {
        // A linear scan. The uint playerid and the int argument are compared as long, so a
        // negative id never matches.
        foreach(game_common.net_msg.RedBreadData kRedBreadData in m_kRecvList)
        {
            if(kRedBreadData.playerid == iPlayerId)
            {
                return true;
            }
        }
        return false;
    }
    public void UpdateSendTime()
    {
        m_iLastSendTime = TimerTicker.instance.time;
    }
    public void AddSendRecord(game_common.net_msg.RedBreadData kRedBread)
    {
        if(kRedBread == null)
        {
            return;
        }
        m_kSendList.Add(kRedBread);
    }
    public void AddRecvRecord(game_common.net_msg.RedBreadData kRedBread)
    {
        if(kRedBread == null)
        {
            return;
        }
        m_kRecvList.Add(kRedBread);
        m_iRecvTimes++;
    }
    public game_common.net_msg.RedBreadData GetSendRecordByIndex(int iIndex)
    {
        // Any out-of-range index, including every index on an empty list, gives null instead of
        // throwing.
        if(iIndex < 0 || iIndex >= m_kSendList.size)
        {
            return null;
        }
        return m_kSendList[iIndex];
    }
    public game_common.net_msg.RedBreadData GetRecvRecordByIndex(int iIndex)
    {
        if(iIndex < 0 || iIndex >= m_kRecvList.size)
        {
            return null;
        }
        return m_kRecvList[iIndex];
    }
}
