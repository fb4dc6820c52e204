// Own code (the maker's missing framework): music and sound effects. Clips are read from
// Resources at "AUDIO/<name>"; the names are those of ResConfig's AUDIO_* constants. Whether music
// and effects play is kept in PlayerPrefs.
using UnityEngine;
using JZWLEngine;

public class Audio : MonoBehaviour
{
	public delegate void AudioChangeEventHandler();
	/// <summary>Raised when music or effects are turned on or off.</summary>
	public event AudioChangeEventHandler audioChange;

	private const string MUSIC_KEY = "music_active";
	private const string SFX_KEY = "Audio_sfxActive";

	/// <summary>Plays the background music.</summary>
	public AudioSource speaker;
	/// <summary>Plays the sound effects.</summary>
	public AudioSource speaker1;
	/// <summary>Plays a battle's own music over the background music.</summary>
	public AudioSource speaker3;

	private static Audio _instance = null;
	/// <summary>The one Audio object, made when first asked for; null while quitting.</summary>
	public static Audio Instance
	{
		get
		{
			if (_instance == null && !JZWLBaseEngine.isQuitting)
			{
				new GameObject("Audio").AddComponent<Audio>();
			}
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);
		speaker = gameObject.AddComponent<AudioSource>();
		speaker.loop = true;
		speaker1 = gameObject.AddComponent<AudioSource>();
		speaker3 = gameObject.AddComponent<AudioSource>();
		_ApplyActive();
	}

	#region settings
	public static bool musicActive
	{
		get { return PlayerPrefs.GetInt(MUSIC_KEY, 1) == 1; }
		set { PlayerPrefs.SetInt(MUSIC_KEY, value ? 1 : 0); _Changed(); }
	}

	public static bool sfxActive
	{
		get { return PlayerPrefs.GetInt(SFX_KEY, 1) == 1; }
		set { PlayerPrefs.SetInt(SFX_KEY, value ? 1 : 0); _Changed(); }
	}

	private static void _Changed()
	{
		Audio audio = Instance;
		if (audio != null)
		{
			audio._ApplyActive();
			if (audio.audioChange != null)
			{
				audio.audioChange();
			}
		}
	}

	private void _ApplyActive()
	{
		speaker.mute = !musicActive;
		speaker3.mute = !musicActive;
		speaker1.mute = !sfxActive;
	}
	#endregion

	#region effects
	public static void PlayClickOk()
	{
		PlayClip("Cancle");
	}

	public static void PlayClickCancle()
	{
		PlayClip("Cancle");
	}

	public static void PlayClickClose()
	{
		PlayClip("Close");
	}

	public static void PlayClickReturn()
	{
		PlayClip("Return");
	}

	public static void PlayClip(string name)
	{
		PlayClip(_Clip(name));
	}

	public static void PlayClip(AudioClip clip)
	{
		Audio audio = Instance;
		if (audio != null && clip != null && sfxActive)
		{
			audio.speaker1.clip = clip;
			audio.speaker1.Play();
		}
	}
	#endregion

	#region music
	public static void PlayBGM()
	{
		_PlayMusic("BGM", true);
	}

	public static void PlayFightBGM()
	{
		_PlayMusic("FightBGM", true);
	}

	/// <summary>Plays a piece once in place of the music, as the cheer at a battle's end.</summary>
	public static void Play(string name)
	{
		_PlayMusic(name, false);
	}

	public static void StopMusic()
	{
		if (Instance != null)
		{
			Instance.speaker.Stop();
		}
	}

	public static void PlaySpeakerThree(string name, bool loop)
	{
		Audio audio = Instance;
		if (audio != null)
		{
			audio.speaker3.clip = _Clip(name);
			audio.speaker3.loop = loop;
			audio.speaker3.Play();
		}
	}

	public static void StopThree()
	{
		if (Instance != null)
		{
			Instance.speaker3.Stop();
		}
	}

	private static void _PlayMusic(string name, bool loop)
	{
		Audio audio = Instance;
		if (audio != null)
		{
			audio.speaker.clip = _Clip(name);
			audio.speaker.loop = loop;
			audio.speaker.Play();
		}
	}
	#endregion

	private static AudioClip _Clip(string name)
	{
		return Resources.Load("AUDIO/" + name, typeof(AudioClip)) as AudioClip;
	}
}
