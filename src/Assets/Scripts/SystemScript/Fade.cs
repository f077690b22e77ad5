/*
 * Fades a full-screen filter object in and out through iTween and decides which ads appear between
 * fades. FadeOut activates the filter, hides the banner and tweens alpha from 0 to 1. When it
 * completes, it runs the caller's callback, picks an ad and sets completeFadeOut. FadeIn then
 * waits, keeping the game paused, until that fade-out has completed and no interstitial or
 * rectangle ad is on screen. Only then does it tween alpha from 1 to 0 and deactivate the filter.
 * One pair of callback fields serves whichever fade was requested last.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// フェード
/// </summary>
public class Fade : Singleton<Fade>
{
	#region 定数
	[SerializeField]
	private float defaultFadeTime = 1.0f;
	
	private float WaitTimeMax = 3.0f;

	#endregion
	#region メンバ
	
	[SerializeField]
	private GameObject filter;

	/// <summary>
	/// Set by every FadeIn and FadeOut overload and read on completion through SendMessage; a null
	/// or empty method name skips the callback.
	/// </summary>
	private GameObject mCallbackTarget;
	private string mCallbackMethodName;
	/// <summary>
	/// Only the four-argument FadeIn sets this; FadeInStart plays it once and clears it.
	/// </summary>
	private string mCallbackSeName;
	
	private float mFadeInTime;

	/// <summary>
	/// CompleteFadeOut clears loseFlag and interstitialFlag, each FadeIn resets AdsNoFlag to false,
	/// and completeFadeOut gates FadeInStart.
	/// </summary>
	bool loseFlag = false;
	bool interstitialFlag = false;
	bool AdsNoFlag = true;

	bool completeFadeOut = false;
	#endregion
	

	/// <summary>
	/// 同期
	/// </summary>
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
			//破棄
			Destroy(this.gameObject);
		}
	}

	public float DefaultFadeTime { get { return defaultFadeTime; } }

	/// <summary>
	/// フェードイン
	/// </summary>
	public void FadeIn()
	{
		FadeIn(defaultFadeTime, null, null);
	}

	/// <summary>
	/// フェードイン
	/// </summary>
	/// <param name="time">フェード時間</param>
	public void FadeIn(float time)
	{
		FadeIn(time, null, null);
	}

	/// <summary>
	/// フェードイン
	/// </summary>
	/// <param name="time">フェードイン時間</param>
	/// <param name="callbackTarget">フェードイン完了後のコールバック先</param>
	/// <param name="callbackMethodName">フェードイン完了後のコールバック先が呼ぶ関数名</param>
	public void FadeIn(float time, GameObject callbackTarget, string callbackMethodName)
	{
		mCallbackTarget = callbackTarget;
		mCallbackMethodName = callbackMethodName;

		mFadeInTime = time;

		StartCoroutine("FadeInStart");
	}

	/// <summary>
	/// フェードイン
	/// </summary>
	/// <param name="time">フェードイン時間</param>
	/// <param name="callbackTarget">フェードイン完了後のコールバック先</param>
	/// <param name="callbackMethodName">フェードイン完了後のコールバック先が呼ぶ関数名</param>
	/// <param name="name">フェードイン開始時に鳴らすSE名</param>
	public void FadeIn(float time, GameObject callbackTarget, string callbackMethodName,string name)
	{
		mCallbackSeName = name;

		FadeIn (time,callbackTarget,callbackMethodName);
	}

	/// <summary>
	/// フェードイン開始
	/// </summary>
	/// <returns></returns>
	private IEnumerator FadeInStart()
	{
		Debug.Log("AdMobAll FadeInStart Start "+AdmobAllManager.Instance.IsShowingAdmobInterstitia ());

		float time_limit = 0.0f;
		// completeFadeOut starts false and is set only by CompleteFadeOut, so a FadeIn without a
		// finished FadeOut keeps waiting; only Game.Instance.IsUpgrade breaks out early.
		while(AdmobAllManager.Instance.IsShowingAdmobInterstitia () || !completeFadeOut || OnesCompanyRectangle.Instance.IsDisplay)
		{
			if (Game.Instance.IsUpgrade)
				break;
			Game.Instance.IsPause = true;
			yield return null;
		}

		if (mCallbackSeName != null) 
		{
			SoundManager.Instance.PlaySE (mCallbackSeName);
		}

		//アド移転のためここで呼ぶ
		{
			// After this reset, the next plain fade-out shows the rectangle ad unless
			// SetNoActiveAds, the bool overload or FadeOutInterstitial sets AdsNoFlag; the next
			// fade-in must again wait for its own fade-out.
			AdsNoFlag = false;
			
			completeFadeOut = false;
			
			Game.Instance.IsPause = false;

		}
		mCallbackSeName = null;

		Hashtable ht = new Hashtable();
		ht.Add("from", 1.0f);
		ht.Add("to", 0.0f);
		ht.Add("time", mFadeInTime);
		ht.Add("ignoretimescale", true);
		ht.Add("oncompletetarget", this.gameObject);
		ht.Add("onupdate", "UpdateFade");
		ht.Add("oncomplete", "CompleteFadeIn");
		iTween.ValueTo(this.gameObject, ht);
	}

	/// <summary>
	/// フェードアウト
	/// </summary>
	public void FadeOut()
	{
		FadeOut(defaultFadeTime);
	}
	
	/// <summary>
	/// フェードアウト
	/// </summary>
	/// <param name="time">フェードアウト時間</param>
	public void FadeOut(float time)
	{
		FadeOut(time, null, null);
	}
	
	/// <summary>
	/// フェードアウト
	/// </summary>
	/// <param name="time">フェードアウト時間</param>
	/// <param name="callbackTarget">フェードアウト完了後のコールバック先</param>
	/// <param name="callbackMethodName">フェードアウト完了後のコールバック先が呼ぶ関数名</param>
	public void FadeOut(float time, GameObject callbackTarget, string callbackMethodName)
	{
		mCallbackTarget = callbackTarget;
		mCallbackMethodName = callbackMethodName;
		
		Hashtable ht = new Hashtable();
		ht.Add("from", 0.0f);
		ht.Add("to", 1.0f);
		ht.Add("time", time);
		ht.Add("ignoretimescale", true);
		ht.Add("oncompletetarget", this.gameObject);
		ht.Add("onupdate", "UpdateFade");
		ht.Add("oncomplete", "CompleteFadeOut");
		iTween.ValueTo(this.gameObject, ht);

		// The filter is activated here and deactivated only by CompleteFadeIn, so it stays on
		// screen between the two fades.
		AdmobAllManager.Instance.AdMobBannerShowNomal(false);
		filter.SetActive(true);
	}

	/// <summary>
	/// フェードアウト
	/// </summary>
	/// <param name="time">フェードアウト時間</param>
	/// <param name="callbackTarget">フェードアウト完了後のコールバック先</param>
	/// <param name="callbackMethodName">フェードアウト完了後のコールバック先が呼ぶ関数名</param>
	public void FadeOut(float time, GameObject callbackTarget, string callbackMethodName, bool flag)
	{
		AdsNoFlag = flag;

		FadeOut(time, callbackTarget, callbackMethodName);
	}
	
	/// <summary>
	/// フェードアウト
	/// </summary>
	/// <param name="time">フェードアウト時間</param>
	/// <param name="callbackTarget">フェードアウト完了後のコールバック先</param>
	/// <param name="callbackMethodName">フェードアウト完了後のコールバック先が呼ぶ関数名</param>
	public void FadeOutInterstitial(float time, GameObject callbackTarget, string callbackMethodName)
	{
		AdsNoFlag = true;
		interstitialFlag = true;

		FadeOut(time, callbackTarget, callbackMethodName);
	}
	
	/// <summary>
	/// フェードアウト
	/// </summary>
	/// <param name="time">フェードアウト時間</param>
	/// <param name="callbackTarget">フェードアウト完了後のコールバック先</param>
	/// <param name="callbackMethodName">フェードアウト完了後のコールバック先が呼ぶ関数名</param>
	public void FadeOutLose(float time, GameObject callbackTarget, string callbackMethodName)
	{
		loseFlag = true;
		FadeOut(time, callbackTarget, callbackMethodName);
	}

	
	/// <summary>
	/// フェードアウト更新
	/// </summary>
	/// <param name="alpha">アルファ</param>
	private void UpdateFade(float alpha)
	{
		// Changes only the alpha of the filter renderer's material color; the rgb stays as it was.
		Color c = filter.GetComponent<Renderer>().material.color;
		c.a = alpha;
		filter.GetComponent<Renderer>().material.color = c;
	}
	
	/// <summary>
	/// フェードイン完了
	/// </summary>
	private void CompleteFadeIn()
	{	
		Debug.Log ("CompleteFadeIn");

		filter.SetActive(false);

		// The filter is already hidden even when no callback target or method name is set.
		if (mCallbackTarget == null || mCallbackMethodName == null || mCallbackMethodName.Length == 0)
			return;

		mCallbackTarget.SendMessage(mCallbackMethodName);
	}
	
	/// <summary>
	/// フェードアウト完了
	/// </summary>
	private void CompleteFadeOut()
	{
		Debug.Log ("CompleteFadeOut");

		if (mCallbackTarget != null && mCallbackMethodName != null && mCallbackMethodName.Length != 0)
			mCallbackTarget.SendMessage(mCallbackMethodName);

		// A pending restart skip suppresses all ads once and clears itself. Otherwise, AdsNoFlag
		// true shows an interstitial only when FadeOutInterstitial set interstitialFlag, and
		// AdsNoFlag false shows a rectangle unless FadeOutLose set loseFlag.
		if (!Game.Instance.IsRestartSkip) 
		{
			if (AdsNoFlag) {
				if (interstitialFlag) {
					AdmobAllManager.Instance.AdmobInterstitialShow ();
				}
			} else {
				if (!loseFlag) {
					AdmobAllManager.Instance.RectangleShow ();
				}
			}
		} 
		else 
		{
			Game.Instance.IsRestartSkip = false;
		}

		loseFlag = false;
		interstitialFlag = false;

		// Releases a waiting FadeInStart on its next frame.
		completeFadeOut = true;
	}
	/// <summary>
	/// ゲームの終了後の広告系のフラグ
	/// </summary>
	public void SetNoActiveAds(bool active)
	{
		// true suppresses any ad after the next plain fade-out; FadeInStart sets the flag back to
		// false.
		AdsNoFlag = active;
	}
}
