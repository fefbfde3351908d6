/*
 * Static helpers for ranking lists. Three methods send requests through the shared ZalveLor
 * client: a list, one player's summary, and a rank reward. ActivityName turns a tab index into a
 * list name. A dictionary, created on first use, caches received summary arrays by list name so
 * callers can read them back later. The public static arrays and flags are shared state that other
 * code reads and writes.
 */
using UnityEngine;
using System.Collections.Generic;

using SelvaVik.Client;
using game_common.net_msg;
using ProtoBuf.Net;

public class ActivityCommon
{
    public static readonly string RANK_SEASON = "season";
    public static readonly string RANK_WEEK = "week";
    public static readonly string RANK_DAY = "day";

    public static float[] PlayerRankTimer = new float[4] { 60, 60, 60, 60 };

    public static bool[] RANK_TIP = new bool[3];

    public static bool IsNeedRequestPlayer = false;
    public static bool IsNeedRequestGuild = false;

    public static CommonListSummary[] SelfSummary = new CommonListSummary[3];

    public static void RequestCommonList(string activity, uint count)
    {
        ZalveLor m_kTcpClient = ZalveLor.instance;
        MsgRequestCommonList msg = new MsgRequestCommonList();
        msg.common_list_name = activity;
        msg.list_count = count;

        m_kTcpClient.SendMsg(msg);
    }

    public static void RequestCommonListSummary(string activity, uint playerid)
    {
        ZalveLor m_kTcpClient = ZalveLor.instance;
        MsgRequestCommonListSummary msg = new MsgRequestCommonListSummary();
        msg.common_list_name = activity;
        msg.playerid = playerid;

        m_kTcpClient.SendMsg(msg);
    }

    /// <summary>
    /// Shows the waiting dialog, passing 10 as its second argument, before sending the reward
    /// request; this class does not close it.
    /// </summary>
    public static void MsgRequestRankReward(string activity)
    {
        Dialog.ShowWaiting(string.Empty, 10);

        ZalveLor m_kTcpClient = ZalveLor.instance;
        MsgRequestRankReward request = new MsgRequestRankReward();
        request.ranklist_name = activity;

        m_kTcpClient.SendMsg(request);
    }

    /// <summary>
    /// Maps 2 to week and 3 to season; 1 and every other index, including 0, negatives and 4, fall
    /// through to the day name.
    /// </summary>
    public static string ActivityName(int index)
    {
        string activity = ActivityCommon.RANK_DAY;
        if (index == 1)
        {
            activity = ActivityCommon.RANK_DAY;
        }
        if (index == 2)
        {
            activity = ActivityCommon.RANK_WEEK;
        }
        if (index == 3)
        {
            activity = ActivityCommon.RANK_SEASON;
        }
        return activity;
    }

    static Dictionary<string, CommonListSummary[]> mDataListCache;
    /// <summary>
    /// Builds the cache on first call and stores the array reference as given, including null,
    /// replacing any earlier array under the same name.
    /// </summary>
    public static void UpdateCacheRankData(string activity, CommonListSummary[] data)
    {
        if (mDataListCache == null)
        {
            mDataListCache = new Dictionary<string, CommonListSummary[]>();
        }
        if (mDataListCache.ContainsKey(activity))
        {
            mDataListCache[activity] = data;
        }
        else
        {
            mDataListCache.Add(activity, data);
        }
    }
    /// <summary>
    /// Returns null both before anything is cached and for an unknown name, so a caller cannot tell
    /// a missing list from one stored as null.
    /// </summary>
    public static CommonListSummary[] GetCacheRankData(string activity)
    {
        if(mDataListCache == null || !mDataListCache.ContainsKey(activity))
        {
            return null;
        }
        return mDataListCache[activity];
    }
}
