/*
 * Singleton wrapper around Transitioner that lasts across scene loads. The first instance is kept,
 * and any later copy destroys its GameObject. It can play a transition out and back in without
 * loading a scene, or return to the WordMain scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NTransition : MonoBehaviour
{
    public static NTransition Instance;

    void Awake()
    {
        if (Instance == null)
        {
            DontDestroyOnLoad(this);
            Instance = this;
        }
        else
            Destroy(gameObject);
    }

    public void TransitionWithoutChangingSceneDelay(int sec = 2)
    {
        Transitioner.Instance.TransitionOutWithoutChangingScene();
        // With the default of 2, the transition back in starts 2 seconds after the transition out
        // begins.
        KJTime.Add(()=>
        {
            Transitioner.Instance.TransitionInWithoutChangingScene();
        }, sec);
    }

    public void GoHome(bool SetCanvas = true)
    {
        if(SetCanvas)
        {
            // Switches the first Canvas found to camera space before the transition to WordMain.
            Canvas canvas = FindObjectOfType<Canvas>();
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
        }
        Transitioner.Instance.TransitionToScene("WordMain");
    }
}
