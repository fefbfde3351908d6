/*
 * Shows the local player's own row on a ranking tab: current rank, score, previous period rank,
 * the reward that rank earns, and a claim button. SetData stores the CommonListSummary and a
 * 1-based tab index, which picks the period text and the reward table row. The claim button sends
 * a reward request, ResponseRankReward shows the reward dialog, and clicking the item opens a rule
 * window.
 */
using UnityEngine;

using System;
using game_common.net_msg;

public class PlayerMyRankItem : MonoBehaviour
{
    [SerializeField]
    private UILabel playerName;

    [SerializeField]
    private UISprite playerLevelSprite;

    [SerializeField]
    private UILabel rankLabel;

    [SerializeField]
    private UILabel awardLabel;

    [SerializeField]
    private UILabel periosLabel;

    [SerializeField]
    private UILabel rankLabel2;//排名

    [SerializeField]
    private UILabel getLabel;//是否领取

    [SerializeField]
    private UIButton ButtonAward;

    [SerializeField]
    private UILabel ScoreLabel;

    /// <summary>
    /// int3 is read as the period rank that earns a reward and str2 as the claim state: "0" allows
    /// claiming and "1" shows the claimed text.
    /// </summary>
    private CommonListSummary mSummaryData;

    private GameObject mRuleWindow;

    /// <summary>
    /// A 1-based tab number; subtracting 1 indexes RANK_PERIOD and the rows of RANK_AWARD.
    /// </summary>
    int mTabIndex = 1;

    static DialogCallbackFun hn = null;

    void OnClickButtonAward()
    {
        AudioManager.instance.Play("checkboxf");
        // Continues only while a summary exists and its claim state is "0".
        if (mSummaryData == null || mSummaryData.str2 != "0")
        {
            return;
        }

        // Greying, clearing the handlers and disabling the button before sending keeps a second
        // click from sending another request.
        NGUITools.ApplySpriteColor(ButtonAward.gameObject, Color.black);
        ButtonAward.onClick.Clear();
        ButtonAward.isEnabled = false;

        string name = ActivityCommon.ActivityName(mTabIndex);
        ActivityCommon.MsgRequestRankReward(name);
    }
    //领取奖励成功的回调
    public void ResponseRankReward()
    {
        BetterList<object> objs = new BetterList<object>();
        objs.Add(1);//木头和钻石   1木头2水晶3钻4魔石
        // Relies on mSummaryData from SetData; the amount is recomputed from its period rank with
        // the current tab.
        objs.Add(GetAwardNum(mSummaryData.int3));
        objs.Add(0);//木头一样的不同品质代表不同坦克，只有钻的变化

        Dialog.ShowCommonAward(objs.ToArray());
    }

    public void SetData(CommonListSummary data,int index)
    {
        mTabIndex = index;
        mSummaryData = data;

        PlayerInfo playerInfo = PlayerData.instance.playerInfo;
        if (data != null && playerInfo != null)
        {
            // A rank of 0 or below shows the not-ranked text instead of a number.
            rankLabel.text = data.rank <= 0 ? "未上榜" : data.rank.ToString();
            playerName.text = playerInfo.name;
            playerLevelSprite.spriteName = string.Format("Level/dj{0:000}", playerInfo.level);

            rankLabel2.text = data.int3 <= 0 ? "未上榜" : string.Format(StringUtil.RANK_FORMAT, data.int3);
            periosLabel.text = StringUtil.RANK_PERIOD[mTabIndex - 1];
            awardLabel.text = GetAwardNum(data.int3);
            ScoreLabel.text = data.score.ToString();

            // The button is clickable only for a positive period rank that has not been claimed;
            // every other case greys the labels with equal RGB components and disables it.
            if (data.int3 > 0 && data.str2 == "0")
            {
                NGUITools.ApplySpriteColor(ButtonAward.gameObject, Color.white);
                ButtonAward.isEnabled = true;
                EventDelegate.Add(ButtonAward.onClick, OnClickButtonAward);

                awardLabel.color = new Color(0.9921569f, 0.9019608f, 0.6588236f);
                getLabel.color = new Color(0.9803922f, 0.9019608f, 0.1490196f);
                getLabel.text = "领取";
            }
            else
            {
                NGUITools.ApplySpriteColor(ButtonAward.gameObject, Color.black);
                ButtonAward.onClick.Clear();

                awardLabel.color = new Color(0.5019608f, 0.5019608f, 0.5019608f);
                getLabel.color = new Color(0.5019608f, 0.5019608f, 0.5019608f);
                
                if (data.str2 == "1")
                {
                    getLabel.text = "已领";
                }
                else
                {
                    getLabel.text = "领取";
                }

                ButtonAward.isEnabled = false;
            }
        }
        else
        {
            // With no summary every field resets to not-ranked texts, zero reward and score, and a
            // disabled button; name and level icon are set only when player info exists.
            rankLabel.text = "未上榜";
            if (playerInfo != null)
            {
                playerName.text = playerInfo.name;
                playerLevelSprite.spriteName = string.Format("Level/dj{0:000}", playerInfo.level);
            }
            rankLabel2.text = "未上榜";
            periosLabel.text = StringUtil.RANK_PERIOD[mTabIndex - 1];
            awardLabel.text = "0";
            NGUITools.ApplySpriteColor(ButtonAward.gameObject, Color.black);
            ButtonAward.onClick.Clear();

            awardLabel.color = new Color(0.5019608f, 0.5019608f, 0.5019608f);
            getLabel.color = new Color(0.5019608f, 0.5019608f, 0.5019608f);
            ButtonAward.isEnabled = false;
            getLabel.text = "领取";
            ScoreLabel.text = "0";
        }
    }

    /// <summary>
    /// Turns a period rank into reward text for the current tab. Rank 0 gives "0", and ranks 1 to 3
    /// read columns 0 to 2 directly. Ranks 4 to 100 multiply column 3 by 2100 - rank, so rank 50
    /// gives column 3 × 2050. Ranks 101 to 2000 multiply column 4 the same way, so rank 500 gives
    /// column 4 × 1600. Higher ranks take column 5 unchanged.
    /// </summary>
    private string GetAwardNum(uint rank)
    {
        string awardNum = "0";//木头所以是long7/5
        if (rank == 0)
        {
            return awardNum;
        }
        if (rank <= 3)
        {

            awardNum = StringUtil.RANK_AWARD[mTabIndex - 1, rank - 1].ToString();
        }
        else if (rank >= 4 && rank <= 100)
        {
            long temp = StringUtil.RANK_AWARD[mTabIndex - 1, 3] * (2100 - rank);
            awardNum = temp.ToString();
        }
        else if (rank >= 101 && rank <= 2000)
        {
            awardNum = (StringUtil.RANK_AWARD[mTabIndex - 1, 4] * (2100 - rank)).ToString();
        }
        else
        {
            awardNum = (StringUtil.RANK_AWARD[mTabIndex - 1, 5]).ToString();
        }
        return awardNum;
    }


    public void SetTopListData(TopListData data)
    {
        if (data.playerid == PlayerData.instance.playerId)
        {
        }
    }

    public void OnClickMyRankItem()
    {
        // The rule window is built once, and Set receives mTabIndex only at that moment; later
        // clicks just show the same window again.
        if (mRuleWindow == null)
        {
            mRuleWindow = (GameObject)GameObject.Instantiate(PrefabPool.instance.GetPrefabByKeyName("CommonUI/RankAwardDialog"));
            GameUtil.RefreshShader(mRuleWindow);
            string text = "RankRuleDynamic";
            object mComponent = null;
            Type type = AssemblyManager.Instance.GetClassTypeByName(text);

            if (type != null)
            {
                mComponent = mRuleWindow.AddComponent(type);
            }
            else
            {
                type = Type.GetType(text);
                mComponent = mRuleWindow.AddComponent(text);
            }
            if (mComponent == null)
            {
                mComponent = mRuleWindow.GetComponent(text);
            }
            type = mComponent.GetType();

            object[] parameters = new object[]
            {
                mTabIndex
            };
            ReflectionUtil.InvokeMember(type, "Set", mComponent, parameters);
        }
        AudioManager.instance.Play("checkboxf", false);
        // The click sound plays again only when the dialog reports Ok.
        Dialog.ShowWindow(mRuleWindow, true, true, DialogFadeType.FromCenter, delegate(DialogState state)
        {
            if (state == DialogState.Ok)
            {
                AudioManager.instance.Play("checkboxf");
            }
        }, true, true, null, default(Vector3));
    }
}
