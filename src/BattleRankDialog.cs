using System.Linq;
using UnityEngine;

/// <summary>
/// The running battle's rank list (GameUIController.RankDialogPfb, RankTeamDialogPfb in a team battle, opened by the
/// HUD's rank button): a copy of the inactive row mRow for each player that DungeonManager holds, the best score first,
/// with its name, tanks destroyed, deaths and score (labels Name, Destroys, Deaths, Score). With two lists (the team
/// dialog) the player's own side goes in the first, the other side in the second. OK and Cancel close it.
/// </summary>
public class BattleRankDialog : CustomWindow
{
    [SerializeField]
    private UITable[] mLists;
    [SerializeField]
    private GameObject mRow;

    protected override void Start()
    {
        int[] rows = new int[mLists.Length];
        foreach (DungeonPlayerData player in DungeonManager.instance.GetAllPlayer.Values.OrderByDescending(p => p.score).ThenByDescending(p => p.destroy_count).ThenBy(p => p.dead_count))
        {
            int side = mLists.Length > 1 && player.camp != PlayerData.instance.myCamp ? 1 : 0;
            GameObject row = NGUITools.AddChild(mLists[side].gameObject, mRow);
            row.name = "Player" + rows[side]++;
            row.SetActive(true);
            row.transform.Find("Name").GetComponent<UILabel>().text = player.name;
            row.transform.Find("Destroys").GetComponent<UILabel>().text = player.destroy_count.ToString();
            row.transform.Find("Deaths").GetComponent<UILabel>().text = player.dead_count.ToString();
            row.transform.Find("Score").GetComponent<UILabel>().text = player.score.ToString();
        }
        foreach (UITable list in mLists)
        {
            list.Reposition();
        }
        base.Start();
    }
}
