using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Version manifest of the downloadable bundles and the start-up settings, in three layers:
/// <list type="bullet">
/// <item>cached: the manifest shipped with the program (CACHED_CFG_PATH), giving the versions of
/// the bundles packed inside it, the game version and the bundles each scene needs;</item>
/// <item>local: the last remote manifest whose bundles were all downloaded, saved by SaveConfig
/// under persistentDataPath;</item>
/// <item>remote: the manifest just fetched from GameUtil.AssetDomain + REMOTE_CFG_PATH.</item>
/// </list>
/// A manifest is text, one "name=value" a line under a [setting], [version] or [bundle] heading
/// ("#" starts a comment). [version] maps a bundle name ("program", "Tank/T34"...) to its
/// version; a downloaded bundle is stored as persistentDataPath/name_version.assetbundle. [bundle]
/// maps a scene name to the comma-separated bundles loaded before it.
/// The area server address is not in any manifest: it comes from the settings TANK_SERVER_HOST
/// and TANK_AREA_PORT.
/// </summary>
public static class GameConfig
{
    /// <summary>Bundle holding the game's code (its version decides whether a downloaded copy is used).</summary>
    public static readonly string PROGRAM_NAME = "program";

    /// <summary>File name of the manifest, shipped under Resources/Config and saved under persistentDataPath.</summary>
    public static readonly string CFG_FILE_NAME = "version.txt";

    /// <summary>The remote manifest, relative to GameUtil.AssetDomain.</summary>
    public static readonly string REMOTE_CFG_PATH = "config/" + CFG_FILE_NAME;

    public static readonly string DEFAULT_AREA_HOST = "127.0.0.1";
    public static readonly int DEFAULT_AREA_PORT = 7101;

    const string SECTION_SETTING = "setting";
    const string SECTION_VERSION = "version";
    const string SECTION_BUNDLE = "bundle";

    class Manifest
    {
        public Dictionary<string, string> setting = new Dictionary<string, string>();
        public Dictionary<string, string> version = new Dictionary<string, string>();
        public Dictionary<string, string> bundle = new Dictionary<string, string>();
        public byte[] bytes;
    }

    static Manifest mCached = new Manifest();
    static Manifest mLocal = new Manifest();
    static Manifest mRemote = null;

    /// <summary>
    /// URL of the manifest shipped with the program, read with WWW at start: Config/version.txt in
    /// the Resources folder beside the program (the folder TANK_RESOURCES_DIR names, when set).
    /// </summary>
    public static string CACHED_CFG_PATH
    {
        get
        {
            string root = Environment.GetEnvironmentVariable("TANK_RESOURCES_DIR");
            if (string.IsNullOrEmpty(root))
            {
                root = Path.Combine(AppContext.BaseDirectory, "Resources");
            }
            return "file://" + Path.Combine(root, "Config", CFG_FILE_NAME);
        }
    }

    /// <summary>
    /// File of the saved (local) manifest.
    /// </summary>
    public static string LOCAL_CFG_PATH
    {
        get { return Application.persistentDataPath + "/" + CFG_FILE_NAME; }
    }

    public static string areaServerIP
    {
        get
        {
            string host = Environment.GetEnvironmentVariable("TANK_SERVER_HOST");
            return string.IsNullOrEmpty(host) ? DEFAULT_AREA_HOST : host;
        }
    }

    public static int areaServerPort
    {
        get
        {
            int port;
            string value = Environment.GetEnvironmentVariable("TANK_AREA_PORT");
            if (!string.IsNullOrEmpty(value) && int.TryParse(value, out port))
            {
                return port;
            }
            return DEFAULT_AREA_PORT;
        }
    }

    /// <summary>
    /// Version of the installed program, from the shipped manifest; the remote manifest and the
    /// bundles live under a folder named after it (GameUtil.AssetDomain).
    /// </summary>
    public static string gameVersion
    {
        get { return GetSetting(mCached, "gameVersion"); }
    }

    /// <summary>Bundle of the scene parts every battle scene shares.</summary>
    public static string sceneCommon
    {
        get { return GetNewestSetting("sceneCommon"); }
    }

    /// <summary>Where the full installer is downloaded from when the program itself is too old.</summary>
    public static string fullapkDomain
    {
        get { return GetNewestSetting("fullapkDomain"); }
    }

    public static string fullapkName
    {
        get { return GetNewestSetting("fullapkName"); }
    }

    public static void InitCachedConfig(string text)
    {
        mCached = Parse(text);
    }

    /// <summary>
    /// Reads the saved manifest. One saved by another version of the program describes bundles of
    /// that version and is ignored.
    /// </summary>
    public static void InitLocalConfig()
    {
        mLocal = new Manifest();
        byte[] bytes = FileTools.FileToBytes(LOCAL_CFG_PATH);
        if (bytes == null)
        {
            return;
        }
        Manifest local = Parse(Encoding.UTF8.GetString(bytes));
        if (GetSetting(local, "gameVersion") == gameVersion)
        {
            mLocal = local;
        }
    }

    public static void InitRemoteConfig(byte[] bytes)
    {
        if (bytes == null)
        {
            mRemote = null;
            return;
        }
        mRemote = Parse(Encoding.UTF8.GetString(bytes));
        mRemote.bytes = bytes;
    }

    /// <summary>
    /// The version of a bundle to use now: the remote one, else the last saved one, else the
    /// shipped one; "" when no manifest names it.
    /// </summary>
    public static string GetConfig(string name)
    {
        string value;
        if (mRemote != null && mRemote.version.TryGetValue(name, out value))
        {
            return value;
        }
        if (mLocal.version.TryGetValue(name, out value))
        {
            return value;
        }
        return GetCachedConfig(name);
    }

    /// <summary>
    /// The version of a bundle shipped inside the program; "" when it ships none. A bundle whose
    /// GetConfig differs from this is read from its downloaded file.
    /// </summary>
    public static string GetCachedConfig(string name)
    {
        string value;
        if (mCached.version.TryGetValue(name, out value))
        {
            return value;
        }
        return string.Empty;
    }

    /// <summary>
    /// The bundles (under Scene/Common/) a scene needs loaded before it.
    /// </summary>
    public static string[] GetCachedBundleConfig(string level)
    {
        string value;
        if (!mCached.bundle.TryGetValue(level, out value) || string.IsNullOrEmpty(value))
        {
            return new string[0];
        }
        List<string> list = new List<string>();
        foreach (string name in value.Split(','))
        {
            string trimmed = name.Trim();
            if (trimmed.Length > 0)
            {
                list.Add(trimmed);
            }
        }
        return list.ToArray();
    }

    /// <summary>
    /// Bundles to download (name to remote version): those whose remote version is neither the
    /// one shipped in the program nor the one already downloaded (the saved manifest's).
    /// </summary>
    public static Dictionary<string, string> GetNeedUpdateRes()
    {
        Dictionary<string, string> result = new Dictionary<string, string>();
        if (mRemote == null)
        {
            return result;
        }
        foreach (KeyValuePair<string, string> item in mRemote.version)
        {
            string local;
            mLocal.version.TryGetValue(item.Key, out local);
            if (item.Value != GetCachedConfig(item.Key) && item.Value != local)
            {
                result.Add(item.Key, item.Value);
            }
        }
        return result;
    }

    /// <summary>
    /// Downloaded bundles made stale by the remote manifest (name to the old, saved version):
    /// those whose saved version the remote manifest no longer names.
    /// </summary>
    public static Dictionary<string, string> GetNeedDeleteRes()
    {
        Dictionary<string, string> result = new Dictionary<string, string>();
        if (mRemote == null)
        {
            return result;
        }
        foreach (KeyValuePair<string, string> item in mLocal.version)
        {
            string remote;
            if (!mRemote.version.TryGetValue(item.Key, out remote) || remote != item.Value)
            {
                result.Add(item.Key, item.Value);
            }
        }
        return result;
    }

    /// <summary>
    /// Keeps the remote manifest as the local one once its bundles are downloaded.
    /// </summary>
    public static void SaveConfig()
    {
        if (mRemote == null || mRemote.bytes == null)
        {
            return;
        }
        FileTools.BytesToFile(mRemote.bytes, CFG_FILE_NAME, Application.persistentDataPath);
        mLocal = mRemote;
    }

    static string GetSetting(Manifest manifest, string key)
    {
        string value;
        if (manifest != null && manifest.setting.TryGetValue(key, out value))
        {
            return value;
        }
        return string.Empty;
    }

    static string GetNewestSetting(string key)
    {
        string value;
        if (mRemote != null && mRemote.setting.TryGetValue(key, out value))
        {
            return value;
        }
        if (mLocal.setting.TryGetValue(key, out value))
        {
            return value;
        }
        return GetSetting(mCached, key);
    }

    static Manifest Parse(string text)
    {
        Manifest manifest = new Manifest();
        if (string.IsNullOrEmpty(text))
        {
            return manifest;
        }
        Dictionary<string, string> section = manifest.version;
        foreach (string raw in text.TrimStart('\uFEFF').Split('\n'))
        {
            string line = raw.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            if (line.StartsWith("[") && line.EndsWith("]"))
            {
                string name = line.Substring(1, line.Length - 2).Trim();
                if (name == SECTION_SETTING)
                    section = manifest.setting;
                else if (name == SECTION_BUNDLE)
                    section = manifest.bundle;
                else
                    section = manifest.version;
                continue;
            }
            int eq = line.IndexOf('=');
            if (eq <= 0)
            {
                continue;
            }
            section[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
        }
        return manifest;
    }
}
