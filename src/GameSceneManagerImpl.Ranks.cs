/*
 * Each reply goes to whichever screen of its type is in the scene when the message arrives, looked
 * up fresh every time, so a reply whose screen is not open has no effect. ListenRanks adds or
 * removes all five handlers together, so one call with false undoes one call with true. The
 * handlers for replies to waited-on requests close the waiting sign first, before any early
 * return.
 */
using UnityEngine;
using ProtoBuf.Net;
using SelvaVik.Client;
using game_common.net_msg;

/// <summary>
/// The rank and hegemony replies that reach their screens through the Impl: a common list goes to
/// the rank screen (day, week, season) or to the hegemony screen (its ladder, EnrollCommon.ActivityName1),
/// the rank award answer to the rank screen, the enrolment answer and the match offer to the
/// hegemony screen; the player's new data (MsgUpdatePlayer, after PlayerData took it) to the
/// military screen.
/// </summary>
public partial class GameSceneManagerImpl
{
    void ListenRanks(ZalveLor net, bool listen)
    {
        if (listen)
        {
            net.AddMessageListener<MsgResponseCommonList>(OnResponseCommonList);
            net.AddMessageListener<MsgResponseRankReward>(OnResponseRankReward);
            net.AddMessageListener<MsgEnrollToMatch>(OnResponseEnrollToMatch);
            net.AddMessageListener<MsgEnterOrNotToMatch>(OnResponseEnterOrNotToMatch);
            net.AddMessageListener<MsgUpdatePlayer>(OnUpdateMilitary);
        }
        else
        {
            net.RemoveMessageListener<MsgResponseCommonList>(OnResponseCommonList);
            net.RemoveMessageListener<MsgResponseRankReward>(OnResponseRankReward);
            net.RemoveMessageListener<MsgEnrollToMatch>(OnResponseEnrollToMatch);
            net.RemoveMessageListener<MsgEnterOrNotToMatch>(OnResponseEnterOrNotToMatch);
            net.RemoveMessageListener<MsgUpdatePlayer>(OnUpdateMilitary);
        }
    }

    /// <summary>
    /// Returns the first active object of type T found by FindObjectOfType, or null when none is
    /// loaded; every caller checks for null.
    /// </summary>
    static T Screen<T>() where T : Object
    {
        return Object.FindObjectOfType(typeof(T)) as T;
    }

    void OnResponseCommonList(Msg msg, MsgRouter target)
    {
        // Closing the waiting sign before the name check clears it on every path, even when no
        // screen is found.
        Dialog.CloseWaiting();
        MsgResponseCommonList response = (MsgResponseCommonList)msg;
        // A hegemony list never reaches the rank screen because this branch returns on its own.
        if (response.common_list_name == EnrollCommon.ActivityName1)
        {
            HegemonyBorderLogicControl hegemony = Screen<HegemonyBorderLogicControl>();
            if (hegemony == null)
            {
                return;
            }
            // A reply with a summary carries the player's own hegemony rank; one without it is the
            // ladder itself.
            if (response.summary != null)
            {
                hegemony.UpdateHegemonyRank(response.summary);
            }
            else
            {
                hegemony.UpdateHegemonyRankList(response);
            }
            return;
        }
        RankLogicController rank = Screen<RankLogicController>();
        if (rank != null)
        {
            // The rank screen gets the list or the summary, never both: with no summary it gets
            // list.ToArray() and null; with a summary it gets null and that summary.
            rank.ResponseCommonList(response.summary == null ? response.list.ToArray() : null, response.summary);
        }
    }

    void OnResponseRankReward(Msg msg, MsgRouter target)
    {
        Dialog.CloseWaiting();
        MsgResponseRankReward response = (MsgResponseRankReward)msg;
        // A nonzero fail_id is shown as a server error, and the rank screen is not told.
        if (response.fail_id != 0)
        {
            Dialog.AlertServerErrorCode(response.fail_id);
            return;
        }
        RankLogicController rank = Screen<RankLogicController>();
        if (rank != null)
        {
            rank.ResponseRankReward();
        }
    }

    void OnResponseEnrollToMatch(Msg msg, MsgRouter target)
    {
        Dialog.CloseWaiting();
        HegemonyBorderLogicControl hegemony = Screen<HegemonyBorderLogicControl>();
        if (hegemony != null)
        {
            hegemony.OnResponseEnrollToMatch((MsgEnrollToMatch)msg);
        }
    }

    void OnResponseEnterOrNotToMatch(Msg msg, MsgRouter target)
    {
        // Unlike the other hegemony reply, this one leaves the waiting sign as it is.
        HegemonyBorderLogicControl hegemony = Screen<HegemonyBorderLogicControl>();
        if (hegemony != null)
        {
            hegemony.OnResponseEnterOrNotToMatch((MsgEnterOrNotToMatch)msg);
        }
    }

    void OnUpdateMilitary(Msg msg, MsgRouter target)
    {
        MilitaryBorderLogicControl military = Screen<MilitaryBorderLogicControl>();
        if (military != null)
        {
            // The message is not passed on; UpdateMilitary takes no argument and reads the
            // player's data itself.
            military.UpdateMilitary();
        }
    }
}
