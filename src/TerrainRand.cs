/*
 * Edit-mode component holding a prefab, an instance count and per-axis random rotation settings.
 */
using UnityEngine;
using Extensions;

[ExecuteInEditMode]
public class TerrainRand : MonoBehaviour
{
    public GameObject prefab;
    public int count = 1000;
    public float randomRotationX;
    public float randomRotationY;
    public float randomRotationZ ;
   
   
  
}
