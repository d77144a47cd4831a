/*
 * Toggles music on and off through AlteVex, swaps the button sprite to match, and saves the choice
 * in PlayerPrefsX under key.
 */
using UnityEngine;
using UnityEngine.UI;


public class NOnOffMusic : MonoBehaviour
{
    public Sprite on;
    public Sprite off;
    public Image image;

    public string key = string.Empty;

    bool isEnable = true;

    // Use this for initialization
    void Start()
    {
        // Reads the saved flag inverted, because the Check call just after flips it back. That
        // applies the saved state (default on) to both the sprite and AlteVex.
        isEnable = !PlayerPrefsX.GetBool(key, true);
        Check();

        image.gameObject.GetComponent<Button>().onClick.AddListener(Check);
    }

    public void Check()
    {
        isEnable = !isEnable;

        if (isEnable)
        {
            image.sprite = on;

            AlteVex.Resume();
        }
        else
        {
            image.sprite = off;

            AlteVex.Mute();
        }

        PlayerPrefsX.SetBool(key, isEnable);
    }
}
