/*
 * Holds static enrollment settings: the current matching state, an activity name, accept and
 * result codes, and tank-type and two time values for that activity.
 */
using UnityEngine;

public class EnrollCommon
{
    public static EnrollState mAction = EnrollState.UnMatching;

    //---V1.6.2-------------------------------Begin
    public static string ActivityName1 = "1945";
    public const int ACCEPT_TRUE = 1;
    public const int ACCEPT_NOT = 2;
    public const int ACCEPT_SUCCESS = 0;
    public const int ACCEPT_FAIL = 1;

    public static int[] Activity1TankType = { 1, 2, 3, 4, 5, 6, 9 };
    public static int[] Activity1Time = { 12, 20 };
    //---V1.6.2--------------------------------End
}
