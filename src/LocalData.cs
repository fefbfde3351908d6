/*
 * Stores client-side data per player. Booleans, integers and strings go into PlayerPrefs under
 * keys that end with the current PlayerData.instance.playerId. Daily values are keyed by today's
 * local short date and drop yesterday's entry whenever they are read or written. Msg objects are
 * serialized with protobuf-net into .bytes files under Application.persistentDataPath. Every
 * setter calls SaveAll right after writing, and every key or file name embeds the player id as it
 * stands at call time, so calls made under another id touch separate entries.
 */
using System;
using UnityEngine;
using ProtoBuf;
using ProtoBuf.Meta;
using ProtoBuf.Net;
using System.IO;
using System.Text; //Encoding

public class LocalData
{
    #region -- 单例模式 --

    public static LocalData instance
    {
        get
        {
            // NSingleton creates and caches the shared instance; LocalData itself holds no fields,
            // only constants.
            return NSingleton.GetScriptSingleton<LocalData>(true);
        }
    }
    #endregion

    //本地存储需加各个登录用户的 ID区分，否则同名账户会共用信息
    //1. Guild
    protected const string NEW_GUILD = "Tank_3D_New_Guild";
    protected const string GUILD_STRENGTH = "Tank_3D_Guild_Strength";
    //2. DaySign
    public const string DAILY_SIGN = "Tank_3D_Dayly_Sign";
    /// <summary>
    /// Like DAILY_SIGN, none of the public key constants from here down is read inside this class;
    /// NEW_GUILD and GUILD_STRENGTH are the only constants it uses itself.
    /// </summary>
    public const string LOGIN_NOTICE_TIP = "Login_Notice_Tip";

    //3. UserName
    public const string NAME_SELECT = "Name_Select_Times";
    //4. Battle Notice
    public const string NOTICE_KEY = "BattleNotice";

    //Cache Other Data
    public static readonly string LAST_AREA_ID = "areaID";
    
    public const string UNLOCK_TANK = "Tank_Unlock";
    public const string BUY_TANK = "Tank_Buy";
    public const string BUY_COAT = "Coat_Buy";

    public const string NEW_GUIDE_PLAYER = "New_Guide_Player";
    public const string NEW_FREE_NAME = "New_Free_Name";

    public const string BUY_MATERIAL = "Material_Buy";
    //local shop buy record
    public const string BUY_PROPS = "Props_Buy";
    public const string TANK_TRY_ON = "Tank_Try_On";

    public const string ACTIVITY_CLAMP = "Activity_Clamp";

    public const string BARRAGE_INPUT = "Barrage_Input";

    //删除所有本地缓存
    public void ClearAll()
    {
        // Removes every PlayerPrefs entry of the application, for all players, including entries
        // this class never wrote.
        PlayerPrefs.DeleteAll();
    }
    //保存所有缓存数据
    public void SaveAll()
    {
        PlayerPrefs.Save();
    }

    public void DeleteByKey(DataType type)
    {
    }

    #region 布尔值数据存储
    /// <summary>
    /// NewGuild is 0 and GuildStrenth is 1; both have their own branch in GetBoolValue and
    /// SetBoolValue.
    /// </summary>
    public enum DataType
    {
        NewGuild = 0,//首次加入与公会判断
        GuildStrenth,//是否升级成功	
    }

    //根据给定的类型返回布尔值
    public bool GetBoolValue(LocalData.DataType type)
    {
        bool ret = false;
        switch(type)
        {
            case DataType.NewGuild:
                // With player id 42 the key is "Tank_3D_New_Guild_42"; a missing key reads as 0,
                // so the result is false.
                ret = PlayerPrefs.GetInt( NEW_GUILD + "_" + PlayerData.instance.playerId) != 0;
                break;
            case DataType.GuildStrenth:
                ret = PlayerPrefs.GetInt( GUILD_STRENGTH + "_" + PlayerData.instance.playerId) != 0;
                break;
            default:
                // Reached only by a cast value outside the two named members, e.g. (DataType)5
                // with player 42 gives key "Tank_3D_5_42".
                ret = PlayerPrefs.GetInt("Tank_3D_" + ((int)type).ToString() + "_" + PlayerData.instance.playerId) != 0;
                break;

        }
        return ret;
    }



    //根据类型保存布尔值
    public void SetBoolValue(LocalData.DataType type, bool value)
    {
        switch (type)
        {
            case DataType.NewGuild:
                PlayerPrefs.SetInt(NEW_GUILD + "_" + PlayerData.instance.playerId, value ? 1 : 0);
                break;
            case DataType.GuildStrenth:
                PlayerPrefs.SetInt(GUILD_STRENGTH + "_" + PlayerData.instance.playerId, value ? 1 : 0);
                break;
            default:
                PlayerPrefs.SetInt("Tank_3D_" + ((int)type).ToString() + "_" + PlayerData.instance.playerId, value ? 1 : 0);
                break;
        }
        // Flushes right away, so the flag survives even if the app quits before any later save.
        SaveAll();

    }

    //根据Key返回布尔值
    public bool GetBoolValue(string key)
    {
        bool ret = false;

        // Key "X" with player 42 reads "Tank_3D_X_42"; an absent entry counts as false.
        ret = PlayerPrefs.GetInt("Tank_3D_" + key + "_" + PlayerData.instance.playerId) != 0;
        return ret;
    }
    //根据Key保存布尔值
    public void SetBoolValue(string key, bool value)
    {
        PlayerPrefs.SetInt("Tank_3D_" + key + "_" + PlayerData.instance.playerId, value ? 1 : 0);
        SaveAll();
    }

    //每日登陆布尔值获取
    public bool GetDaylyValue(string key)
    {
        string StoreDate;
        string TodayDate;
        // Yesterday is Now minus one day, converted to local time, so both date strings use the
        // same local calendar and the culture's short date format.
        DateTime yesday = TimerTicker.instance.Now.AddDays(-1).ToLocalTime();
        StoreDate = yesday.ToShortDateString();

        TodayDate = TimerTicker.instance.Now.ToLocalTime().ToShortDateString();

        //如果存储的时间是昨天，清空本地缓存
        if (PlayerPrefs.HasKey(StoreDate + "_" + key + "_" + PlayerData.instance.playerId))
        {
            // Only the entry dated exactly one day before Now is removed; entries from earlier
            // days are not touched here.
            PlayerPrefs.DeleteKey(StoreDate + "_" + key + "_" + PlayerData.instance.playerId);
        }

        bool ret = false;

        // On a new day no entry exists under today's date, so GetInt returns 0 and the flag reads
        // false until SetDailyValue stores it.
        ret = PlayerPrefs.GetInt(TodayDate + "_" + key + "_" + PlayerData.instance.playerId) != 0;

        return ret;
    }

    //每日登陆方法设置
    public void SetDailyValue(string key, bool value)
    {
        string StoreDate;
        string TodayDate;

        DateTime yesday = TimerTicker.instance.Now.AddDays(-1).ToLocalTime();
        StoreDate = yesday.ToShortDateString();

        TodayDate = TimerTicker.instance.Now.ToLocalTime().ToShortDateString();

        //如果存储的时间是昨天，清空本地缓存
        if (PlayerPrefs.HasKey(StoreDate + "_" + key + "_" + PlayerData.instance.playerId))
        {
            PlayerPrefs.DeleteKey(StoreDate + "_" + key + "_" + PlayerData.instance.playerId);
        }
        // Written under today's date, so the value counts only for the current local day.
        PlayerPrefs.SetInt(TodayDate + "_" + key + "_" + PlayerData.instance.playerId, (value ? 1 : 0));
        SaveAll();
    }

    //每日数据的获取
    public int GetDaylyNum(string key)
    {
        string StoreDate;
        string TodayDate;
        DateTime yesday = TimerTicker.instance.Now.AddDays(-1).ToLocalTime();
        StoreDate = yesday.ToShortDateString();

        TodayDate = TimerTicker.instance.Now.ToLocalTime().ToShortDateString();

        //如果存储的时间是昨天，清空本地缓存
        if (PlayerPrefs.HasKey(StoreDate + "_" + key + "_" + PlayerData.instance.playerId))
        {
            PlayerPrefs.DeleteKey(StoreDate + "_" + key + "_" + PlayerData.instance.playerId);
        }

        // Returns 0 when nothing has been stored yet today.
        int ret = PlayerPrefs.GetInt(TodayDate + "_" + key + "_" + PlayerData.instance.playerId);
        return ret;
    }

    //每日数据的设置
    public void SetDailyNum(string key, int value)
    {
        string StoreDate;
        string TodayDate;

        DateTime yesday = TimerTicker.instance.Now.AddDays(-1).ToLocalTime();
        StoreDate = yesday.ToShortDateString();

        TodayDate = TimerTicker.instance.Now.ToLocalTime().ToShortDateString();

        //如果存储的时间是昨天，清空本地缓存
        if (PlayerPrefs.HasKey(StoreDate + "_" + key + "_" + PlayerData.instance.playerId))
        {
            PlayerPrefs.DeleteKey(StoreDate + "_" + key + "_" + PlayerData.instance.playerId);
        }

        PlayerPrefs.SetInt(TodayDate + "_" + key + "_" + PlayerData.instance.playerId, value);
        SaveAll();
    }
    #endregion

    #region 字符串数据存储

    //根据Key保存字符串数据
    public void SetStringValue(string key, string value)
    {
        // Uses the same "Tank_3D_key_playerId" naming as the string-keyed boolean methods.
        PlayerPrefs.SetString("Tank_3D_" + key + "_" + PlayerData.instance.playerId, value);
        SaveAll();
    }

    //根据Key返回字符串数据
    public string GetStringValue(string key)
    {
        // Returns the empty string when no value has been stored for this key and player.
        string ret = PlayerPrefs.GetString("Tank_3D_" + key + "_" + PlayerData.instance.playerId, string.Empty);
        return ret;
    }

    #endregion

    #region 数据（一般是针对比较大量的数据，文件的写入）存储

    public static object Set(Msg obj, string flag = "")
    {
        try
        {
            // The return value is a boxed bool; a null obj yields false without touching disk.
            if (obj == null) return false;

            string dir = Application.persistentDataPath + "/";
            Type t = obj.GetType();
            // File name is lower-cased type name, flag and player id, e.g. type PlayerInfo, empty
            // flag, player 42 gives "playerinfo__42.bytes".
            string type = t.Name.ToLower();
            string sid = PlayerData.instance.playerId.ToString();
            MemoryStream ms = new MemoryStream();
            ProtoWriter writer = new ProtoWriter(ms, RuntimeTypeModel.Default, null);
            obj.Write(writer);
            // Closing the writer flushes its buffered bytes into ms before ms.ToArray is read
            // below.
            writer.Close();

            // FileMode.Create replaces any earlier file for the same type, flag and player.
            FileStream fs = new FileStream(dir + type + "_" + flag + "_" + sid + ".bytes",
                FileMode.Create);
            fs.Write(ms.ToArray(), 0, ms.ToArray().Length);
            fs.Close();

            return true;
        }
        catch (Exception)
        {
            // Any failure in serializing or writing is reported only as false.
            return false;
        }
    }

    public static T Get<T>(string flag = "") where T : Msg, new()
    {
        try
        {
            // A fresh T supplies the type name for the file path and receives the parsed fields.
            T t = new T();
            string dir = Application.persistentDataPath + "/";
            Type tt = t.GetType();
            string sid = PlayerData.instance.playerId.ToString();
            string file = dir + tt.Name.ToLower() + "_" + flag + "_" + sid + ".bytes";
            // A missing file returns null instead of an empty object.
            if (!FileTools.IsExistFile(file)) return null;

            FileStream fs = new FileStream(file, FileMode.Open);
            byte[] data = new byte[fs.Length];
            // Reads the whole file into memory before parsing it as protobuf data.
            fs.Read(data, 0, data.Length);
            MemoryStream ms = new MemoryStream(data, 0, data.Length);
            ProtoReader reader = new ProtoReader(ms, RuntimeTypeModel.Default, null);
            t.Read(reader);
            fs.Close();

            return t;
        }
        catch (Exception)
        {
            // Any read or parse error also yields null, so callers cannot tell it apart from a
            // missing file.
            return null;
        }
    }

    public static void Delete(Msg obj, string flag = "")
    {
        string dir = Application.persistentDataPath + "/";
        Type t = obj.GetType();
        string sid = PlayerData.instance.playerId.ToString();
        // Builds the same file name that Set and Get use for this type, flag and player.
        string file = dir + t.Name.ToLower() + "_" + flag + "_" + sid + ".bytes";
    }

    #endregion

}
