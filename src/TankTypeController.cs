using UnityEngine;

/// <summary>
/// 需要动态控制萌化坦克
/// </summary>
public class TankTypeController : MonoBehaviour 
{
    /// <summary>
    /// Set per prefab to pick how far the tank is restyled.
    /// </summary>
    public int type;      // 0.冒头萌化坦克 1.完全萌化坦克
}
