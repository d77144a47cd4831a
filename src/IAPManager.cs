/*
 * Drives the shop UI. Start registers the static Instance and asks IAPController to initialize
 * with SetPriceLocal as its callback, so price labels are filled once with placeholders and again
 * when the store is ready. Each Buy button checks the network, then requests an index-based
 * purchase whose callback plays the coin animation on the matching list entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class IAPManager : MonoBehaviour {
	/// <summary>
	/// Entries 0 to 4 show prices for unlock1 to unlock5; entry 5 is animated after a rewarded ad.
	/// </summary>
	public List<NIAPItem> iapItemList = new List<NIAPItem>();
	GameObject[] adsButton;
	public static IAPManager Instance;
	public bool isTest;
	/// <summary>
	/// Delay between popups in minutes; 1440 minutes is 24 hours.
	/// </summary>
	private int nextMin = 1440;
	// Use this for initialization
	void Start () {
		Instance = this;
		IAPController.Singleton.Init(SetPriceLocal);
		// Runs immediately so labels show the placeholder price until OnInitialized calls this
		// again.
		SetPriceLocal();
	
	}

	public void SetPriceLocal()
	{
		print(IAPSetting._unlock1);
		print(IAPController.Singleton);
		iapItemList[0].price.text = IAPController.Singleton.GetAndSetProductMeta(IAPSetting._unlock1);
		iapItemList[1].price.text = IAPController.Singleton.GetAndSetProductMeta(IAPSetting._unlock2);
		iapItemList[2].price.text = IAPController.Singleton.GetAndSetProductMeta(IAPSetting._unlock3);
		iapItemList[3].price.text = IAPController.Singleton.GetAndSetProductMeta(IAPSetting._unlock4);
		iapItemList[4].price.text = IAPController.Singleton.GetAndSetProductMeta(IAPSetting._unlock5);
	}

	public void BuyCoinAndRemoveAds()
	{
		// Index 6 is the unlockAll product.
		IAPController.Singleton.RequestBuyItem(6,CallBackPremium);
	}
	public void BuyRemoveAds()
	{
		// Without a connection only the no-network alert appears and nothing is requested; the
		// other Buy handlers and RewardAds follow the same rule.
		if (NProfileManager.Instance.checkInternetConnection() == false)
		{
			NNoNetAlert.Instance.ShowNoNetAlert();
			return;
		}
		IAPController.Singleton.RequestBuyItem(0,CallBackRemoveAds);
	}


	public void BuyHC1()
	{
		if (NProfileManager.Instance.checkInternetConnection() == false)
		{
			NNoNetAlert.Instance.ShowNoNetAlert();
			return;
		}
		IAPController.Singleton.RequestBuyItem(1,CallBackHC1);
	}
	public void BuyHC2()
	{
		if (NProfileManager.Instance.checkInternetConnection() == false)
		{
			NNoNetAlert.Instance.ShowNoNetAlert();
			return;
		}
		IAPController.Singleton.RequestBuyItem(2,CallBackHC2);
	}
	public void BuyHC3()
	{
		if (NProfileManager.Instance.checkInternetConnection() == false)
		{
			NNoNetAlert.Instance.ShowNoNetAlert();
			return;
		}
		IAPController.Singleton.RequestBuyItem(3,CallBackHC3);
	}
	public void BuyHC4()
	{
		if (NProfileManager.Instance.checkInternetConnection() == false)
		{
			NNoNetAlert.Instance.ShowNoNetAlert();
			return;
		}
		IAPController.Singleton.RequestBuyItem(4,CallBackHC4);
	}
	public void BuyHC5()
	{
		if (NProfileManager.Instance.checkInternetConnection() == false)
		{
			NNoNetAlert.Instance.ShowNoNetAlert();
			return;
		}
		IAPController.Singleton.RequestBuyItem(5,CallBackHC5);
	}
	public void RewardAds()
	{
		print("RewardAds");
		if (NProfileManager.Instance.checkInternetConnection() == false)
		{
			NNoNetAlert.Instance.ShowNoNetAlert();
			return;
		}
		NAdManager.Instance.ShowAdRewardGG(CallBackRewardAds);
	}

	public void CallBackRewardAds()
	{
		iapItemList[5].AnimationCollectCoin();
	}

	void CallBackRemoveAds()
	{
	}
	void CallBackHC1()
	{
		iapItemList[0].AnimationCollectCoin();
	}
	void CallBackHC2()
	{
		iapItemList[1].AnimationCollectCoin();
	}
	void CallBackHC3()
	{
		print("CallBackHC3");
		iapItemList[2].AnimationCollectCoin();
	}
	void CallBackHC4()
	{
		iapItemList[3].AnimationCollectCoin();
	}
	void CallBackHC5()
	{
		iapItemList[4].AnimationCollectCoin();
	}

	void CallBackPremium()
	{
	}



	public void Restore()
	{
		IAPController.Singleton.RestorePurchases(null);
	}


	public void ShowPopup()
	{
		// With nothing stored, the fallback "0" gives a zero-tick date, which is earlier than now,
		// so the first call stores now plus 24 hours. Until then each call only prints the
		// remaining time.
		DateTime t = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("DelayShowIAP", "0")));
		print("Next IAP "+(t-DateTime.Now));
		if (t.Ticks <DateTime.Now.Ticks ) {
			PlayerPrefs.SetString("DelayShowIAP", DateTime.Now.AddMinutes(nextMin).ToBinary().ToString());
		}

	}

	public void DebugRemoveAds()
	{
		adsButton[0].SetActive(false);
		adsButton[1].SetActive(true);

		print("DebugRemoveAds");
	}
}
