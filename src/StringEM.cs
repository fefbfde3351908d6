/*
 * Parses the first run of digits in a string as an int, e.g. "lv12a3" gives 12; null gives -1, and
 * a string with no digits makes Int32.Parse throw.
 */
using System;
using System.Text.RegularExpressions;
/*
 * ==============================================================================================
 * 扩展类说明
 * 
 * 
 * ==============================================================================================
 */

public static class StringEM
{
    public static int ExExtractNumPart(this string str)
    {
        if (str == null)
        {
            return -1;
        }
        else
        {
            return Int32.Parse(Regex.Match(str, @"\d+").Value);
        }
        
    }
}
