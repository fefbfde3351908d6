using System;
using game_common.net_msg;
using SelvaVik.Client;
using UnityEngine;
using Xunit;

/// <summary>
/// The new-player tutorial through the real classes: the login's MsgNewbieGuild offers it, the
/// tutorial scene's controller plays the server from the client's own frames, and its end is kept by
/// the stand-in server, so the next login is not offered it again.
/// </summary>
[Collection("PlayerLoop")]
public class TutorialTests : GameTest, IDisposable
{
    public TutorialTests()
    {
        PlayerLoop.SceneBuilder = BuildScene;
    }

    void IDisposable.Dispose()
    {
        PlayerLoop.SceneBuilder = null;
        Dispose();
    }

    // the roots the host gives the tutorial's map (host/Scenes.cs), and a normal battle map
    static void BuildScene(string scene)
    {
        if (scene == GameUtil.SCENE_TUTORIAL || scene == GameUtil.SCENE_GAME_0)
        {
            PlayerLoop.CreatePlaceholder("UI Root", typeof(UIRoot));
            PlayerLoop.CreatePlaceholder("GameUI", typeof(GameUIController));
            PlayerLoop.CreatePlaceholder("GameController", typeof(GameController));
            PlayerLoop.CreatePlaceholder("Main Camera", typeof(Camera), typeof(CameraSmoothFollow)).tag = "MainCamera";
            PlayerLoop.CreatePlaceholder("Fire", typeof(OnFireClick), typeof(TutorialFireController));
            PlayerLoop.CreatePlaceholder("Sight", typeof(TankSightController));
        }
        if (scene == GameUtil.SCENE_TUTORIAL)
        {
            PlayerLoop.CreatePlaceholder("TutorialSceneController", typeof(TutorialSceneController));
            // the spawn points apart: the player, R1 ahead of it, the AI tank further, R2 on the player's right
            Transform places = PlayerLoop.CreatePlaceholder("BornPlace", typeof(BornPlace)).transform;
            places.Find("2").position = new Vector3(0f, 0f, 40f);
            places.Find("3").position = new Vector3(0f, 0f, 100f);
            places.Find("4").position = new Vector3(40f, 0f, 0f);
        }
    }

    static TutorialManager.TutorialState State
    {
        get { return TutorialManager.Instance.tutorialState; }
    }

    static void Click(string window, string button)
    {
        GameObject go = GameObject.Find(window).transform.Find(button).gameObject;
        UIEventListener.Get(go).onClick(go);
    }

    // the player's tank turns to that tank and fires: the sight takes the tank that the gun faces; then the gun reloads
    static void Shoot(uint target)
    {
        Transform me = GameController.instance.FindMainRole().transform;
        me.forward = GameController.instance.FindTankObject(target).transform.position - me.position;
        GameObject.Find("Fire").GetComponent<OnFireClick>().OnClick();
        PlayerLoop.Run(3f);
    }

    [Fact]
    public void NewPlayerPlaysTheLessonsToTheEndAndIsNotOfferedThemAgain()
    {
        GameSceneManagerImpl manager = (GameSceneManagerImpl)LogIn("rookie");
        TankManager.instance.Initialize();
        Assert.True(PlayerLoop.RunUntil(() => Application.loadedLevelName == GameUtil.SCENE_MAIN, 30f), "no lobby");
        manager.OfferTutorial();
        Assert.True(TutorialManager.Instance.IsPlayTutorial);
        Click("beginDialog(Clone)", "mButtonOk");
        Assert.True(PlayerLoop.RunUntil(() => State == TutorialManager.TutorialState.Move, 30f), "no move lesson " + State + " " + Application.loadedLevelName);

        // the tank enters each move target: what the engine tells the target (OnTriggerEnter with the tank's collider)
        TutorialSceneController tutorial = TutorialSceneController.instance;
        Collider tank = GameController.instance.FindMainRole().GetComponentInChildren<Collider>();
        tutorial.moveTarget.gameObject.SendMessage("OnTriggerEnter", tank, SendMessageOptions.DontRequireReceiver);
        Assert.True(PlayerLoop.RunUntil(() => State == TutorialManager.TutorialState.Move2, 30f), "no second target");
        tutorial.moveTarget2.gameObject.SendMessage("OnTriggerEnter", tank, SendMessageOptions.DontRequireReceiver);
        Assert.True(PlayerLoop.RunUntil(() => State == TutorialManager.TutorialState.Fire && GameController.instance.FindTankObject(100) != null, 30f), "no practice tank");

        // the first hit brings the second practice tank; the first cannot die before it
        Shoot(100);
        Assert.True(PlayerLoop.RunUntil(() => State == TutorialManager.TutorialState.Choise && GameController.instance.FindTankObject(101) != null, 10f), "no choice");
        Shoot(100);
        Shoot(101);
        Assert.True(PlayerLoop.RunUntil(() => GameController.instance.FindTankObject(101) == null, 10f), "the second tank stays");
        Assert.Equal(150, DungeonManager.instance.GetPlayer(100).hp);
        Shoot(100);
        // its coin drops where it was hit; driven over, it is picked up; then the plane and the AI tank come
        Assert.True(PlayerLoop.RunUntil(() => UnityEngine.Object.FindObjectOfType<DropItemController>().DropItems.Count == 1, 10f), "no coin");
        GameController.instance.FindMainRole().transform.position = UnityEngine.Object.FindObjectOfType<DropItemController>().DropItems[0].transform.position;
        Assert.True(PlayerLoop.RunUntil(() => GameController.instance.FindTankObject(200) != null, 60f), "no AI tank " + State + " " + (GameController.instance.FindTankObject(100) != null) + " " + UnityEngine.Object.FindObjectOfType<DropItemController>().DropItems.Count + " " + GameController.instance.FindMainRole().transform.position);
        Assert.True(State == TutorialManager.TutorialState.AirPlane);
        Shoot(200);
        Shoot(200);
        // the end is sent to the server, and the choice after it enters the first battle
        Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("tutorialFinishDialogPfb(Clone)") != null, 30f), "no end");
        // the lessons' scripted player infos (the coin picked up) are no battle result for the lobby to show
        Assert.Null(PlayerData.instance.dungeonPlayerInfo);
        Assert.Equal(2, m_server.PlayerById(PlayerData.instance.playerId).newbieGuild);
        Click("tutorialFinishDialogPfb(Clone)", "mButtonOk");
        Assert.True(PlayerLoop.RunUntil(() => Application.loadedLevelName == GameUtil.SCENE_GAME_0, 30f), "no battle");
        Assert.False(TutorialManager.Instance.IsPlayTutorial);

        // a second login is not offered the tutorial
        TestGame.Restart();
        PlayerData.instance.ClearData();
        manager = (GameSceneManagerImpl)LogIn("rookie");
        manager.OfferTutorial();
        Assert.False(TutorialManager.Instance.IsPlayTutorial);
        Assert.Null(GameObject.Find("beginDialog(Clone)"));
    }
}
