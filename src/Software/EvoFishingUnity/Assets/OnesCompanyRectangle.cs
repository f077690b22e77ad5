/*
 * Shows a full-screen in-house ad from one instance that survives scene loads; a second copy
 * destroys itself in Awake. Awake picks the URL list by system language and isAmazon, and the
 * display order by isAmazon. Display steps to the next ad, loads its image, shows the object,
 * hides the AdMob banner and sets Time.timeScale to 0. OnPushButton opens the ad's URL once the
 * timer is full, and OnCloseButton hides the ad and sets timeScale to 1. Display must run before
 * OnPushButton, since the order index starts at -1.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnesCompanyRectangle : MonoBehaviour
{
    #region Attribute
    private static OnesCompanyRectangle mInstance = null;
    public static OnesCompanyRectangle Instance
    {
        get{ return mInstance; }
    }

    //広告の画像の名前
		[SerializeField][Header("広告画像")]
		private tk2dSprite	m_AdOnesCompanySprite;
		
		[SerializeField][Header("広告画像")]
		private RawImage	m_AdOnesCompanyImage;

    [SerializeField][Header("画像の名前")]
    private string m_SpriteName;

    //親のオブジェクト
    [SerializeField][Header("出力用オブジェクト")]
    private GameObject m_DisplayObject;
    //広告先のURLAndroid
    [SerializeField][Header("広告URL Android")]
    private string[] m_AdUrl_Android;
    //iosのURL
    [SerializeField][Header("広告URL ios")]
    private string[] m_AdUrl_ios;
    //iPadのURL
    [SerializeField][Header("広告URL iPad")]
    private string[] m_AdUrl_iPad;
    //AmazonのURL
    [SerializeField][Header("広告URL Amazon")]
    private string[] m_AdUrl_Amazon;
    //日本語のAndroid
    [SerializeField][Header("広告URL Android ※日本語")]
    private string[] m_AdUrl_Android_jp;
    //日本語のios
    //広告先のURL
    [SerializeField][Header("広告URL ios ※日本語")]
    private string[] m_AdUrl_ios_jp;
    //日本語のiPad
    [SerializeField][Header("広告URL iPad ※日本語")]
    private string[] m_AdUrl_iPad_jp;
    //日本語のAmazon
    [SerializeField][Header("広告URL Amazon ※日本語")]
    private string[] m_AdUrl_Amazon_jp;
    //表示を何番から始めるか
    [SerializeField][Header("描画順番 Android")]
    private int[] m_AdDisplay_Android;
    [SerializeField][Header("描画順番 ios")]
    private int[] m_AdDisplay_ios;
    [SerializeField][Header("描画順番 Amazon")]
    private int[] m_AdDisplay_Amazon;
    //アナリティクス用
    [SerializeField][Header("アナリティクス用")]
    private string[] m_AnalyticsName;
    [SerializeField][Header("Amazon用switch")]
    private bool isAmazon;
    //自社広告のターン数(-1の場合は全て自社広告,0の場合は自社広告出ない)
    [SerializeField][Header("自社広告の順番(-1の場合は全て自社広告)")]
    private int m_OnesCompanyAdTurn;

	private string[] mAdUrl;
	/// <summary>
	/// Holds indices into mAdUrl and m_AnalyticsName that also number the image, so every value
	/// must be a valid index in both arrays.
	/// </summary>
	private int[]    mAdDisplay;
	private int      mAdNum;
	/// <summary>
	/// Starts at -1 so the first Display call moves it to entry 0.
	/// </summary>
	private int		 mNowAdNo;
    //ipadかどうか

    private bool isipad;

    private bool isDisplay;

    //タイム
    private float   mPushTime;
    private const float PushOkTime = 0.6f;

    public int OnesCompanyAdTurn
    {
        get{ return m_OnesCompanyAdTurn; }
    }

    public bool IsDisplay
    {
        get{ return isDisplay; }
    }

    #endregion

    #region MonoBehaviorMethod
    void Awake()
    {
        if (mInstance == null)
        {
            mInstance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(gameObject);
            return;
        }

        //今のアプリでは端末で（デバイスの識別）の分岐する必要がない
        if (Application.systemLanguage == SystemLanguage.Japanese)
        {
		if (isAmazon) {
			mAdUrl = m_AdUrl_Amazon_jp;		
			mAdDisplay = m_AdDisplay_Amazon;						
		} else{
			mAdUrl = m_AdUrl_Android_jp;		
			mAdDisplay = m_AdDisplay_Android;			
			
		}
        }
        else
        {
			if (isAmazon) {
				mAdUrl = m_AdUrl_Amazon;		
				mAdDisplay = m_AdDisplay_Amazon;				
			} else{
				mAdUrl = m_AdUrl_Android;		
				mAdDisplay = m_AdDisplay_Android;				
			}
        }
        mAdNum = mAdDisplay.Length;
        //最初はマイナス値で始める
		mNowAdNo = -1;
    }

	/// <summary>
	/// Keeps the banner hidden on every frame while the ad is shown. The timer adds
	/// Time.fixedDeltaTime, a setting that timeScale does not change, so it still fills while
	/// Display has paused time; with a 0.02 step it reaches 0.6 after 30 frames.
	/// </summary>
	private void Update()
	{
		if (m_DisplayObject.activeInHierarchy)
		{
			AdMobManager.instance.hide();
		}

		//時間経過
		mPushTime = Mathf.Clamp(mPushTime + Time.fixedDeltaTime , 0.0f , PushOkTime);
	}

    //広告の変更
    private void AddAdNum()
    {
		++mNowAdNo;
		// Wraps at the end of the order, e.g. with three entries the fourth call goes back to 0.
		if (mNowAdNo >= mAdNum)
		{
			mNowAdNo = 0;
		}
    }

    private void OnPushButton()
    {
        if (mPushTime < PushOkTime)
        {
            return;
        }
		// Example: with display order {2, 0, 1}, the first ad opens mAdUrl[2], logs
		// m_AnalyticsName[2] and shows the image with suffix "02".
		int mNum = mAdDisplay[mNowAdNo];
        Application.OpenURL(mAdUrl[mNum]);

		GoogleAnalyticsV3.instance.LogEvent("LorviLor_Interstitial", m_AnalyticsName[mNum], null, 0);
    }

    private void OnCloseButton()
    {
        m_DisplayObject.SetActive(false);

		// The banner returns only when its flag is set; timeScale is set to 1, not restored to an
		// earlier value.
		if (Singleton<AdmobAllManager>.Instance.IsBannerFlag)
		{
			AdMobManager.instance.show();
		}

        Time.timeScale = 1.0f;

        isDisplay = false;
    }
    #endregion

    #region PublicMethod
    //広告を表示させる
    public void Display()
    {
		//広告が表示されているときは広告が表示されない
		if (Singleton<AdmobAllManager>.Instance.IsBannerFlag)
		{
			AdMobManager.instance.hide();
		}

        AddAdNum();

        // Resetting the timer makes OnPushButton ignore clicks until it has filled to 0.6 again.
        mPushTime = 0.0f;
		int mNum = mAdDisplay[mNowAdNo];
		if (m_AdOnesCompanyImage)
		{
			// With a RawImage assigned, the texture is loaded from Resources, e.g.
			// "Texture/Rectangle/" + name + "02"; otherwise the tk2dSprite gets the sprite of the
			// same name.
			m_AdOnesCompanyImage.texture = Resources.Load("Texture/Rectangle/" + m_SpriteName + mNum.ToString("D2")) as Texture;
		}else{
			m_AdOnesCompanySprite.SetSprite (m_SpriteName + mNum.ToString("D2"));
		}

        m_DisplayObject.SetActive(true);

        Time.timeScale = 0.0f;

        isDisplay = true;
    }
    #endregion
}
