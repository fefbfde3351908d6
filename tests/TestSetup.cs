using Xunit;

// The engine stand-in keeps its state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestGame
{
    /// <summary>
    /// Starts the game afresh in this process. The reset destroys the singleton host, which marks the
    /// singletons as gone for good (the game is quitting); a new start clears that mark.
    /// </summary>
    public static void Restart()
    {
        UnityEngine.PlayerLoop.Reset();
        typeof(OzSingleton).GetField("mIsDestroy", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
    }
}
