using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps inactive copies of prefabs, made by loaders behind a covered screen.
/// </summary>
public class KJPool : KJSingleton<KJPool>
{
	[Serializable]
	public class PoolEntry
	{
		public GameObject prefab;
		public int count;
	}

	private readonly List<GameObject> pooled = new List<GameObject>();

	public void Clear()
	{
		foreach (GameObject copy in pooled)
		{
			if (copy != null)
			{
				UnityEngine.Object.Destroy(copy);
			}
		}
		pooled.Clear();
	}

	public KJLoader AddPoolList(PoolEntry entry)
	{
		if (entry == null || entry.prefab == null || entry.count <= 0)
		{
			return null;
		}
		return new KJLoader(entry, pooled);
	}
}

/// <summary>
/// Makes an entry's copies, one each frame once started.
/// </summary>
public class KJLoader
{
	private readonly KJPool.PoolEntry entry;
	private readonly List<GameObject> pooled;
	private int made;

	public KJLoader(KJPool.PoolEntry entry, List<GameObject> pooled)
	{
		this.entry = entry;
		this.pooled = pooled;
	}

	public bool IsDone
	{
		get
		{
			return made >= entry.count;
		}
	}

	public void Start()
	{
		KJTime.Add(KJTime.TimeSpaceType.System, LoadOne);
	}

	private void LoadOne()
	{
		GameObject copy = UnityEngine.Object.Instantiate(entry.prefab);
		copy.SetActive(false);
		pooled.Add(copy);
		made++;
		if (IsDone)
		{
			KJTime.Remove(LoadOne);
		}
	}
}
