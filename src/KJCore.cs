/*
 * Singleton that holds app-wide settings and the scene transitioner. Initialization targets 60
 * frames per second and keeps the screen from sleeping, and FadeToScene calls go straight to the
 * transitioner.
 */
using System;
using UnityEngine;

public class KJCore : KJSingleton<KJCore>
{
	private KJTransitioner _Transitioner;

	protected override void OnInitialize()
	{
		Application.targetFrameRate = 60;
		// -1 is SleepTimeout.NeverSleep.
		Screen.sleepTimeout = -1;
		KJSingleton<KJCore>.Initialize();
	}

	public KJTransitioner Transitioner
	{
		get
		{
			return _Transitioner;
		}
		set
		{
			// Renames the object and keeps it across scene loads. Assigning null throws when
			// gameObject is read.
			_Transitioner = value;
			_Transitioner.gameObject.name = "Transitioner";
			UnityEngine.Object.DontDestroyOnLoad(_Transitioner.gameObject);
		}
	}

	public void FadeToScene(int sceneId)
	{
		// The Transitioner must already be set, which KJAppStart does on its first start.
		Transitioner.FadeToScene(sceneId);
	}

	public void FadeToScene(string sceneId)
	{
		Transitioner.FadeToScene(sceneId);
	}
}
