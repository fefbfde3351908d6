using UnityEngine;
using SelvaVik.Client;

/// <summary>
/// The reset the game adds by name, run each time the login scene starts (first start and every
/// restart): the link to the server is closed, the popups and the waiting sign are cleared, and the
/// last player's data, battle state, tanks and screen state are dropped so that the next login
/// starts from nothing.
/// </summary>
public class GameResetManagerImpl : GameResetManager
{
    public override void ResetGame()
    {
        ZalveLor.instance.Close();
        Dialog.CloseWaiting();
        Dialog.ClearAllWindow(true);

        PlayerData.instance.ClearData();
        PlayerData.instance.dungeonInfo.Reset();
        DungeonManager.instance.Clear();
        TankManager.instance.Reset();
        ViewManager.instance.Reset();
    }
}
