/*
 * Shows a centered medium-rectangle AdMob banner behind a loading overlay, with the game paused
 * while it is up. The first instance becomes the persistent singleton. install creates the banner
 * hidden and tracks the load result in IsLoad through the ad's events. show installs on demand and
 * then either falls back to another rectangle display and sets the interstitial counter to 1, or
 * turns on the overlay, sets LoadFlag, and, unless the game is upgraded, reveals the banner and
 * freezes time. hide reverses these steps.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobRectangleManager : MonoBehaviour {
  
	
	private static AdmobRectangleManager mInstance = null;
	
	public string IosBannerUnitId;
	public string AndroidBannerUnitId;
	
	public GameObject loadObj;
	public GameObject loadCameraObj;
	public GameObject filter;
	
	/// <summary>
	/// Setting it to true turns the overlay on immediately. Setting it to false only clears the
	/// flag, and the overlay stays up until hide.
	/// </summary>
	private bool reserveFlag = false;
	private bool showFlag = false;
	/// <summary>
	/// True while the loading overlay objects are active.
	/// </summary>
	[System.NonSerialized]public bool LoadFlag = false;
	private bool isLoad = false;
	public bool IsLoad
	{
		get {
			return isLoad;
		}
	}

	private AndroidJavaObject adViewController;
	private BannerView bannerView;
	private AdRequest request;
	
	public static AdmobRectangleManager Instance
	{
		get {return mInstance;}
	}
	
	public void Awake() {
		if (mInstance == null)
		{
			mInstance = this;
			DontDestroyOnLoad(this.gameObject);
		}
		else
		{
			Destroy(this.gameObject);
		}
	}

	// Use this for initialization
	void Start ()
	{
		
	}
	
	void OnDestroy(){
		
		if(bannerView != null)
		   bannerView.Destroy();
	}
	
	public void ReferenceInstall() {
		// Uses the Android unit ID on every platform. It installs only if no banner exists yet.
		string unitid = AndroidBannerUnitId;
		
		if(bannerView == null)
			install(unitid);
	}
	
	public void requestBanner(){
		string unitid = AndroidBannerUnitId;
		
		if(bannerView != null)
			bannerView.Destroy();
		install(unitid);
	}
	
	private void install(string admobID) {
		
		Debug.Log("install start");
		
		// In the editor this returns before creating a banner, so bannerView stays null and show
		// takes its fallback branch.
		if (Application.isEditor) return;
		
		bannerView = new BannerView(admobID, AdSize.MediumRectangle, AdPosition.Center);
		
		request = new AdRequest.Builder().Build();
		
		// Handlers are attached before LoadAd so the load result is always recorded in isLoad.
		bannerView.OnAdFailedToLoad += delegate(object handler, AdFailedToLoadEventArgs EventArgs) {
			isLoad = false;
		   
		};
		
		bannerView.OnAdLoaded += delegate(object handler, System.EventArgs EventArgs) {
			isLoad = true;
		};
		
		bannerView.LoadAd(request);
		
		bannerView.Hide();
		
		Debug.Log("install end");
	}
	
	
	private void showPlugin() {
		
		if (Application.isEditor) return;	
		
		if(bannerView != null)
			bannerView.Show();
	}
	
	private void hidePlugin() {
		
		if (Application.isEditor) return;
		
		Debug.Log ("adViewController admob hide start");
		
		if(bannerView != null)
			bannerView.Hide();
	}

	public void show () {
		Debug.Log("banner check show");
		
		if(!IsReachableNetwork()) {
			return;
		}
		if(bannerView == null)
			install(AndroidBannerUnitId);
		
		// Reached when install returned early, as in the editor.
		if(bannerView == null) {
            OnesCompanyRectangle.Instance.Display();
			Singleton<AdmobAllManager>.Instance.mInterstitialCounter = 1;
		} else {
			loadObj.SetActive(true);
			loadCameraObj.SetActive(true);
			filter.SetActive(true);
			LoadFlag = true;
			if(!Singleton<Game>.Instance.IsUpgrade) {
				//ポーズを挟むなら
				showPlugin();
				// Pauses everything driven by scaled time. hide restores it only under the same
				// upgrade check, so IsUpgrade must not change between show and hide or time stays
				// frozen.
				Time.timeScale = 0;
			}
		}
	}
	
	/// <summary>
	/// The overlay and LoadFlag are cleared even for upgraded players, who never saw the banner or
	/// the pause.
	/// </summary>
	public void hide () {
		loadObj.SetActive(false);
		loadCameraObj.SetActive(false);
		filter.SetActive(false);
		LoadFlag = false;
		if(!Singleton<Game>.Instance.IsUpgrade) {
			//ポーズを挟むなら
			hidePlugin();
			Time.timeScale = 1;
		}
	}
	
	public bool ReserveFlag {
		get{ return reserveFlag; }
		set { 
			reserveFlag = value; 
			if(reserveFlag) {
				loadObj.SetActive(true);
				loadCameraObj.SetActive(true);
				filter.SetActive(true);
				LoadFlag = true;
			}
		}
	}
	
	public void ShowLoading() {
		loadObj.SetActive(true);
		loadCameraObj.SetActive(true);
		filter.SetActive(true);
		LoadFlag = true;
	}
	/// <summary>
	/// Only NotReachable counts as offline; any other state lets show continue.
	/// </summary>
	public bool IsReachableNetwork()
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
