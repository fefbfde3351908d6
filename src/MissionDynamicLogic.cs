using UnityEngine;
using SelvaVik.Client;
using ProtoBuf.Net;
using game_common.net_msg;

/// <summary>
/// The task screen's logic (view 23), added by name by the BindingParams of the CommonUI/MissionDynamic
/// prefab that MissionBorderLogicControl shows. On every show it asks the server for the quests
/// (MsgUpdateQuestInfo) and lists them under TaskBindingParams.TaskTable, one QuestItem clone per
/// quest: the Quest table's Text and ExText (the reward), the progress the server computed, and a
/// Get button while the quest is done and not yet rewarded (MsgGetQuestReward).
/// </summary>
public class MissionDynamicLogic : MonoBehaviour
{
    /// <summary>QuestData.state: under way, done (reward to take), rewarded.</summary>
    public const int QUEST_DOING = 0;
    public const int QUEST_DONE = 1;
    public const int QUEST_REWARDED = 2;

    Transform mTable;
    GameObject mTemplate;

    void Awake()
    {
        BindingParams pars = GetComponent<BindingParams>();
        mTable = pars != null ? pars.GetFieldByName("TaskTable") as Transform : null;
        Transform template = transform.Find("QuestItem");
        mTemplate = template != null ? template.gameObject : null;
        ZalveLor.instance.AddOrRemoveListener<MsgUpdateQuestInfo>(OnUpdateQuestInfo, true);
    }

    void OnDestroy()
    {
        ZalveLor.instance.AddOrRemoveListener<MsgUpdateQuestInfo>(OnUpdateQuestInfo, false);
    }

    void OnEnable()
    {
        ZalveLor.instance.SendMsg(new MsgUpdateQuestInfo());
    }

    void OnUpdateQuestInfo(Msg msg, MsgRouter target)
    {
        MsgUpdateQuestInfo info = msg as MsgUpdateQuestInfo;
        if (info == null || mTable == null || mTemplate == null)
        {
            return;
        }
        foreach (QuestData quest in info.quest)
        {
            Quest conf = Quest.ReadConfigItem(quest.type);
            if (conf == null)
            {
                continue;
            }
            Transform item = mTable.Find("Quest" + quest.type);
            if (item == null)
            {
                GameObject go = NGUITools.AddChild(mTable.gameObject, mTemplate);
                go.name = "Quest" + quest.type;
                item = go.transform;
                int type = quest.type;
                UIEventListener.Get(item.Find("Button").gameObject).onClick = b => ZalveLor.instance.SendMsg(new MsgGetQuestReward() { type = type });
            }
            NGUITools.SetActive(item.gameObject, true);
            item.Find("Text").GetComponent<UILabel>().text = conf.Text;
            item.Find("Reward").GetComponent<UILabel>().text = conf.ExText;
            item.Find("Progress").GetComponent<UILabel>().text = quest.state == QUEST_REWARDED ? "已领取" : quest.progress + "/" + quest.target;
            NGUITools.SetActive(item.Find("Button").gameObject, quest.state == QUEST_DONE);
        }
        UITable table = mTable.GetComponent<UITable>();
        if (table != null)
        {
            table.Reposition();
        }
    }
}
