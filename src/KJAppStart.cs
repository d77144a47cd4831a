/*
 * Boots core services when a scene starts. On the first start only, it initializes KJCore and
 * KJDebug with the serialized debug settings and creates the transitioner from the prefab or the
 * KJTransitioner resource. On every start it rebuilds the pool from poolObjects, hands each
 * returned loader to the transitioner and starts it. If any loader started, it sets the
 * transitioner to Out and signals a scene switch.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class KJAppStart : MonoBehaviour
{
	[SerializeField]
	private bool debugMode;

	[SerializeField]
	private KJDebug.DebugProfile debugProfile;

	[SerializeField]
	private KJTransitioner transitionerPrefab;

	[SerializeField]
	private Transform uiParticleParent;

	public KJPool.PoolEntry[] poolObjects;

	private void Start()
	{
		// Later scenes that contain this component skip the one-time setup.
		if (!KJSingleton<KJCore>.HasBeenInitialized)
		{
			KJSingleton<KJCore>.Initialize();
			KJDebug.IsActive = debugMode;
			KJSingleton<KJDebug>.Singleton.debugProfile = debugProfile;
			KJSingleton<KJDebug>.Initialize();
			GameObject original;
			if (transitionerPrefab != null)
			{
				original = transitionerPrefab.gameObject;
			}
			else
			{
				// Used when no prefab is assigned in the Inspector.
				original = Resources.Load("KJTransitioner") as GameObject;
			}
			KJSingleton<KJCore>.Singleton.Transitioner = UnityEngine.Object.Instantiate(original).GetComponent<KJTransitioner>();
			IniScreenShot();
		}
		SetParticleParent();
		InitializePool();
	}

	private void IniScreenShot()
	{
	}

	private void InitializePool()
	{
		KJSingleton<KJPool>.Singleton.Clear();
		int started = 0;
		for (int i = 0; i < poolObjects.Length; i++)
		{
			// Only the non-null loaders that AddPoolList returns are registered, started and
			// counted.
			KJLoader loader = KJSingleton<KJPool>.Singleton.AddPoolList(poolObjects[i]);
			if (loader != null)
			{
				KJSingleton<KJCore>.Singleton.Transitioner.AddLoader(loader);
				loader.Start();
				started++;
			}
		}
		// Skipped when nothing started or when the transitioner is already in the Out state.
		if (started > 0 && KJSingleton<KJCore>.Singleton.Transitioner.fadeState != KJTransitioner.FadeType.Out)
		{
			KJSingleton<KJCore>.Singleton.Transitioner.SetToOut();
			KJSingleton<KJCore>.Singleton.Transitioner.OnSceneSwitched();
		}
	}

	private void SetParticleParent()
	{
		if (uiParticleParent)
		{
		}
	}
}
