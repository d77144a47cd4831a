using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the standard click sound on every press of the Button on this object.
/// </summary>
public class NClickButton : MonoBehaviour {
    
    // Use this for initialization
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(PlaySoundClick);
    }

    void PlaySoundClick()
    {
        NAudioManager.ButtonClick();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
