/*
 * Runs the main menu. Its buttons slide in one at a time from x = -2000 on start and slide back
 * out before a stats or settings panel or another scene opens. currentUI records the view that is
 * showing and decides how TweenButtonOut and GoHome leave it. isTween blocks a new slide-out while
 * buttons are still moving in. Scene changes hide the header and menu, clear KJTime and then hand
 * off to Transitioner.
 */
using UnityEngine;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class NWordMain : MonoBehaviour {

	public NPopup dailyReward;
	public NPopup statsPopup;
	public GameObject g_title;
	public GameObject g_dailyReward;
	public GameObject g_menu;
	public GameObject g_hiddenCat;
  
	public List<GameObject> buttonList = new List<GameObject>();

	public static NWordMain Instance;
	public bool isTween;

	public UIType currentUI;

	public enum UIType{
		main,
		stats,
		setting,
		leaderboard,
        hidden_cat
	}
	 
	void Awake()
	{
		Instance = this;
		NAudioManager.GameplayMusic ();
    }
	void Start()
	{
        ShowMainMenu();
    }
	 

	public void TweenButtonStartIn()
	{
		int count = 0;
		isTween = true;
		g_title.transform.localScale = Vector3.zero;
		g_dailyReward.transform.localScale = Vector3.zero;
		// Puts the first button's parent at the origin, so each button's slide to x = 0 lines up
		// within it.
		buttonList [0].gameObject.transform.parent.gameObject.transform.localPosition = Vector2.zero;
		LeanTween.delayedCall (0.2f, () => {

			isTween = true;
			// The callback repeats once per button. A tick whose current button is still tweening
			// skips it and leaves count unchanged.
			if(!LeanTween.isTweening(buttonList[count]))
			{
				LeanTween.moveX (buttonList [count], 0f, 0.6f).setEaseOutBack ();
				count += 1;
                AlteVex.PlaySoundGameClips("5.PopupArrive");
				// Fires when count reaches Count - 1, which with 4 buttons is right after index 2
				// moves. isTween clears one second later, and the title and daily reward pop in.
				if (count == buttonList.Count-1) {
					KJTime.Add (()=> {
						isTween = false;
					},1f,1);

					NLeanTween.TweenShowBubble (g_title, 1.2f, 0.25f);
					NLeanTween.TweenShowBubble (g_dailyReward, 1.2f, 0.25f);
				}
			}
 
		}).setRepeat (buttonList.Count).setDelay(0.5f);
	}

	void SetStartButton()
	{
		buttonList.ForEach (button => {
			// Only x changes, so each button keeps its row when it slides in.
			button.transform.localPosition = new Vector2 (-2000, button.transform.localPosition.y);
		});
	}
	public void TweenButtonOut(Action callback = null, UIType to = UIType.main)
    {
        if(currentUI == UIType.stats)
        {
            NStats.Instance.TweenOutLeft(callback);       
        }
        if (currentUI == UIType.setting)
        {
            NSetting.Instance.TweenOutLeft(callback);
        }
        if (currentUI == UIType.main)
        {
            // From the main view, only a move to stats or settings slides the buttons out. Any
            // other target does nothing here.
            if(to == UIType.stats || to == UIType.setting)
                TweenOutMain(callback);
        }
    }

	public void TweenOutMain(Action callback=null)
	{
		int count = 0;
		// Ignored while buttons are moving, including during the slide-in started by ShowMainMenu.
		if (isTween) {
			return;
		}
		isTween = true;
 
		LeanTween.delayedCall (0.2f, () => {
			// Only the last button's tween does the completion work, hiding the title and daily
			// reward and then running callback. With no callback, it slides out like the others.
			if (count == buttonList.Count - 1 && callback != null) {
				print ("Last");
				LeanTween.moveLocalX (buttonList [count], -2000f, 0.6f).setEaseInBack ().setOnComplete (() => {
				NLeanTween.TweenHideBubble (g_title);
				NLeanTween.TweenHideBubble (g_dailyReward);
				callback ();
				});
			} else {
				LeanTween.moveLocalX (buttonList [count], -2000f, 0.6f).setEaseInBack();
			}

            AlteVex.PlaySoundGameClips("5.PopupArrive");
            count += 1;
		}).setRepeat (buttonList.Count);
	}

	public void GoHome()
	{
        if (currentUI == UIType.stats)
        {
           
            print("GoHome");
            NStats.Instance.TweenOutRight(ShowMainMenu);
        }
        if (currentUI == UIType.setting)
        {
           
            print("GoHome");
            NSetting.Instance.TweenOutRight(ShowMainMenu);
        }
        if(currentUI == UIType.hidden_cat)
        {
            print(NLeanTween.isTween);
             // Leaves while an NLeanTween animation is running, so going home cannot start in the
             // middle of it.
             if (NLeanTween.isTween) return;
            ShowHeaderAndFooter();
            ShowMainMenu();
            SingletonComponent_Word<UIScreenController_WordGame>.Instance.Show("main",true,true);
        }

    }
	public void ShowMainMenu()
	{
        currentUI = UIType.main;
        SetStartButton();
        TweenButtonStartIn();
    }

    public void GoHiddenGame()
    {
        TweenOutMain(CallBackHiddenClicked);
    }
    void CallBackHiddenClicked()
    {
        HideMenu();
        // Clears KJTime's queue before leaving, so callbacks queued by this menu, such as the
        // delayed isTween reset, are not left pending across the scene change.
        KJTime.RemoveAll();
        Transitioner.Instance.TransitionToScene("WordHidden");
    }

    public void GoConnect()
    {
        TweenOutMain(CallBackConnectClicked);
    }
    void CallBackConnectClicked()
    {
        HideMenu();
        KJTime.RemoveAll();
        Transitioner.Instance.TransitionToScene("MainScene");
    }
    void CallBackHiddenClicked2()
    {
        isTween = false;
        currentUI = UIType.hidden_cat;
        
    }
    void HideMenu()
    {
        NHeaderMain.Instance.Hide();
        NLeanTween.TweenOutButtom(g_menu,0.6f);
    }

    void ShowHeaderAndFooter()
    {
        NHeaderMain.Instance.Show();
        NLeanTween.TweenBackOldPos(g_menu, 0.6f);
    }
    public void GoWordSearch()
	{
    }

    public void GoCrossWord()
	{
    }

    public void GoSplashCookie()
	{
	}

    public void ShowAdsReward()
	{
	}
}
