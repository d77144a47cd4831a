/*
 * Runs the game's audio from one persistent object that is built the first time Singleton is read,
 * and holds the sound and music switches loaded from PlayerPrefs. Layered music plays on one
 * KCTrack per TrackType and advances bar by bar: ExecuteNextBar picks a successor set, gives each
 * track a random clip of its type, and reschedules itself through KJTime after the set's length.
 * Whole music clips crossfade by alternating between RenderedTrack1 and RenderedTrack2, and zone
 * ambience plays on BGAmbientTrack. Sound effects are forwarded to the KCSoundData component on
 * the same object. Update drains a fade-out list and clears the per-frame play flags in
 * KCSoundData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AlteVex : MonoBehaviour
{
	/// <summary>
	/// Tracks creates one track per value, and each track adds two AudioSources. SwitchToCombat and
	/// SwitchToAmbience balance only Ruby against Obsidian.
	/// </summary>
	public enum TrackType
	{
		Ruby,
		Topaz,
		Emerald,
		Sapphire,
		Ivory,
		Obsidian
	}

	/// <summary>
	/// When the current set can go to all sets, AutoChangeToNewSet looks up every value through
	/// SetOf, so a value with no KCSet component adds a null candidate.
	/// </summary>
	public enum SetType
	{
		Set1,
		Set2,
		Set3,
		Set4,
		Set5,
		Set6,
		Set7,
		Set8,
		Set9,
		Set10,
		Set11,
		Set12
	}

	/// <summary>
	/// Picked at random in _Initialize, then replaced on every bar by AutoChangeToNewSet.
	/// </summary>
	[HideInInspector]
	public KCSet currentSet;

	/// <summary>
	/// PlayerPrefs keys where a stored 1 means enabled and a missing key reads as enabled.
	/// </summary>
	private const string tSound = "tSound";

	private const string tMusic = "tMusic";

	private bool _IsSoundEnabled;

	private bool _IsMusicEnabled;

	/// <summary>
	/// Name of the last whole clip asked for through PlayRenderedMusic. The combat and ambience
	/// switches clear it so the same name can start again.
	/// </summary>
	public string currentRenderTrackId;

	/// <summary>
	/// Set on the first read of SoundEffectData, so GetComponent and Initialize run once even when
	/// the component is missing and the cached value stays null.
	/// </summary>
	private bool _SoundEffectDataFirstGet;

	private KCSoundData _SoundEffectData;

	private KCSet[] _Sets;

	private List<KCTrack> _Tracks;

	/// <summary>
	/// RenderedTrack1 and RenderedTrack2 alternate so that one can fade out while the other fades
	/// in.
	/// </summary>
	private KCTrack RenderedTrack1;

	private KCTrack RenderedTrack2;

	/// <summary>
	/// Whichever rendered track is current. It is null until the first read of RenderedTrack, which
	/// sets it to RenderedTrack1.
	/// </summary>
	private KCTrack _RenderedTrack;

	public KCTrack BGAmbientTrack;

	/// <summary>
	/// Music clips played whole, looked up by clip name.
	/// </summary>
	[SerializeField]
	private AudioClip[] renderedClips;

	/// <summary>
	/// Filled from renderedClips in _Initialize. Clip names must be unique, because Dictionary.Add
	/// throws on a duplicate key.
	/// </summary>
	private Dictionary<string, AudioClip> clipDictionary;

	private static AlteVex _Singleton;

	/// <summary>
	/// These static accessors create the singleton when first touched. They do not write
	/// PlayerPrefs; the Enable and Disable methods do.
	/// </summary>
	public static bool IsSoundEnabled
	{
		get
		{
			return Singleton._IsSoundEnabled;
		}
		set
		{
			Singleton._IsSoundEnabled = value;
		}
	}

	public static bool IsMusicEnabled
	{
		get
		{
			return Singleton._IsMusicEnabled;
		}
		set
		{
			Singleton._IsMusicEnabled = value;
		}
	}

	public KCSoundData SoundEffectData
	{
		get
		{
			if (!_SoundEffectDataFirstGet)
			{
				_SoundEffectDataFirstGet = true;
				_SoundEffectData = GetComponent<KCSoundData>();
				if (_SoundEffectData != null)
				{
					_SoundEffectData.Initialize();
				}
			}
			return _SoundEffectData;
		}
	}

	/// <summary>
	/// GetComponents collects every KCSet on this object. On the first read only, a set whose
	/// length is exactly 0 gets defaultSetLength, which is 25.6 seconds unless changed in the
	/// Inspector.
	/// </summary>
	public KCSet[] Sets
	{
		get
		{
			if (_Sets == null)
			{
				_Sets = GetComponents<KCSet>();
				if (_Sets != null)
				{
					foreach (KCSet set in _Sets)
					{
						if (set.lengthInSeconds == 0f)
						{
							set.lengthInSeconds = defaultSetLength;
						}
					}
				}
			}
			return _Sets;
		}
	}

	/// <summary>
	/// Built in enum order on the first read, so Tracks[0] is the Ruby track that RecalibrateTimers
	/// uses for timing.
	/// </summary>
	public List<KCTrack> Tracks
	{
		get
		{
			if (_Tracks == null)
			{
				_Tracks = new List<KCTrack>();
				foreach (TrackType type in Enum.GetValues(typeof(TrackType)))
				{
					_Tracks.Add(new KCTrack(type, gameObject));
				}
			}
			return _Tracks;
		}
	}

	/// <summary>
	/// Through this getter the first PlayRenderedMusic fades RenderedTrack1 and then switches to
	/// RenderedTrack2.
	/// </summary>
	private KCTrack RenderedTrack
	{
		get
		{
			if (_RenderedTrack == null)
			{
				_RenderedTrack = RenderedTrack1;
			}
			return _RenderedTrack;
		}
	}

	public static AlteVex Singleton
	{
		get
		{
			// First access instantiates the prefab and runs _Initialize; the prefab needs a
			// AlteVex component.
			if (_Singleton == null)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("Canary")) as GameObject;
				gameObject.name = "Canary";
				gameObject.SetActive(true);
				UnityEngine.Object.DontDestroyOnLoad(gameObject);
				_Singleton = gameObject.GetComponent<AlteVex>();
				_Singleton._Initialize();
			}
			return _Singleton;
		}
	}

	public void Initialize()
	{
	}

	/// <summary>
	/// The three extra tracks and fadeOutList must exist before Mute touches them, and Sets must be
	/// read before the first bar is scheduled.
	/// </summary>
	private void _Initialize()
	{
		// A missing key reads as 1, so sound and music default to on.
		IsMusicEnabled = PlayerPrefs.GetInt(tMusic, 1) == 1;
		IsSoundEnabled = PlayerPrefs.GetInt(tSound, 1) == 1;
		RenderedTrack1 = new KCTrack(TrackType.Emerald, gameObject);
		RenderedTrack2 = new KCTrack(TrackType.Emerald, gameObject);
		BGAmbientTrack = new KCTrack(TrackType.Emerald, gameObject);
		fadeOutList = new List<AudioSource>();
		if (Sets.Length != 0)
		{
			currentSet = NDice.TrueRandomMemberOf<KCSet>(Sets, false);
			// The first bar moves on to one of the chosen set's successors before playing, and it
			// also starts the self-rescheduling timer.
			ExecuteNextBar();
		}
		// Silences the first bar immediately, so music stays silent until StartMusic, Resume or a
		// fade raises it.
		Mute();
		// Camera.main must exist here, as it must in every call below that reads it.
		SetPosition();
		clipDictionary = new Dictionary<string, AudioClip>();
		foreach (AudioClip audioClip in renderedClips)
		{
			clipDictionary.Add(audioClip.name, audioClip);
		}
	}

	public static void SetPosition()
	{
		Singleton.transform.position = Camera.main.transform.position;
	}

	public static void SetPosition(Vector3 position)
	{
		Singleton.transform.position = position;
	}

	/// <summary>
	/// A time of 0 sets each volume directly and cancels any running fade. BGAmbientTrack is not
	/// touched.
	/// </summary>
	public static void Mute()
	{
		Singleton.Tracks.ForEach(delegate(KCTrack p)
		{
			p.SetVolumeTarget(0f, 0f);
		});
		Singleton.RenderedTrack1.SetVolumeTarget(0f, 0f);
		Singleton.RenderedTrack2.SetVolumeTarget(0f, 0f);
	}

	/// <summary>
	/// The layered tracks and RenderedTrack2 rise over one second and RenderedTrack1 jumps to full
	/// at once, whichever of the two is current. IsMusicEnabled is not checked.
	/// </summary>
	public static void Resume()
	{
		Singleton.Tracks.ForEach(delegate(KCTrack p)
		{
			p.SetVolumeTarget(1f, 1f);
		});
		Singleton.RenderedTrack1.SetVolumeTarget(1f, 0f);
		Singleton.RenderedTrack2.SetVolumeTarget(1f, 1f);
	}

	/// <summary>
	/// These overloads play at the main camera unless given a position. PlaySoundGameClips matches
	/// a GameClips name, while the other two use named KCSoundEffectClip entries.
	/// </summary>
	public static AudioSource PlaySoundGameClips(string soundEffect, bool randomPitch = false, float volume = 1f)
	{
		return Singleton._PlaySoundEffect(soundEffect, Camera.main.transform.position, randomPitch, volume);
	}

	public static AudioSource PlaySoundEffectStep(string soundEffect, bool randomPitch = false)
	{
		return Singleton._PlaySoundEffectID(soundEffect, Camera.main.transform.position, randomPitch);
	}

	public static AudioSource PlaySoundEffect(string soundEffect, bool randomPitch = false, bool isAutoReset = true, float volume = 1f)
	{
		return Singleton._PlaySoundEffectID(soundEffect, Camera.main.transform.position, randomPitch, isAutoReset, volume);
	}

	public static AudioSource PlaySoundClips(string soundEffect, bool randomPitch = false)
	{
		return Singleton._PlaySoundEffectClips(soundEffect, Camera.main.transform.position, randomPitch);
	}

	public static AudioSource PlaySoundGameClips(string soundEffect, Vector2 position, bool randomPitch = false)
	{
		return Singleton._PlaySoundEffect(soundEffect, position, randomPitch);
	}

	/// <summary>
	/// Play from individual sound clips, looked up by clip name.
	/// </summary>
	/// <param name="soundEffect">Sound effect clip name</param>
	/// <param name="position">position to play the sound</param>
	/// <param name="randomPitch">It changes the pitch randomly, or sets to the default</param>
	/// <param name="volume">Volume of the sound</param>
	/// <returns>The AudioSource of the sound</returns>
	public AudioSource _PlaySoundEffect(string soundEffect, Vector2 position, bool randomPitch = false, float volume = 1f)
	{
		// Returns null while sound is off, so callers must null-check the source.
		if (!IsSoundEnabled)
		{
			return null;
		}
		return SoundEffectData.PlaySound(soundEffect, position, randomPitch, volume);
	}

	/// <summary>
	/// Can also return null when this name has already played since the last Update.
	/// </summary>
	public AudioSource _PlaySoundEffectID(string soundEffect, Vector2 position, bool randomPitch = false, bool isAutoReset = true, float volume = 1f)
	{
		if (!IsSoundEnabled)
		{
			return null;
		}
		return SoundEffectData.PlaySoundById(soundEffect, position, randomPitch, isAutoReset, volume);
	}

	/// <summary>
	/// Restarts the named entry at its first clip and also sends the next effect of any name to the
	/// first pooled source.
	/// </summary>
	public void ResetSoundEffectIndex(string name)
	{
		SoundEffectData.ResetIndexSoundEffect(name);
	}

	/// <summary>
	/// Same path as _PlaySoundEffectID but always at volume 1.
	/// </summary>
	public AudioSource _PlaySoundEffectClips(string soundEffect, Vector2 position, bool randomPitch = false, bool isAutoReset = true)
	{
		if (!IsSoundEnabled)
		{
			return null;
		}
		return SoundEffectData.PlaySoundById(soundEffect, position, randomPitch, isAutoReset);
	}

	/// <summary>
	/// Update lowers the queued source's volume by 1 per second, so a source at full volume takes
	/// one second to reach 0. Nothing is queued while sound is off.
	/// </summary>
	public static void FadeAudioOut(AudioSource audioSource)
	{
		if (IsSoundEnabled)
		{
			Singleton.fadeOutList.Add(audioSource);
		}
	}

	/// <summary>
	/// Fades only the layered tracks, over five seconds, and does not check IsMusicEnabled.
	/// </summary>
	public static void StartMusic()
	{
		Singleton.Tracks.ForEach(delegate(KCTrack p)
		{
			p.SetVolumeTarget(1f, 5f);
		});
	}

	public static void StopMusic()
	{
		Singleton.Tracks.ForEach(delegate(KCTrack p)
		{
			p.SetVolumeTarget(0f, 5f);
		});
	}

	/// <summary>
	/// Set to a more aggro setting.
	/// </summary>
	public void SwitchToCombat()
	{
		if (IsMusicEnabled)
		{
			// Ruby settles at 0.3 and Obsidian at full over 20 seconds, while the whole-clip and
			// ambient tracks drop out in 3 seconds.
			TrackOf(TrackType.Ruby).SetVolumeTarget(0.3f, 20f);
			TrackOf(TrackType.Obsidian).SetVolumeTarget(1f, 20f);
			RenderedTrack1.SetVolumeTarget(0f, 3f);
			RenderedTrack2.SetVolumeTarget(0f, 3f);
			BGAmbientTrack.SetVolumeTarget(0f, 3f);
			// With the id cleared, a later PlayRenderedMusic or PlayMapMusic restarts a clip even
			// if it was the last one.
			currentRenderTrackId = string.Empty;
		}
	}

	/// <summary>
	/// Set to peace and ambience.
	/// </summary>
	public void SwitchToAmbience()
	{
		if (IsMusicEnabled)
		{
			TrackOf(TrackType.Ruby).SetVolumeTarget(1f, 8f);
			TrackOf(TrackType.Obsidian).SetVolumeTarget(0f, 8f);
			RenderedTrack1.SetVolumeTarget(0f, 3f);
			RenderedTrack2.SetVolumeTarget(0f, 3f);
			BGAmbientTrack.SetVolumeTarget(0f, 3f);
			currentRenderTrackId = string.Empty;
		}
	}

	/// <summary>
	/// These names must be keys in clipDictionary for map music to be heard.
	/// </summary>
	private string[] mapMusics = new string[2] { "Overworld1", "Overworld2" };

	/// <summary>
	/// Plays the map music.
	/// </summary>
	public void PlayMapMusic()
	{
		// If either map clip is already the current rendered one nothing changes. Otherwise
		// NDice.RegularRange picks one for PlayRenderedMusic, which does the IsMusicEnabled check.
		bool isMapMusicPlaying = false;
		foreach (string mapMusic in mapMusics)
		{
			if (mapMusic == Singleton.currentRenderTrackId)
			{
				isMapMusicPlaying = true;
			}
		}
		if (!isMapMusicPlaying)
		{
			PlayRenderedMusic(mapMusics[NDice.RegularRange(0, mapMusics.Length)]);
		}
	}

	/// <summary>
	/// -1 means no zone music is set. StopBGMusic restores it.
	/// </summary>
	private int bgMusicId = -1;

	/// <summary>
	/// Plays the BG music.
	/// </summary>
	public void PlayBGMusic(int zoneID)
	{
		// A repeat call for the same zone does nothing. For zone 3 the key is "BG_Z3", and the id
		// is stored even without such a clip, so later calls for that zone are ignored.
		if (IsMusicEnabled && zoneID != bgMusicId)
		{
			bgMusicId = zoneID;
			string clipName = "BG_Z" + zoneID;
			if (Singleton.clipDictionary.ContainsKey(clipName))
			{
				Debug.Log("Play " + clipName);
				Singleton.BGAmbientTrack.SetAndPlayClip(Singleton.clipDictionary[clipName], true);
			}
		}
	}

	/// <summary>
	/// Plays the BG music.
	/// </summary>
	public void PlayBGMusic(string ambientName)
	{
		// Unlike the zone overload, this one starts the clip again on every call and leaves
		// bgMusicId unchanged.
		print("IsMusicEnabled " + IsMusicEnabled);
		if (IsMusicEnabled)
		{
			if (Singleton.clipDictionary.ContainsKey(ambientName))
			{
				Debug.Log("PlayBGMusic" + ambientName);
				Singleton.BGAmbientTrack.SetAndPlayClip(Singleton.clipDictionary[ambientName], true);
			}
		}
	}

	/// <summary>
	/// Stops the BG music.
	/// </summary>
	public void StopBGMusic()
	{
		Singleton.BGAmbientTrack.StopAll();
		bgMusicId = -1;
	}

	/// <summary>
	/// Play music from a clip
	/// </summary>
	public static void PlayRenderedMusic(string trackName)
	{
		// Fades out and fades in over three seconds each.
		PlayRenderedMusic(trackName, 3f, 3f);
	}

	/// <summary>
	/// Play music from a clip
	/// </summary>
	public static void PlayRenderedMusic(string trackName, float fadeOut)
	{
		// A fadeIn of 0 makes FadeIn set full volume at once.
		PlayRenderedMusic(trackName, 0f, fadeOut);
	}

	/// <summary>
	/// Play music from a clip
	/// </summary>
	public static void PlayRenderedMusic(string trackName, float fadeIn, float fadeOut)
	{
		// Every call fades the layered tracks out over five seconds, even for the current clip.
		// For a new name, the old track fades and stops, the other track becomes current and is
		// stopped, and a known name plays looping with a fade in. The id is stored even for an
		// unknown name.
		if (IsMusicEnabled)
		{
			StopMusic();
			if (Singleton.currentRenderTrackId != trackName)
			{
				// This must run before SwitchRenderedTrack so the fade applies to the outgoing
				// track.
				Singleton.RenderedTrack.FadeOut(fadeOut);
				Singleton.SwitchRenderedTrack();
				Singleton.RenderedTrack.StopAll();
				if (Singleton.clipDictionary.ContainsKey(trackName))
				{
					Singleton.RenderedTrack.SetAndPlayClip(Singleton.clipDictionary[trackName], true);
					Singleton.RenderedTrack.FadeIn(fadeIn);
				}
				Singleton.currentRenderTrackId = trackName;
			}
		}
	}

	/// <summary>
	/// Saves the setting and applies it at once. Sources already playing are not stopped.
	/// </summary>
	public static void DisableSoundEffects()
	{
		PlayerPrefs.SetInt(tSound, 0);
		PlayerPrefs.Save();
		IsSoundEnabled = false;
	}

	public static void EnableSoundEffects()
	{
		PlayerPrefs.SetInt(tSound, 1);
		PlayerPrefs.Save();
		IsSoundEnabled = true;
	}

	/// <summary>
	/// Turns off the music...
	/// </summary>
	public static void DisableMusic()
	{
		PlayerPrefs.SetInt(tMusic, 0);
		PlayerPrefs.Save();
		// Mute and StopBGMusic run before the flag clears. Layered tracks keep advancing bars
		// while silent.
		Mute();
		Singleton.StopBGMusic();
		IsMusicEnabled = false;
	}

	/// <summary>
	/// Turns on the music...
	/// </summary>
	public static void EnableMusic()
	{
		PlayerPrefs.SetInt(tMusic, 1);
		PlayerPrefs.Save();
		// Fades only the layered tracks back in. Rendered and ambient music are not restarted.
		StartMusic();
		IsMusicEnabled = true;
	}

	public float defaultSetLength = 25.6f;

	/// <summary>
	/// _Initialize replaces this list.
	/// </summary>
	private List<AudioSource> fadeOutList = new List<AudioSource>();

	private void Update()
	{
		if (fadeOutList.Count > 0)
		{
			// Walking backwards lets RemoveAt drop entries without skipping the next one.
			for (int i = fadeOutList.Count - 1; i > -1; i--)
			{
				AudioSource audioSource = fadeOutList[i];
				audioSource.volume -= Time.deltaTime * 1f;
				if (audioSource.volume <= 0f)
				{
					audioSource.volume = 0f;
					fadeOutList.RemoveAt(i);
				}
			}
		}
		// The implicit bool test also triggers the lazy setup of SoundEffectData. Clearing the
		// flags every frame lets each named effect play at most once per frame.
		if (SoundEffectData)
		{
			SoundEffectData.ResetPlayStatus();
		}
	}

	private void SwitchRenderedTrack()
	{
		_RenderedTrack = _RenderedTrack == RenderedTrack1 ? RenderedTrack2 : RenderedTrack1;
	}

	/// <summary>
	/// Schedules a bar for when the current set would end, timed by the Ruby track's current
	/// source. Example: a 25.6-second set at a playback time of 10 seconds schedules a bar in 15.6
	/// seconds. The timer already set by ExecuteNextBar is not removed.
	/// </summary>
	public void RecalibrateTimers()
	{
		float timeLeft = currentSet.lengthInSeconds - Tracks[0].CurrentAudioSource.time;
		if (timeLeft > 0f)
		{
			KJTime.Add(KJTime.TimeSpaceType.System, ExecuteNextBar, timeLeft);
		}
	}

	/// <summary>
	/// Each track switches to its other AudioSource, so this call does not stop the previous bar's
	/// clip. A track with no clip for its type keeps its old clip.
	/// </summary>
	private void ExecuteNextBar()
	{
		AutoChangeToNewSet();
		foreach (KCTrack track in Tracks)
		{
			KCSet.KCMiniClip miniClip = currentSet.RandomClipForTrack(track.type);
			if (miniClip != null)
			{
				track.SetAndPlayClip(miniClip.audioClip);
			}
		}
		KJTime.Add(KJTime.TimeSpaceType.System, ExecuteNextBar, currentSet.lengthInSeconds);
	}

	private void AutoChangeToNewSet()
	{
		// Candidates come from every SetType or from setsToGoTo, and they keep nulls where SetOf
		// finds no set.
		List<KCSet> list = new List<KCSet>();
		if (currentSet.canGoToAllSets)
		{
			foreach (SetType setType in Enum.GetValues(typeof(SetType)))
			{
				list.Add(SetOf(setType));
			}
		}
		else
		{
			foreach (SetType type in currentSet.setsToGoTo)
			{
				list.Add(SetOf(type));
			}
		}
		currentSet = NDice.TrueRandomMemberOf<KCSet>(list, false);
	}

	/// <summary>
	/// Linear search that returns the first set of the type, or null.
	/// </summary>
	public KCSet SetOf(SetType type)
	{
		foreach (KCSet set in Sets)
		{
			if (set.type == type)
			{
				return set;
			}
		}
		return null;
	}

	/// <summary>
	/// Linear search that returns the first track of the type, or null.
	/// </summary>
	public KCTrack TrackOf(TrackType type)
	{
		foreach (KCTrack track in Tracks)
		{
			if (track.type == type)
			{
				return track;
			}
		}
		return null;
	}
}
