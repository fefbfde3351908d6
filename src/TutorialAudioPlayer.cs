/*
 * Plays tutorial voice lines as the tutorial state changes. Each state maps to a clip under
 * Tutorial/, optionally delayed, and the previous clip is stopped first. Music and sound volumes
 * are lowered during speech, and the values saved in Init are restored after the clip's length
 * only when the state has reached Move2. Init saves volumes and registers the sound-manager
 * listener; Destory unregisters it, stops coroutines and removes the component.
 */
using System.Collections;
using UnityEngine;

public class TutorialAudioPlayer : TutorialMonoBehaviour {
    private static float WELCOME_DELAY_TIME = 2.0f;
    private static float FIRE_DELAY_TIME = 2.5f;
    private static float MUISC_VOLUME_IN_TUTORIAL_SPEECH = 0.03f;
    private static float SOUND_VOLUME_IN_TUTORIAL_SPEECH = 0.05f;

    private float mOldMusicVolume;
    private float mOldSoundVolume;
    private string mLastAudioName;
    private AudioListener mAudioListener;

    public static TutorialAudioPlayer instance {
        get {
            return OzSingleton.GetSingleTon<TutorialAudioPlayer>();
        }
    }

    public void Init() {
        Debug.Log("TutorialAudioPlayer - Init");
        mOldMusicVolume = SettingUtil.MusicVolume;
        mOldSoundVolume = SettingUtil.SoundVolume;
        mAudioListener = FindObjectOfType<AudioListener>();
        AddOrRemoveListeners(true);
    }

    public void Destory() {
        AddOrRemoveListeners(false);
        StopAllCoroutines();
        Destroy(this);
        Debug.Log("TutorialAudioPlayer - Destory");
    }

    /// <summary>
    /// States with no clip get an empty name and return before stopping anything, so earlier speech
    /// keeps playing.
    /// </summary>
    public void PlayAudio(TutorialManager.TutorialState state) {
        string audioName = GetAudioName(state);
        if (audioName == null || audioName.Length <= 0) {
            return;
        }
        StopLastAudio();
        string audioPath = GetAudioPath(audioName);
        float audioDelayTime = GetAudioDelayPlayTime(state);
        StartCoroutine(PlayAudio(audioPath, audioDelayTime));
        mLastAudioName = audioName;
    }

    protected override void OnTutorialStateChange(TutorialManager.TutorialState state) {
        base.OnTutorialStateChange(state);
        PlayAudio(state);
    }

    /// <summary>
    /// Waits the per-state delay, lowers volumes, starts the speech, then schedules listener
    /// removal and the volume restore.
    /// </summary>
    private IEnumerator PlayAudio(string audioPath, float delayTime) {
        if (delayTime > 0.0f) {
            yield return new WaitForSeconds(delayTime);
        }
        InitSoundManagerIfNeed();
        if (SoundManager.Instance) {
            SoundManager.Instance.SetMusicVolume(MUISC_VOLUME_IN_TUTORIAL_SPEECH, 0.1f);
            SoundManager.Instance.SetSoundVolume(SOUND_VOLUME_IN_TUTORIAL_SPEECH);
        }
        AudioManager.instance.PlaySpeech(audioPath, false);
        // A clip that fails to load gives length 0, so the restore does not wait at all.
        float audioLength = GetAudioLength(audioPath);
        // Cancels a restore still waiting from the previous clip so only the new clip's timing
        // applies; the two coroutines are started afterwards so they survive.
        StopAllCoroutines();
        StartCoroutine(DestoryCameraAudioListener());
        StartCoroutine(RestoreMusicVolume(audioLength));
        Debug.Log("TutorialAudioPlayer - PlayAudio - " + audioPath);
    }

    /// <summary>
    /// The state is checked when the coroutine starts, not after the wait; below Move2 the lowered
    /// volumes are left in place.
    /// </summary>
    private IEnumerator RestoreMusicVolume(float t) {
        if (TutorialManager.Instance.tutorialState >= TutorialManager.TutorialState.Move2) {
            yield return new WaitForSeconds(t);
            InitSoundManagerIfNeed();
            if (SoundManager.Instance) {
                SoundManager.Instance.SetMusicVolume(mOldMusicVolume, 0.1f);
                SoundManager.Instance.SetSoundVolume(mOldSoundVolume);
            }
        }
    }

    private string GetAudioName(TutorialManager.TutorialState state) {
        string name = string.Empty;
        switch (state) {
            case TutorialManager.TutorialState.Welcome:
                name = "1 welcome";
                break;
            case TutorialManager.TutorialState.Aim0:
                name = "2 step 1 begin";
                break;
            case TutorialManager.TutorialState.AimFinish:
                name = "3 step 2 begin";
                break;
            case TutorialManager.TutorialState.Fire1:
                name = "4 step 3 begin";
                break;
            case TutorialManager.TutorialState.Move2:
                name = "5 post fire 1";
                break;
            case TutorialManager.TutorialState.KillTank1:
                name = "6 post fire 2";
                break;
            case TutorialManager.TutorialState.Move3:
                name = "7 step 4 begin";
                break;
            case TutorialManager.TutorialState.Fire3:
                name = "8 post move 3";
                break;
            case TutorialManager.TutorialState.PostFire3:
                name = "9 post fire 3";
                break;
            case TutorialManager.TutorialState.Finish:
                name = "10 finish";
                break;
        }
        return name;
    }

    private string GetAudioPath(string audioName) {
        string audioPath = "Tutorial/" + audioName;
        return audioPath;
    }

    private float GetAudioLength(string audioPath) {
        AudioClip clip = AudioManager.instance.Load(audioPath);
        return clip ? clip.length : 0.0f;
    }

    /// <summary>
    /// Welcome waits 2 s, KillTank1, PostFire3 and Move2 wait 2.5 s, and every other state plays at
    /// once.
    /// </summary>
    private float GetAudioDelayPlayTime(TutorialManager.TutorialState state) {
        float delay = 0.0f;
        switch (state) {
            case TutorialManager.TutorialState.Welcome:
                delay = WELCOME_DELAY_TIME;
                break;
            case TutorialManager.TutorialState.KillTank1:
            case TutorialManager.TutorialState.PostFire3:
            case TutorialManager.TutorialState.Move2:
                delay = FIRE_DELAY_TIME;
                break;
        }
        return delay;
    }

    /// <summary>
    /// Caches the first AudioListener found and searches again if the cached one was destroyed.
    /// </summary>
    private AudioListener GetAudioListener()
    {
        if(mAudioListener == null)
        {
            mAudioListener = FindObjectOfType<AudioListener>();
        } 
        return mAudioListener;
    }

    /// <summary>
    /// SoundManager is initialised on demand before volumes are changed.
    /// </summary>
    private void InitSoundManagerIfNeed() {
        if (SoundManager.Instance == null) {
            SoundManager.Init();
        }
    }

    /// <summary>
    /// true subscribes PostSoundMgrStart to the sound-manager start notice and false releases it,
    /// so Init and Destory must be paired.
    /// </summary>
    private void AddOrRemoveListeners(bool val) {
        // 音乐初始化
        Notice.PostSoundMgrStart.ListenOrRelease(PostSoundMgrStart, val);
    }

    /// <summary>
    /// Applies the speech volumes as soon as the sound manager starts, passing 0.5 instead of the
    /// 0.1 used elsewhere as SetMusicVolume's second argument.
    /// </summary>
    private void PostSoundMgrStart() {
        Debug.Log("PostSoundMgrStart");
        SoundManager.Instance.SetMusicVolume(MUISC_VOLUME_IN_TUTORIAL_SPEECH, 0.5f);
        SoundManager.Instance.SetSoundVolume(SOUND_VOLUME_IN_TUTORIAL_SPEECH);
    }

    /// <summary>
    /// Waits one frame, then removes the main camera's AudioListener if it has one.
    /// </summary>
    IEnumerator DestoryCameraAudioListener() {
        yield return null;
        if (Camera.main != null) {
            AudioListener audioListener = Camera.main.GetComponent<AudioListener>();
            if (audioListener != null) {
                Destroy(audioListener);
            }
        }
    }

    /// <summary>
    /// Stops the previous clip by its stored name; before the first clip there is nothing to stop.
    /// </summary>
    private void StopLastAudio() {
        if (mLastAudioName != null && mLastAudioName.Length > 0) {
            AudioManager.instance.Stop(mLastAudioName, false);
        }
    }
}
