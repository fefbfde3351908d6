/*
 * Distance between two points as an extension call; (0,0,0) to (3,4,0) gives 5.
 */
using UnityEngine;
/*
 * ==============================================================================================
 * 扩展类说明
 * 
 * 
 * ==============================================================================================
 */

public static class Vector3EM
{
    public static float ExDistance(this Vector3 a, Vector3 b)
    {
        return Vector3.Distance(a, b);
    }
}
