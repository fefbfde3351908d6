/*
 * Holds the game's persistent toggle settings as static fields. They are loaded lazily from
 * PlayerPrefs on the first getter call and written back in SaveSeeting, which also raises a
 * settings-changed notice. While the current dungeon battle is either legion war type, AutoSight
 * and ShotBack read as false and their setters refuse changes with an on-screen alert. Music,
 * sound and speech switches and volumes are plain fields that this class neither loads nor saves.
 */
using UnityEngine;

public class SettingUtil{
    /// <summary>
    /// Numbered from 1; the persistence code in this class does not use these values.
    /// </summary>
    public enum SettingOpen
    {
        AutoSight = 1,
        ShotBack = 2,
        SenseLimit = 3,
        LanguageSel = 4,
        Barrage = 5,
    }
    public const string AUTO_SIGHT_KEY = "Tank_Auto_Sight";
    public const string SHOT_BACK_KEY = "Tank_Shot_Back";
    public const string SENCE_LIMIT_KEY = "Tank_Sense_Limit";
    public const string LANGUAGE_SEL_KEY = "Tank_Language_Sel";
    public const string BARRAGE_KEY = "Tank_Barrage";

    private static bool mBarrage = true;
    /// <summary>
    /// 弹幕设置
    /// </summary>
    public static bool Barrage
    {
        get
        {
            if (!mInit)
            {
                InitSetting();
            }
            return mBarrage;
        }
        // Setters do not mark the settings as loaded. If a setter runs before any getter, the
        // first getter's load keeps that value only when no key is stored.
        set { mBarrage = value; }
    }
    private static bool mAutoSight = true;
    /// <summary>
    /// 是否使用自动瞄准
    /// </summary>
    public static bool AutoSight
    {
        get
        {
            // Legion war battles force this off on read without touching mAutoSight, so the stored
            // choice returns once the battle type changes.
            if (DungeonManager.instance != null)
            {
                if (DungeonManager.instance.BattleType == BattleType.LEGION_WAR_1 ||
                    DungeonManager.instance.BattleType == BattleType.LEGION_WAR_2)
                {
                    return false;
                }
            }
            if (!mInit)
            {
                InitSetting();
            }
            return mAutoSight;
        }
        set
        {
            if (DungeonManager.instance != null)
            {
                if (DungeonManager.instance.BattleType == BattleType.LEGION_WAR_1 ||
                    DungeonManager.instance.BattleType == BattleType.LEGION_WAR_2)
                {
                    Dialog.Alert("军团战期间不能开启自动瞄准", Color.white, AlertType.TOP, DialogFadeType.ToUp, 3f);
                    // Returning here leaves the field unchanged for any value, including false.
                    return;
                }
            }
            mAutoSight = value;
        }
    }

    private static bool mShotBack = true;
    /// <summary>
    /// 是否使用回正视野
    /// </summary>
    public static bool ShotBack
    {
        get
        {
            if (DungeonManager.instance != null)
            {
                if (DungeonManager.instance.BattleType == BattleType.LEGION_WAR_1 ||
                    DungeonManager.instance.BattleType == BattleType.LEGION_WAR_2)
                {
                    return false;
                }
            }
            if (!mInit)
            {
                InitSetting();
            }
            return mShotBack;
        }
        set
        {
            if (DungeonManager.instance != null)
            {
                if (DungeonManager.instance.BattleType == BattleType.LEGION_WAR_1 ||
                    DungeonManager.instance.BattleType == BattleType.LEGION_WAR_2)
                {
                    Dialog.Alert("军团战期间不能开启镜头回正", Color.white, AlertType.TOP, DialogFadeType.ToUp, 3f);
                    return;
                }
            }
            mShotBack = value;
        }
    }

    private static bool mInit = false;
    /// <summary>
    /// This field has no initializer, so its value before loading, and its fallback when no key is
    /// stored, is false, unlike the other toggles.
    /// </summary>
    private static bool mSenseLimit;
    /// <summary>
    /// 环视是否启用移动限制
    /// </summary>
    public static bool SenseLimit
    {
        get
        {
            if (!mInit)
            {
                InitSetting();
            }
            return mSenseLimit;
        }
        set
        {
            mSenseLimit = value;
        }
    }

    private static bool mLanguageSel = true;
    /// <summary>
    /// 是否启用语音选择
    /// </summary>
    public static bool LanguageSel
    {
        get
        {
            if (!mInit)
            {
                InitSetting();
            }
            return mLanguageSel;
        }
        set
        {
            mLanguageSel = value;
        }
    }

    public static bool Music = true;
    public static bool Sound = true;
    public static bool Speech = true;

    public static float MusicVolume = 0.5f;
    public static float SoundVolume = 1.0f;
    public static float SpeechVolume = 1.0f;

    public static void SaveSeeting()
    {
        // Writes the backing fields rather than the getters, so the legion war override is never
        // saved.
        PlayerPrefs.SetInt(AUTO_SIGHT_KEY, mAutoSight ? 1 : 0);
        PlayerPrefs.SetInt(SHOT_BACK_KEY, mShotBack ? 1 : 0);
        PlayerPrefs.SetInt(SENCE_LIMIT_KEY, mSenseLimit ? 1 : 0);
        PlayerPrefs.SetInt(LANGUAGE_SEL_KEY, mLanguageSel ? 1 : 0);
        PlayerPrefs.SetInt(BARRAGE_KEY, mBarrage ? 1 : 0);
        PlayerPrefs.Save();

        // Fired after PlayerPrefs.Save, so listeners see settings that are already saved.
        Notice.OnSettingChanged.Fire();
    }

    public static void InitSetting()
    {
        // Set first because the getters below call InitSetting while mInit is false; without this,
        // each getter would call back into this method again.
        mInit = true;

        // The current value is the fallback when no key is stored. Because it is read through
        // AutoSight, loading during a legion war puts false into the field when the key is
        // missing.
        int bBool = AutoSight ? 1 : 0;
        bBool = PlayerPrefs.GetInt(AUTO_SIGHT_KEY, bBool);
        mAutoSight = (bBool == 0 ? false : true);

        bBool = ShotBack ? 1 : 0;
        bBool = PlayerPrefs.GetInt(SHOT_BACK_KEY, bBool);
        mShotBack = (bBool == 0 ? false : true);

        bBool = SenseLimit ? 1 : 0;
        bBool = PlayerPrefs.GetInt(SENCE_LIMIT_KEY, bBool);
        mSenseLimit = (bBool == 0 ? false : true);

        bBool = LanguageSel ? 1 : 0;
        bBool = PlayerPrefs.GetInt(LANGUAGE_SEL_KEY, bBool);
        mLanguageSel = (bBool == 0 ? false : true);

        // Barrage is read from the field directly, so its fallback is the field's current value.
        bBool = mBarrage ? 1 : 0;
        bBool = PlayerPrefs.GetInt(BARRAGE_KEY, bBool);
        mBarrage = (bBool == 0 ? false : true);
    }
}
