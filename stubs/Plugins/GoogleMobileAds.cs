// Stand-in for the Google Mobile Ads (AdMob) plug-in: every ad loads at once (fails, with no fill) and, when shown, closes at once.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Imitates the AdMob banner, interstitial and rewarded video: each load asks AdNetworks
	/// whether an ad is there. A success raises OnAdLoaded before LoadAd returns, a failure arrives
	/// through AdNetworks on a later frame, and Show ends the ad at once.
	/// </summary>
	public enum AdPosition
	{
		Top,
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
	}

	public class BannerView
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		private AdSize size;
		private AdPosition position;
		private bool loaded;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			size = adSize;
			this.position = position;
		}

		public void LoadAd(AdRequest request)
		{
			loaded = AdNetworks.Load("banner " + size, Failed);
			if (loaded && OnAdLoaded != null) {
				OnAdLoaded(this, EventArgs.Empty);
			}
		}

		public void Show()
		{
			Debug.Log("Ad: banner " + size + (loaded ? " shown at " + position : ": no ad to show"));
		}

		public void Hide()
		{
			Debug.Log("Ad: banner " + size + " hidden");
		}

		public void Destroy()
		{
			Debug.Log("Ad: banner " + size + " destroyed");
		}

		private void Failed()
		{
			if (OnAdFailedToLoad != null) {
				OnAdFailedToLoad(this, new AdFailedToLoadEventArgs());
			}
		}
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdClosed;

		private bool loaded;
		private bool destroyed;

		public InterstitialAd(string adUnitId)
		{
		}

		// A destroyed ad loads no more: a new one is made for the next ad.
		public void LoadAd(AdRequest request)
		{
			if (destroyed) {
				Debug.Log("Ad: a destroyed interstitial can't load");
				return;
			}
			loaded = AdNetworks.Load("interstitial", Failed);
			if (loaded && OnAdLoaded != null) {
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
			// Unlike the real plug-in, where OnAdClosed waits for the player to dismiss the ad, it
			// is raised here before Show returns.
			loaded = false;
			Debug.Log("Ad: interstitial shown");
			if (OnAdClosed != null) {
				OnAdClosed(this, EventArgs.Empty);
			}
		}

		public void Destroy()
		{
			loaded = false;
			destroyed = true;
			Debug.Log("Ad: interstitial destroyed");
		}

		private void Failed()
		{
			if (OnAdFailedToLoad != null) {
				OnAdFailedToLoad(this, new AdFailedToLoadEventArgs());
			}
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
			loaded = AdNetworks.Load("rewarded video", Failed);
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
			Raise(OnAdRewarded, new Reward());
			Raise(OnAdClosed, EventArgs.Empty);
		}

		private void Failed()
		{
			Raise(OnAdFailedToLoad, new AdFailedToLoadEventArgs());
		}

		// The instance lives for the whole process: handlers of destroyed components are skipped.
		private void Raise<T>(EventHandler<T> handlers, T args)
		{
			if (handlers == null) {
				return;
			}
			foreach (EventHandler<T> handler in handlers.GetInvocationList()) {
				if (AdNetworks.Alive(handler)) {
					handler(this, args);
				}
			}
		}
	}
}
