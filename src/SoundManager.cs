using UnityEngine;

/// <summary>
/// Battle sounds and the battle music volume, played through AudioManager. Its volumes are
/// temporary: the saved settings stay in AudioManager.
/// </summary>
public class SoundManager : MonoBehaviour
{
    private const string SOUND_AIRPLANE = "AirPlane";
    private const string SOUND_BATTLE_START = "Battle_Start";
    private const string SOUND_ENEMY_DEAD = "Enemy_Dead";
    private const string SOUND_TIMER_CLOCK = "Timer_Clock";
    /// <summary>
    /// Followed by the TankSize number, e.g. "Hit_3" for a heavy tank.
    /// </summary>
    private const string SOUND_HIT = "Hit_";

    private static SoundManager sInstance;

    private float mSoundVolume;
    private float mMusicVolume;
    private float mMusicFrom;
    private float mMusicTo;
    private float mFadeTime;
    private float mFadeTimer;
    private bool mIsFading = false;

    /// <summary>
    /// Null until Init has run or a SoundManager is in the scene.
    /// </summary>
    public static SoundManager Instance
    {
        get { return sInstance; }
    }

    public static void Init()
    {
        if (sInstance == null)
        {
            GameObject go = new GameObject("_SoundManager");
            DontDestroyOnLoad(go);
            sInstance = go.AddComponent<SoundManager>();
        }
    }

    void Awake()
    {
        if (sInstance == null)
        {
            sInstance = this;
        }
        mSoundVolume = AudioManager.instance.SoundVolume;
        mMusicVolume = AudioManager.instance.MusicVolume;
    }

    void Start()
    {
        Notice.PostSoundMgrStart.Fire();
    }

    void OnDestroy()
    {
        if (sInstance == this)
        {
            sInstance = null;
        }
    }

    public void SetSoundVolume(float volume)
    {
        mSoundVolume = volume;
    }

    /// <summary>
    /// Moves the background music volume to volume over fadeTime seconds.
    /// </summary>
    public void SetMusicVolume(float volume, float fadeTime)
    {
        mMusicFrom = mMusicVolume;
        mMusicTo = volume;
        mFadeTime = fadeTime;
        mFadeTimer = 0f;
        mIsFading = true;
    }

    void Update()
    {
        if (!mIsFading)
        {
            return;
        }
        mFadeTimer += Time.deltaTime;
        float rate = mFadeTime > 0f ? Mathf.Clamp01(mFadeTimer / mFadeTime) : 1f;
        mMusicVolume = Mathf.Lerp(mMusicFrom, mMusicTo, rate);
        AudioSource music = AudioManager.instance.GetComponent<AudioSource>();
        if (music != null)
        {
            music.volume = mMusicVolume;
        }
        mIsFading = rate < 1f;
    }

    public void PlayAirPlane()
    {
        Play(SOUND_AIRPLANE);
    }

    public void PlayBattleStart()
    {
        Play(SOUND_BATTLE_START);
    }

    public void PlayEnemyDead()
    {
        Play(SOUND_ENEMY_DEAD);
    }

    public void PlayTimerClock()
    {
        Play(SOUND_TIMER_CLOCK);
    }

    /// <summary>
    /// Plays the hit sound of the tank's size at the hit point.
    /// </summary>
    public void PlayHit(Vector3 pos, TankSize size)
    {
        AudioClip clip = AudioManager.instance.Load(SOUND_HIT + (int)size);
        if (clip != null)
        {
            AudioManager.instance.Play(clip, pos, mSoundVolume, false);
        }
    }

    private void Play(string audioName)
    {
        AudioManager.instance.Play(audioName, false, mSoundVolume);
    }
}
