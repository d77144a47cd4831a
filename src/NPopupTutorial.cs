/*
 * First-launch tutorial that slides in instead of scaling. Start sets the isFirstConnect pref
 * before showing, so it opens once per install. Show moves mainPanel2 from local x 3000 to 0 over
 * 0.4 s; Hide slides it back without a sound and deactivates it.
 */
using UnityEngine;

public class NPopupTutorial : NPopup {
    [SerializeField] private GameObject mainPanel2;

    bool isFirstConnect;
	// Use this for initialization
	void Start () {
        isFirstConnect = PlayerPrefsX.GetBool("isFirstConnect",false);
        if (!isFirstConnect)
        {
            PlayerPrefsX.SetBool("isFirstConnect",true);
            Show();
        }
	}

    public override void Show()
    {
        NAudioManager.ButtonClick();
        mainPanel2.SetActive(true);

        mainPanel2.gameObject.transform.localPosition = new Vector2(3000, 0);

        LeanTween.moveLocalX(mainPanel2,0,0.4f).setEaseInOutBack();
    }

    public override void Hide()
    {
        LeanTween.moveLocalX(mainPanel2, 3000, 0.4f).setEaseInOutBack().setOnComplete(()=>{
            mainPanel2.SetActive(false);
        });
    }
    // Update is called once per frame
    void Update () {
		
	}
}
