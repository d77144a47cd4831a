/*
 * Splash screen that adds dots to the loading label at 0.5, 0.7 and 1.0 seconds. After 5 seconds
 * it clears KJTime's queue and loads the WordMain scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NSplash : MonoBehaviour
{
    public Text loading;

    void Start()
    {
        KJTime.Add(delegate { loading.text = "Loading."; }, 0.5f);
        KJTime.Add(delegate { loading.text = "Loading.."; }, 0.7f);
        KJTime.Add(delegate { loading.text = "Loading..."; }, 1.0f);

        KJTime.Add(GoToMainGame, 5);
    }

    private void GoToMainGame()
    {
        KJTime.RemoveAll();
        SceneManager.LoadScene("WordMain");
    }

    void Update()
    {
    }
}
