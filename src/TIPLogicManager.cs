using UnityEngine;
using game_common;
using net_msg = game_common.net_msg;

/// <summary>
/// tip manager
/// </summary>

public class TIPLogicManager : MonoBehaviour
{
    /// <summary>
    /// Lazily attaches the component named TIPLogicManagerImpl to the singleton object; this is
    /// null when that add does not return a TIPLogicManager.
    /// </summary>
    private static TIPLogicManager _instance;
    public static TIPLogicManager instance { 
        get{
            if (_instance == null)
            {
                _instance = AssemblyManager.AddDynamicComponent
                    (OzSingleton.SingletonGameObject, "TIPLogicManagerImpl") as TIPLogicManager;
            }
            return _instance;
        }
    }

    /// <summary>
    /// Empty hooks here; the dynamically added implementation overrides them.
    /// </summary>
    public virtual void UpdateTaskTip(net_msg.MsgUpdateQuestInfo updateQuestInfo)
    {

    }

    /// <summary>
    /// update legion model show 
    /// </summary>
    /// <param name="guildData"></param>
    public virtual void UpdateLegionInfo(net_msg.GuildData guildData)
    {
        
    }
    /// <summary>
    /// update tank model show tip
    /// </summary>
    public virtual void UpdateTankInfo()
    {

    }

    /// <summary>
    /// update Blueprint show tip;
    /// </summary>
    public virtual void UpdateBlueprintInfo()
    {

    }
}
