/*
 * Treats two AudioSources added to a shared GameObject as one music channel. Each new clip goes to
 * the source that is not current, so a clip change never stops the source that just played. Volume
 * and Pan clamp and apply to both sources. SetVolumeTarget registers RunVolumeChange with KJTime
 * to step the volume, and EndVolumeChange to land on the target, run the callback and unregister
 * the stepping.
 */
using UnityEngine;

public class KCTrack
{
	public AlteVex.TrackType type;

	private float volumeTarget;

	private float volumeChangePerSecond;

	private KJ.VoidDelegate onChangeComplete;

	private float _Volume = 1f;

	private float _Pan;

	private AudioSource audioSource1;

	private AudioSource audioSource2;

	private AudioSource _currentAudioSource;

	public KCTrack(AlteVex.TrackType type, GameObject gameObject)
	{
		this.type = type;
		audioSource1 = gameObject.AddComponent<AudioSource>();
		audioSource2 = gameObject.AddComponent<AudioSource>();
	}

	public AudioSource CurrentAudioSource
	{
		get
		{
			// Returns audioSource1 until a clip is set. SwitchAudioSource on the null field picks
			// audioSource2, so the first SetClip uses audioSource2.
			if (_currentAudioSource == null)
			{
				_currentAudioSource = audioSource1;
			}
			return _currentAudioSource;
		}
	}

	public float Volume
	{
		get
		{
			return _Volume;
		}
		set
		{
			_Volume = value;
			// Setting 1.3 stores 1, and setting -0.2 stores 0.
			if (_Volume > 1f)
			{
				_Volume = 1f;
			}
			if (_Volume < 0f)
			{
				_Volume = 0f;
			}
			audioSource1.volume = _Volume;
			audioSource2.volume = _Volume;
		}
	}

	public float Pan
	{
		get
		{
			return _Pan;
		}
		set
		{
			_Pan = value;
			// Clamped to the stereo range of -1 to 1.
			if (_Pan > 1f)
			{
				_Pan = 1f;
			}
			if (_Pan < -1f)
			{
				_Pan = -1f;
			}
			audioSource1.panStereo = _Pan;
			audioSource2.panStereo = _Pan;
		}
	}

	public void SetAndPlayClip(AudioClip audioClip, bool loop = false, float delay = 0f)
	{
		SetClip(audioClip, loop);
		// A null clip leaves the newly selected source stopped. The delay is in seconds.
		if (CurrentAudioSource.clip != null)
		{
			if (delay == 0f)
			{
				CurrentAudioSource.Play();
			}
			else
			{
				CurrentAudioSource.PlayDelayed(delay);
			}
		}
	}

	public void SetClip(AudioClip audioClip, bool loop = false)
	{
		SwitchAudioSource();
		CurrentAudioSource.Stop();
		CurrentAudioSource.loop = loop;
		CurrentAudioSource.clip = audioClip;
	}

	public void Play()
	{
		if (CurrentAudioSource.clip != null)
		{
			CurrentAudioSource.Play();
		}
	}

	public void FadeIn(float time, float startVolume = 0f)
	{
		Volume = startVolume;
		SetVolumeTarget(1f, time);
	}

	public void FadeOut(float time = 3f)
	{
		// Both sources stop once the fade ends.
		SetVolumeTarget(0f, time, StopAll);
	}

	public void StopAll()
	{
		audioSource1.Stop();
		audioSource2.Stop();
	}

	private void SwitchAudioSource()
	{
		_currentAudioSource = _currentAudioSource == audioSource2 ? audioSource1 : audioSource2;
	}

	private void RunVolumeChange()
	{
		Volume = Volume + volumeChangePerSecond * Time.deltaTime;
	}

	private void EndVolumeChange()
	{
		Volume = volumeTarget;
		if (onChangeComplete != null)
		{
			onChangeComplete();
		}
		KJTime.Remove(RunVolumeChange);
	}

	/// <summary>
	/// Each call replaces the target and the callback, which drops any callback pending from an
	/// earlier fade. Example: going from 1 to 0 over 5 seconds steps -0.2 per second, and
	/// EndVolumeChange lands exactly on 0 after 5 seconds.
	/// </summary>
	public void SetVolumeTarget(float volumeTarget, float timeToChange = 5f, KJ.VoidDelegate onChangeComplete = null)
	{
		this.volumeTarget = volumeTarget;
		this.onChangeComplete = onChangeComplete;
		// With a time of 0 the stored callback is never run.
		if (timeToChange == 0f)
		{
			Volume = volumeTarget;
			KJTime.Remove(RunVolumeChange);
			KJTime.Remove(EndVolumeChange);
			return;
		}
		volumeChangePerSecond = (volumeTarget - Volume) / timeToChange;
		KJTime.Add(KJTime.TimeSpaceType.System, RunVolumeChange);
		KJTime.Add(KJTime.TimeSpaceType.System, EndVolumeChange, timeToChange, 1);
	}
}
