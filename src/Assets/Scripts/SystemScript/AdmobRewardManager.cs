/*
 * Keeps one rewarded-video ad manager alive across scene loads. The first instance to wake
 * subscribes to the ad's failure, reward and close events and starts a load. When an ad closes, it
 * tells Game whether a reward was earned, clears that result and loads the next ad. isAdRequest
 * turns true only after a load fails and is cleared by each new request.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobRewardManager : MonoBehaviour
{
	/// <summary>
	/// ゲーム終了時のAndroidのご自身のIDを入れる
	/// </summary>
	[SerializeField, Header ("AndroidのID")]
	private string m_AdUnitId_Android;
	/// <summary>
	/// ゲーム終了時のiosのご自身のIDを入れる
	/// </summary>
	[SerializeField, Header ("iosのID")]
	private string m_AdUnitId_ios;
	
	//アドモブのリワードを取得
	private RewardBasedVideoAd mRewardBasedVideo;
	
	//idフリーにするためにstringの変数設定
	private string mAdUnitId;
	
	//リワードの成功確認フラグ
	private bool isReward = false;
	
	//接続出来たらフラグ変更
	private bool isAdRequest = false;
	
	public bool IsLode
	{
		// Valid only after Init has run in Awake, because mRewardBasedVideo is null until then.
		get{ return mRewardBasedVideo.IsLoaded ();}
	}
	
	/// <summary>
	/// True after a failed load until the next RequestAd call clears it, so callers can use it to
	/// decide when to retry.
	/// </summary>
	public bool IsAdRequest { get { return isAdRequest;} }
	
	//シングルトン
	private static AdmobRewardManager mInstance = null;
	public static AdmobRewardManager Instance { get { return mInstance;} }

	// Use this for initialization
	void Awake()
	{
		//まだインスタンスがない場合
		if (mInstance == null) {
			//インスタンス化
			mInstance = this;
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy (gameObject);
			// Returning before Init keeps a duplicate from subscribing the shared ad object's
			// events a second time.
			return;
		}
		Init ();
	}

	// Update is called once per frame
	void Update()
	{	
	}

	/// <summary>
	/// ゲーム開始時のアドモブの設定
	/// </summary>
	private void Init()
	{
		// Every later load in RequestAd uses this ID.
		mAdUnitId = m_AdUnitId_Android;

		//アドモブのリワードを取得
		mRewardBasedVideo = RewardBasedVideoAd.Instance;

		//接続失敗に呼び出されたい関数をセット
        this.mRewardBasedVideo.OnAdFailedToLoad += delegate(object handler,AdFailedToLoadEventArgs EventArgs)
        {
            this.OnAdFailedToLoad();
        };

		//リワードの獲得時に呼び出されたい関数をセット
        this.mRewardBasedVideo.OnAdRewarded += delegate(object handler,Reward EventArgs)
        {
            this.OnAdRewarded();
        };

		//リワードの終了に呼び出されたい関数をセット
        this.mRewardBasedVideo.OnAdClosed += delegate(object handler, System.EventArgs EventArgs)
        {
            this.OnAdClosed();
        };

		//リワードのリクエスト
		RequestAd ();
	}

	/// <summary>
	/// リワードのリクエスト
	/// </summary>
	public void RequestAd()
	{
		//広告取ってくるために
		AdRequest request = new AdRequest.Builder().Build();

		//リワードの読み込み
		mRewardBasedVideo.LoadAd(request, mAdUnitId);
		
		//リクエストフラグを切る
		isAdRequest = false;
	}
	
	/// <summary>
	/// リワード広告開始
	/// </summary>
	public void Show()
	{
		//リワード開始
		if(mRewardBasedVideo.IsLoaded ())mRewardBasedVideo.Show();
	}

	/// <summary>
    /// リワードの読み込み失敗時
	/// </summary>
    public void OnAdFailedToLoad()
	{
		isAdRequest = true;
	}

	/// <summary>
	/// リワードの成功時
	/// </summary>
	public void OnAdRewarded()
	{
		isReward = true;
		Debug.Log ("リワード成功");
	}

	/// <summary>
	/// リワードの終了時
	/// </summary>
	public void OnAdClosed()
	{
		// isReward is set only by OnAdRewarded, so closing an ad without that event counts as a
		// cancel.
		if(!isReward)
		{
			Game.Instance.CancelAdReward();
		}
		else 
		{
			Game.Instance.GetAdReward();
		}

		// The flag is reset before the next load so that a later skipped ad is not credited.
		isReward = false;
		RequestAd();
		Debug.Log ("リワード終了");
	}

}
