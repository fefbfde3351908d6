/*
 * Formats a list as each element's ToString followed by ", " inside angle brackets, so [1, 2]
 * gives "<1, 2, >" and an empty list "<>".
 */
using System.Collections.Generic;
/*
 * ==============================================================================================
 * 扩展类说明
 * 
 * 
 * ==============================================================================================
 */

public static class ListEM
{
    public static string ExToContextString<T>(this List<T> list)
    {
        string ret = "<";

        foreach(T t in list)
        {
            ret += (t.ToString() + ", ");
        }

        return ret + ">";
    }


}
