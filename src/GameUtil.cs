/*
 * Static settings and helpers shared across the game. It holds asset-bundle URLs and the download
 * host; layer, tag, scene and asset names; and tank grade colours and labels. It also has small
 * helpers for shader names, time text, child lookup, hierarchy-wide layer or static flags, a quad
 * mesh and server event logging. Values are constants, read-only fields or a few mutable statics.
 * The URL properties rebuild their strings on every read from Application paths and GameConfig.
 * The recursive helpers walk the Transform hierarchy, so they reach inactive children too.
 */
using System;
using System.Text;
using game_common.common_enum;
using game_common.net_msg;
using SelvaVik.Client;
using UnityEngine;

using game_common.msg_getset;

public static class GameUtil
{
    // all this code is for package tools
    public static string LocalAssetBundlePath2
    {
        get
        {
            // Builds a jar:file URL into the archive at Application.dataPath, where "!/" separates
            // the archive from the entry path assets/AssetBundles/android.
            return "jar:file://" + Application.dataPath + "!/" + "assets" + "/AssetBundles/android";
        }
    }

    public static string LocalAssetBundlePath
    {
        get
        {
            // Ends with a slash so a bundle file name can be appended directly to this file URL.
            return "file://" + Application.persistentDataPath + "/";
        }
    }

    public static string AssetDomain
    {
        get
        {
            // One specific area server gets a fixed asset host and skips the version folder. Every
            // other server resolves the host below.
            if (GameConfig.areaServerIP == "172.16.11.40")
                return "http://172.16.232.189/";
            // The asset host is a setting (TANK_ASSET_DOMAIN, e.g. http://127.0.0.1:7104/).
            string domain = System.Environment.GetEnvironmentVariable("TANK_ASSET_DOMAIN");
            // A configured host must end with a slash, because "android" and the game version are
            // appended straight after it and then a closing slash is added.
            return (string.IsNullOrEmpty(domain) ? "http://assets.example/" : domain) + "android" + GameConfig.gameVersion +"/";
        }
    }

    public static string GetApkName(uint versionCode)
    {
        // For example, version code 1000 gives "tkbz_1000.apk".
        return "tkbz_" + versionCode + ".apk";
    }

    public static int VERSION = 1000;

    //游戏内容DEMO版
    public static readonly int SERVER_ID = 1100;

    /// <summary>
    /// Area status values, numbered 0 to 3.
    /// </summary>
    public const uint AREA_NORMAL = 0;

    public const uint AREA_FULL = 1;

    public const uint AREA_NEW = 2;

    public const uint AREA_CLOSE = 3;

    //游戏设置
    public const string MUSIC_KEY = "Tank_Music_Volume";
    public const string SOUND_KEY = "Tank_Sound_Volume";
    public const string SPEECH_KEY = "Tank_Speech_Volume";

    /// <summary>
    /// Layer indices. 0 and 2 are the Unity built-in Default and Ignore Raycast layers; the rest
    /// must match the project's user layers.
    /// </summary>
    public const int LAYER_IGNORE_RAYCAST = 2;
    public const int LAYER_DEFAULT = 0;
    public const int LAYER_COLLISION = 8;
    public const int LAYER_GROUND = 9;
    public const int LAYER_TANK = 10;
    public const int LAYER_EFFECT = 11;
    public const int LAYER_UI = 12;
    public const int LAYER_DROPITEM = 13;
    public const int LAYER_GUIDE = 14;
    public const int LAYER_TANK_SIGHT = 16;
    public const int LAYER_SHOP = 17;
    public const int LAYER_FULL = 18;
    public const int LAYER_INFO = 19;

    // must defined in unity
    public static readonly string UI_POP_MODAL = "PopModal";
    public static readonly string TAG_MAIN_CAMERA = "MainCamera";
    public static readonly string TAG_COLLISION = "Collision";
    public static readonly string TAG_HIT = "Hit";
    public static readonly string TAG_NEEDLOD = "NeedLod";
    public static readonly string TAG_OPTIMIZE = "Optimize";

    /// <summary>
    /// Child object names inside tank models. A name lookup such as FindSubGameObject compares them
    /// exactly, including case.
    /// </summary>
    public static readonly string TANK_BODY = "cheshen";
    public static readonly string TANK_HEAD = "paotai";
    public static readonly string TANK_TRACK = "lvdai";
    public static readonly string TANK_FIRE = "fashedian";
    public static readonly string TANK_WHEEL = "lunzi";

    /// <summary>
    /// Names of the lower-detail counterparts, formed by appending "_lod" to the part names above.
    /// </summary>
    public static readonly string TANK_BODY_LOD = "cheshen_lod";
    public static readonly string TANK_HEAD_LOD = "paotai_lod";
    public static readonly string TANK_TRACK_LOD = "lvdai_lod";

    public const float REBORN_TIME = 5.0f;
    public const float BULLET_SPEED = 200.0f;
    public const int BATTLE_ENERGY = 3;
    public const int MAX_RELOAD_CD = 10000;

    public static readonly string SCENE_LOGIN = "Login";        //浏览器版登陆
    public static readonly string SCENE_MAIN = "GameUI";
    public static readonly string SCENE_LOADING = "Loading";
    public static readonly string SCENE_TUTORIAL = "XinShouYinDao_20150428";  //新手引导
    public static readonly string SCENE_GAME_0 = "01JunYing_0924";            //军营
    public static readonly string SCENE_GAME_1 = "03ShaMo_041114";            //沙漠
    public static readonly string SCENE_GAME_2 = "City_9";                    //城市
    public static readonly string SCENE_GAME_3 = "06ShaMo_VS_041212";         //沙漠JJC
    public static readonly string SCENE_GAME_4 = "jichang_022";               //机场
    public static readonly string SCENE_GAME_5 = "City_night_10";             //城市夜间
    public static readonly string SCENE_GAME_6 = "jichang_night_04";          //机场夜间
    public static readonly string SCENE_GAME_7 = "City_xinban_02";            //城市新版
    public static readonly string SCENE_GAME_8 = "01JunYing_20150226";        //军营_新
    public static readonly string SCENE_GAME_9 = "City_05_20150512_wen_01";   //新城市
    public static readonly string SCENE_GAME_10 = "XinShouYinDao_20150429";   //新新手引导
    public static int NAME_MODIFY_COST = 0;
    public static int MESSAGE_TIME_OUT = 15;//信息保留默认时间
    // may be not defined in unity
    public static readonly string CONFIG_BUNDLE = "commonconfig";

    public static readonly string SOUND_WAR_ASSET = "sound_hoi2-war2";		// 战争音乐
    public static readonly string SOUND_UI_ASSET = "commonsound";			// 界面音效
    public static readonly string FONT_ASSET = "fontCommon"; 			// 界面字体
    public static Font CommonFont = null;

    public static Camera UI2DCamera = null;

    public static readonly uint HIT_TYPE_NORMAL = 0;
    public static readonly uint HIT_TYPE_CRITICAL = 1;
    public static readonly uint HIT_TYPE_DODGE = 2;
    public static readonly uint HIT_TYPE_DESTROY = 3;
    public static readonly uint HIT_TYPE_NONE = 4;
    public static readonly uint HIT_TYPE_BLOCK_HOUSE = 5;

    public static int MAX_HP = 20000;
    public static int MAX_DAMAGE = 4000;
    public static int MAX_RELOADCD = 10000;
    public static int MAX_SPEEDMOVE = 8000;

    public static int TANK_MAX_STRE = 8;
    public static int DOUBLE_TIME = 19;

    /// <summary>
    /// Indexed by tank level 0 to 8, parallel to TANK_LEVEL_S. Levels 0 and 1 are both white and
    /// levels 5 to 7 share one colour, so only the label tells those levels apart.
    /// </summary>
    public static readonly Color[] TANK_LEVEL = new Color[9]{
      new Color(1, 1, 1),             new Color(1, 1, 1)   , new Color(0.67058825493808536f, 0.99215686641502686f, 0.6784313748882831f, 1),             new Color(0.54509807057585686f, 0.8117646966990509f, 1, 1) , new Color(0.88235295806057653f, 0.43921569158180365f, 1, 1),             new Color(1, 0.84705883333262621f, 0.5019607928720612f, 1),  new Color(1, 0.84705883333262621f, 0.5019607928720612f, 1),  new Color(1, 0.84705883333262621f, 0.5019607928720612f, 1),  new Color(1, 0.28627452800182739f, 0.6392157635077208f, 1) };


    /// <summary>
    /// 英文/数字
    /// </summary>
    public static readonly string[] TANK_LEVEL_S = new string[9]{
        "D",
        "D",
        "C",
        "B",
        "A",
        "S",
        "SS",
        "SSS",
        "R"
    };
    /// <summary>
    /// 怪时敌方颜色
    /// </summary>
    public static Color ColorEnemy = new Color(1.0f, 0.29803923f, 0.21960784f, 1.0f);//最暗FFD5A9FF
    /// <summary>
    /// 怪物敌方颜色外发光
    /// </summary>
    public static Color ColorOutEnemy = new Color(0.2784314f, 0.043137256f, 0.003921569f, 1.0f);
    /// <summary>
    /// 怪时友方颜色
    /// </summary>
    public static Color ColorAlly = new Color(0.54901960784313725490196078431373f, 0.88235294117647058823529411764706f, 0.99607843137254901960784313725490f, 1.0f);//最暗FFF9ABDC FF8CD3B2
    /// <summary>
    /// 怪物友方颜色外发光
    /// </summary>
    public static Color ColorOutAlly = new Color(0.003921569f, 0.08627451f, 0.2f, 1.0f);//最暗FF002A56  FF00164F

    /// <summary>
    /// Bundle file extensions, each including its leading dot so it can be appended to a bare name.
    /// </summary>
    public static string AssetBundleExt = ".unity3d";
    public static string AssetBundleExt2 = ".assetbundle";
    public static readonly string VersionPath = "version";

    /// <summary>
    /// 判断是否为战斗场景
    /// </summary>
    /// <param name="strSceneName"></param>
    /// <returns></returns>
    public static bool isBattleScene(string strSceneName)
    {
        return false;
    }

    // shader
    public static void RefreshShader(GameObject kRootGO)
    {


    }

    /// <summary>
    /// Builds a shader path under "Tank/" from the flags. Coating 1, decal 0 and edge true give
    /// "Tank/CoatingEdge"; coating 1 and decal 2 give "Tank/CoatingDecal"; zero or negative for
    /// both gives "Tank/Normal".
    /// </summary>
    public static string GetTankShaderName(int coating, int decal, bool bShowEdge)
    {
        StringBuilder sb = new StringBuilder();

        sb.Append("Tank/");

        if (coating > 0)
        {
            sb.Append("Coating");
        }

        if (decal > 0)
        {
            sb.Append("Decal");
        }

        // Normal is added only when neither Coating nor Decal was, so the name never lacks a
        // middle part.
        if (coating <= 0 && decal <= 0)
        {
            sb.Append("Normal");
        }

        if (bShowEdge)
        {
            sb.Append("Edge");
        }

        return sb.ToString();
    }


    // misc 
    public static string GetTimeBetweenSec(float sec)
    {
        // TimeSpan ticks are 100 nanoseconds, so seconds are multiplied by ten million; the cast
        // drops any fraction of a tick.
        TimeSpan ts = new TimeSpan((long)(sec * 10000000f));
        // Only the largest non-zero unit is returned, truncated: 3700 seconds gives "1小时", 90000
        // gives "1天" and 59.9 gives "59秒". Negative input fails every check and reaches the
        // seconds branch as a negative count.
        if (ts.Days > 0)
            return string.Format("{0}天", ts.Days);

        if (ts.Hours > 0)
            return string.Format("{0}小时", ts.Hours);

        if (ts.Minutes > 0)
            return string.Format("{0}分", ts.Minutes);

        return string.Format("{0}秒", ts.Seconds);
    }

    public static string NumberFormat(int digital)
    {
        // Clamps before indexing, so any value above 10 reads entry 10 and any negative value
        // reads entry 0. The table is therefore read at indexes 0 to 10.
        return StringUtil.NUMBER_STR[Mathf.Clamp(digital, 0, 10)];
    }

    // format second 2 minute:second
    public static string FormatSecond(float second)
    {
        TimeSpan ts = new TimeSpan((long)(second * 10000000f));
        // Only the Minutes and Seconds components are used, so whole hours drop out: 3725 seconds
        // (1 h 2 min 5 s) formats as "2:05".
        return string.Format("{0}:{1:00}", ts.Minutes, ts.Seconds);
    }

    //查找子物体
    public static GameObject FindSubGameObject(GameObject objRoot, string strName)
    {
        // GetComponentsInChildren includes the root itself and, without includeInactive, skips
        // inactive children. The first name match in that order is returned, or null if none
        // matches.
        Transform[] kGOs = objRoot.GetComponentsInChildren<Transform>();
        for (int i = 0; i < kGOs.Length; i++)
        {
            if (kGOs[i].name == strName)
            {
                return kGOs[i].gameObject;
            }
        }
        return null;
    }

    // change all child's layer
    public static void SetLayer(GameObject go, int layer)
    {
        // Walks the Transform tree directly, so inactive children are changed as well, with one
        // recursion per hierarchy level.
        go.layer = layer;
        Transform t = go.transform;
        for (int i = 0, imax = t.childCount; i < imax; ++i)
        {
            Transform child = t.GetChild(i);
            GameUtil.SetLayer(child.gameObject, layer);
        }
    }

    // change all child's static flag
    public static void SetStatic(GameObject go, bool isStatic)
    {
        // Same recursive walk as SetLayer, applied to the static flag.
        go.isStatic = isStatic;
        Transform t = go.transform;
        for (int i = 0, imax = t.childCount; i < imax; ++i)
        {
            Transform child = t.GetChild(i);
            GameUtil.SetStatic(child.gameObject, isStatic);
        }
    }

    // create mesh for UITexture
    public static Mesh CreateMesh(float width, float height)
    {
        // Width and height are half extents, so the quad measures 2*width by 2*height. UV u
        // follows width and v follows height: bottom-right gets (1,0) and top-left gets (0,1).
        Mesh m = new Mesh();
        m.name = "ScriptMesh";

        int[] indices = new int[6];
        Vector3[] vertices = new Vector3[4];
        Vector3[] normals = new Vector3[4];
        Vector2[] uvs = new Vector2[4];

        vertices[0] = new Vector3(-width, -height, 0f);
        vertices[1] = new Vector3(width, -height, 0f);
        vertices[2] = new Vector3(-width, height, 0f);
        vertices[3] = new Vector3(width, height, 0f);

        uvs[0] = new Vector2(0f, 0f);
        uvs[1] = new Vector2(1f, 0f);
        uvs[2] = new Vector2(0f, 1f);
        uvs[3] = Vector2.up + Vector2.right;

        // Two triangles, (1,2,0) and (3,2,1), share the diagonal from bottom-right to top-left and
        // have the same winding, so the whole quad faces one way.
        indices[0] = 1;
        indices[1] = 2;
        indices[2] = 0;
        indices[3] = 3;
        indices[4] = 2;
        indices[5] = 1;

        normals[0] = Vector3.up;
        normals[1] = Vector3.up;
        normals[2] = Vector3.up;
        normals[3] = Vector3.up;

        m.vertices = vertices;
        m.triangles = indices;
        m.uv = uvs;
        m.normals = normals;

        // RecalculateNormals replaces the Vector3.up normals set above with normals derived from
        // the triangles, which lie along the Z axis for this quad in the XY plane.
        m.RecalculateNormals();

        return m;
    }

    /// <summary>
    /// 服务器日志
    /// </summary>
    /// <param name="eventId"></param>
    public static void SeverEventLog(LogEventStep eventId)
    {
        Log("Send ServerEventLog: " + eventId);

        // Sent through the shared ZalveLor instance; the event id travels as the enum's numeric
        // value cast to uint.
        ZalveLor tcp = ZalveLor.instance;
        MsgLogPlayerEvent msg = new MsgLogPlayerEvent();
        msg.eventid = (uint)eventId;
        tcp.SendMsg(msg);
    }

    public static void Log(object msg)
    {
    }

    public static void LogError(object msg)
    {
    }
}
