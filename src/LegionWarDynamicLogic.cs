using System.Collections.Generic;
using UnityEngine;
using SelvaVik.Client;
using ProtoBuf.Net;
using game_common.net_msg;

/// <summary>
/// Logic of the legion war screen (Prefabs/LegionWar/LegionWar, which LegionWarBorderCtrl puts up on
/// LEGION_WAR_VIEW), for a legion's members: a player in none is sent back to the legion view. Shown,
/// it asks whether it is war time (MsgIsGuildBattleTime, in WarTime), the cities' holders and strong
/// points (MsgGBGetCityOccupyInfo, answered by a GBCityInfo a city) and the legions' scores
/// (MsgGBGuildScores, one a legion, Scores/Score&lt;i&gt;). The cities of GuildBattleCity are rows
/// (Cities/City&lt;i&gt;: name, holder); a tap chooses one, kept in
/// LegionWarBorderCtrl.sLastSelectedAreaIndex, whose strong points are rows (Points/Point&lt;id&gt;: name,
/// hp, attackers and defenders) with ButtonAttack: it enters the point's battle (MsgJoinGuildBattle2,
/// LEGION_WAR_2), the city and the point first kept in DataCache "LegionWar" for the HUD.
/// ButtonMatch enters the legion match for the chosen city (MsgGuildBattle1Match, LEGION_WAR_1),
/// whose refusal it tells. The lobby's top bar is hidden on this view (InfoBorderLogicControl): ButtonBack
/// goes back to the legion view.
/// </summary>
public class LegionWarDynamicLogic : MonoBehaviour
{
    UILabel mWarTime;
    GameObject mCityItem;
    GameObject mPointItem;
    GameObject mScoreItem;
    readonly Dictionary<uint, GBCityInfo> mCityInfo = new Dictionary<uint, GBCityInfo>();
    readonly Dictionary<string, uint> mScores = new Dictionary<string, uint>();
    readonly Dictionary<string, GameObject> mRows = new Dictionary<string, GameObject>();
    bool mRefresh;

    void Awake()
    {
        mWarTime = transform.Find("WarTime").GetComponent<UILabel>();
        mCityItem = transform.Find("Cities/CityItem").gameObject;
        mPointItem = transform.Find("Points/PointItem").gameObject;
        mScoreItem = transform.Find("Scores/ScoreItem").gameObject;
        NGUITools.SetActive(mCityItem, false);
        NGUITools.SetActive(mPointItem, false);
        NGUITools.SetActive(mScoreItem, false);
        UIEventListener.Get(transform.Find("ButtonMatch").gameObject).onClick = go => OnClickMatch();
        UIEventListener.Get(transform.Find("ButtonBack").gameObject).onClick = go => Notice.OnSwitchToView.Fire(ViewManager.LEGION_VIEW);
        AddOrRemoveListeners(true);
    }

    void OnDestroy()
    {
        AddOrRemoveListeners(false);
    }

    void AddOrRemoveListeners(bool bVal)
    {
        ZalveLor net = ZalveLor.instance;
        net.AddOrRemoveListener<MsgIsGuildBattleTime>(OnGuildBattleTime, bVal);
        net.AddOrRemoveListener<GBCityInfo>(OnCityInfo, bVal);
        net.AddOrRemoveListener<MsgGBGuildScores>(OnGuildScores, bVal);
        net.AddOrRemoveListener<MsgGuildBattle1Match>(OnGuildBattle1Match, bVal);
    }

    /// <summary>Each time the screen shows, it is drawn afresh on its first frame (not within the view switch).</summary>
    void OnEnable()
    {
        mRefresh = true;
    }

    void Update()
    {
        if (!mRefresh)
        {
            return;
        }
        mRefresh = false;
        if (LocalGuildInfo.instance.LocalGuildData == null)
        {
            Notice.OnSwitchToView.Fire(ViewManager.LEGION_VIEW);
            return;
        }
        mScores.Clear();
        ZalveLor net = ZalveLor.instance;
        net.SendMsg(new MsgIsGuildBattleTime());
        net.SendMsg(new MsgGBGetCityOccupyInfo());
        net.SendMsg(new MsgGBGuildScores());
    }

    void OnGuildBattleTime(Msg msg, MsgRouter target)
    {
        mWarTime.text = ((MsgIsGuildBattleTime)msg).gbvalue != 0 ? "军团战进行中" : "军团战未开始";
    }

    void OnCityInfo(Msg msg, MsgRouter target)
    {
        GBCityInfo info = (GBCityInfo)msg;
        mCityInfo[info.cityid] = info;
        ShowCities();
    }

    void OnGuildScores(Msg msg, MsgRouter target)
    {
        MsgGBGuildScores scores = (MsgGBGuildScores)msg;
        mScores[scores.guildname] = scores.guildscore;
        int i = 0;
        foreach (KeyValuePair<string, uint> score in mScores)
        {
            SetLabels(Row(mScoreItem, "Score" + i++), score.Key, score.Value.ToString());
        }
    }

    void OnGuildBattle1Match(Msg msg, MsgRouter target)
    {
        string fail = ((MsgGuildBattle1Match)msg).fail_reason;
        if (!string.IsNullOrEmpty(fail))
        {
            Dialog.ShowMessage(fail);
        }
    }

    /// <summary>The chosen city of the table (the first when none was chosen), or null when the table has none.</summary>
    GuildBattleCity ChosenCity()
    {
        GuildBattleCity[] cities = GuildBattleCity.ToArray();
        if (cities.Length == 0)
        {
            return null;
        }
        LegionWarBorderCtrl.sLastSelectedAreaIndex = Mathf.Clamp(LegionWarBorderCtrl.sLastSelectedAreaIndex, 0, cities.Length - 1);
        return cities[LegionWarBorderCtrl.sLastSelectedAreaIndex];
    }

    /// <summary>A row of each city with its holder, then the strong points of the chosen one.</summary>
    void ShowCities()
    {
        GuildBattleCity[] cities = GuildBattleCity.ToArray();
        for (int i = 0; i < cities.Length; i++)
        {
            GBCityInfo info;
            mCityInfo.TryGetValue((uint)cities[i].ID, out info);
            GameObject row = Row(mCityItem, "City" + i);
            SetLabels(row, cities[i].name, info != null && info.guildname != "" ? info.guildname : "无人占领");
            int index = i;
            UIEventListener.Get(row).onClick = go =>
            {
                LegionWarBorderCtrl.sLastSelectedAreaIndex = index;
                ShowCities();
            };
        }
        GuildBattleCity city = ChosenCity();
        GBCityInfo chosen;
        foreach (KeyValuePair<string, GameObject> row in mRows)
        {
            if (row.Key.StartsWith("Point"))
            {
                NGUITools.SetActive(row.Value, false);
            }
        }
        if (city == null || !mCityInfo.TryGetValue((uint)city.ID, out chosen))
        {
            return;
        }
        foreach (GBStrongPointInfo point in chosen.strongpoints)
        {
            GuildBattleStrongPoint config = GuildBattleStrongPoint.ReadConfigItem((int)point.spid);
            GameObject row = Row(mPointItem, "Point" + point.spid);
            SetLabels(row, city.name + "据点" + point.spid,
                string.Format("{0}/{1} 进攻{2} 防守{3}", point.hp, config != null ? config.Hp : 0, point.attacknum, point.defensenum));
            uint spid = point.spid;
            UIEventListener.Get(row.transform.Find("ButtonAttack").gameObject).onClick = go => Attack(city, spid);
        }
    }

    /// <summary>The row of that name, made from its inactive prototype when first asked, shown.</summary>
    GameObject Row(GameObject item, string name)
    {
        GameObject row;
        if (!mRows.TryGetValue(name, out row))
        {
            row = NGUITools.AddChild(item.transform.parent.gameObject, item);
            row.name = name;
            mRows[name] = row;
        }
        NGUITools.SetActive(row, true);
        return row;
    }

    static void SetLabels(GameObject row, params string[] texts)
    {
        UILabel[] labels = row.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < texts.Length && i < labels.Length; i++)
        {
            labels[i].text = texts[i];
        }
    }

    void Attack(GuildBattleCity city, uint spid)
    {
        DataCache.SetData("LegionWar", "AreaName", city.name);
        DataCache.SetData("LegionWar", "PostId", (int)spid);
        ZalveLor.instance.SendMsg(new MsgJoinGuildBattle2() { cityid = (uint)city.ID, spid = spid });
    }

    void OnClickMatch()
    {
        GuildBattleCity city = ChosenCity();
        if (city != null)
        {
            ZalveLor.instance.SendMsg(new MsgGuildBattle1Match() { option = (uint)city.ID });
        }
    }
}
