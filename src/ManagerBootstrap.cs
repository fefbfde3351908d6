using UnityEngine;

/// <summary>
/// Built once by StartController (when the game's code is in the main assembly) before the login
/// starts. It initialises the managers that nothing else initialises, each when what it needs is
/// there:
/// <list type="bullet">
/// <item>at once: the frame-rate and error reporting (GameManager.Build), the screen switching
/// (ViewManager.Initalize) and the tank message handlers (TankUpdater.Initialize), which only need
/// the network client object;</item>
/// <item>when WWWManager has loaded the start bundles, before the login goes on: the config tables
/// (ConfigManager.OnInit) and the interface sounds (AudioManager.OnInit);</item>
/// <item>once the player is in the game (GameSceneManager state GAME, announced through
/// Notice.OnGameStateChanged): friends and chat, which ask the server for the player's lists.</item>
/// </list>
/// </summary>
public class ManagerBootstrap
{
    bool mSocialInit = false;

    public ManagerBootstrap()
    {
        GameManager.Instance.Build();
        ViewManager.instance.Initalize();
        TankUpdater.Initialize();

        // Put first, so the tables are read before the login screen goes on with the same event.
        WWWManager.OnLoadBundleComplete = new EventDelegate.Callback(OnBundlesLoaded) + WWWManager.OnLoadBundleComplete;
        Notice.OnGameStateChanged.Listen(OnGameStateChanged);
    }

    void OnBundlesLoaded()
    {
        ConfigManager.instance.OnInit();
        // the player's tanks by type, from the tables just read (the battle HUD reads the battling tank)
        TankManager.instance.Initialize();
        AudioManager.instance.OnInit();
        // the random names and the filtered words of the name dialogs (TextAssets/Name)
        NameSelector.instance.OnInit();
    }

    void OnGameStateChanged(GameSceneManager.GameState state)
    {
        if (state != GameSceneManager.GameState.GAME || mSocialInit)
        {
            return;
        }
        mSocialInit = true;
        FriendsManager friends = FriendsManager.instance;
        if (friends != null)
        {
            friends.OnInit();
        }
        ChatManager chat = ChatManager.instance;
        if (chat != null)
        {
            chat.OnInit();
        }
    }
}
