/*
 * Applies a stored volume to every AudioSource on this GameObject and to an attached UIPlaySound.
 * The serialized mType chooses whether the music or the sound setting is used.
 */
using UnityEngine;



public class AudioClassifier : MonoBehaviour
{
    public enum AudioType
    {
        Music = 0,
		Sound = 1,
    }

    public const string MUSIC_KEY = "Tank_Music_Volume";
    public const string SOUND_KEY = "Tank_Sound_Volume";

	[SerializeField]
    protected AudioType mType = AudioType.Sound;

    private AudioSource[] mAudioSources;
    private UIPlaySound mPlaySound;

    void Awake()
    {
        mAudioSources = GetComponents<AudioSource>();
        mPlaySound = GetComponent<UIPlaySound>();
    }

    /// <summary>
    /// Reads both stored volumes, defaulting to 1 when unset, and passes each through
    /// OnRespAudioChanged, which applies only the one matching mType. Awake has already cached the
    /// components by this point.
    /// </summary>
    void Start()
    {
        float musicVolume = 1f;
        float soundVolume = 1f;
        musicVolume = PlayerPrefs.GetFloat(MUSIC_KEY, musicVolume);
        soundVolume = PlayerPrefs.GetFloat(SOUND_KEY, soundVolume);
        OnRespAudioChanged(musicVolume, AudioType.Music);
        OnRespAudioChanged(soundVolume, AudioType.Sound);
    }

    void OnDestroy()
    {
    }

    void OnRespAudioChanged(float volume, AudioType type)
    {
        if (type == mType)
        {
            Volume = volume;
        }
    }

    public float Volume
    {
        set
        {
            // Does nothing until Awake has filled mAudioSources; the UIPlaySound update sits
            // inside this check as well.
            if (mAudioSources != null)
            {
                AudioSource audioSource = null;
                for (int j = 0, jmax = mAudioSources.Length; j < jmax; j++)
                {
                    audioSource = mAudioSources[j];
                    audioSource.volume = value;
                }

				if(mPlaySound)
				{
					mPlaySound.volume = value;
				}
            }
        }
    }

}
