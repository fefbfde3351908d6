/*
 * Draws editor gizmo spheres for a spawn point whose GameObject name is its integer index, using
 * the switches and radius of a BornPlace parent.
 */
using UnityEngine;

public class BornPlaceItem : MonoBehaviour {

	void OnDrawGizmos () 
	{
		Transform item = transform;
		Transform places = item.parent;
		if (places == null)
			return;
		
		// int.Parse throws if the object name is not an integer.
		int iIndex = int.Parse(item.gameObject.name);
        // This radius is used when the parent has no BornPlace, and in that case every point is
        // drawn.
        float fScale = 10.0f;
        BornPlace bornPlace = places.GetComponent<BornPlace>();
        if (bornPlace != null)
        {
            fScale = bornPlace.BornPlaceItemRange;
            //---如果不展示肉搏战出生点，且这次是肉搏战则不展示---
            if (iIndex <= 8 && bornPlace.showMelee == false)
            {
                return;
            }
            //---如果不展示团队战出生点，且这次是团队战则不展示---
            if (iIndex > 8 && bornPlace.showTeam == false)
            {
                return;
            }
        }
		Color[] aArray = new Color[]{Color.red, Color.gray, Color.green, Color.white, Color.yellow, Color.blue, Color.black, Color.cyan, Color.magenta};
		
		// Colors cycle every nine indices, e.g. item "10" gives 10 % 9 = 1, gray.
		int iColorIndex = iIndex%aArray.Length;
		if (iColorIndex >= aArray.Length)
			iColorIndex = 0;
		Gizmos.color = aArray[iColorIndex];

        int iChildCount = item.childCount;
        // A point with no children draws one sphere at itself; otherwise it draws one at each
        // child and none at the point.
        if (iChildCount == 0)
        {
            Gizmos.DrawSphere(item.position, fScale);
            return;
        }

        for (int i = 0; i < iChildCount; i++)
        {
            Transform child = item.GetChild(i);
            Gizmos.DrawSphere(child.position, fScale);
        }
	}
}
