using UnityEngine;
using SelvaVik.Client;
using game_common.net_msg;

/// <summary>
/// The player profile (view 15), added by PlayerInfoLogicController to the CommonUI/PlayerInfoDynamic
/// prefab and called by it through reflection: OnInitialize on every show, UpdatePlayerData with the
/// summary the server sent (own or another player's), and the rename / portrait replies. Its widgets
/// are the PlayerDetailInfoBinding on the prefab root. On the own profile the signature editor
/// (EditorInfo) sends the new signature; the server answers MsgChangeSignInfo, upon which the
/// controller asks for the profile again. The name's edit button asks the rename price
/// (MsgChangeNameNeedMoney) and then opens CommonUI/DialogChangeName; the portrait button opens
/// CommonUI/DialogChangeHeadType.
/// </summary>
public class PlayerDetailInfoDynamicControl : MonoBehaviour
{
    /// <summary>Longest signature the editor keeps.</summary>
    const int SIGN_MAX_SIZE = 30;

    PlayerDetailInfoBinding mBinding;
    PlayerSummary mData;
    bool mEventInit;

    T Field<T>(string name) where T : class
    {
        return mBinding != null ? mBinding.GetFieldByName(name) as T : null;
    }

    static void SetText(UILabel label, string text)
    {
        if (label != null) label.text = text;
    }

    static void SetShown(Component c, bool shown)
    {
        if (c != null) NGUITools.SetActive(c.gameObject, shown);
    }

    public void OnInitialize()
    {
        if (mBinding == null) mBinding = GetComponent<PlayerDetailInfoBinding>();
        if (mEventInit) return;
        mEventInit = true;
        UICommonEditor editorInfo = Field<UICommonEditor>("EditorInfo");
        if (editorInfo != null)
        {
            editorInfo.MaxSize = SIGN_MAX_SIZE;
            editorInfo.onSubmitCallback = OnSubmitSignInfo;
        }
        // On the own profile: the name's edit button asks the rename price, the portrait opens its dialog.
        GameObject buttonEditor = Field<GameObject>("ButtonEditor");
        if (buttonEditor != null) UIEventListener.Get(buttonEditor).onClick = OnRequestEditorName;
        UIButton buttonHead = Field<UIButton>("ButtonHeadIcon");
        if (buttonHead != null) UIEventListener.Get(buttonHead.gameObject).onClick = go => ShowDialog("CommonUI/DialogChangeHeadType");
    }

    static void ShowDialog(string key)
    {
        GameObject dialog = Instantiate(PrefabPool.instance.GetPrefabByKeyName(key)) as GameObject;
        Dialog.ShowWindow(dialog, true, true);
    }

    /// <summary>Fills the profile from the summary; the editors show only on the own profile.</summary>
    public void UpdatePlayerData(PlayerSummary data)
    {
        if (data == null) return;
        if (mBinding == null) OnInitialize();
        mData = data;
        bool self = data.playerid == PlayerData.instance.playerId;

        SetText(Field<UILabel>("PlayerName"), data.name);
        SetText(Field<UILabel>("levelText"), data.level.ToString());
        SetText(Field<UILabel>("ScoreText"), data.score.ToString());
        SetText(Field<UILabel>("gameTimesText"), data.game_times.ToString());
        SetText(Field<UILabel>("killCountText"), data.kill_count.ToString());
        SetText(Field<UILabel>("destroyCountText"), data.destroy_count.ToString());
        SetText(Field<UILabel>("winRateText"), data.win_rate + "%");
        SetText(Field<UILabel>("infoText"), data.info);
        UISprite head = Field<UISprite>("HeadIcon");
        if (head != null) head.spriteName = NameAndHeadUpdater.GetImageByHeadType(data.headtype);

        bool inGuild = !string.IsNullOrEmpty(data.guild_name);
        SetText(Field<UILabel>("guildNameText"), data.guild_name);
        SetShown(Field<UIButton>("ButtonLegion"), inGuild);
        SetShown(Field<UIButton>("ButtonNoLegion"), !inGuild);

        PlayerInfoTankItem[] items = Field<PlayerInfoTankItem[]>("items");
        if (items != null)
        {
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i] != null) items[i].SetData(i < data.tanks.Count ? data.tanks[i] : null);
            }
        }

        GameObject buttonEditor = Field<GameObject>("ButtonEditor");
        if (buttonEditor != null) NGUITools.SetActive(buttonEditor, self);
        UICommonEditor editorInfo = Field<UICommonEditor>("EditorInfo");
        if (editorInfo != null)
        {
            editorInfo.Editable = self;
            SetShown(editorInfo, self);
            UILabel content = editorInfo.transform.Find("ContentLabel") != null ? editorInfo.transform.Find("ContentLabel").GetComponent<UILabel>() : null;
            SetText(content, data.info);
        }
        SetShown(Field<UIButton>("ButtonHeadIcon"), self);
        SetShown(Field<UIButton>("ButtonAdd"), !self);
        SetShown(Field<UIButton>("ButtonDelete"), false);
    }

    void OnSubmitSignInfo(string text)
    {
        if (mData == null || mData.playerid != PlayerData.instance.playerId) return;
        text = text == null ? string.Empty : text.Trim();
        if (text == mData.info) return;
        ZalveLor.instance.SendMsg(new MsgRequestChangeSignInfo() { info = text });
    }

    /// <summary>The edit button (or the naming guide, with null) asks the server what the rename costs.</summary>
    public void OnRequestEditorName(GameObject go)
    {
        Dialog.ShowWaiting(string.Empty, 10f);
        ZalveLor.instance.SendMsg(new MsgChangeNameNeedMoney());
    }

    /// <summary>The price shows beside the name (NameCost), and the rename dialog opens on the own profile.</summary>
    public void OnResponseChangeNameNeedMoney(MsgChangeNameNeedMoney response)
    {
        if (response == null || mData == null || mData.playerid != PlayerData.instance.playerId) return;
        UILableSprite cost = Field<UILableSprite>("NameCost");
        if (cost != null) cost.text = response.money.ToString();
        ShowDialog("CommonUI/DialogChangeName");
    }

    public void OnResponseChangeName(MsgChangeName response)
    {
        if (response != null && response.result == 0 && mData != null && mData.playerid == PlayerData.instance.playerId)
        {
            mData.name = response.newname;
            SetText(Field<UILabel>("PlayerName"), response.newname);
        }
    }

    public void OnResponseChangeHeadType(MsgChangeHeadType response)
    {
        if (response != null && response.result == 0 && mData != null && mData.playerid == PlayerData.instance.playerId)
        {
            mData.headtype = response.headtype;
            UISprite head = Field<UISprite>("HeadIcon");
            if (head != null) head.spriteName = NameAndHeadUpdater.GetImageByHeadType(response.headtype);
        }
    }
}
