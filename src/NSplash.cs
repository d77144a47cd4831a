using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Splash screen that animates the loading dots and opens the main scene after 5 seconds.
/// </summary>
public class NSplash : MonoBehaviour
{
    public Text loading;

    void Start()
    {
        K2.Time.Add(delegate { loading.text = "Loading."; }, 0.5f);
        K2.Time.Add(delegate { loading.text = "Loading.."; }, 0.7f);
        K2.Time.Add(delegate { loading.text = "Loading..."; }, 1.0f);

        K2.Time.Add(GoToMainGame, 5);
    }

    private void GoToMainGame()
    {
        // Clear pending timers so none fire on objects from the unloaded splash scene.
        K2.Time.RemoveAll();
        SceneManager.LoadScene("WordMain");
    }

    void Update()
    {
    }
}
