using UnityEngine;
using SelvaVik.Client;
using ProtoBuf.Net;
using game_common.net_msg;

/// <summary>
/// Logic of the legion searcher (prefab CommonUI/LegionSearcher, shown by LegionBorderLogicControl
/// to a player who may join a legion): the typed name is looked up as a rank item is
/// (LegionDetailLogicControl.onClickLegionRankItem), which shows the legion's detail with its join
/// button; an unknown name is refused by the server (MsgResponseJoinGuild's fail_reason, told by the
/// scene manager), and the detail view is then not awaited.
/// </summary>
public class LegionSearcherDynamic : MonoBehaviour
{
    UIInput mName;
    bool mSearching;

    void Awake()
    {
        BindingParams binding = GetComponent<BindingParams>();
        mName = binding.Get<UIInput>("InputName");
        EventDelegate.Add(binding.Get<UIButton>("ButtonSearch").onClick, OnClickSearch);
        ZalveLor.instance.AddMessageListener<MsgResponseJoinGuild>(OnResponseJoinGuild);
    }

    void OnDestroy()
    {
        ZalveLor.instance.RemoveMessageListener<MsgResponseJoinGuild>(OnResponseJoinGuild);
    }

    public void Reset()
    {
        mName.value = string.Empty;
        mSearching = false;
    }

    void OnClickSearch()
    {
        if (LegionDetailLogicControl.onClickLegionRankItem != null && !string.IsNullOrEmpty(mName.value))
        {
            mSearching = true;
            LegionDetailLogicControl.onClickLegionRankItem(mName.value);
        }
    }

    void OnResponseJoinGuild(Msg msg, MsgRouter target)
    {
        MsgResponseJoinGuild response = (MsgResponseJoinGuild)msg;
        if (mSearching && !string.IsNullOrEmpty(response.fail_reason))
        {
            mSearching = false;
            ViewManager.instance.ViewNextState = ViewManager.MAIN_VIEW;
        }
    }

    void OnDisable()
    {
        mSearching = false;
    }
}
