/*
 * Entry point for the game's ads. The first instance to start keeps itself across scenes, resets
 * the interstitial counter and initializes both ad SDKs; later copies destroy themselves. ShowAds
 * gates interstitials by a counter and a five-second gap. The interstitial, banner and native
 * calls return early when the saved "isRemoveAds" flag is set. Rewarded calls pass the caller's
 * action straight to AdManagerUnity or NGoogleAds.
 */
using UnityEngine;

public class NAdManager : MonoBehaviour
{
    private const int _countForAds = 0;

    private int countForAds;

    private bool isRequestBanner;

    private bool isLock;

    public System.Action callActionGG;

    private bool isUnityAdsReward;

    public static NAdManager Instance { get; set; }

	/// <summary>
	/// Earliest UTC time the next gated interstitial may run; the default DateTime is the minimum
	/// value, so the first call is never held back by time.
	/// </summary>
	private System.DateTime nextAdsTime=new System.DateTime();

	private int delayTimeSec=5;

	public string adMobInterID=string.Empty;

	public string unityID = string.Empty;

	public string adMobBannerID = string.Empty;

	public string adMobRewardID = string.Empty;

	public string adMobNativeID=string.Empty;
	// Use this for initialization
	void Start()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            ResetCountAds();
            // Init runs only after Instance is assigned, because AdManagerUnity.Initialize reads
            // unityID through NAdManager.Instance.
            Instance.Init();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void ResetCountAds()
    {
        // With -1, the next ShowAds decrement lands at -2, below zero, so after a reset the
        // counter never blocks and the delay decides.
        this.countForAds = -1;
    }

    public bool ShowAds(bool isShow = false)
    {
        // Returns true without showing anything, so callers treat a player who removed ads as
        // already served.
        if (PlayerPrefsX.GetBool("isRemoveAds"))
        {
			return true;
		}
        print("ShowAds");
        // && binds tighter than ||, so this reads (counter below zero and delay passed) or isShow;
        // the decrement runs on every call, forced ones included.
        if ((this.countForAds -=1) < 0 && nextAdsTime<System.DateTime.UtcNow||isShow)
        {

            // Weight 100 goes to the Unity case; the other two cases do nothing.
            int[] b = new[] { 100, 0, 0 };

            int randomIndex = NRandomWeight.GetRandomWeightedIndex(b);

            switch (randomIndex)
            {
                case 0:
                    AdManagerUnity.Instance.ShowAdNormal();
                    break;
                case 1:
                    break;
                case 2:
                    break;
                default:
                    break;
            }
            // A forced show leaves the counter as it is but still pushes the next allowed time
            // five seconds out.
            if(!isShow)
                ResetCountAds();
            nextAdsTime= System.DateTime.UtcNow.AddSeconds(delayTimeSec);
            return true;
        }
        return false;
    }

	public void NShowAds()
    {
        ShowAds();
    }


    public void DisBannerAdmob()
    {
        if (NGoogleAds.Instance.bannerView != null)
        {
            NGoogleAds.Instance.bannerView.Destroy();
        }
    }

    public void ShowAdmodInter()
    {
        if (PlayerPrefsX.GetBool("isRemoveAds"))
        {
			return;
		}
        NGoogleAds.Instance.ShowInterstitial();
    }

    public void ShowAdmobBanner()
    {
        if (PlayerPrefsX.GetBool("isRemoveAds"))
        {
			return;
		}
        isRequestBanner = true;
        NGoogleAds.Instance.RequestBanner();
    }

    public void ShowAdRewardUnity(System.Action callBack=null)
    {
        print("ShowAdRewardUnity");
        AdManagerUnity.Instance.ShowAdReward(string.Empty,callBack);
    }

    public void ShowAdTestRewardUnity(System.Action callBack = null)
    {
        AdManagerUnity.Instance.ShowAdReward(string.Empty,callBack);
    }

    public void ShowAdRewardGG(System.Action callBack=null)
    {
        // The action is kept in a public field for the Google reward flow; unlike the Admob
        // display calls, this path does not check the remove-ads flag.
        callActionGG = callBack;
        NGoogleAds.Instance.ShowRewardBasedVideo();
    }

    public void RequestAdmobNativeExpressAdView()
    {
        if (PlayerPrefsX.GetBool("isRemoveAds"))
        {
			return;
		}
        NGoogleAds.Instance.RequestNativeExpressAdView();
    }

    public void ShowNativeAdmob()
    {
        if (PlayerPrefsX.GetBool("isRemoveAds"))
        {
			return;
		}
        NGoogleAds.Instance.ShowNative();
    }

    public void HideAdmobNative()
    {
        NGoogleAds.Instance.HideNative();
    }

    public void SwitchAdsReward(System.Action callBack = null)
    {
    }

    public void Init()
    {
        NGoogleAds.Instance.Initialize();
        AdManagerUnity.Instance.Initialize();
    }
}
