/*
 * Consent popup shown once per install, since the isOpenGDPR pref is set before Show; OpenURL
 * opens the privacy page.
 */
using UnityEngine;

public class NPopupGDPR : NPopup {
	// Use this for initialization
	void Start () {
        if(!PlayerPrefsX.GetBool("isOpenGDPR",false)){
            PlayerPrefsX.SetBool("isOpenGDPR",true);
            Show();
        }
	}
	void Update () {

	}

    public void OpenURL()
    {
        Application.OpenURL("http://fenratec.com/privacy-policy/");
    }
}
