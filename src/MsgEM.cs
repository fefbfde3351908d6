/*
 * Builds a debug string from a message's public fields through reflection, as "[name:value, ...]"
 * with a trailing ", "; e.g. fields id=5 and name="a" give "[id:5, name:a, ]".
 */
using Msg = ProtoBuf.Net.Msg;
using System.Reflection;
/*
 * ==============================================================================================
 * 扩展类说明
 * 
 * 
 * ==============================================================================================
 */

public static class MsgEM
{
    public static string ExToDataString(this Msg msg)
    {
        string ret = "[";
        FieldInfo[] fieldInfoArr = msg.GetType().GetFields();
        foreach (FieldInfo fieldInfo in fieldInfoArr)
        {
            ret += (fieldInfo.Name + ":" + fieldInfo.GetValue(msg) + ", ");
        }
        ret += "]";

        return ret;
    }
}
