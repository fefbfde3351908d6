/*
 * Keeps one persistent audio component that plays a looping background track, plays one-shot or
 * looping effects and speech, and stores three volume levels between sessions. The instance
 * property finds or creates the component, and Awake registers the first one and removes later
 * ones. Clips come from Load, which first checks a name-keyed cache that OnInit fills from an
 * asset bundle, then falls back to Resources under Sounds/. Each effect gets a temporary
 * GameObject with its own AudioSource, muted by the sound switch. Background music reuses one
 * AudioSource on this object, muted by the music switch. Volumes and switches are copied into
 * SettingUtil whenever they are set, and written to PlayerPrefs on destroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 音效管理器
/// </summary>
public class AudioManager : MonoBehaviour
{
	//static
	static AudioManager mInstance = null;
	/// <summary>
	/// 判断是否有可用的实例
	/// </summary>
	public static bool isActive
	{
		// True only once an instance has registered; unlike instance, this never creates one.
		get { return mInstance != null; }
	}
	public static AudioManager instance
	{
		get
		{
			// An AudioManager already in the scene is reused before a new persistent object named
			// _AudioManager is created, so callers get a non-null component.
			if (mInstance == null)
			{
				mInstance = FindObjectOfType(typeof(AudioManager)) as AudioManager;
				if (mInstance == null)
				{
					GameObject go = new GameObject("_AudioManager");
					DontDestroyOnLoad(go);
					mInstance = go.AddComponent<AudioManager>();
				}
			}
			return mInstance;
		}
	}


	//member
	private string mMusicName;
	/// <summary>
	/// 背景音乐
	/// </summary>
	private AudioClip mAudioClip;
	/// <summary>
	/// 背景音乐
	/// </summary>
	private AudioSource mAudioSource;
	/// <summary>
	/// 对象
	/// </summary>
	private Transform mAudioTrans;
	/// <summary>
	/// 音效监听
	/// </summary>
	private AudioListener mListener;

	/// <summary>
	/// Name-to-clip cache shared by OnInit and Load; it is created on first insert, so it may be
	/// null until then.
	/// </summary>
	[HideInInspector]
	[SerializeField]
	private Dictionary<string,AudioClip> mAudioClips;

	//public
	/// <summary>
	/// 音乐开关
	/// </summary>
	protected bool bMusic = true;
	/// <summary>
	/// 声音开关
	/// </summary>
	protected bool bSound = true;
	/// <summary>
	/// 语音开关
	/// </summary>
	protected bool bSpeech = true;
	/// <summary>
	/// 游戏音效声音大小
	/// </summary>
	float dSoundVolume = 1.0f;
	/// <summary>
	/// 游戏背景音乐声音大小
	/// </summary> 
	float dMusicVolume = 0.5f;
	/// <summary>
	/// 游戏语音声音大小
	/// </summary> 
	float dSpeechVolume = 1.0f;

	//function

	void Awake()
	{
		if (mInstance == null)
		{
			mInstance = this;
			DontDestroyOnLoad(gameObject);
			InitSeeting();// 初始化设置
		}
		else
		{
			// A later instance destroys its own component and leaves the registered one.
			Destroy(this);
		}
	}
	void Start() {
		// Runs InitSeeting a second time, which reloads stored preferences over any value set
		// since Awake.
		InitSeeting();
	}

	/// <summary>
	/// 游戏初始化的时候加载需要的音效
	/// </summary>
	public void OnInit()
	{
		InitSeeting();
		// Loads every asset from the UI sound bundle; an entry replaces an earlier clip of the
		// same name, so repeated calls refresh the cache instead of throwing on duplicate keys.
		UnityEngine.Object[] ls = WWWManager.Instance.GetAssetBundle(GameUtil.SOUND_UI_ASSET + GameUtil.AssetBundleExt2).LoadAll();
		foreach (UnityEngine.Object lo in ls)
		{
			AudioClip ac = lo as AudioClip;
			string filename = ac.name;
			if (this.mAudioClips == null)
			{
				this.mAudioClips = new Dictionary<string, AudioClip>();
			}
			if (this.mAudioClips.ContainsKey(filename))
			{
				this.mAudioClips[filename] = ac;
			}
			else
			{
				this.mAudioClips.Add(filename, ac);
			}
			
		}
	}

	/// <summary>
	/// 初始化设置
	/// </summary>
	public void InitSeeting()
	{
		// Each volume falls back to the current field value when no preference is stored, e.g.
		// music gets 0.5 on first run.
		MusicVolume = PlayerPrefs.GetFloat("Tank_Music_Volume", dMusicVolume);
		SoundVolume = PlayerPrefs.GetFloat("Tank_Sound_Volume", dSoundVolume);
		SpeechVolume = PlayerPrefs.GetFloat("Tank_Speech_Volume", dSpeechVolume);
		// The setters above have already written the loaded values into the fields, so a stored
		// volume of 0 turns a switch off and any other value turns it on.
		Sound = System.Convert.ToBoolean(dSoundVolume == 0 ? 0 : 1);
		Music   = System.Convert.ToBoolean(dMusicVolume == 0 ? 0 : 1);
		Speech = System.Convert.ToBoolean(dSpeechVolume == 0 ? 0 : 1);
	}

	/// <summary>
	/// 保存设置
	/// </summary>
	public void SaveSeeting()
	{
		// Writes the three volumes under fixed keys and flushes them with PlayerPrefs.Save.
		PlayerPrefs.SetFloat("Tank_Music_Volume", dMusicVolume);
		PlayerPrefs.SetFloat("Tank_Sound_Volume", dSoundVolume);
		PlayerPrefs.SetFloat("Tank_Speech_Volume", dSpeechVolume);
		PlayerPrefs.Save();
	}

	void OnDestroy()
	{
		// Only the registered instance saves, so a duplicate being removed cannot overwrite stored
		// settings.
		if (mInstance != this)
		{
			return;
		}
		// Switch state is not saved directly: a channel that is off has its volume zeroed here,
		// and InitSeeting reads that 0 back as off, so the channel's former level is lost.
		if (!bMusic)
		{
			dMusicVolume = 0;
		}
		if (!bSound)
		{
			dSoundVolume = 0;
		}
		if (!bSpeech)
		{
			dSpeechVolume = 0;
		}
		SaveSeeting();
	}
	void OnEnable()
	{
		// Re-registers this component if the static reference is empty, without the persistence
		// that Awake sets up.
		if (mInstance == null)
		{
			mInstance = this;
		}
	}

	/// <summary>
	/// 音乐开关
	/// </summary>
	public bool Music
	{
		get
		{
			return bMusic;
		}
		set
		{
			// Only the background AudioSource is updated live; effects already playing keep their
			// own mute state.
			bMusic = value;
			SettingUtil.Music = value;
			if (mAudioSource != null)
			{
				// Applied only once music has played, because PlayBG creates the AudioSource on
				// first use.
				mAudioSource.mute = !bMusic;
			}
		}
	}
	/// <summary>
	/// 声音开关
	/// </summary>
	public bool Sound
	{
		get
		{
			return bSound;
		}
		set
		{
			// Takes effect for effects started later, since Play reads bSound when it creates each
			// source.
			bSound = value;
			SettingUtil.Sound = value;
		}
	}

	/// <summary>
	/// 语音开关
	/// </summary>
	public bool Speech
	{
		get
		{
			return bSpeech;
		}
		set
		{
			bSpeech = value;
			SettingUtil.Speech = value;
		}
	}

	/// <summary>
	/// 系统音音量
	/// </summary>
	public float SoundVolume
	{
		get
		{
			return dSoundVolume;
		}
		set
		{
			// Default volume for Play(string, bool); sources already created keep their volume.
			dSoundVolume = value;
			SettingUtil.SoundVolume = value;
		}
	}

	/// <summary>
	/// 背景音服务器控制大小
	/// </summary>
	public float MusicVolume
	{
		get
		{
			return dMusicVolume;
		}
		set
		{
			dMusicVolume = value;
			SettingUtil.MusicVolume = value;
			// Music volume is applied live to the background source when it exists.
			if (mAudioSource != null)
			{
				mAudioSource.volume = dMusicVolume;
			}
		}
	}

	/// <summary>
	/// 战斗音服务器控制大小
	/// </summary>
	public float SpeechVolume
	{
		get
		{
			return dSpeechVolume;
		}
		set
		{
			// Read by the PlaySpeech overloads when each clip starts.
			dSpeechVolume = value;
			SettingUtil.SpeechVolume = value;
		}
	}

	/// <summary>
	/// 获取对象
	/// </summary>
	public Transform AudioTransform
	{
		get
		{
			// Caches this object's own transform; global effects are parented under it and Stop
			// searches it.
			if (mAudioTrans == null)
			{
				mAudioTrans = transform;
			}
			return mAudioTrans;
		}
	}

	/// <summary>
	/// 播放背景音乐
	/// 如果当前背景音乐名和要播放的音乐名一样，则不需要重新播放
	/// </summary>
	public void PlayBG(string filename)
	{
		// Reloads only when the name differs, so a call with the current track leaves playback
		// untouched and only re-checks the listener.
		if (!string.Equals(mMusicName, filename))
		{
			CheckListener();

			// The name is recorded even when the clip fails to load, so a later call with the same
			// name takes the else branch and does not retry.
			this.mAudioClip = Load(filename);
			mMusicName      = filename;
			if (mAudioClip != null)
			{
				// The music AudioSource sits on this object itself, apart from the per-effect
				// child objects.
				if (mAudioSource == null)
				{
					this.mAudioSource = this.gameObject.GetComponent<AudioSource>();
					if (this.mAudioSource == null)
					{
						this.mAudioSource = this.gameObject.AddComponent<AudioSource>();
					}
				}
				this.mAudioSource.clip        = mAudioClip;
				this.mAudioSource.volume      = dMusicVolume;
				this.mAudioSource.pitch       = 1f;
				this.mAudioSource.loop        = true;
				this.mAudioSource.playOnAwake = false;
				this.mAudioSource.Play();
				// Mute is set after Play, so with music off the track keeps running silently and
				// turning Music on makes it audible where it is.
				this.mAudioSource.mute = !bMusic;
			}
		}
		else
		{
			CheckListener();
		}
	}

	/// <summary>
	///     设置状态播放状态
	/// </summary>
	/// <param name="state">状态</param>
	public void PlayBG(bool state)
	{
		if (mAudioClip == null && mAudioSource == null)
		{
			if (state && string.IsNullOrEmpty(mMusicName))
			{
				PlayBG(mMusicName);
			}
		}
		// When both clip and source exist, false pauses and keeps the position, and true resumes
		// only if not already playing; the clip is put back on the source if it was cleared.
		if (mAudioClip != null && mAudioSource != null)
		{
			if (mAudioSource.clip == null)
			{
				mAudioSource.clip = mAudioClip;
			}
			if (!state)
			{
				mAudioSource.Pause();
			}
			else
			{
				if (!mAudioSource.isPlaying) { mAudioSource.Play(); }
				CheckListener();
			}
		}
	}

	/// <summary>
	/// 判断是否有背景音乐在播放
	/// </summary>
	/// <returns></returns>
	public bool IsBGPlaying()
	{
		// All three must be set, because the name can be recorded while the clip failed to load.
		if (string.IsNullOrEmpty(mMusicName))
		{
			return false;
		}
		if (mAudioClip == null)
		{
			return false;
		}
		if (mAudioSource == null)
		{
			return false;
		}
		return mAudioSource.isPlaying;
	}

	/// <summary>
	/// 播放全局音效
	/// </summary>
	/// <param name="audioName">音效名</param>
	/// <param name="loop">循环</param>
	/// <returns>AudioSource</returns>
	public AudioSource Play(string audioName, bool loop = false)
	{
		// Global effects are parented under this object's transform and use the shared sound
		// volume.
		if (AudioTransform == null)
		{
			return null;
		}
		AudioClip ac = Load(audioName);
		if (ac == null)
		{
			return null;
		}
		return Play(ac, AudioTransform, dSoundVolume, loop);
	}

	/// <summary>
	/// 播放全局音效
	/// </summary>
	/// <param name="audioName">音效名</param>
	/// <param name="loop">循环</param>
	/// <param name="volume">声音大小</param>
	/// <returns>AudioSource</returns>
	public AudioSource Play(string audioName, bool loop, float volume)
	{
		if (AudioTransform == null)
		{
			return null;
		}
		AudioClip ac = Load(audioName);
		if (ac == null)
		{
			return null;
		}
		return Play(ac, AudioTransform, volume, loop);
	}

	/// <summary>
	/// 播放全局音效
	/// </summary>
	/// <param name="audioName">音效名</param>
	/// <param name="loop">循环</param>
	/// <param name="volume">声音大小</param>
	/// <returns>AudioSource</returns>
	public AudioSource Play(string audioName, Transform emitter, bool loop, float volume)
	{
		// Emitter effects are parented under the given transform; a null emitter returns null
		// before any load.
		if (emitter == null)
		{
			return null;
		}
		AudioClip ac = Load(audioName);
		if (ac == null)
		{
			return null;
		}
		return Play(ac, emitter, volume, loop);
	}

	/// <summary>
	/// 播放全局音效
	/// </summary>
	/// <param name="audioName">音效名</param>
	/// <param name="loop">循环</param>
	/// <returns>AudioSource</returns>
	public AudioSource PlaySpeech(string audioName, bool loop=false)
	{
		// Speech goes through the same effect path at the speech volume, so its mute state follows
		// the sound switch applied in Play.
		return Play(audioName, loop, SpeechVolume);
	}

	/// <summary>
	/// 播放全局音效
	/// </summary>
	/// <param name="audioName">音效名</param>
	/// <param name="loop">循环</param>
	/// <returns>AudioSource</returns>
	public AudioSource PlaySpeech(string audioName, Transform emitter, bool loop = false)
	{
		return Play(audioName, emitter, loop, dSpeechVolume);
	}

	/// <summary>
	/// 播放特定对象的音效
	/// </summary>
	/// <param name="audioClip">音效</param>
	/// <param name="emitter">对象</param>
	/// <param name="loop">是否循环</param>
	/// <returns>AudioSource</returns>
	public AudioSource Play(AudioClip audioClip, Transform emitter, bool loop)
	{
		return Play(audioClip, emitter, 1f, 1f, loop);
	}

	/// <summary>
	/// 播放特定对象的音效
	/// </summary>
	/// <param name="audioClip">音效</param>
	/// <param name="emitter">对象</param>
	/// <param name="volume">音量</param>
	/// <param name="loop">是否循环</param>
	/// <returns>AudioSource</returns>
	public AudioSource Play(AudioClip audioClip, Transform emitter, float volume, bool loop)
	{
		return Play(audioClip, emitter, volume, 1f, loop);
	}

	/// <summary>
	/// 播放特定对象的音效
	/// </summary>
	/// <param name="audioClip">音效</param>
	/// <param name="emitter">对象</param>
	/// <param name="volume">音量</param>
	/// <param name="pitch">Pitch</param>
	/// <param name="loop">是否循环</param>
	/// <returns>AudioSource</returns>
	public AudioSource Play(AudioClip audioClip, Transform emitter, float volume, float pitch, bool loop)
	{
		// The object is named Audio_ plus the lower-cased clip name, which is how Stop finds it.
		GameObject go = new GameObject(MakeAudioGoName(audioClip.name));
		go.transform.position = Vector3.zero;
		go.transform.parent   = emitter;
		AudioSource source     = go.GetComponent<AudioSource>();
		if (source == null)
		{
			source             = go.AddComponent<AudioSource>();
		}
        source.clip        = audioClip;
        source.volume      = volume;
		source.pitch       = pitch;
		source.loop        = loop;
		source.mute        = !bSound;
		source.playOnAwake = false;
		// AutoPlay waits for the end of the frame, checks the listener and then starts playback,
		// so the source is returned before it is playing.
		StartCoroutine(AutoPlay(source));
		if (!loop)
		{
		    // One-shot effects are destroyed 2 seconds after their clip length, e.g. a 1.5 s clip
		    // at 3.5 s; looping ones stay until destroyed elsewhere.
		    Destroy(go, audioClip.length + 2f);
		}
		return source;
	}

	/// <summary>
	/// stop
	/// </summary>
	public void Stop(string audioName, bool fadeStop = false)
	{
		if (audioName == null || audioName.Length == 0)
		{
			return;
		}
		if (AudioTransform == null || AudioTransform.gameObject == null)
		{
			return;
		}
		// Searches only under this object, so effects parented to another emitter are not found
		// here.
		GameObject childGO = GameObjectEM.ExFindChild(AudioTransform.gameObject, MakeAudioGoName(audioName));
		if (childGO == null)
		{
			Debug.Log("Stop Audio, audioGO == null, fail, return");
			return;
		}

		AudioSource aSource = childGO.GetComponent<AudioSource>();
		if (aSource == null)
		{
			return;
		}
		// The source is stopped but its object is kept.
		if (fadeStop == false)
		{
			aSource.Stop();
		}
	}

	IEnumerator AutoPlay(AudioSource source)
	{
		yield return new WaitForEndOfFrame();
		CheckListener();
		source.Play();
	}

	/// <summary>
	/// 检查音效监听是否存在
	/// </summary>
	void CheckListener()
	{
		// Takes the first active listener found; if none is active, mListener keeps whatever it
		// held before.
		AudioListener[] ls = FindObjectsOfType(typeof(AudioListener)) as AudioListener[];
		if (ls != null)
		{
			for (int index = 0; index < ls.Length; index++)
			{
				if (NGUITools.GetActive(ls[index]))
				{
					mListener = ls[index];
					break;
				}
			}
		}
		// A listener is added only when none is recorded or the recorded one was destroyed: to the
		// main camera, else to any camera, and not at all if no camera exists.
		if (mListener == null)
		{
			Camera arm = Camera.main;
			if (arm == null)
			{
				arm = FindObjectOfType(typeof(Camera)) as Camera;
			}
			if (arm != null)
			{
				mListener = arm.gameObject.AddComponent<AudioListener>();
			}
		}
	}

	/// <summary>
	/// 播放列表音乐
	/// </summary>
	[ContextMenu("Play All")]
	void PlayerAll()
	{
		// Context-menu helper that restarts every AudioSource on this object and its children,
		// background music included.
		AudioSource[] sources = this.GetComponentsInChildren<AudioSource>();
		if (sources != null)
		{
			foreach (AudioSource item in sources)
			{
				item.Play();
			}
		}
	}

	/// <summary>
	/// 播放音效在某个点之上
	/// </summary>
	/// <param name="audioClip">音效</param>
	/// <param name="point">点</param>
	/// <param name="loop">循环</param>
	/// <returns>AudioSource</returns>
	public AudioSource Play(AudioClip audioClip, Vector3 point, bool loop)
	{
		return Play(audioClip, point, 1f, 1f, loop);
	}

	/// <summary>
	/// 播放音效在某个点之上
	/// </summary>
	/// <param name="audioClip">音效</param>
	/// <param name="point">点</param>
	/// <param name="volume">音量</param>
	/// <param name="loop">循环</param>
	/// <returns>AudioSource</returns>
	public AudioSource Play(AudioClip audioClip, Vector3 point, float volume, bool loop)
	{
		return Play(audioClip, point, volume, 1f, loop);
	}

	/// <summary>
	/// 播放音效在某个点之上
	/// </summary>
	/// <param name="audioClip">音效</param>
	/// <param name="point">点</param>
	/// <param name="volume">音量</param>
	/// <param name="pitch">Pitch</param>
	/// <param name="loop">循环</param>
	/// <returns>AudioSource</returns>
	public AudioSource Play(AudioClip audioClip, Vector3 point, float volume, float pitch, bool loop)
	{
		// Point effects are free-standing objects at the given position; they start immediately
		// rather than through AutoPlay and, when not looping, are destroyed exactly at clip
		// length.
		GameObject go       = new GameObject("Audio_" + audioClip.name);
		go.transform.position = point;
		AudioSource source   = go.AddComponent<AudioSource>();
		source.clip         = audioClip;
		source.volume       = volume;
		source.pitch        = pitch;
		source.loop         = loop;
		source.Play();
		source.mute         = !bSound;
		if (!loop)
		{
			Destroy(go, audioClip.length);
		}
		return source;
	}

	/// <summary>
	/// 读取音效资源
	/// </summary>
	/// <param name="filename">文件名</param>
	/// <returns>AudioClip</returns>
	public AudioClip Load(string filename)
	{
		// Lookup order is the cache first, then Resources/Sounds/<name>.
		if (string.IsNullOrEmpty(filename))
		{
			return null;
		}
		if (this.mAudioClips != null && this.mAudioClips.ContainsKey(filename)){
			return this.mAudioClips[filename];
		}
		AudioClip ac = Resources.Load("Sounds/" + filename, typeof(AudioClip)) as AudioClip;
		if (this.mAudioClips == null)
		{
			this.mAudioClips = new Dictionary<string, AudioClip>();
		}
		// The result is cached even when Resources.Load finds nothing, so a missing name keeps
		// returning null without another load; the earlier ContainsKey check keeps Add from
		// throwing.
		mAudioClips.Add(filename, ac);
		return ac;
	}

	/// <summary>
	/// GameObject name for the sound
	/// </summary>
	/// <param name="audioName"></param>
	/// <returns></returns>
	string MakeAudioGoName(string audioName)
	{
		// Lower-casing lets Stop("Fire") match an effect started from a clip named fire; names
		// that differ only in case share one object name.
		return "Audio_" + audioName.ToLower();
	}
}

/// <summary>
/// Sound names used with Play and Load; each value is a cache key or a name under Resources/Sounds.
/// </summary>
public class AudioKey
{
	public const string BACK = "back";
	public const string BUY_COAT = "buy_coat";
	public const string BUY_SIGN = "buy_sign";
	public const string CLOSE = "close";
	public const string FIRE = "fire";
	public const string OFF_LINE = "off_line";
	public const string TASK_COMPLETE = "task_complete";
	public const string LEVEL_UP = "level_up";
	public const string VITORY = "vitory";
	public const string STRENGTH = "strength";
	public const string SELECT = "select";

	public const string MAIN_BUTTON = "main_button";
	public const string COMMON_BUTTON = "checkboxf";
	public const string EQUIP_TANK = "equip_tank";
}
