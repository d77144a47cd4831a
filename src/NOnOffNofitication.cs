/*
 * On/off switch for notifications. It swaps the button sprite and saves the state in PlayerPrefsX
 * under key. When turned off, it cancels all pending Android notifications through
 * NotificationManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class NOnOffNofitication : MonoBehaviour
{
    public Sprite on;
    public Sprite off;
    public Image image;

    public string key = string.Empty;

    bool isEnable = true;

    // Use this for initialization
    void Start()
    {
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
        }
        else
        {
            image.sprite = off;

            // Turning on only changes the sprite and the saved flag; nothing here reschedules
            // notifications that were cancelled.
            Assets.SimpleAndroidNotifications.NotificationManager.CancelAll();
        }

        PlayerPrefsX.SetBool(key, isEnable);
    }
}
