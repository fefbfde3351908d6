/*
 * Holds the gizmo switches and sphere radius that child BornPlaceItem objects read.
 */
using UnityEngine;

public class BornPlace : MonoBehaviour {
	[HideInInspector]
	public bool showMelee=false;
	[HideInInspector]
	public bool showTeam = false;

    [HideInInspector]
    public float BornPlaceItemRange = 10.0f;
}
