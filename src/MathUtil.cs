/*
 * Projects both vectors onto the plane normal to the axis, then signs their angle by the cross
 * product: right to forward around up gives -90.
 */
using UnityEngine;

public static class MathUtil
{
    public static float AngleAroundAxis(Vector3 from, Vector3 to, Vector3 axis)
    {
        from = from - Vector3.Project(from, axis);
        to = to - Vector3.Project(to, axis);

        float angle = Vector3.Angle(from, to);
        return angle * (Vector3.Dot(axis, Vector3.Cross(from, to)) < 0 ? -1 : 1);
    }
}
