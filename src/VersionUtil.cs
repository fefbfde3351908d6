/*
 * Tracks resource versions in static state. parseVersionStr fills a name-to-hash map from a
 * "name:hash,name:hash" string. CheckVersionInfo then compares each name's file under the
 * persistent data path against its hash and records the misses in loadmap. The call order matters:
 * CheckVersionInfo and LoadResource see only what the last parse and check left behind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class VersionUtil
{
    private static Dictionary<string, string> map = new Dictionary<string, string>();

    private static Dictionary<string, string> loadmap = new Dictionary<string, string>();

    /// <summary>
    /// Null input leaves the map unchanged. Entries with no colon are skipped, an empty hash
    /// becomes "0", parts after a second colon are ignored, and a repeated name keeps its last
    /// value, e.g. "a:1,b:,a:3" gives a→3, b→0.
    /// </summary>
    public static void parseVersionStr(string data)
    {
        if (data == null)
        {
            return;
        }
        VersionUtil.map.Clear();
        string[] array = data.Split(new char[]
		{
			','
		});
        for (int i = 0; i < array.Length; i++)
        {
            string text = array[i];
            string[] pair = text.Split(new char[]
			{
				':'
			});
            if (pair.Length >= 2)
            {
                if (string.IsNullOrEmpty(pair[1]))
                {
                    pair[1] = "0";
                }
                VersionUtil.map[pair[0]] = pair[1];
            }
        }
    }

    public static void CheckVersionInfo()
    {
        string path = string.Empty;
        string text = string.Empty;
        VersionUtil.loadmap.Clear();
        // Every key ends up in loadmap when its file is missing or its MD5 differs from the stored
        // value.
        foreach (string current in VersionUtil.map.Keys)
        {
            path = Application.persistentDataPath + "/" + current;
            if (!File.Exists(path))
            {
                VersionUtil.loadmap.Add(current, text);
            }
            else
            {
                text = VersionUtil.map[current];
                FileStream inputStream = new FileStream(path, FileMode.Open, FileAccess.Read);
                MD5 mD = new MD5CryptoServiceProvider();
                byte[] array = mD.ComputeHash(inputStream);
                inputStream.Close();
                StringBuilder stringBuilder = new StringBuilder();
                // "x2" writes each byte as two lowercase hex digits, so stored values must be
                // lowercase hex to match.
                for (int i = 0; i < array.Length; i++)
                {
                    stringBuilder.Append(array[i].ToString("x2"));
                }
                UnityEngine.Debug.Log("Local Version:" + stringBuilder.ToString());
                // Any difference, including letter case, counts as a mismatch.
                if (string.Compare(text, stringBuilder.ToString()) != 0)
                {
                    VersionUtil.loadmap.Add(current, text);
                }
            }
        }
    }

    /// <summary>
    /// Unknown names return "0", the same value parseVersionStr gives entries with an empty hash.
    /// </summary>
    public static string GetVersion(string res)
    {
        if (VersionUtil.map.ContainsKey(res))
        {
            return VersionUtil.map[res];
        }
        return "0";
    }

    public static BetterList<string> MapResource()
    {
        BetterList<string> betterList = new BetterList<string>();
        if (VersionUtil.map.Count > 0)
        {
            foreach (string current in VersionUtil.map.Keys)
            {
                betterList.Add(current);
            }
        }
        return betterList;
    }

    /// <summary>
    /// Returns the names CheckVersionInfo put into loadmap; the list is empty until that check has
    /// run.
    /// </summary>
    public static BetterList<string> LoadResource()
    {
        BetterList<string> betterList = new BetterList<string>();
        if (VersionUtil.loadmap.Count > 0)
        {
            foreach (string current in VersionUtil.loadmap.Keys)
            {
                betterList.Add(current);
            }
        }
        return betterList;
    }
}
