/*
 * Keeps one persistent Google Mobile Ads interstitial loaded and shows it on demand. The first
 * instance to wake becomes the shared Instance and survives scene loads, and later copies destroy
 * themselves. Outside the editor, Start issues the first Request. A closed ad is destroyed and
 * replaced by a new Request, while a failed load only sets flags, so IsAgainRequest tells outside
 * callers to request again. When nothing is loaded, show falls back to a rectangle display.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class AdMobInterstitialManager : MonoBehaviour {
	
	private InterstitialAd admobInterstitial;
	
	[SerializeField] private string iPhoneAdmobID;
	[SerializeField] private string iPadAdmobID;
	[SerializeField] private string androidAdmobID;
	[SerializeField] private string[] iosTestDeviceIDs;
	[SerializeField] private string[] androidTestDeviceIDs;
	/// <summary>
	/// True from a successful show() until the ad's close event. ShowOn, ShowOff and the Showing
	/// setter can also set it from outside.
	/// </summary>
	private bool m_showing = false;
	private bool amazonFlag = false;

	/// <summary>
	/// Set when a load fails or when show finds nothing loaded, and cleared by Request. Nothing in
	/// this class re-requests on it; callers read and act on it.
	/// </summary>
	private bool isAgainRequest;
	public bool IsAgainRequest {get{return isAgainRequest;}set{isAgainRequest = value;}}
	
	private bool isLoad;
	public bool IsLode {get {return isLoad;}}

	private static AdMobInterstitialManager mInstance = null;
	public static AdMobInterstitialManager Instance
	{
		get {return mInstance;}
	}
	
	void Awake()
	{
		if (mInstance == null)
		{
			mInstance = this;
			DontDestroyOnLoad(this.gameObject);
		}
		else
		{
			// The duplicate is removed at once. Start's Instance check also keeps any surviving
			// copy from requesting.
			DestroyImmediate(this.gameObject);
		}
	}
	
	void OnDestroy()
	{
		if (Application.isEditor) return;
	}
	
	
	void Start()
	{
		if(Instance != this) return;

		if (Application.isEditor) return;
		
		Request();
	}

	public void Request()
	{
		// Uses the Android unit ID on every platform. Each call builds a new ad object with new
		// handlers, so the previous object must already be destroyed, which the close and failure
		// handlers do first.
		admobInterstitial = new InterstitialAd(androidAdmobID);
		
		admobInterstitial.OnAdLoaded += delegate(object handler, EventArgs EventArgs) {
			isLoad = true;
			Debug.Log("interstitialAd Lode Succes");
		};
		
		// Destroying the shown ad and loading the next right away means a fresh ad is usually
		// ready for the next show.
		admobInterstitial.OnAdClosed += delegate(object handler, EventArgs EventArgs) {
			m_showing = false;
			admobInterstitial.Destroy();
			Request();
		};

		// Unlike close, failure destroys the ad without requesting again, so loading stops until
		// someone calls Request.
		admobInterstitial.OnAdFailedToLoad += delegate(object handler, AdFailedToLoadEventArgs EventArgs) {

			m_showing = false;
			isLoad = false;
			isAgainRequest = true;
			admobInterstitial.Destroy();
			Debug.Log("interstitialAd Lode Failed");
		};
		
		AdRequest request = new AdRequest.Builder().Build();
		
		admobInterstitial.LoadAd(request);

		// Cleared as soon as the load starts. The result arrives later through the handlers above.
		isAgainRequest = false;
	}

	
	public void requestInterstitialios(string str)
	{
		m_showing = false;
		requestInterstitial();
	}
	public void requestInterstitial() {
		if (Application.isEditor) return;	
		Debug.Log("interstitialAd install start");

		Debug.Log("interstitialAd install end");
	}
	
	public void show()
	{

		if (Application.isEditor) return;	

		if(!IsReachableNetwork()) {
			return;
		}	
		
		Debug.Log("interstitialAd show start");
		
		// admobInterstitial exists only after Request has run. Start does that only outside the
		// editor, and show already returns early in the editor.
		if(admobInterstitial.IsLoaded()) {
			m_showing = true;
			admobInterstitial.Show();
		} else {
			OnesCompanyRectangle.Instance.Display();
			isAgainRequest = true;
		}

		Debug.Log("interstitialAd show end");

	}
	
	
	/// <summary>
	/// Only NotReachable counts as offline. Carrier data, local network and any other value return
	/// true.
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

	public bool Showing
	{
		get
		{ 
			return m_showing;
		}
		set
		{
			m_showing = value;
		}
	}
	
	/// <summary>
	/// The string argument is ignored by both ShowOn and ShowOff.
	/// </summary>
	public void ShowOn(string str)
	{
		m_showing = true;
	}
	public void ShowOff(string str)
	{
		m_showing = false;
	}
}
