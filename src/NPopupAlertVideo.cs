/*
 * Popup that NGoogleAds shows when no reward video is loaded.
 */
using UnityEngine;
using UnityEngine.UI;

public class NPopupAlertVideo : NPopup {
    public static NPopupAlertVideo Instance;

    void Awake()
    {
        Instance = this;
    }

    public void OpenURL()
    {
    }
}
