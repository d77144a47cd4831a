/*
 * Wraps the Google Mobile Ads plugin in one lazily created object that survives scene loads.
 * Initialize must run first: it starts the SDK, hooks this object's handlers to the shared reward
 * video, and loads the first interstitial and reward video. Unit IDs are read from
 * NAdManager.Instance at each request. The Show methods play a loaded ad or fall back, and the
 * close handlers load the next ad so one is ready for the following show. A granted reward runs
 * NAdManager.Instance.callActionGG, while banner handlers only log.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

public class NGoogleAds : MonoBehaviour
{
    /// <summary>
    /// Replaced on each RequestBanner call with a bottom-positioned smart banner.
    /// </summary>
    public BannerView bannerView;
    /// <summary>
    /// Set only by RequestInterstitial, so ShowInterstitial needs Initialize to have run before it.
    /// </summary>
    private InterstitialAd interstitial;
    /// <summary>
    /// Holds the plugin's shared RewardBasedVideoAd.Instance, so every load and handler acts on one
    /// video object for the whole app.
    /// </summary>
    public RewardBasedVideoAd rewardBasedVideo;
    float deltaTime = 0.0f;
    /// <summary>
    /// Static, so the first-load check in HandleNativeExpressAdLoaded happens once per app run
    /// rather than once per scene.
    /// </summary>
    public static bool isStartNative = true;
    /// <summary>
    /// RequestBanner checks this and creates no banner while it is true.
    /// </summary>
    bool disableBanner = false;

    private static GameObject parentObject;
    private static NGoogleAds _Singleton;

    private static string outputMessage = string.Empty;
    public static string OutputMessage
    {
        set { outputMessage = value; }
    }

    /// <summary>
    /// On first access this creates a GameObject carrying the component and marks it
    /// DontDestroyOnLoad, so later scenes reuse the same instance. The test uses Unity's overloaded
    /// bool, which is also false for a destroyed component, so a destroyed singleton is rebuilt.
    /// </summary>
    public static NGoogleAds Instance
    {
        get
        {
            if (!_Singleton)
            {
                parentObject = new GameObject("NGoogleAds");
                DontDestroyOnLoad(parentObject);
                _Singleton = parentObject.AddComponent(typeof(NGoogleAds)) as NGoogleAds;
            }
            return _Singleton;
        }
    }
    void Start()
    {
    }

    /// <summary>
    /// Call this once, before any Show method. Handlers are attached with +=, so a second call adds
    /// a second subscription to the shared reward video and each of its events would be handled
    /// twice.
    /// </summary>
    public void Initialize()
    {
		MobileAds.Initialize("YOUR_ADMOB_APP_ID");

        this.rewardBasedVideo = RewardBasedVideoAd.Instance;
        this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
        this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
        this.rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
        this.rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
        this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
        this.rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;

        // These loads come after the handler hookup, so the first reward video's OnAdLoaded and
        // OnAdFailedToLoad already reach this object.
        RequestInterstitial();
        RequestRewardBasedVideo();
    }

    public void Update()
    {
    }

    // Returns an ad request with custom ad targeting.
    private AdRequest CreateAdRequest()
    {
        // Every request is built with no targeting options.
        return new AdRequest.Builder()
                    .Build();
    }

    /// <summary>
    /// Picks a banner height in pixels from the screen height, scaling both the thresholds and the
    /// heights by dpi / 160 rounded to an int. At 320 dpi the scale is 2: a 1280 px screen fails
    /// the 800 test, passes the 1440 test, and gets 50 * 2 = 100. Below 80 dpi the scale rounds to
    /// 0, so the result is 0.
    /// </summary>
    int CalculateBannerHeight()
    {
        #region Normal
        if (Screen.height <= 400 * Mathf.RoundToInt(Screen.dpi / 160f))
        {
            return 32 * Mathf.RoundToInt(Screen.dpi / 160f);
        }
        else if (Screen.height <= 720 * Mathf.RoundToInt(Screen.dpi / 160f))
        {
            return 50 * Mathf.RoundToInt(Screen.dpi / 160f);
        }
        else
        {
            return 90 * Mathf.RoundToInt(Screen.dpi / 160f);
        }
        #endregion
    }

    /// <summary>
    /// Builds a bottom smart banner from NAdManager's banner ID, wires the logging handlers and
    /// starts loading at once.
    /// </summary>
    public void RequestBanner()
    {
        if (disableBanner)
            return;
        string adUnitId = NAdManager.Instance.adMobBannerID;
        var width = AdSize.SmartBanner.Width;
        var height = AdSize.SmartBanner.Height;
        this.bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);

        this.bannerView.OnAdLoaded += this.HandleAdLoaded;
        this.bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
        this.bannerView.OnAdOpening += this.HandleAdOpened;
        this.bannerView.OnAdClosed += this.HandleAdClosed;
        this.bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;
        this.bannerView.LoadAd(this.CreateAdRequest());
    }

    private void RequestInterstitial()
    {
        string adUnitId = NAdManager.Instance.adMobInterID;
        // An interstitial is single use, so each reload destroys the old object and builds a new one
        // with its own handler set.
        if (this.interstitial != null)
            this.interstitial.Destroy();
        this.interstitial = new InterstitialAd(adUnitId);
        this.interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
        this.interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
        this.interstitial.OnAdOpening += this.HandleInterstitialOpened;
        this.interstitial.OnAdClosed += this.HandleInterstitialClosed;
        this.interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;
        this.interstitial.LoadAd(this.CreateAdRequest());
    }

    /// <summary>
    /// Converts fixed dip sizes to whole numbers by scaling screen inches, e.g. f1 = floor(width /
    /// dpi * 160). A 1080 px wide screen at 440 dpi gives 392.7, so f1 is 392. The int screen size
    /// is divided by the float dpi, so the division is not truncated.
    /// </summary>
    public void RequestNativeExpressAdView()
    {
        string adUnitId = NAdManager.Instance.adMobNativeID;

        #region Normal
        float dipsWidth = 160;
        float dipsHeightBottom = 35f;
        float dipsHeightTop = 106f;

        int f1 = (int)Mathf.Floor(Screen.width / Screen.dpi * dipsWidth);
        int f2 = (int)Mathf.Floor(Screen.height / Screen.dpi * dipsHeightBottom);
        int f3 = (int)Mathf.Floor(Screen.height / Screen.dpi * dipsHeightTop);
        #endregion

        // aspect is width over height, so a value above 1 means a landscape view.
        if (Camera.main.aspect > 1f)
        {
            return;
        }
    }

    /// <summary>
    /// Treats the width and height in inches (pixels over dpi) as the sides of a right triangle. A
    /// 1080 x 1920 screen at 440 dpi is about 2.45 x 4.36 inches, which gives roughly 5.0.
    /// </summary>
    public float DeviceDiagonalSizeInInches()
    {
        float screenWidth = Screen.width / Screen.dpi;
        float screenHeight = Screen.height / Screen.dpi;
        float diagonalInches = Mathf.Sqrt(Mathf.Pow(screenWidth, 2) + Mathf.Pow(screenHeight, 2));

        Debug.Log("Getting device inches: " + diagonalInches);

        return diagonalInches;
    }

    public void ShowNative()
    {
        print("RequestNativeExpressAdView");
    }

    public void HideNative()
    {
        print("nativeExpressAdView Destroy");
    }

    // Request a reward-based video.
    private void RequestRewardBasedVideo()
    {
        print("RequestRewardBasedVideo");
        string adUnitId = NAdManager.Instance.adMobRewardID;

        // The reward video takes its ad unit ID with each load call, whereas the interstitial
        // takes it in its constructor.
        this.rewardBasedVideo.LoadAd(this.CreateAdRequest(), adUnitId);
    }

    // Show TV Ads.
    public void ShowInterstitial()
    {
        // When no interstitial is ready, this call shows nothing and only starts a fresh load, so
        // a later call can succeed.
        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
        }
        else
        {
            this.RequestInterstitial();
            MonoBehaviour.print("Interstitial is not ready yet");
        }
    }
    
    // Show reward-based video.
    public void ShowRewardBasedVideo()
    {
        // With no video loaded the player sees NPopupAlertVideo's popup instead. Its Instance is
        // set in that popup's Awake, so one must exist in the current scene.
        if (this.rewardBasedVideo.IsLoaded())
        {
            this.rewardBasedVideo.Show();
        }
        else
        {
            NPopupAlertVideo.Instance.Show();
        }
    }
    
    #region Banner callback handlers
    
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received");
    }
    
    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }
    
    public void HandleAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }
    
    public void HandleAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");
    }
    
    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeftApplication event received");
    }
    
    #endregion
    
    #region Interstitial callback handlers
    
    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLoaded event received");
    }
    
    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }
    
    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialOpened event received");
    }
    
    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        // Loads the next interstitial as soon as this one closes, so the following
        // ShowInterstitial can find it loaded.
        this.RequestInterstitial();
        MonoBehaviour.print("HandleInterstitialClosed event received");
    }
    
    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLeftApplication event received");
    }
    
    #endregion
    
    #region NativeExpressAdView callback handlers
    
    public void HandleNativeExpressAdLoaded(object sender, EventArgs args)
    {
        // Only the first native load per app run calls HideNative; once the flag is cleared, later
        // loads just log.
        if (NGoogleAds.isStartNative)//첫켠.
        {
            HideNative();
            NGoogleAds.isStartNative = false;//첫켠 해제.
        }
        MonoBehaviour.print("HandleNativeExpressAdAdLoaded event received");
    }

    public void HandleNativeExpresseAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleNativeExpressAdFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleNativeExpressAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleNativeExpressAdAdOpened event received");
    }

    public void HandleNativeExpressAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleNativeExpressAdAdClosed event received");
    }


    public void HandleNativeExpressAdLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleNativeExpressAdAdLeftApplication event received");
    }

    #endregion


    #region RewardBasedVideo callback handlers

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        // Starts loading the next video as soon as the current one closes.
        this.RequestRewardBasedVideo();
        MonoBehaviour.print("HandleRewardBasedVideoClosed event received");
    }

    /// <summary>
    /// The reward type and amount are only logged; the in-game reward is whatever callback
    /// NAdManager holds in callActionGG. With no callback set, no video is requested here and only
    /// the close handler reloads.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;

        if (NAdManager.Instance.callActionGG != null)
        {
            // The next video is requested before the callback runs, so the reload has already
            // started even if the callback throws.
            this.RequestRewardBasedVideo();
            NAdManager.Instance.callActionGG();
        }
         
        MonoBehaviour.print(
            "HandleRewardBasedVideoRewarded event received for "
                        + amount.ToString() + " " + type);
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
    }

    #endregion
}
