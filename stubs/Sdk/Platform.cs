// Stand-in for the platform SDKs: Bugly crash reporting (sends nothing), the FN payment/crypto SDK (always unpaid, decrypts nothing) and the DebugConsole script (logs to Debug.Log).
using System;
using UnityEngine;

namespace com.tencent.bugly.unity3d
{
    public static class Bugly
    {
        /// <summary>Nothing is sent anywhere.</summary>
        public static void HandleException(Exception e) { }
    }
}

/// <summary>Bugly's initialiser component; initialising does nothing here.</summary>
public class BuglyInit : MonoBehaviour
{
    public string AppVersionForAndroid { get; set; }

    protected void Awake() { }
}

/// <summary>The vendor payment and crypto SDK: nothing is ever paid and nothing is encrypted.</summary>
public class FNSdk
{
    static FNSdk sInstance;

    public static FNSdk Instance()
    {
        if (sInstance == null) sInstance = new FNSdk();
        return sInstance;
    }

    /// <summary>There is no payment channel: the order stays unpaid and the player gets nothing.</summary>
    public void Pay(string openid, string price, string paydesc, string total_fee, string fee, int pior, string goods_id,
        string goods_name, string server_name, string role_name, string role_id, string level, string order_id)
    {
        Debug.Log(string.Format("FNSdk.Pay: order {0} ({1}, {2}) is unpaid", order_id, goods_name, total_fee));
    }

    /// <summary>Decodes nothing: returns the bytes it was given.</summary>
    public byte[] DecryptProcess(byte[] data) { return data; }
}

/// <summary>The SDK initialiser; it has nothing to initialise here.</summary>
public class FNSdkInit
{
    static FNSdkInit sInstance;

    public static FNSdkInit instance
    {
        get
        {
            if (sInstance == null) sInstance = new FNSdkInit();
            return sInstance;
        }
    }
}

/// <summary>The on-screen debug console script; its lines go to the log.</summary>
public static class DebugConsole
{
    public static void Log(string message) { Debug.Log(message); }
}
