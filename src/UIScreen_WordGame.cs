using UIWordGame;
using UnityEngine;

namespace UIWordGame
{
	/// <summary>
	/// A screen that the controller shows by its id.
	/// </summary>
	public class UIScreen_WordGame : MonoBehaviour
	{
		public string id;
	}
}

/// <summary>
/// Shows one screen by id and hides the others.
/// </summary>
public class UIScreenController_WordGame : SingletonComponent_Word<UIScreenController_WordGame>
{
	public UIScreen_WordGame[] screens;

	public void Show(string id, bool back, bool immediate)
	{
		foreach (UIScreen_WordGame screen in screens)
		{
			screen.gameObject.SetActive(screen.id == id);
		}
	}
}

public class SingletonComponent_Word<T> : MonoBehaviour where T : SingletonComponent_Word<T>
{
	public static T Instance;

	protected virtual void Awake()
	{
		Instance = (T)this;
	}
}
