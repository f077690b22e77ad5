/*
 * Keeps one persistent ad coordinator that routes banner, interstitial and rectangle requests to
 * their managers, and skips most of them once the game is upgraded. A banner flag records whether
 * the current screen wants a banner, apart from temporary hides during fades. A counter set by
 * NextFadeDispAdmobInterstitia makes the next post-fade RectangleShow play an interstitial instead
 * of a rectangle. IsShowingAdmobInterstitia lets the fade wait while either full-screen ad is up.
 */
using UnityEngine;

/// <summary>
/// 広告まとめ役
/// バナー(AdMobManager)、インタースティシャル(AdMobInterstitialManager)、
/// レクタングル(AdmobRectangleManager)、自社広告(OnesCompanyRectangle)をここから出し分ける
/// </summary>
public class AdmobAllManager : Singleton<AdmobAllManager>
{
	//これからのフェードアウトでレクタングルの代わりにインタースティシャルを出す回数
	[System.NonSerialized]
	public int mInterstitialCounter = 0;

	//バナーを出している画面か(自社広告を閉じた時に出し直す)
	private bool mIsBannerFlag = false;

	public bool IsBannerFlag
	{
		get { return mIsBannerFlag; }
	}

	private void Awake()
	{
		//未インスタンス
		if( Instance == this )
		{
			//消えないように
			DontDestroyOnLoad(this.gameObject);
		}
		//インスタンス化済み
		else
		{
			// Any later copy removes its whole GameObject, so the first instance is the only one
			// left.
			Destroy(this.gameObject);
		}
	}

	private void Start()
	{
		//アップグレード済みのデータなら広告を止めておく
		if (Singleton<Game>.Instance.IsUpgrade)
		{
			AdmobSetUpgrade();
		}
	}

	/// <summary>
	/// バナーの表示・非表示(表示する画面かどうかも覚える)
	/// </summary>
	public void AdMobBannerShow(bool show)
	{
		// An upgraded game never counts as a banner screen, so a call with true still hides the
		// banner.
		mIsBannerFlag = show && !Singleton<Game>.Instance.IsUpgrade;

		if (mIsBannerFlag)
		{
			//まだ作られていなければここで作る
			AdMobManager.instance.ReferenceInstall();
			AdMobManager.instance.show();
		}
		else
		{
			AdMobManager.instance.hide();
		}
	}

	/// <summary>
	/// バナーの表示・非表示(表示する画面かどうかは変えない:フェード中など)
	/// </summary>
	public void AdMobBannerShowNomal(bool show)
	{
		if (show)
		{
			if (!Singleton<Game>.Instance.IsUpgrade)
			{
				AdMobManager.instance.show();
			}
		}
		else
		{
			// Unlike AdMobBannerShow(false), this leaves mIsBannerFlag unchanged.
			AdMobManager.instance.hideNormal();
		}
	}

	/// <summary>
	/// インタースティシャルの表示(読めていなければ自社広告になる)
	/// </summary>
	public void AdmobInterstitialShow()
	{
		if (Singleton<Game>.Instance.IsUpgrade)
			return;

		if (mInterstitialCounter > 0)
		{
			// Uses up one reserved interstitial. A direct call with the counter at zero still
			// shows one, and the counter never goes below zero.
			mInterstitialCounter--;
		}

		AdMobInterstitialManager.Instance.show();
	}

	/// <summary>
	/// 次のフェードアウトでインタースティシャルを出す
	/// </summary>
	public void NextFadeDispAdmobInterstitia()
	{
		if (Singleton<Game>.Instance.IsUpgrade)
			return;

		// It is set to one rather than incremented, so several reservations before a fade still
		// give a single interstitial.
		mInterstitialCounter = 1;

		//フェードアウト後に広告を出すようにする(出し分けはRectangleShowで)
		Fade.Instance.SetNoActiveAds(false);
	}

	/// <summary>
	/// 全画面の広告を出している間か(インタースティシャル、レクタングル)
	/// フェードインはこれが終わるまで待つ
	/// </summary>
	public bool IsShowingAdmobInterstitia()
	{
		return AdMobInterstitialManager.Instance.Showing || AdmobRectangleManager.Instance.LoadFlag;
	}

	/// <summary>
	/// フェードアウト後の広告
	/// インタースティシャルの予約があればそちら、なければレクタングル(出せなければ自社広告)
	/// </summary>
	public void RectangleShow()
	{
		if (Singleton<Game>.Instance.IsUpgrade)
			return;

		// After NextFadeDispAdmobInterstitia the counter is 1, so this fade shows an interstitial
		// and drops it to 0. The next fade then falls through to the rectangle.
		if (mInterstitialCounter > 0)
		{
			AdmobInterstitialShow();
			return;
		}

		AdmobRectangleManager.Instance.show();
	}

	/// <summary>
	/// アップグレード(課金)したので広告を出さない
	/// </summary>
	public void AdmobSetUpgrade()
	{
		// Clears the banner-screen state and any reserved interstitial before telling the banner
		// manager to stop.
		mIsBannerFlag = false;
		mInterstitialCounter = 0;

		AdMobManager.instance.SetUpgrade(true);
		AdMobManager.instance.hide();
	}

	/// <summary>
	/// バナーとレクタングルを作っておく
	/// </summary>
	public void ReferenceInstall()
	{
		if (Singleton<Game>.Instance.IsUpgrade)
			return;

		AdMobManager.instance.ReferenceInstall();
		AdmobRectangleManager.Instance.ReferenceInstall();
	}
}
