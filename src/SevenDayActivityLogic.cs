using UnityEngine;
using SelvaVik.Client;
using ProtoBuf.Net;
using game_common.net_msg;

/// <summary>
/// The seven-day activity's view (Activity1_prefab of the bundle activity1, CActivityInfo 1), added
/// by its BindingParams. Each time it shows it asks the server for the quests' states
/// (MsgSevenQuestState) and lists the SevenActivityInfo quests under Table, one Day clone each: the
/// quest's text, its state, and a claim button while its reward can be taken (MsgGetSevenQuestReward,
/// whose reply GameSceneManagerImpl shows).
/// </summary>
public class SevenDayActivityLogic : MonoBehaviour
{
    Transform mTable;
    GameObject mTemplate;

    void Awake()
    {
        mTable = transform.Find("Table");
        mTemplate = transform.Find("Day").gameObject;
        CActivityInfo info = CActivityInfo.ReadConfigItem(1);
        if (info != null)
        {
            transform.Find("Title").GetComponent<UILabel>().text = info.Name;
            transform.Find("Description").GetComponent<UILabel>().text = info.Description;
        }
        ZalveLor.instance.AddOrRemoveListener<MsgSevenQuestState>(OnSevenQuestState, true);
    }

    void OnDestroy()
    {
        ZalveLor.instance.AddOrRemoveListener<MsgSevenQuestState>(OnSevenQuestState, false);
    }

    void OnEnable()
    {
        ZalveLor.instance.SendMsg(new MsgSevenQuestState());
    }

    void OnSevenQuestState(Msg msg, MsgRouter target)
    {
        MsgSevenQuestState state = msg as MsgSevenQuestState;
        if (state == null)
        {
            return;
        }
        foreach (SevenQuestData quest in state.quest)
        {
            SevenActivityInfo conf = SevenActivityInfo.ReadConfigItem(quest.type);
            if (conf == null)
            {
                continue;
            }
            Transform item = mTable.Find("Day" + quest.type);
            if (item == null)
            {
                GameObject go = NGUITools.AddChild(mTable.gameObject, mTemplate);
                go.name = "Day" + quest.type;
                item = go.transform;
                int type = quest.type;
                UIEventListener.Get(item.Find("Button").gameObject).onClick = b => ZalveLor.instance.SendMsg(new MsgGetSevenQuestReward() { type = type });
            }
            NGUITools.SetActive(item.gameObject, true);
            item.Find("Text").GetComponent<UILabel>().text = conf.Text;
            item.Find("State").GetComponent<UILabel>().text = quest.state == MissionDynamicLogic.QUEST_REWARDED ? "已领取" : quest.state == MissionDynamicLogic.QUEST_DONE ? "可领取" : "未达成";
            NGUITools.SetActive(item.Find("Button").gameObject, quest.state == MissionDynamicLogic.QUEST_DONE);
        }
        mTable.GetComponent<UITable>().Reposition();
    }
}
