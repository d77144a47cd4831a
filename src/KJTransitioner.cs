using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Covers the screen, switches scene and uncovers once every added loader is done. The cover is the
/// CanvasGroup's alpha; without one the fades are only timed states.
/// </summary>
public class KJTransitioner : MonoBehaviour
{
	// Out: the screen is covered; In: it is clear.
	public enum FadeType
	{
		In,
		FadingOut,
		Out,
		FadingIn
	}

	public FadeType fadeState = FadeType.In;

	public CanvasGroup cover;

	public float fadeTime = 0.3f;

	private readonly List<KJLoader> loaders = new List<KJLoader>();

	private float alpha;

	private bool switched;

	private int sceneIndex;

	private string sceneName;

	public void FadeToScene(int sceneId)
	{
		sceneIndex = sceneId;
		sceneName = null;
		fadeState = FadeType.FadingOut;
	}

	public void FadeToScene(string sceneId)
	{
		sceneName = sceneId;
		fadeState = FadeType.FadingOut;
	}

	public void SetToOut()
	{
		fadeState = FadeType.Out;
		SetAlpha(1f);
	}

	public void OnSceneSwitched()
	{
		switched = true;
	}

	public void AddLoader(KJLoader loader)
	{
		loaders.Add(loader);
	}

	private void Update()
	{
		float step = Time.unscaledDeltaTime / fadeTime;
		if (fadeState == FadeType.FadingOut)
		{
			SetAlpha(alpha + step);
			if (alpha >= 1f)
			{
				fadeState = FadeType.Out;
				if (sceneName != null)
				{
					SceneManager.LoadScene(sceneName);
				}
				else
				{
					SceneManager.LoadScene(sceneIndex);
				}
				OnSceneSwitched();
			}
		}
		else if (fadeState == FadeType.Out && switched && loaders.TrueForAll(loader => loader.IsDone))
		{
			switched = false;
			loaders.Clear();
			fadeState = FadeType.FadingIn;
		}
		else if (fadeState == FadeType.FadingIn)
		{
			SetAlpha(alpha - step);
			if (alpha <= 0f)
			{
				fadeState = FadeType.In;
			}
		}
	}

	private void SetAlpha(float value)
	{
		alpha = Mathf.Clamp01(value);
		if (cover != null)
		{
			cover.alpha = alpha;
		}
	}
}
