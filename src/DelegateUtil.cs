/*
 * Builds a text summary of a multicast delegate by appending each invocation entry's target and
 * method, with no separator between entries.
 */
using System;

public static class DelegateUtil
{
    /// <summary>
    /// 获取委托信息
    /// </summary>
    /// <param name="val">委托</param>
    /// <returns>调用目标.调用方法</returns>
    public static string getDelegateInfo(MulticastDelegate val){
        // A null delegate yields the empty string.
        string rst = string.Empty;
        
        if( val != null ){
            Delegate[] ds = val.GetInvocationList();
            for( int i=0,len=ds.Length; i<len; ++i ){
                rst += ds[i].Target + "." + ds[i].Method;
            }
        }
        
        return rst;
    }
}
