/*
 * Wraps Unity Ads in a singleton that is created on first use and kept across scenes, and shows
 * interstitial and rewarded videos through it. Initialize reads the game id from
 * NAdManager.Instance, and NAdManager's Init is what calls it. Each show request starts a
 * coroutine that freezes game time until the ad closes, then shows an ad only if the SDK reports
 * ready. Results return through two handlers: the normal one resets NAdManager's ad counter, and
 * the reward one runs the caller's stored action only on a finished view.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManagerUnity : MonoBehaviour
{

    private string idAds=string.Empty;

    private bool isRemoveAds;

    public bool isTest ;

    /// <summary>
    /// Holds the reward action between ShowAdReward and AdCallbackReward; it is replaced only when
    /// a later rewarded ad is ready, not cleared after use.
    /// </summary>
    private System.Action callBack;

    private static GameObject parentObject;
    private static AdManagerUnity _Singleton;

    public static AdManagerUnity Instance
    {
        get
        {
            // Unity's bool conversion on Object is also false for a destroyed component, so a
            // destroyed singleton is rebuilt here.
            if (!_Singleton)
            {
                parentObject = new GameObject("AdManagerUnity");

                // The object outlives scene loads, so the result callbacks and the time-scale
                // coroutine keep running if the scene changes during an ad.
                DontDestroyOnLoad(parentObject);

                _Singleton = parentObject.AddComponent<AdManagerUnity>();
                // A KJScreenShot component is attached to the same persistent object.
                _Singleton.gameObject.AddComponent<KJScreenShot>();
            }

            return _Singleton;
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    public void Initialize()
    {
        // The id is read through NAdManager.Instance, which must already be assigned when this
        // runs.
        idAds = NAdManager.Instance.unityID;
        if (!Advertisement.isInitialized)
        {
            Advertisement.Initialize(idAds, false);
        }
    }

    public void ShowAdReward(string zone = "",System.Action callBackAction=null)
    {

        // The coroutine starts before readiness is checked; if no ad shows, isShowing is false on
        // the next frame and time resumes then.
        StartCoroutine(WaitForAd());

        if (string.Equals(zone, string.Empty))
        {
            zone = null;
        }

        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackReward;
        print(Advertisement.IsReady());

        if (Advertisement.IsReady())
        {
            Debug.Log("ShowAd HC");
            // The action is stored only when a video is actually shown, so a call made while not
            // ready leaves any earlier action in place.
            callBack = callBackAction;
            Advertisement.Show("rewardedVideo", options);
            Advertisement.Initialize(idAds, false);
        }
    }

    public void ShowAdNormal(string zone = "")
    {
        Debug.Log("ShowAd Normal");

        StartCoroutine(WaitForAd());

        if (string.Equals(zone, string.Empty))
        {
            zone = null;
        }

        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackhandler;


        if (Advertisement.IsReady() && !Instance.isRemoveAds)
        {
            Advertisement.Show(string.Empty, options);
            Advertisement.Initialize(idAds, false);
        }
    }

    /// <summary>
    /// Handles the interstitial result; whatever the result, it sets NAdManager's counter back to
    /// -1.
    /// </summary>
    private void AdCallbackhandler(ShowResult result)
    {
        Debug.Log("Call Back");
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Ad Finished. Rewarding player...");
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                break;
            case ShowResult.Failed:
                Debug.Log("I swear this has never happened to me before");
                break;
        }
        NAdManager.Instance.ResetCountAds();
    }


    private void AdCallbackReward(ShowResult result)
    {
        Debug.Log("Call Back");
        switch (result)
        {
            // Only a finished view grants the reward; skipped or failed views leave the action
            // uncalled.
            case ShowResult.Finished:
                if(callBack!=null)
                    callBack();
                Debug.Log("Ad Finished. Rewarding player...");
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                break;
            case ShowResult.Failed:
                Debug.Log("I swear this has never happened to me before");
                break;
        }
    }

    IEnumerator WaitForAd()
    {
        // The exact previous scale is restored afterwards, so a 0.5 slow-motion stays 0.5 once the
        // ad closes.
        float currentTimeScale = Time.timeScale;
        Time.timeScale = 0f;

        // yield return null still advances while timeScale is 0, and the loop first tests
        // isShowing on the next frame, after Show has been called.
        yield return null;

        while (Advertisement.isShowing)
            yield return null;

        Time.timeScale = currentTimeScale;
    }

    public void OnExit()
    {
    }

}
