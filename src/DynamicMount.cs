/*
 * Caches its own GameObject and the AssemblyManager instance in Awake; Start does nothing.
 */
using UnityEngine;

public class DynamicMount : MonoBehaviour
{
    private GameObject mCacheObje;
    private AssemblyManager assemblyMrg;
    void Awake()
    {
        mCacheObje = gameObject;
        assemblyMrg = AssemblyManager.Instance;
    }

	void Start () 
    {
	}
}
