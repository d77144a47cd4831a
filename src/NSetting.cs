/*
 * Controls the settings panel's slides in and out, coordinated with NWordMain's shared isTween
 * lock and currentUI. Show asks NWordMain to move its buttons out and passes TweenIn as the
 * follow-up, which slides the panel in from the right. The slide-out methods set the lock, store
 * an optional callback and slide the panel away. SetEndTween then runs that callback once and
 * schedules the lock's release. FacebookLogin toggles the Facebook session.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class NSetting : MonoBehaviour
{
    public GameObject mainPanel;

    public static NSetting Instance;

    public System.Action callback;

    void Awake()
    {
        Instance = this;
    }

    public void Show()
    {
        // Ignores taps while any transition is running or when settings is already the current
        // screen.
        if (NWordMain.Instance.isTween) return;
        if (NWordMain.Instance.currentUI == NWordMain.UIType.setting) return;

        NWordMain.Instance.TweenButtonOut(TweenIn, NWordMain.UIType.setting);
        NWordMain.Instance.currentUI = NWordMain.UIType.setting;
    }

    public void TweenIn()
    {
        NLeanTween.TweenFromRight(mainPanel, 0.6f, SetEndTween);
    }

    public void TweenOutRight(System.Action callback = null)
    {
        if (NWordMain.Instance.isTween) return;
        if (NWordMain.Instance.currentUI != NWordMain.UIType.setting) return;
        NWordMain.Instance.isTween = true;

        this.callback = callback;
        NLeanTween.TweenOutRight(mainPanel, 0.6f, SetEndTween);        
    }

    public void TweenOutLeft(System.Action callback = null)
    {
        if (NWordMain.Instance.isTween) return;
        if (NWordMain.Instance.currentUI != NWordMain.UIType.setting) return;
        NWordMain.Instance.isTween = true;

        this.callback = callback;
        NLeanTween.TweenOutLeft(mainPanel, 0.6f, SetEndTween);
    }

    /// <summary>
    /// Runs on every slide end; isTween stays true for 0.7s more so taps landing right after the
    /// panel stops are still ignored. Back on the main menu, the menu's own slide-in clears it.
    /// </summary>
    public void SetEndTween()
    {
        if (callback != null)
        {
            callback();
            // Set again after the callback, so whatever the callback did to the flag, the lock
            // stays until the delayed check below.
            NWordMain.Instance.isTween = true;
            callback = null;
        }

        KJTime.Add(() => { if (NWordMain.Instance.currentUI != NWordMain.UIType.main) NWordMain.Instance.isTween = false; }, 0.7f, 1);
    }

    public void FacebookLogin()
    {
        if (!Facebook.Unity.FB.IsLoggedIn)
        {
            // Logs in with NDatabase's LoginFacebook as the result handler. When the player is
            // already logged in, the same button logs out instead.
            NFacebook.Instance.Login(NDatabase.Instance.LoginFacebook);
        }
        else
        {
            NFacebookManager.Instance.SetLogin(false);
            Facebook.Unity.FB.LogOut();
        }
    }

    void Update()
    {
    }
}
