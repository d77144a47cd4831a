// Stands in for the Google Mobile Ads plugin (GoogleMobileAds.Api): an ad loads while the device is online and
// fails to load while it is off; a shown ad prints a line and finishes (a reward video rewards, then closes).
// Events are raised within the call that causes them.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static void Initialize(string appId)
		{
			Debug.Log("Mobile ads initialized: " + appId);
		}
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize(320, 50);
		public int Width { get; private set; }
		public int Height { get; private set; }

		public AdSize(int width, int height)
		{
			Width = width;
			Height = height;
		}
	}

	public enum AdPosition { Bottom }

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class Reward : EventArgs
	{
		public string Type { get; set; }
		public double Amount { get; set; }
	}

	// What the three kinds of ad share: the load that needs the network, and the show of a loaded ad.
	public abstract class AdBase
	{
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		protected string unitId;
		bool loaded;

		protected void Load()
		{
			loaded = Application.internetReachability != NetworkReachability.NotReachable;
			if (loaded)
			{
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			}
			else
			{
				OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "Network Error" });
			}
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		protected bool Open(string kind)
		{
			if (!loaded)
			{
				return false;
			}
			loaded = false;
			Debug.Log("Ad shown: " + kind + " " + unitId);
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			return true;
		}

		protected void Close()
		{
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}

	public class BannerView : AdBase
	{
		AdPosition position;

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			unitId = adUnitId;
			this.position = position;
		}

		public void LoadAd(AdRequest request)
		{
			Load();
			if (IsLoaded())
			{
				Debug.Log("Banner shown at " + position + ": " + unitId);
			}
		}

		public void Destroy()
		{
			Debug.Log("Banner destroyed: " + unitId);
		}
	}

	public class InterstitialAd : AdBase
	{
		public InterstitialAd(string adUnitId)
		{
			unitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			Load();
		}

		public void Show()
		{
			if (Open("interstitial"))
			{
				Close();
			}
		}

		public void Destroy()
		{
			Debug.Log("Interstitial destroyed: " + unitId);
		}
	}

	public class RewardBasedVideoAd : AdBase
	{
		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd(AdRequest request, string adUnitId)
		{
			unitId = adUnitId;
			Load();
		}

		public void Show()
		{
			if (Open("reward video"))
			{
				OnAdStarted?.Invoke(this, EventArgs.Empty);
				OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
				Close();
			}
		}
	}
}
