using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// On-screen debug log: each Log call joins its arguments into one line, writes it to the Unity
/// log and keeps it in Lines (the newest MAX_LINES) for a debug panel to show; Clear empties it.
/// </summary>
public static class OzDebug
{
    public const int MAX_LINES = 50;

    private static readonly List<string> mLines = new List<string>();

    public static List<string> Lines
    {
        get { return mLines; }
    }

    public static void Log(params object[] args)
    {
        StringBuilder sb = new StringBuilder();
        if (args != null)
        {
            for (int i = 0; i < args.Length; i++)
            {
                if (i > 0)
                {
                    sb.Append(' ');
                }
                sb.Append(args[i]);
            }
        }
        string line = sb.ToString();
        if (mLines.Count >= MAX_LINES)
        {
            mLines.RemoveAt(0);
        }
        mLines.Add(line);
        Debug.Log(line);
    }

    public static void Clear()
    {
        mLines.Clear();
    }
}
