/*
 * Drives the newbie tutorial: it tracks the tutorial state, raises a static event on each change,
 * and shows dialogs from prefabs on a lazily found or created TutorialFactory object.
 * MsgNewbieGuild action 1 from the server starts the tutorial. Action 3 reports a skip and action
 * 2 reports completion or exit, each with a local flag stored. Show methods chain dialogs through
 * callbacks and move the state forward at fixed points. Skip, completion and exit all end in
 * TutorialToBattle, which sets Finish.
 */
using game_common.net_msg;
using SelvaVik.Client;
using game_common.common_enum;
using UnityEngine;

/// <summary>
/// Script：TutorialManager
/// Description：新手教程总控管理
/// </summary>
/// 
public class TutorialManager : MonoBehaviour
{
    /// <summary>
    /// Values up to AirPlane are sequential and later steps start at 10001. Finish and SkipTutorial
    /// are the two states that count as not in the tutorial.
    /// </summary>
    public enum TutorialState
    {
        Begin = 0,
        Move = 1,
        Move2 = 2,
        Fire = 3,
        Choise = 4,
        ChoiseFinish = 5,
        DropItem = 6,
        AirPlane = 7,

        SkipTutorial = 999,           //跳过教程
        Finish = 10000,               //整个教程完成        
        Move1 = 10001,
        Aim0 = 10002,
        Aim1 = 10003,
        Aim2 = 10004,
        Aim3 = 10005,
        AimFinish = 10006,
        Fire2 = 10007,
        Welcome = 10008,             //欢迎
        Fire1 = 10009,
        Fire3 = 10010,
        KillTank1 = 10011,
        Move3 = 10012,
        PostFire3 = 10013,
    }

    public delegate void TutorialStateChange(TutorialState state);
    /// <summary>
    /// Static, so handlers stay attached until removed. It is raised only by SetTutorialState, and
    /// only on an actual change.
    /// </summary>
    public static event TutorialStateChange OnTutorialStateChange;

    private TutorialFactory _mFactory;
    /// <summary>
    /// Always true, so IsPlayTutorial reduces to IsTutorial.
    /// </summary>
    private readonly bool mPlayTutorial = true;
    /// <summary>
    /// Starts at Finish, so the game acts as if the tutorial were done until InitTutorial or
    /// SetTutorialState moves it.
    /// </summary>
    private TutorialState mTutorialState = TutorialState.Finish;

    public static TutorialManager Instance
    {
        get { return OzSingleton.GetSingleTon<TutorialManager>(); }
    }

    private TutorialFactory mFactory
    {
        get
        {
            if (_mFactory == null)
            {
                // Looks for a root-level object by name first; the leading slash limits the search
                // to the top of the scene hierarchy.
                var gameObject = GameObject.Find("/--TutorialFactory");
                if (gameObject == null)
                {
                    var prefab = Resources.Load("Prefabs/TutorialFactory");
                    gameObject = Instantiate(prefab) as GameObject;
                    // The rename lets later lookups, including those by a fresh manager, find this
                    // instance instead of creating another.
                    gameObject.name = "--TutorialFactory";
                }
                // The component is cached, so the scene lookup runs again only after the cached
                // reference becomes null, for example once the object is destroyed.
                _mFactory = gameObject.GetComponent<TutorialFactory>();
            }
            return _mFactory;
        }
    }

    public void Init()
    {
        mTutorialState = TutorialState.Finish;
    }

    public TutorialState tutorialState
    {
        get { return mTutorialState; }
    }

    public void SetTutorialState(TutorialState state)
    {
        // Setting the same state again changes nothing and raises no event.
        if (mTutorialState != state)
        {
            mTutorialState = state;
            if (OnTutorialStateChange != null)
            {
                OnTutorialStateChange(mTutorialState);
            }
        }
    }

    public bool IsPlayTutorial
    {
        get
        {
            return mPlayTutorial && IsTutorial;
        }
    }

    public bool IsLockJoystick
    {
        get
        {
            // The joystick is locked only in the Choise step, and only while the tutorial is
            // running.
            return IsPlayTutorial && mTutorialState == TutorialState.Choise;
        }
    }

    //是否开启新手教程
    private bool IsTutorial
    {
        get
        {
            return mTutorialState != TutorialState.Finish && mTutorialState != TutorialState.SkipTutorial;
        }
    }

    /// <summary>
    /// 开启教程
    /// </summary>
    public void InitTutorial(MsgNewbieGuild tutorialInfo)
    {
        int actionType = tutorialInfo.action;

        // Only action 1 starts the tutorial; any other action value counts as finished. The field
        // is assigned directly, so no state-change event fires.
        if (actionType == 1)
        {
            mTutorialState = TutorialState.Begin;
        }
        else
        {
            mTutorialState = TutorialState.Finish;
        }
    }

    /// <summary>
    /// 前往新手引导开始界面
    /// </summary>
    public void ShowTutorialBegin()
    {
        var tip = Instantiate(mFactory.beginDialog) as GameObject;
        Dialog.ShowWindow(tip, true, true, DialogFadeType.FromCenter, (DialogState state) =>
        {
            if (state == DialogState.Ok)
            {
                SetTutorialState(TutorialState.Begin);
                LoadingScene.Instance.FadeAndLoadLevel(GameUtil.SCENE_TUTORIAL, true);
            }
            else if (state == DialogState.Cancel)
            {
                // Cancel marks the tutorial as skipped on the server and in local data before
                // TutorialToBattle, so IsPlayTutorial is already false while that dialog shows.
                SetTutorialState(TutorialState.SkipTutorial);
                MsgNewbieGuild msg = new MsgNewbieGuild();
                msg.action = 3;
                ZalveLor.instance.SendMsg(msg);
                LocalData.instance.SetBoolValue(LocalData.DataType.NewGuild, true);
                GameUtil.SeverEventLog(LogEventStep.JumpTutorial);
                TutorialToBattle();
            }
        }, false);
    }

    public void ShowTutorialWelcome(DialogCallbackFun callback)
    {
        // The state moves to Move before the first dialog. The caller's callback goes only to the
        // second dialog, so it runs after both dialogs have closed.
        SetTutorialState(TutorialState.Move);

        var tip = Instantiate(mFactory.move1Pfb) as GameObject;
        Dialog.ShowWindow(tip, true, true, DialogFadeType.FromUp, (DialogState state) =>
        {
            // Chains to the second dialog whatever the close state was.
            ShowTutorialMove(callback);
        });

    }

    private void ShowTutorialMove(DialogCallbackFun callback)
    {
        var tip = Instantiate(mFactory.move2Pfb) as GameObject;
        Dialog.ShowWindow(tip, true, true, DialogFadeType.FromUp, callback);
    }

    public TutorialDialogController ShowTutorialJoystick()
    {
        // Unlike the windowed dialogs, the joystick hint is popped up and slid in directly, and
        // its TutorialDialogController is returned to the caller.
        var joystickGo = Instantiate(mFactory.joystickPfb) as GameObject;
        Dialog.PopUp(joystickGo);
        TutorialDialogController dialog = joystickGo.GetComponent<TutorialDialogController>();
        dialog.Show(DialogFadeType.FromLeft);
        return dialog;
    }

    public void ShowTutorialMoveFinish(DialogCallbackFun callback)
    {
        var tip = Instantiate(mFactory.tutorialTargetFinishPfb) as GameObject;
        Dialog.ShowWindow(tip, true, true, DialogFadeType.FromCenter, callback);
    }

    public void ShowTutorialFire(DialogCallbackFun callback)
    {
        var tip = Instantiate(mFactory.fire1Pfb) as GameObject;
        Dialog.ShowWindow(tip, true, true, DialogFadeType.FromUp, callback);
    }

    public TutorialDialogController ShowTutorialJoystickFire()
    {
        var joystickGo = Instantiate(mFactory.joystickFirePfb) as GameObject;
        Dialog.PopUp(joystickGo);
        TutorialDialogController dialog = joystickGo.GetComponent<TutorialDialogController>();
        dialog.Show(DialogFadeType.FromRight);
        return dialog;
    }

    public void ShowTutorialStartFire(DialogCallbackFun callback)
    {
        var tip = Instantiate(mFactory.fire3Pfb) as GameObject;
        Dialog.ShowWindow(tip, true, true, DialogFadeType.FromUp, (DialogState state) => {
            // Fire is set when this dialog closes and before the caller's callback runs, so the
            // callback already sees the Fire state.
            SetTutorialState(TutorialState.Fire);
            if (callback != null)
            {
                callback(state);
            }
        });
    }

    public void ShowTutorialFireFinish(DialogCallbackFun callback)
    {
        // Unlike the other finish dialogs, this one advances the state to DropItem before the
        // dialog is shown.
        SetTutorialState(TutorialState.DropItem);

        var tip = Instantiate(mFactory.tutorialTargetFinishPfb) as GameObject;
        Dialog.ShowWindow(tip, true, true, DialogFadeType.FromCenter, callback);
    }

    public void ShowTutorialDropItem()
    {
        var tip = Instantiate(mFactory.dropItemPfb) as GameObject;
        Dialog.ShowWindow(tip, true, true, DialogFadeType.FromUp, null);
    }

    public void ShowTutorialDropItemFinish(DialogCallbackFun callback)
    {
        var tip = Instantiate(mFactory.tutorialTargetFinishPfb) as GameObject;
        Dialog.ShowWindow(tip, true, true, DialogFadeType.FromCenter, callback);
    }

    public void ShowTutorialAirplane(DialogCallbackFun callback)
    {
        var tip = Instantiate(mFactory.airplanePfb) as GameObject;
        Dialog.ShowWindow(tip, true, true, DialogFadeType.FromUp, callback);
    }

    /// <summary>
    /// 显示教程完成对话框
    /// </summary>
    public void ShowTutorialFinish(DialogCallbackFun callback)
    {
        // Completion is sent and stored locally before the dialog is shown; closing the dialog in
        // any state leads to TutorialToBattle.
        MsgNewbieGuild msg = new MsgNewbieGuild();
        msg.action = 2;
        ZalveLor.instance.SendMsg(msg);
        LocalData.instance.SetBoolValue(LocalData.DataType.NewGuild, true);

        var tip = Instantiate(mFactory.tutorialFinishPfb) as GameObject;
        Dialog.ShowWindow(tip, true, true, DialogFadeType.FromCenter, (DialogState state) =>
        {
            TutorialToBattle();
        });
    }

    /// <summary>
    /// 退出新手教程
    /// </summary>
    public void ExitTutorial()
    {
        // Does nothing while another window is shown, so the confirmation never stacks on an open
        // dialog.
        if (Dialog.IsShowWindow)
        {
            return;
        }
        Dialog.ShowMessage("确定要退出新兵教程吗[00FF00](完成教程能更好的适应坦克的各种操作!且有奖励哦)[-]？", "新兵教程", (DialogState state) =>
        {
            // Only Ok ends the tutorial, with the same action 2 as normal completion; any other
            // answer leaves the tutorial running.
            if (state == DialogState.Ok)
            {
                MsgNewbieGuild msg = new MsgNewbieGuild();
                msg.action = 2;
                ZalveLor.instance.SendMsg(msg);
                LocalData.instance.SetBoolValue(LocalData.DataType.NewGuild, true);
                TutorialToBattle();
            }
        }, "确定", "取消");
    }

    /// <summary>
    /// 创建Tutorial继续对话框
    /// </summary>
    /// <returns></returns>
    public GameObject CreateTutorialContinue()
    {
        return Instantiate(mFactory.tutorialContinueTipsPfb) as GameObject;
    }

    /// <summary>
    /// 显示前往战斗引导
    /// </summary>
    private void TutorialToBattle()
    {
        var tip = Instantiate(mFactory.tutorialFinishDialogPfb) as GameObject;
        Dialog.ShowWindow(tip, true, true, DialogFadeType.FromCenter, (DialogState state) =>
        {
            if (state == DialogState.Ok)
            {
                // 发送单人战斗请求
                MsgRequestEnterDungeon mrqMsg = new MsgRequestEnterDungeon();
                mrqMsg.battletype = (uint)BattleType.NORMAL;
                ZalveLor.instance.SendMsg(mrqMsg);
            }
            else
            {
                // Declining returns to the main scene, except when the view state is
                // SELECT_CREATE_VIEW; then a MsgChangeNameNeedMoney message is sent instead of
                // loading a scene.
                if (ViewManager.instance.ViewState != ViewManager.SelectState.SELECT_CREATE_VIEW)
                {
                    LoadingScene.Instance.FadeAndLoadLevel(GameUtil.SCENE_MAIN, true);
                }
                else
                {
                    ZalveLor.instance.SendMsg(new MsgChangeNameNeedMoney());
                }
            }

            // Runs for every close state, after the battle request or scene change has started, so
            // Finish is the last state set on this path.
            SetTutorialState(TutorialState.Finish);
        }, false);
    }
}
