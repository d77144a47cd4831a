// Stand-in for the scene-transition asset (Transitioner): covers the screen, changes scene and
// uncovers, each step taking transitionTime seconds of unscaled time. There is nothing to draw,
// so the cover is kept as state. Keep it on a root object: the first one stays across scenes.
using UnityEngine;
using UnityEngine.SceneManagement;

public class Transitioner : MonoBehaviour
{
	public enum State
	{
		Uncovered,
		Covering,
		Covered,
		Uncovering
	}

	public static Transitioner Instance;
	public float transitionTime = 0.5f;
	public State state;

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
		state = State.Covering;
		LeanTween.delayedCall(transitionTime, () =>
		{
			state = State.Covered;
			if (then != null) then();
		}).setUseEstimatedTime(true);
	}

	void Uncover()
	{
		Debug.Log("Transitioner: uncovering");
		state = State.Uncovering;
		LeanTween.delayedCall(transitionTime, () => state = State.Uncovered).setUseEstimatedTime(true);
	}
}
