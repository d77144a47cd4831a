/*
 * Holds static ad unit and game id strings that can be read without touching Instance, plus an
 * AdSettings object that is created on first access and kept across scene loads.
 */
using UnityEngine;

public class AdSettings : MonoBehaviour
{

	public static string adMobInterID ="ADMOB_INTERSTITIAL_UNIT_ID";

    public static string unityID="UNITY_ADS_GAME_ID";

    public static string adMobBannerID= "ADMOB_BANNER_UNIT_ID";

    public static string adMobRewardID= "ADMOB_REWARDED_UNIT_ID";

    private static AdSettings _Singleton;

    private static GameObject parentObject;

    public static AdSettings Instance
    {
        get
        {
            if (!_Singleton)
            {
                parentObject = new GameObject("AdSettings");

                DontDestroyOnLoad(parentObject);

                _Singleton = parentObject.AddComponent<AdSettings>();

            }

            return _Singleton;
        }
    }
}
