/*
 * Runs a rate-us popup that appears when a call counter reaches counterShow or a saved deadline
 * passes, until the player submits once. Tapping a star lights that many stars and enables Submit.
 * Submit opens the store page for high ratings and a feedback email for low ones.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NReview : MonoBehaviour
{
    public  Text t_submit;
    public List<Image> startList;
    public Sprite activeStar;
    public Sprite disableStar;
    public string gameId = string.Empty;
    public bool isTest=true;
    public GameObject mainPanel;
    public int counterShow;
    public int timerShow;
    private int rateCount;
    public static NReview Instance;

    // Use this for initialization
    private void Awake()
    {
        Instance = this;
        // A stored 0 means no deadline has been saved yet, so the first one is set timerShow
        // minutes from now, in DateTime ticks.
        if (PlayerPrefsX.GetLong("timerShow",0)==0)
        {
            PlayerPrefsX.SetLong("timerShow",System.DateTime.UtcNow.AddMinutes(timerShow).Ticks);
            print(System.DateTime.UtcNow.AddMinutes(timerShow).Ticks);
            print(System.DateTime.UtcNow.Ticks);
        }
    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
		
	}
    public void ShowRateUs()
    {
        print(PlayerPrefs.GetInt("counterShow", 0));
        if (!PlayerPrefsX.GetBool("isReview",false))
        {
            // With isTest set, the panel opens on every call regardless of counter or time.
            if (isTest||PlayerPrefs.GetInt("counterShow", 0) >= counterShow|| PlayerPrefsX.GetLong("timerShow",0) < System.DateTime.UtcNow.Ticks)
            {
                PlayerPrefs.SetInt("counterShow", 0);
                PlayerPrefsX.SetLong("timerShow", System.DateTime.UtcNow.AddMinutes(timerShow).Ticks);
                mainPanel.SetActive(true);
            }    
            // The counter is incremented after any reset, so a call that shows the panel leaves it
            // at 1; with no saved value, the default of 1 makes the first call store 2.
            PlayerPrefs.SetInt("counterShow", PlayerPrefs.GetInt("counterShow", 1)+1);
        }
    }

    public void RateStar(int StarCount)
    {
        for (int i = 0; i < startList.Count; i++)
        {
            startList[i].sprite = disableStar;
        }
        // StarCount must not exceed startList.Count.
        for (int i = 0; i < StarCount; i++)
        {
            startList[i].sprite = activeStar;
        }
        rateCount = StarCount;

        SetSubmit();
    }

    public void Submit()
    {
        if (!isTest)
        {
            PlayerPrefsX.SetBool("isReview", true);
        }
        if (rateCount > 3)
        {
            Application.OpenURL("market://details?id="+Application.identifier);
        }
        else
        {
            string email = "support@wordgame.example";
            string subject = MyEscapeURL("Wordom Feedback");
            Application.OpenURL("mailto:" + email + "?subject=" + subject);
        }
        Hide();
    }

    public void Hide()
    {
        mainPanel.SetActive(false);
    }

    string MyEscapeURL(string url)
    {
        // EscapeURL writes spaces as '+', which a mailto subject would show literally, so they are
        // replaced with %20.
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    public void SetSubmit()
    {
        t_submit.GetComponent<Text>().color = new Color32(20, 163, 210, 255);
        t_submit.GetComponent<Button>().interactable = true;
    }

}
