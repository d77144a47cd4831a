using UnityEngine;
using UnityEngine.SceneManagement;

public class NButtonBack : MonoBehaviour
{
    /// <summary>
    /// Loads the main scene by name; it must exist in the build settings.
    /// </summary>
    public void GoMain()
    {
        SceneManager.LoadScene("WordMain");
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
