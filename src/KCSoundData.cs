/*
 * Plays short sound effects through a ring of 35 AudioSource children built by Initialize, which
 * must run before any play or reset. Each play takes the next source and wraps to the first, so a
 * 36th play cuts off whatever the first source is still playing. PlaySound finds a clip by name in
 * GameClips. PlaySoundById uses a named KCSoundEffectClip that steps through its clips and refuses
 * a second play until ResetPlayStatus clears its flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class KCSoundData : MonoBehaviour
{
	/// <summary>
	/// currentIndex is the next clip of audioClip to play. hasBeenPlayed blocks repeats until
	/// ResetPlayStatus.
	/// </summary>
	[Serializable]
	public class KCSoundEffectClip
	{
		public string name;

		public AudioClip[] audioClip;

		[HideInInspector]
		public int currentIndex;

		[HideInInspector]
		public bool hasBeenPlayed;
	}

	public KCSoundEffectClip[] clips;

	public AudioClip[] GameClips;

	private Dictionary<string, KCSoundEffectClip> soundDictionary = null;

	private AudioSource[] audioSources;

	private int currentSourceIndex;

	public void Initialize()
	{
		soundDictionary = new Dictionary<string, KCSoundEffectClip>();
		foreach (KCSoundEffectClip effectClip in clips)
		{
			// A duplicate name throws from Dictionary.Add.
			soundDictionary.Add(effectClip.name, effectClip);
		}
		int sourceCount = 35;
		audioSources = new AudioSource[sourceCount];
		for (int j = 0; j < sourceCount; j++)
		{
			GameObject obj = new GameObject("Sound Effect Source " + j);
			audioSources[j] = obj.AddComponent<AudioSource>();
			obj.transform.parent = transform;
			// No Doppler, a half 3D blend, and a linear fall to silence at 800 units.
			audioSources[j].dopplerLevel = 0f;
			audioSources[j].maxDistance = 800f;
			audioSources[j].spatialBlend = 0.5f;
			audioSources[j].rolloffMode = AudioRolloffMode.Linear;
		}
	}

	private AudioSource CurrentAudioSource
	{
		get
		{
			return audioSources[currentSourceIndex];
		}
	}

	public AudioSource PlaySound(string soundName, Vector2 position, bool randomPitch = false, float volume = 1f)
	{
		AudioClip audioClip = new AudioClip();
		foreach (AudioClip gameClip in GameClips)
		{
			if (gameClip.name == soundName)
			{
				audioClip = gameClip;
				break;
			}
		}
		AudioSource currentAudioSource = CurrentAudioSource;
		currentAudioSource.volume = volume;
		currentAudioSource.clip = audioClip;
		if (randomPitch)
		{
			// Random.value lies between 0 and 1, so the pitch lies between 0.75 and 1.25.
			currentAudioSource.pitch = UnityEngine.Random.value * 0.5f + 0.75f;
		}
		else
		{
			currentAudioSource.pitch = 1f;
		}
		currentAudioSource.Play();
		// Taking z from the main camera puts 2D positions in the camera's plane.
		currentAudioSource.transform.position = new Vector3(position.x, position.y, Camera.main.transform.position.z);
		if (++currentSourceIndex == audioSources.Length)
		{
			currentSourceIndex = 0;
		}
		return currentAudioSource;
	}

	public AudioSource PlaySoundById(string soundName, Vector2 position, bool randomPitch = false, bool isAutoReset = true, float volume = 1f)
	{
		// An unknown name throws KeyNotFoundException.
		KCSoundEffectClip effectClip = soundDictionary[soundName];
		if (effectClip.hasBeenPlayed)
		{
			return null;
		}
		effectClip.hasBeenPlayed = true;
		AudioSource currentAudioSource = CurrentAudioSource;
		currentAudioSource.volume = volume;
		currentAudioSource.clip = effectClip.audioClip[effectClip.currentIndex];
		if (randomPitch)
		{
			currentAudioSource.pitch = UnityEngine.Random.value * 0.5f + 0.75f;
		}
		else
		{
			currentAudioSource.pitch = 1f;
		}
		currentAudioSource.Play();
		currentAudioSource.transform.position = new Vector3(position.x, position.y, Camera.main.transform.position.z);
		// With three clips, plays go 0,1,2,0 when isAutoReset is true and 0,1,2,2 when it is
		// false.
		if (++effectClip.currentIndex == effectClip.audioClip.Length)
		{
			if (!isAutoReset)
			{
				effectClip.currentIndex = effectClip.audioClip.Length - 1;
			}
			else
			{
				effectClip.currentIndex = 0;
			}
		}
		if (++currentSourceIndex == audioSources.Length)
		{
			currentSourceIndex = 0;
		}
		return currentAudioSource;
	}

	public void ResetIndexSoundEffect(string soundName)
	{
		soundDictionary[soundName].currentIndex = 0;
		currentSourceIndex = 0;
	}

	public void ResetPlayStatus()
	{
		foreach (KCSoundEffectClip effectClip in clips)
		{
			effectClip.hasBeenPlayed = false;
		}
	}
}
