/*
 * Gives other code a single GameResetManager, attached at run time as the "ChatManagerImpl"-style
 * component named "GameResetManagerImpl". ResetGame does nothing in this type.
 */
using UnityEngine;
using SelvaVik.Client;
using ProtoBuf;
using game_common.net_msg;

public class GameResetManager : MonoBehaviour
{
    private static GameResetManager _instance;

    public static GameResetManager instance
    {
        get
        {
            if (_instance == null)
            {
                // The "as" cast leaves _instance null if the component is not a GameResetManager,
                // so the next access tries to add it again.
                _instance = AssemblyManager.AddDynamicComponent(OzSingleton.SingletonGameObject, "GameResetManagerImpl") as GameResetManager;
            }
            return _instance;
        }
    }

    public virtual void ResetGame()
    {
    }
}
