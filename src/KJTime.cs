using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Timers run each frame by a hidden object kept across scenes. System entries run on unscaled time,
/// Game entries on the game's (scaled) time.
/// </summary>
public static class KJTime
{
	public enum TimeSpaceType
	{
		Game,
		System
	}

	private class Entry
	{
		public TimeSpaceType type;
		public KJ.VoidDelegate callback;
		public float delay;
		public float time;
		// Runs left; below zero runs every frame until removed.
		public int count;
		public bool removed;
	}

	private class Driver : MonoBehaviour
	{
		private void Update()
		{
			Tick();
		}
	}

	private static readonly List<Entry> entries = new List<Entry>();

	private static Driver driver;

	/// <summary>Runs the callback every frame until removed; a pending entry of the same callback is replaced.</summary>
	public static void Add(TimeSpaceType type, KJ.VoidDelegate callback)
	{
		Put(new Entry { type = type, callback = callback, count = -1 });
	}

	/// <summary>
	/// Runs the callback count times, one every delay seconds, the first after delay; a pending entry of
	/// the same callback (an equal delegate) is replaced.
	/// </summary>
	public static void Add(KJ.VoidDelegate callback, float delay, int count = 1)
	{
		Add(TimeSpaceType.Game, callback, delay, count);
	}

	public static void Add(TimeSpaceType type, KJ.VoidDelegate callback, float delay, int count = 1)
	{
		if (count > 0)
		{
			Put(new Entry { type = type, callback = callback, delay = delay, count = count });
		}
	}

	private static void Put(Entry entry)
	{
		if (driver == null)
		{
			// Missing only at first use or after every object was destroyed: old timers go with it.
			entries.Clear();
			GameObject gameObject = new GameObject("KJTime");
			Object.DontDestroyOnLoad(gameObject);
			driver = gameObject.AddComponent<Driver>();
		}
		Remove(entry.callback);
		entries.Add(entry);
	}

	public static void Remove(KJ.VoidDelegate callback)
	{
		for (int i = entries.Count - 1; i >= 0; i--)
		{
			if (entries[i].callback == callback)
			{
				entries[i].removed = true;
				entries.RemoveAt(i);
			}
		}
	}

	/// <summary>Drops the game-time entries; System ones (the toolkit's own) run on.</summary>
	public static void RemoveAll()
	{
		for (int i = entries.Count - 1; i >= 0; i--)
		{
			if (entries[i].type == TimeSpaceType.Game)
			{
				entries[i].removed = true;
				entries.RemoveAt(i);
			}
		}
	}

	private static void Tick()
	{
		// A copy, so callbacks may add or remove entries; new ones start on the next frame.
		Entry[] current = entries.ToArray();
		foreach (Entry entry in current)
		{
			if (entry.removed)
			{
				continue;
			}
			entry.time += (entry.type == TimeSpaceType.System) ? Time.unscaledDeltaTime : Time.deltaTime;
			if (entry.time < entry.delay)
			{
				continue;
			}
			entry.time -= entry.delay;
			if (entry.count > 0 && --entry.count == 0)
			{
				entry.removed = true;
				entries.Remove(entry);
			}
			entry.callback();
		}
	}
}
