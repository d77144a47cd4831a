using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Sound effects toggle stored under key; the saved value defaults to on.
/// </summary>
public class NOnOffSound : MonoBehaviour
{
    public Sprite on;
    public Sprite off;
    public Image image;

    public string key = string.Empty;

    bool isEnable = true;

    // Use this for initialization
    void Start()
    {
        // Inverted so the Check call restores the saved state and applies it to AlteVex.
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

            AlteVex.EnableSoundEffects();
        }
        else
        {
            image.sprite = off;

            AlteVex.DisableSoundEffects();
        }

        PlayerPrefsX.SetBool(key, isEnable);
    }

}
