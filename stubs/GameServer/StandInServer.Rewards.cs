// Stand-in game server, rewards part: daily sign-in, exchange codes, quests, level-up and offline
// rewards, the lobby guide and the seven-day quests. Rewards come from the same config tables the
// client reads; each is granted once and a second claim is refused with an error code.
using System;
using System.Collections.Generic;
using System.IO;
using game_common;
using game_common.net_msg;
using ProtoBuf.Net;
using UnityEngine;

namespace GameServer
{
    public sealed partial class StandInServer
    {
        public sealed partial class Player
        {
            public int signDays;
            public DateTime lastSignDay;
            public bool giftCodeTaken;
            public int signTotal;
            public readonly HashSet<int> questRewarded = new HashSet<int>();
            // the level whose reward was taken; a new player starts at level 1 with nothing to take
            public uint levelRewarded = 1;
            public DateTime lastSeen;
            public int guideStep = -1;
            public readonly HashSet<DateTime> loginDays = new HashSet<DateTime>();
            public readonly HashSet<int> sevenRewarded = new HashSet<int>();
        }

        /// <summary>The server's clock for daily rewards (a test may move it).</summary>
        public Func<DateTime> rewardClock = () => DateTime.Now;

        /// <summary>What one gift code gives, in diamonds (goldnum) and coins (coinnum).</summary>
        public const int GiftCodeGold = 100;
        public const int GiftCodeCoin = 5000;
        public const int GiftCodeCount = 5;
        const string CodeLetters = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";

        /// <summary>The gift codes of this run (7 letters or digits), made at start and written to the log; each is redeemed once, one per player.</summary>
        public readonly List<string> giftCodes = new List<string>();
        readonly HashSet<string> m_usedCodes = new HashSet<string>();

        partial void RegisterRewards()
        {
            for (int i = 0; i < GiftCodeCount; i++)
            {
                char[] code = new char[7];
                for (int c = 0; c < code.Length; c++)
                {
                    code[c] = CodeLetters[m_random.Next(CodeLetters.Length)];
                }
                giftCodes.Add(new string(code));
            }
            Debug.Log("StandInServer: gift codes " + string.Join(" ", giftCodes));
            sceneHandlers[typeof(MsgDailySign)] = OnDailySign;
            sceneHandlers[typeof(MsgExchangeCode)] = OnExchangeCode;
            sceneHandlers[typeof(MsgUpdateQuestInfo)] = OnQuestInfo;
            sceneHandlers[typeof(MsgGetQuestReward)] = OnGetQuestReward;
            m_onSceneLogin.Add(session => session.Send(QuestInfo(session.player)));
            sceneHandlers[typeof(MsgGetLevelReward)] = OnGetLevelReward;
            sceneHandlers[typeof(MsgPlayerGuideStep)] = OnPlayerGuideStep;
            m_onSceneLogin.Add(SendOffLineReward);
            sceneHandlers[typeof(MsgGetSevenQuestReward)] = OnGetSevenQuestReward;
            sceneHandlers[typeof(MsgSevenQuestState)] = (session, msg) => session.Send(SevenQuestState(session.player));
            m_onSceneLogin.Add(session =>
            {
                lock (m_players)
                {
                    session.player.loginDays.Add(rewardClock().Date);
                }
                session.Send(SevenQuestState(session.player));
            });
            m_seenTimer = new System.Threading.Timer(state => MarkSeen(), null, 0, 1000);
        }

        #region daily sign-in and exchange code
        /// <summary>
        /// Action 0 and 1 answer the state; action 2 signs today: the next day of the DailySignIn
        /// table is rewarded, and a second sign the same day is refused.
        /// </summary>
        void OnDailySign(Session session, Msg msg)
        {
            MsgDailySign request = (MsgDailySign)msg;
            Player player = session.player;
            if (player == null)
            {
                return;
            }
            MsgDailySign answer = new MsgDailySign() { action = request.action };
            DateTime today = rewardClock().Date;
            bool changed = false;
            lock (m_players)
            {
                List<string[]> days = ReadTable("DailySignIn");
                bool signedToday = player.lastSignDay == today;
                // A finished round starts again on the next day.
                if (!signedToday && player.signDays >= days.Count)
                {
                    player.signDays = 0;
                }
                if (request.action == 2)
                {
                    string[] row = days.Find(r => r[0] == (player.signDays + 1).ToString());
                    if (signedToday)
                    {
                        answer.result = (uint)ErrorCodes.SIGN_ALREADY_TODAY;
                    }
                    else if (row != null)
                    {
                        player.signDays++;
                        player.signTotal++;
                        player.lastSignDay = today;
                        GiveAward(player, int.Parse(row[1]), int.Parse(row[2]));
                        changed = true;
                    }
                }
                answer.days = player.signDays;
                answer.signed = player.lastSignDay == today ? 1 : 0;
            }
            session.Send(answer);
            if (changed)
            {
                SendRewardUpdates(session);
            }
        }

        /// <summary>ret 1 and the reward for an unused gift code; a wrong code, a used one, or a second code of the same player is refused.</summary>
        void OnExchangeCode(Session session, Msg msg)
        {
            MsgExchangeCode request = (MsgExchangeCode)msg;
            Player player = session.player;
            if (player == null)
            {
                return;
            }
            string code = (request.code ?? "").Trim().ToUpperInvariant();
            MsgExchangeCode answer = new MsgExchangeCode() { code = request.code };
            lock (m_players)
            {
                if (!giftCodes.Contains(code))
                {
                    answer.ret = (int)ErrorCodes.EXCHANGE_CODE_WRONG;
                }
                else if (m_usedCodes.Contains(code))
                {
                    answer.ret = (int)ErrorCodes.EXCHANGE_CODE_USED;
                }
                else if (player.giftCodeTaken)
                {
                    answer.ret = (int)ErrorCodes.EXCHANGE_CODE_KIND_USED;
                }
                else
                {
                    m_usedCodes.Add(code);
                    player.giftCodeTaken = true;
                    player.info.goldnum += GiftCodeGold;
                    player.info.coinnum += GiftCodeCoin;
                    answer.ret = 1;
                    answer.gold = GiftCodeGold;
                    answer.coin = GiftCodeCoin;
                }
            }
            session.Send(answer);
            if (answer.ret == 1)
            {
                SendRewardUpdates(session);
            }
        }
        #endregion

        #region quests
        /// <summary>What a quest of the Quest table asks (a measure of the player's state and its target) and gives (coins, experience).</summary>
        sealed class QuestRule
        {
            public Func<Player, int> measure;
            public int target;
            public int coin;
            public int exp;
        }

        /// <summary>The quests the server knows, by Quest.Type; the Quest table says which are offered.</summary>
        static readonly Dictionary<int, QuestRule> QuestRules = new Dictionary<int, QuestRule>()
        {
            { 1, new QuestRule() { measure = p => p.signTotal, target = 1, coin = 500, exp = 100 } },
            { 2, new QuestRule() { measure = p => p.giftCodeTaken ? 1 : 0, target = 1, coin = 500, exp = 100 } },
            { 3, new QuestRule() { measure = p => p.renames, target = 1, coin = 1000, exp = 150 } },
            { 4, new QuestRule() { measure = p => (int)p.info.level, target = 2, coin = 2000, exp = 0 } },
        };

        /// <summary>The offered quests with the progress computed from the player's state: under way (0), done (1), rewarded (2).</summary>
        MsgUpdateQuestInfo QuestInfo(Player player)
        {
            MsgUpdateQuestInfo info = new MsgUpdateQuestInfo();
            lock (m_players)
            {
                foreach (string[] row in ReadTable("Quest"))
                {
                    int type = int.Parse(row[0]);
                    QuestRule rule;
                    if (!QuestRules.TryGetValue(type, out rule))
                    {
                        continue;
                    }
                    int progress = Math.Min(rule.measure(player), rule.target);
                    info.quest.Add(new QuestData()
                    {
                        type = type,
                        progress = progress,
                        target = rule.target,
                        state = player.questRewarded.Contains(type) ? 2 : progress >= rule.target ? 1 : 0
                    });
                }
            }
            return info;
        }

        void OnQuestInfo(Session session, Msg msg)
        {
            if (session.player != null)
            {
                session.Send(QuestInfo(session.player));
            }
        }

        /// <summary>A done quest gives its reward once; an unknown, unfinished or rewarded one is refused.</summary>
        void OnGetQuestReward(Session session, Msg msg)
        {
            MsgGetQuestReward request = (MsgGetQuestReward)msg;
            Player player = session.player;
            if (player == null)
            {
                return;
            }
            MsgGetQuestReward answer = new MsgGetQuestReward() { type = request.type };
            lock (m_players)
            {
                QuestData quest = QuestInfo(player).quest.Find(q => q.type == request.type);
                if (quest == null)
                {
                    answer.result = (uint)ErrorCodes.QUEST_UNKNOWN;
                }
                else if (quest.state == 2)
                {
                    answer.result = (uint)ErrorCodes.QUEST_REWARDED;
                }
                else if (quest.state == 0)
                {
                    answer.result = (uint)ErrorCodes.QUEST_NOT_DONE;
                }
                else
                {
                    QuestRule rule = QuestRules[request.type];
                    player.questRewarded.Add(request.type);
                    player.info.coinnum += (uint)rule.coin;
                    AddExp(player, rule.exp);
                    answer.coin = rule.coin;
                    answer.exp = rule.exp;
                }
            }
            session.Send(answer);
            if (answer.result == 0)
            {
                session.Send(new MsgUpdatePlayer() { playerinfo = player.info });
            }
        }
        #endregion

        #region level
        /// <summary>Experience is added; each full UpgrateExp of the PlayerLevel table raises the level while a next level exists.</summary>
        static void AddExp(Player player, int exp)
        {
            player.info.experience += exp;
            List<string[]> levels = ReadTable("PlayerLevel");
            while (true)
            {
                string[] row = levels.Find(r => r[0] == player.info.level.ToString());
                bool hasNext = levels.Exists(r => r[0] == (player.info.level + 1).ToString());
                if (row == null || !hasNext || player.info.experience < int.Parse(row[1]))
                {
                    return;
                }
                player.info.experience -= int.Parse(row[1]);
                player.info.level++;
            }
        }

        /// <summary>The reward of the level reached (the PlayerLevel table's Money as coins, its RecoverEnergy as energy), once per level.</summary>
        void OnGetLevelReward(Session session, Msg msg)
        {
            Player player = session.player;
            if (player == null)
            {
                return;
            }
            MsgGetLevelReward answer = new MsgGetLevelReward();
            lock (m_players)
            {
                answer.level = (int)player.info.level;
                string[] row = FindRow("PlayerLevel", (int)player.info.level);
                if (player.levelRewarded >= player.info.level || row == null)
                {
                    answer.result = (uint)ErrorCodes.LEVEL_REWARD_TAKEN;
                }
                else
                {
                    player.levelRewarded = player.info.level;
                    answer.coin = int.Parse(row[7]);
                    answer.energy = int.Parse(row[4]);
                    player.info.coinnum += (uint)answer.coin;
                    player.info.energy += answer.energy;
                }
            }
            session.Send(answer);
            if (answer.result == 0)
            {
                SendRewardUpdates(session);
            }
        }
        #endregion

        #region offline reward
        System.Threading.Timer m_seenTimer;

        /// <summary>Every second, the players online are seen now.</summary>
        void MarkSeen()
        {
            if (m_stopped)
            {
                m_seenTimer.Dispose();
                return;
            }
            DateTime now = rewardClock();
            lock (m_players)
            {
                foreach (Session s in SceneSessions())
                {
                    s.player.lastSeen = now;
                }
            }
        }

        /// <summary>
        /// At scene login: each full hour away, up to the ExpType table's Time1 hours of the
        /// player's level, earns the OffLine table's Coin and Score of the player's tank (row 1 when
        /// the tank has none).
        /// </summary>
        void SendOffLineReward(Session session)
        {
            Player player = session.player;
            MsgOffLineReward reward = null;
            lock (m_players)
            {
                DateTime now = rewardClock();
                if (player.lastSeen != default(DateTime))
                {
                    string[] cap = FindRow("ExpType", (int)player.info.level);
                    int hours = (int)Math.Min((now - player.lastSeen).TotalHours, cap != null ? int.Parse(cap[1]) : 0);
                    List<string[]> rows = ReadTable("OffLine");
                    string[] row = rows.Find(r => r[0] == player.info.curtanktype.ToString()) ?? rows.Find(r => r[0] == "1");
                    if (hours > 0 && row != null)
                    {
                        reward = new MsgOffLineReward() { score = int.Parse(row[1]) * hours, coin = int.Parse(row[2]) * hours };
                        player.info.score += reward.score;
                        player.info.coinnum += (uint)reward.coin;
                    }
                }
                player.lastSeen = now;
            }
            if (reward != null)
            {
                session.Send(new MsgUpdatePlayer() { playerinfo = player.info });
                session.Send(reward);
            }
        }
        #endregion

        #region lobby guide
        /// <summary>Step ids above this end the guide (GuideCommon.MAX_STEP).</summary>
        public const int GuideMaxStep = 26;

        /// <summary>
        /// Action 0 asks the player's step: the first step of the NewPlayerGuideInfo table for a new
        /// player, 0 once the guide is done. Action 1 ends the step given: the next step of the
        /// table follows, or GuideMaxStep + 1 when it was the last.
        /// </summary>
        void OnPlayerGuideStep(Session session, Msg msg)
        {
            MsgPlayerGuideStep request = (MsgPlayerGuideStep)msg;
            Player player = session.player;
            if (player == null)
            {
                return;
            }
            MsgPlayerGuideStep answer = new MsgPlayerGuideStep();
            lock (m_players)
            {
                List<int> steps = ReadTable("NewPlayerGuideInfo").ConvertAll(r => int.Parse(r[0]));
                steps.Sort();
                if (player.guideStep < 0)
                {
                    player.guideStep = steps.Count > 0 ? steps[0] : 0;
                }
                answer.step = player.guideStep;
                if (request.action == 1 && request.step == player.guideStep && player.guideStep > 0)
                {
                    int next = steps.Find(s => s > request.step);
                    player.guideStep = next;
                    answer.step = next > 0 ? next : GuideMaxStep + 1;
                }
            }
            session.Send(answer);
        }
        #endregion

        #region seven-day quests
        /// <summary>What each seven-day quest gives, in diamonds (goldnum).</summary>
        public const int SevenQuestGold = 20;

        /// <summary>The SevenActivityInfo quests: quest N is done once the player has logged in on N days; rewarded (2), done (1) or not yet (0).</summary>
        MsgSevenQuestState SevenQuestState(Player player)
        {
            MsgSevenQuestState state = new MsgSevenQuestState();
            lock (m_players)
            {
                foreach (string[] row in ReadTable("SevenActivityInfo"))
                {
                    int type = int.Parse(row[0]);
                    state.quest.Add(new SevenQuestData()
                    {
                        type = type,
                        state = player.sevenRewarded.Contains(type) ? 2 : player.loginDays.Count >= type ? 1 : 0
                    });
                }
            }
            return state;
        }

        void OnGetSevenQuestReward(Session session, Msg msg)
        {
            MsgGetSevenQuestReward request = (MsgGetSevenQuestReward)msg;
            Player player = session.player;
            if (player == null)
            {
                return;
            }
            MsgGetSevenQuestReward answer = new MsgGetSevenQuestReward() { type = request.type };
            lock (m_players)
            {
                SevenQuestData quest = SevenQuestState(player).quest.Find(q => q.type == request.type);
                if (quest != null && quest.state == 2)
                {
                    answer.result = (uint)ErrorCodes.SEVEN_QUEST_REWARDED;
                }
                else if (quest == null || quest.state == 0)
                {
                    answer.result = (uint)ErrorCodes.SEVEN_QUEST_NOT_DONE;
                }
                else
                {
                    player.sevenRewarded.Add(request.type);
                    player.info.goldnum += SevenQuestGold;
                    answer.gold = SevenQuestGold;
                }
            }
            session.Send(answer);
            if (answer.result == 0)
            {
                session.Send(new MsgUpdatePlayer() { playerinfo = player.info });
                session.Send(SevenQuestState(player));
            }
        }
        #endregion

        #region rewards
        /// <summary>Adds an award of a CommonAwardType kind: 1 diamonds (goldnum), 2 score, 3 coins (coinnum), 7 energy.</summary>
        static void GiveAward(Player player, int type, int num)
        {
            switch (type)
            {
                case 1:
                    player.info.goldnum += (uint)num;
                    break;
                case 2:
                    player.info.score += num;
                    break;
                case 3:
                    player.info.coinnum += (uint)num;
                    break;
                case 7:
                    player.info.energy += num;
                    break;
            }
        }

        /// <summary>After a reward: the player's new values and quests.</summary>
        void SendRewardUpdates(Session session)
        {
            session.Send(new MsgUpdatePlayer() { playerinfo = session.player.info });
            session.Send(QuestInfo(session.player));
        }

        #endregion
    }
}
