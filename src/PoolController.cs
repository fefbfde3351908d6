using UnityEngine;

/// <summary>
/// Marks an object made by PoolManager.SpawnObject with the pool it goes back to.
/// </summary>
public class PoolController : MonoBehaviour
{
    public PoolObjectType type;
}
