/*
 * Fills one statistics row: index selects a display name from NameIndex and a DungeonPlayerInfo
 * field from ProperName, and that field's value is read by reflection, parsed as an integer and
 * written to the value label. Index must be within both six-entry arrays.
 */
using UnityEngine;
using System.Reflection;
using game_common.net_msg;

public class AccoutItem : MonoBehaviour
{
    [SerializeField]
    UILabel InfoName;
    [SerializeField]
    UILabel InfoValue;
    private string[] NameIndex = new string[] { 
        "经验值","开火次数","击毁坦克数","命中几率", "命中次数","被击毁次数"
    };

    private string[] ProperName = new string[]{
        "exp", "fire_count","destroy_count","hit_rate","hit_count","dead_count"
    };

    void Awake()
    {

    }

    public void Set(int index, DungeonPlayerInfo dungeonPlayerInfo)
    {
        if (dungeonPlayerInfo == null ||  InfoName == null || InfoValue == null)
            return;
        // The label writes happen before the field lookup, so an unknown field leaves the row with
        // its name set but its old value.
        InfoName.text = string.Empty + NameIndex[index];

        FieldInfo field = typeof(DungeonPlayerInfo).GetField(ProperName[index]);
        if (field == null)
            return;
        object obj = field.GetValue(dungeonPlayerInfo);
        // The label is first set to the text "0"; its value is then given through textValue as the
        // parsed integer.
        InfoValue.text = string.Empty + 0;

        InfoValue.textValue = int.Parse(obj +  string.Empty);
    }
}
