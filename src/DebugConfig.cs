using System;

/// <summary>
/// Debug switches fixed by how the game is built. "ZL" is the build whose game logic is compiled
/// into the main assembly instead of the downloaded DLL: StartController then builds the
/// ManagerBootstrap in process, and DebugManager turns on the ZL debug keys. The switch is found
/// once, by looking for ManagerBootstrap in the main assembly.
/// </summary>
public static class DebugConfig
{
    private static bool mInit = false;
    private static bool mDefinedZL = false;

    public static void Init()
    {
        if (mInit)
        {
            return;
        }
        mInit = true;
        mDefinedZL = typeof(DebugConfig).Assembly.GetType("ManagerBootstrap") != null;
    }

    public static bool definedZL()
    {
        Init();
        return mDefinedZL;
    }
}
