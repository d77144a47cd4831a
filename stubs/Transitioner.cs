// Stand-in for the scene-transition asset (Transitioner): covers the screen, after transitionTime seconds
// of unscaled time changes scene, and uncovers. There is nothing to draw, so each step is only logged.
// Keep it on a root object: the first one stays across scenes.
using UnityEngine;
using UnityEngine.SceneManagement;

public class Transitioner : MonoBehaviour
{
	public static Transitioner Instance;
	public float transitionTime = 0.5f;

	void Awake()
	{
		if (Instance != null && Instance != this)
		{
			Destroy(this);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void TransitionToScene(string scene)
	{
		Cover(() =>
		{
			SceneManager.LoadScene(scene);
			Uncover();
		});
	}

	public void TransitionOutWithoutChangingScene()
	{
		Cover(null);
	}

	public void TransitionInWithoutChangingScene()
	{
		Uncover();
	}

	void Cover(System.Action then)
	{
		Debug.Log("Transitioner: covering");
		LeanTween.delayedCall(transitionTime, then).setUseEstimatedTime(true);
	}

	void Uncover()
	{
		Debug.Log("Transitioner: uncovering");
	}
}
