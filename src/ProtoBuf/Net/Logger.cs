namespace ProtoBuf.Net
{
    /// <summary>Log of the network layer: errors and warnings go to the matching Unity log call.</summary>
    public static class Logger
    {
        public static void Log(string msg, LogLevel level)
        {
            switch (level)
            {
                case LogLevel.Err:
                    UnityEngine.Debug.LogError(msg);
                    break;
                case LogLevel.Warn:
                    UnityEngine.Debug.LogWarning(msg);
                    break;
                default:
                    UnityEngine.Debug.Log(msg);
                    break;
            }
        }
    }
}
