/*
 * Manages a persistent banner from two sources: an AdMob BannerView, created on Android only, and
 * an Amazon Mobile Ads floating banner docked at the top. Awake makes the first instance the
 * shared singleton and registers AdFailedToLoad with Amazon. install, reached through
 * requestBanner or ReferenceInstall, loads the AdMob banner hidden and then sets up the Amazon
 * banner. show prefers the Amazon banner whenever it exists, and an Amazon load failure reveals
 * the AdMob banner instead. SetUpgrade(true) blocks both install and show.
 */
using UnityEngine;
using GoogleMobileAds.Api;


public class AdMobManager : MonoBehaviour {


	private static AdMobManager mInstance = null;
	public static AdMobManager instance
	{
		get {return mInstance;}
	}
	
	[SerializeField] private string iPhoneAdmobID;
	[SerializeField] private string iPadAdmobID;
	[SerializeField] private string androidAdmobID;
	[SerializeField] private GoogleMobileAds.Api.AdPosition position;
	[SerializeField] private string[] iosTestDeviceIDs;
	[SerializeField] private string[] androidTestDeviceIDs;
	
	
	
	private bool isUpgrade;
	/// <summary>
	/// Set by show and cleared by hide. hideNormal leaves it unchanged.
	/// </summary>
	[System.NonSerialized] public bool isShawFlag = false;
	private AndroidJavaObject adViewController;
	private BannerView bannerView;
	private AdRequest request;
	private com.amazon.mas.cpt.ads.Ad AmazonBannerAd;
	private com.amazon.mas.cpt.ads.IAmazonMobileAds AmazonBannerMobileAd;
	
	public enum Position {
		TOP = 0, BOTTOM = 1, TOP_LEFT = 2, TOP_RIGHT = 3, BOTTOM_LEFT = 4, BOTTOM_RIGHT = 5
	};

	/// <summary>
	/// Becomes true the first time show takes the Amazon branch and is never cleared here. From
	/// then on, hide and hideNormal also close the Amazon banner.
	/// </summary>
	private bool isAmazonFlag = false;
	
	public void Awake() {
		if (mInstance == null) {
			mInstance = this;
			DontDestroyOnLoad(this.gameObject);
		} else {
			Destroy(this.gameObject);
			// Returning here keeps a duplicate from registering a second failure listener with
			// Amazon.
			return;
		}
		
		com.amazon.mas.cpt.ads.AmazonMobileAdsImpl.Instance.AddAdFailedToLoadListener(AdFailedToLoad);
	}
	
	public void Update() {
	}
	
	public void OnDestroy() {
		if (Application.isEditor) return;
		
		if(bannerView != null)
			bannerView.Destroy();
		
		if (AmazonBannerMobileAd != null) {
			AmazonBannerMobileAd.CloseFloatingBannerAd(AmazonBannerAd);
			AmazonBannerMobileAd = null;
		}
	}
	
	/// <summary>
	/// Replaces any existing AdMob banner. ReferenceInstall, by contrast, installs only when none
	/// exists.
	/// </summary>
	public void requestBanner() {
		
		if (Application.isEditor) return;
		
		if(Application.platform == RuntimePlatform.Android) {
			if(bannerView != null)
				bannerView.Destroy();
			install(androidAdmobID, position);
		}
	}

	public void Start () {
	}

	public void OnApplicationPause (bool pause) {
		
		if (Application.isEditor) return;
	}

	public void ReferenceInstall() {
		if(Application.platform == RuntimePlatform.Android) {
			if(bannerView == null)
				install(androidAdmobID, position);
		}
	}


	private void install(string admobID, GoogleMobileAds.Api.AdPosition position) {
		
		Debug.Log("install start");
		// With the upgrade flag set, no banner is created from either source.
		if(isUpgrade) {
			return;
		}
		bool iosflag = true;
		if(Screen.width >= 600 && Screen.height >= 600) {
			iosflag = true;
		}
		// Size choice: dp is the shorter screen side divided by half the reported dpi. For
		// example, 1080x1920 at 480 dpi gives 1080/240 = 4.5, which is below 7.5, so the standard
		// Banner is used. 1536x2048 at 264 dpi gives 1536/132 ≈ 11.6, which selects SmartBanner. A
		// reported dpi of 0 makes dp infinite, which also selects SmartBanner.
		float dpi = Screen.dpi / 2;
		float dp  = Screen.width > Screen.height ? Screen.height / dpi : Screen.width / dpi;

		if(dp < 7.5)
			iosflag = false;

		Debug.Log("dp:" + dp + " dpi:" + dpi + " width:" + Screen.width + " height:" + Screen.height);
		if(iosflag == true) {
			bannerView = new BannerView(admobID, AdSize.SmartBanner, position);
		} else {
			bannerView = new BannerView(admobID, AdSize.Banner, position);
		}			
		request = new AdRequest.Builder().Build();
			
		// Loaded now but kept hidden until show or AdFailedToLoad reveals it.
		bannerView.LoadAd(request);
		
		bannerView.Hide();

		// The Amazon banner is rebuilt on every install, so show normally takes the Amazon branch.
		AmazonAdsInstaller();
 
		Debug.Log("install end");
	}
	
	
	private void FacebookAdsInstaller() {
	}
	
	private void FacebookRestart() {
	}

	
	private void AmazonAdsInstaller() {
		
		// Closes any earlier floating banner before the reference is replaced, so at most one is
		// tracked.
		if (AmazonBannerMobileAd != null) {
			AmazonBannerMobileAd.CloseFloatingBannerAd(AmazonBannerAd);
			AmazonBannerMobileAd = null;
		}
		
		AmazonBannerMobileAd = com.amazon.mas.cpt.ads.AmazonMobileAdsImpl.Instance;
		AmazonBannerMobileAd.RegisterApplication();
		
		com.amazon.mas.cpt.ads.Placement placement = new com.amazon.mas.cpt.ads.Placement();
		// Amazon placement is fixed at top center and ignores the serialized AdMob position.
		placement.Dock = com.amazon.mas.cpt.ads.Dock.TOP;
		placement.HorizontalAlign = com.amazon.mas.cpt.ads.HorizontalAlign.CENTER;
		
		placement.AdFit = com.amazon.mas.cpt.ads.AdFit.FIT_AD_SIZE;
		
		
		AmazonBannerAd = AmazonBannerMobileAd.CreateFloatingBannerAd(placement);
	}
	
	private void InMobiInstaller() {
		
		
		System.Collections.Generic.Dictionary<string, string> initConfig = new System.Collections.Generic.Dictionary<string, string>();
		
		string adstr = "ban1";
		
		InMobiAndroid.init("YOUR_INMOBI_ACCOUNT_ID",initConfig);
		InMobiAndroid.setLogLevel(InMobiLogLevel.DEBUG);
		
		InMobiAndroid.createBanner(0L, adstr,InMobiAdPosition.BOTTOM_CENTER, Screen.currentResolution.width, 50, 30, "test1,test2,test3", initConfig);

	}


	/// <summary>
	/// Reuses the request built in install. It does nothing until install has created the banner.
	/// </summary>
	public void refresh() {
		if (Application.isEditor) return;
		
		if(!IsReachableNetwork()) {
			return;
		}
		
		if(bannerView != null)
			bannerView.LoadAd(request);
	}

	public void hide()  {
		if (Application.isEditor) return;
		isShawFlag = false;

		if (bannerView != null)
			bannerView.Hide ();
		if (AmazonBannerMobileAd != null && AmazonBannerAd != null && isAmazonFlag) {
			AmazonBannerMobileAd.CloseFloatingBannerAd(AmazonBannerAd);
		}
	}
	/// <summary>
	/// Same as hide, except isShawFlag keeps recording that the banner was meant to be visible.
	/// </summary>
	public void hideNormal()  {
		if (Application.isEditor) return;

		if (bannerView != null)
			bannerView.Hide ();
		if (AmazonBannerMobileAd != null && AmazonBannerAd != null && isAmazonFlag) {
			AmazonBannerMobileAd.CloseFloatingBannerAd(AmazonBannerAd);
		}
	}
	
	public void showios(string str)
	{
		show();
	}
	public void show() {
		
		Debug.Log ("adViewController admob showAd start");

		if (Application.isEditor) return;
		
		if(!IsReachableNetwork()) {
			return;
		}

		// Checked after the editor and network guards, so upgraded players never set isShawFlag
		// here.
		if(isUpgrade) {
			return;
		}
		
		isShawFlag = true;
		if (AmazonBannerMobileAd != null && AmazonBannerAd != null) {
		
			Debug.Log ("adViewController admob showAd amazon");

			// Closes and recreates the floating banner before loading it, so each show starts a
			// fresh Amazon load.
			AmazonAdsInstaller();
			
			isAmazonFlag = true;
			
			com.amazon.mas.cpt.ads.LoadingStarted AmazonObject = AmazonBannerMobileAd.LoadAndShowFloatingBannerAd(AmazonBannerAd);

		} else if (bannerView != null) {
					
			Debug.Log ("adViewController admob showAd admob");
			bannerView.Show ();		
		} else {
			Debug.Log ("adViewController admob showAd else");
		}
	}
	
	public void SetUpgrade(bool flag) {
		isUpgrade = flag;
	}
	
	
	/// <summary>
	/// Called by Amazon Mobile Ads for any failed ad. Only floating-banner failures are handled:
	/// the failed banner is closed and the hidden AdMob banner is shown in its place.
	/// </summary>
	private void AdFailedToLoad(com.amazon.mas.cpt.ads.Ad args) {
		
		
		Debug.Log ("adViewController amazon ad failed to load");
		
		if (args.AdType != com.amazon.mas.cpt.ads.AdType.FLOATING)
			return;
		
		// once an ad fails to load we need to close ad
		AmazonBannerMobileAd.CloseFloatingBannerAd (AmazonBannerAd);

		if (bannerView != null) {
			
			Debug.Log ("adViewController amazon ad failed . show admob");

			bannerView.Show ();	
		}
	}
	
	
	private bool IsReachableNetwork()
	{	
		switch (Application.internetReachability)
		{
		case NetworkReachability.NotReachable:
			return false;
		case NetworkReachability.ReachableViaLocalAreaNetwork:
			return true;
		case NetworkReachability.ReachableViaCarrierDataNetwork://ｗｉｆｉなしの時
			return true;
		default:
			return true;
		}
	}
	
}
