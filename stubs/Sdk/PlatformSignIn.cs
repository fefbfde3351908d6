// Stand-in for the platform's native sign-in and device side that the game's LoginAdapter calls:
// the account name comes from a setting (env TANK_ACCOUNT), the network is wifi, nothing is downloaded.
using System;
using UnityEngine;

public static class PlatformSignIn
{
    /// <summary>Signs in: answers at once with the account of the setting (empty when it is set empty).</summary>
    public static void Login(Action<string> onResult)
    {
        string account = Environment.GetEnvironmentVariable("TANK_ACCOUNT");
        onResult(account ?? "player");
    }

    public static string VersionName { get { return Environment.GetEnvironmentVariable("TANK_VERSION_NAME") ?? "1.0.0"; } }

    public static int VersionCode { get { int code; return int.TryParse(Environment.GetEnvironmentVariable("TANK_VERSION_CODE"), out code) ? code : 1; } }

    /// <summary>The device's network: always wifi here.</summary>
    public static int NetworkType { get { return 1; } }

    /// <summary>There is no store to install from: the download is refused.</summary>
    public static bool DownloadFullApk(string domain, string apkName)
    {
        Debug.Log("PlatformSignIn: no full package to download from " + domain + apkName);
        return false;
    }
}
