// Stand-in for the Google Mobile Ads (AdMob) plug-in: every ad loads at once and, when shown, closes at once.
using System;
using UnityEngine;

// OnAdFailedToLoad is never raised: here every ad loads.
#pragma warning disable 0067

namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Top,
		Bottom,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight,
		Center
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);
		public static readonly AdSize MediumRectangle = new AdSize(300, 250);
		public static readonly AdSize SmartBanner = new AdSize(0, 0);

		private int width;
		private int height;

		public AdSize(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public override string ToString()
		{
			return width == 0 ? "smart" : width + "x" + height;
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

	public class AdFailedToLoadEventArgs : EventArgs
	{
	}

	public class Reward : EventArgs
	{
		public string Type { get; set; }
		public double Amount { get; set; }
	}

	public class BannerView
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		private AdSize size;
		private AdPosition position;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			size = adSize;
			this.position = position;
		}

		public void LoadAd(AdRequest request)
		{
			Debug.Log("Ad: banner " + size + " loaded");
			if (OnAdLoaded != null) {
				OnAdLoaded(this, EventArgs.Empty);
			}
		}

		public void Show()
		{
			Debug.Log("Ad: banner " + size + " shown at " + position);
		}

		public void Hide()
		{
			Debug.Log("Ad: banner " + size + " hidden");
		}

		public void Destroy()
		{
			Debug.Log("Ad: banner " + size + " destroyed");
		}
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdClosed;

		private bool loaded;

		public InterstitialAd(string adUnitId)
		{
		}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			Debug.Log("Ad: interstitial loaded");
			if (OnAdLoaded != null) {
				OnAdLoaded(this, EventArgs.Empty);
			}
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		// Shows the ad; it closes at once.
		public void Show()
		{
			if (!loaded) {
				return;
			}
			loaded = false;
			Debug.Log("Ad: interstitial shown");
			if (OnAdClosed != null) {
				OnAdClosed(this, EventArgs.Empty);
			}
		}

		public void Destroy()
		{
			loaded = false;
			Debug.Log("Ad: interstitial destroyed");
		}
	}

	public class RewardBasedVideoAd
	{
		private static RewardBasedVideoAd instance;

		public static RewardBasedVideoAd Instance
		{
			get
			{
				if (instance == null) {
					instance = new RewardBasedVideoAd();
				}
				return instance;
			}
		}

		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;

		private bool loaded;

		private RewardBasedVideoAd()
		{
		}

		public void LoadAd(AdRequest request, string adUnitId)
		{
			loaded = true;
			Debug.Log("Ad: rewarded video loaded");
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		// Plays the video to its end: the reward comes, then the ad closes.
		public void Show()
		{
			if (!loaded) {
				return;
			}
			loaded = false;
			Debug.Log("Ad: rewarded video shown");
			Reward reward = new Reward();
			reward.Type = "reward";
			reward.Amount = 1;
			Raise(OnAdRewarded, reward);
			Raise(OnAdClosed, EventArgs.Empty);
		}

		// The instance lives for the whole process: handlers of components destroyed since
		// (a world reset leaves them behind) are skipped.
		private void Raise<T>(EventHandler<T> handlers, T args)
		{
			if (handlers == null) {
				return;
			}
			foreach (EventHandler<T> handler in handlers.GetInvocationList()) {
				UnityEngine.Object owner = handler.Target as UnityEngine.Object;
				if (handler.Target is UnityEngine.Object && owner == null) {
					continue;
				}
				handler(this, args);
			}
		}
	}
}
