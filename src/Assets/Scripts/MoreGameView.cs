/*
 * Drives one "more games" banner sprite that cycles through ad images and opens a page when
 * tapped. Start and Update wrap arrayNum against Game's BannerMoreGames value. They then pick a
 * sprite named "ad" plus a two-digit number from a lookup array plus a language suffix, or the
 * "moregames" sprite when arrayNum equals BannerMoreGames. Once the banner timer passes half the
 * change interval, Update advances the index by 3, guarded by bannerChangeflag, which is public
 * and never reset here. OpenURL uses the same arrayNum to choose a page and logs a Google
 * Analytics event.
 */
using UnityEngine;

public class MoreGameView : MonoBehaviour {
	private int mNowBannerType = 3;
	[SerializeField] private string targetURL;
	[SerializeField] private float targetNum;
	[System.NonSerialized] public bool bannerChangeflag = false;

	private int arrayNum;
	// Use this for initialization
	void Start () {
		arrayNum = (int)targetNum;
		// Wraps with a single subtraction of BannerMoreGames + 1. For example, with
		// BannerMoreGames 8 and targetNum 10, the result is 10 - 9 = 1. A value above
		// 2×BannerMoreGames+1 stays above the limit.
		if(arrayNum > Singleton<Game>.Instance.BannerMoreGames) arrayNum -= Singleton<Game>.Instance.BannerMoreGames + 1;
		mNowBannerType = arrayNum;
		if(mNowBannerType != Singleton<Game>.Instance.BannerMoreGames)
		{
			
			//配列章
			int[] type = {14,11,10,9,8,7,1,3,0,6,5,12,4,14};
			string lang;
			
			switch(Application.systemLanguage)
			{
			case SystemLanguage.Japanese:
				lang = "_jp";break;
			default:
				lang = "_en";break;
			}
			tk2dSprite sprite = (tk2dSprite)gameObject.transform.gameObject.GetComponent("tk2dSprite");
			sprite.spriteId = sprite.GetSpriteIdByName("ad"+type[arrayNum].ToString("D2")+ lang);
		}
		else
		{
			tk2dSprite sprite = (tk2dSprite)gameObject.transform.gameObject.GetComponent("tk2dSprite");
			sprite.spriteId = sprite.GetSpriteIdByName("moregames");
		}
	}

	void Update(){
		// Runs only once per flag cycle. Without the flag, every frame after the halfway point
		// would add 3 again.
		if (Singleton<Game>.Instance.BannerTimeCounter >= Singleton<Game>.Instance.BannerChangeTime / 2.0f && !bannerChangeflag) {
			arrayNum += 3;
			bannerChangeflag = true;
		}

		if(arrayNum > Singleton<Game>.Instance.BannerMoreGames) arrayNum -= Singleton<Game>.Instance.BannerMoreGames + 1;

		mNowBannerType = arrayNum;
		if(mNowBannerType != Singleton<Game>.Instance.BannerMoreGames)
		{
			//配列章
			int [] type = {17,10,9,8,7,1,3,0,16};
			string lang;
			
			switch(Application.systemLanguage)
			{
			case SystemLanguage.Japanese:
				lang = "_jp";break;
			default:
				lang = "_en";break;
			}


			
			tk2dSprite sprite = (tk2dSprite)gameObject.transform.gameObject.GetComponent("tk2dSprite");
			sprite.spriteId = sprite.GetSpriteIdByName("ad"+type[arrayNum].ToString("D2")+ lang);
		}
		else
		{
			tk2dSprite sprite = (tk2dSprite)gameObject.transform.gameObject.GetComponent("tk2dSprite");
			sprite.spriteId = sprite.GetSpriteIdByName("moregames");
		}
	}

	public void OpenURL()
	{
		string platform;
		string gp;

		switch (Application.platform) {
		case RuntimePlatform.IPhonePlayer:
			platform = "iphone";gp = "ios";break;
		case RuntimePlatform.Android:
			platform = "android";gp = "gp";break;
		default:
			platform = "ipad";gp = "ios";break;
		}
		string lang;
		
		string navi;
		
		switch(Application.systemLanguage)
		{
		case SystemLanguage.Japanese:
			lang = "_jp";navi = "_jp";break;
		default:
			// navi is empty for non-Japanese players. The "moregames" page therefore has no
			// language suffix, while the other pages always get "_en" or "_jp".
			lang = "_en";navi = string.Empty;break;
		}
		//配列章
		const int GOLF2 = 2;
		const int BASS2 = 0;

		string[] url = {"bass2",
			"_bowling",
			"_golf2",
			"_bass2",
			"_gt2",
			"_gt",
			"_fly",
			"_bass",
			"_ninja"};

		string[] guidelineLogText = { "BassFishing3DⅡ",
			"BowlingIsland",
			"GolfDays",
			"Bass'n'Guide : LureFishing",
			"ExciteBigFishing2",
			"ExciteBigFishing",
			"FlyFishing3D",
			"BASSFishing",
			"SlashDashNinja"};

		// Two indices get dedicated per-language guide pages. Other indices build the address from
		// platform, the url suffix and the language. The analytics label comes from
		// guidelineLogText at the same index.
		if(arrayNum != Singleton<Game>.Instance.BannerMoreGames)
		{	
			if(arrayNum == GOLF2)
			{
				switch(Application.systemLanguage){
				case SystemLanguage.Japanese:
					Application.OpenURL("http://www.studio-games.example/golfdays/gp-jp.html");
					GoogleAnalyticsV3.instance.LogEvent("StudioGames", guidelineLogText[arrayNum], null, 0);
					break;
				default:
					Application.OpenURL("http://www.studio-games.example/golfdays/gp.html");
					GoogleAnalyticsV3.instance.LogEvent("StudioGames", guidelineLogText[arrayNum], null, 0);
					break;
				}
			}
			else if(arrayNum == BASS2)
			{
				switch(Application.systemLanguage){
				case SystemLanguage.Japanese:
					Application.OpenURL("http://www.studio-games.example/bass2/gp-jp.html");
					GoogleAnalyticsV3.instance.LogEvent("StudioGames", guidelineLogText[arrayNum], null, 0);
					break;
				default:
					Application.OpenURL("http://www.studio-games.example/bass2/gp.html");
					GoogleAnalyticsV3.instance.LogEvent("StudioGames", guidelineLogText[arrayNum], null, 0);
					break;
				}
			}
			else
			{
				Application.OpenURL("http://www.studio-games.example/apps/"+ platform + url[arrayNum] + lang + ".html");
				GoogleAnalyticsV3.instance.LogEvent("StudioGames", guidelineLogText[arrayNum], null, 0);
			}
		}
		else
		{
			// Builds targetURL + gp + navi + ".html". For example, on Android in Japanese this
			// gives targetURL followed by "gp_jp.html", and on iPhone in English it gives
			// targetURL followed by "ios.html".
			Application.OpenURL(targetURL + gp + navi + ".html");
			GoogleAnalyticsV3.instance.LogEvent("StudioGames", "MoreGames", null, 0);
		}
	}
}
