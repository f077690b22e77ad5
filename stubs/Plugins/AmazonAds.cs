// Stand-in for the Amazon Mobile Ads plug-in (com.amazon.mas.cpt.ads): a floating banner that loads and shows at once (fails, with no fill).
using System.Collections.Generic;
using UnityEngine;

namespace com.amazon.mas.cpt.ads
{
	/// <summary>
	/// Imitates the Amazon Mobile Ads banner calls: each call logs what was asked, and a load asks
	/// AdNetworks whether an ad is there. When the load is refused, the registered failure
	/// listeners are called on a later frame, skipping those whose component has been destroyed.
	/// </summary>
	public enum AdType
	{
		FLOATING
	}

	public enum Dock
	{
		TOP
	}

	public enum HorizontalAlign
	{
		CENTER
	}

	public enum AdFit
	{
		FIT_AD_SIZE
	}

	public class Ad
	{
		public AdType AdType { get; set; }
	}

	public class Placement
	{
		public Dock Dock { get; set; }
		public HorizontalAlign HorizontalAlign { get; set; }
		public AdFit AdFit { get; set; }
	}

	// What LoadAndShowFloatingBannerAd answers.
	public class LoadingStarted
	{
	}

	public delegate void AdFailedToLoadDelegate(Ad ad);

	public interface IAmazonMobileAds
	{
		void RegisterApplication();
		Ad CreateFloatingBannerAd(Placement placement);
		LoadingStarted LoadAndShowFloatingBannerAd(Ad ad);
		void CloseFloatingBannerAd(Ad ad);
		void AddAdFailedToLoadListener(AdFailedToLoadDelegate listener);
	}

	public class AmazonMobileAdsImpl : IAmazonMobileAds
	{
		private static AmazonMobileAdsImpl instance;

		public static IAmazonMobileAds Instance
		{
			get
			{
				if (instance == null) {
					instance = new AmazonMobileAdsImpl();
				}
				return instance;
			}
		}

		// Listeners for failed loads: called when a network has no ad to give.
		private List<AdFailedToLoadDelegate> adFailedToLoadListeners = new List<AdFailedToLoadDelegate>();

		private AmazonMobileAdsImpl()
		{
		}

		public void RegisterApplication()
		{
			Debug.Log("Ad: amazon application registered");
		}

		public Ad CreateFloatingBannerAd(Placement placement)
		{
			Ad ad = new Ad();
			ad.AdType = AdType.FLOATING;
			Debug.Log("Ad: amazon banner created (" + placement.Dock + ", " + placement.HorizontalAlign + ")");
			return ad;
		}

		public LoadingStarted LoadAndShowFloatingBannerAd(Ad ad)
		{
			if (AdNetworks.Load("amazon banner", () => Failed(ad))) {
				Debug.Log("Ad: amazon banner shown");
			}
			return new LoadingStarted();
		}

		public void CloseFloatingBannerAd(Ad ad)
		{
			Debug.Log("Ad: amazon banner closed");
		}

		public void AddAdFailedToLoadListener(AdFailedToLoadDelegate listener)
		{
			adFailedToLoadListeners.Add(listener);
		}

		private void Failed(Ad ad)
		{
			foreach (AdFailedToLoadDelegate listener in adFailedToLoadListeners.ToArray()) {
				if (AdNetworks.Alive(listener)) {
					listener(ad);
				}
			}
		}
	}
}
