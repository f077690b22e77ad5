/*
 * Fills the course-select panels of two cups, Standard and FlagHunt, from per-mission data assets
 * and saved results, then each frame manages lock and ad overlays and the enter button. Start
 * calls StageUpdate, which passes each panel to InformationUpdate with its index and the cup's
 * level count. InformationUpdate sets the lock, title sprites and stars, and mirrors the lock into
 * the matching RotationGUI entry. Update runs only while a cup is selected and its RotationGUI is
 * active: AdUpdate may mark one locked stage as openable by a reward ad, and the enter button
 * shows for unlocked stages or that stage.
 */
using UnityEngine;
using UnityEngine.UI;
public class CourseSelectSub : MonoBehaviour {

	[SerializeField]
	private GameObject[]	fastUIObject;
	[SerializeField]
	private GameObject[]	secondUIObject;
	/// <summary>
	/// Indexed by the integer value of Mission.CupType, so entries must follow the enum order;
	/// panel index i matches mission index i.
	/// </summary>
	[SerializeField]
	private RotationGUI[]	originObject;

	//広告表示ボタン
	[SerializeField]
	private GameObject	enterButton;

	//広告のエナンバー
	private int mAdMissionNum;

	//デバッグ
	private bool mDebugOpenStage = false;

	// Use this for initialization
	void Start () {
		StageUpdate();
	}

	/// <summary>
	/// Public so the panels can be rebuilt; each call resets stars and locks from the current save
	/// data.
	/// </summary>
	public void StageUpdate()
	{
		for (int i = 0; i < fastUIObject.Length;++i)
		{
			// 16 and 8 are the level counts that InformationUpdate uses to wrap the index.
			InformationUpdate(16 ,i, Mission.CupType.Standard, fastUIObject[i]);
		}
		for (int i = 0; i < secondUIObject.Length;++i)
		{
			InformationUpdate(8, i, Mission.CupType.FlagHunt, secondUIObject[i]);
		}
	}

	// Update is called once per frame
	void Update () 
	{
		// CupType.Num stands for no cup selected; the cast to int indexes originObject by cup.
		if (Game.Instance.SelectCupType != Mission.CupType.Num && originObject[(int)Game.Instance.SelectCupType].gameObject.activeInHierarchy) {

			//広告表示のupdate
			AdUpdate();

			if (Singleton<Game>.Instance.GetStageUnlockFlg(Game.Instance.SelectCupType, originObject[(int)Game.Instance.SelectCupType].GetMissionNum()))
			{
				enterButton.SetActive (true);
				// The scale is set back to one each time the button is shown.
				enterButton.transform.localScale = new Vector3(1.0f , 1.0f , 1.0f);
			}
			else if(AdmobRewardManager.Instance.IsLode && mAdMissionNum == originObject[(int)Game.Instance.SelectCupType].GetMissionNum())
			{
					// A locked stage opens only when a reward ad is loaded and it is the stage
					// AdUpdate marked; any other locked stage hides the button.
					enterButton.SetActive (true);
					enterButton.transform.localScale = new Vector3(1.0f , 1.0f , 1.0f);
			}
			else
			{
				enterButton.SetActive (false);			
			}
		} 
	}

	/// <summary>
	/// Checks stages from index 3 upward; the first locked stage found while a reward ad is loaded
	/// gets the ad frame in place of the lock, and sw keeps later locked stages locked. For
	/// example, with 3 and 4 unlocked and 5 and 6 locked, stage 5 shows the ad, stage 6 the lock,
	/// and mAdMissionNum becomes 5. Without a loaded ad every locked stage shows the lock and
	/// mAdMissionNum keeps its last value.
	/// </summary>
	private void AdUpdate()
	{
		//表示機までのロックを解除しておく

		bool sw = true;
		if (Game.Instance.SelectCupType == Mission.CupType.Standard)
		{
			for (int i = 3; i < fastUIObject.Length; ++i)
			{
				if (!Game.Instance.GetStageUnlockFlg(Mission.CupType.Standard, i))
				{
					if (AdmobRewardManager.Instance.IsLode && sw)
					{
						fastUIObject[i].transform.Find("Lock").gameObject.SetActive(false);
						if(Application.systemLanguage != SystemLanguage.Japanese)
						{
							fastUIObject[i].transform.Find("Ad").gameObject.GetComponent<tk2dSprite>().SetSprite("frame_select_ad");
							
						}else{
							fastUIObject[i].transform.Find("Ad").gameObject.GetComponent<tk2dSprite>().SetSprite("frame_select_ad");
						}
						fastUIObject[i].transform.Find("Ad").gameObject.SetActive(true);
						mAdMissionNum = i;
						sw = false;
					}
					else
					{
						fastUIObject[i].transform.Find("Lock").gameObject.SetActive(true);
						fastUIObject[i].transform.Find("Ad").gameObject.SetActive(false);
					}
				}
				else
				{
					// Unlocked stages lose both overlays and are also unlocked in the RotationGUI
					// data.
					fastUIObject[i].transform.Find("Lock").gameObject.SetActive(false);
					fastUIObject[i].transform.Find("Ad").gameObject.SetActive(false);
					originObject[(int)Game.Instance.SelectCupType].getRotationInfo()[i].locks = false;
				}
			}
		} else if(Game.Instance.SelectCupType == Mission.CupType.FlagHunt)
		{
			for (int i = 3; i < secondUIObject.Length; ++i)
			{
				if (!Game.Instance.GetStageUnlockFlg(Mission.CupType.FlagHunt, i))
				{
					if (AdmobRewardManager.Instance.IsLode && sw)
					{
						secondUIObject[i].transform.Find("Lock").gameObject.SetActive(false);
						if(Application.systemLanguage != SystemLanguage.Japanese){
							secondUIObject[i].transform.Find("Ad").gameObject.GetComponent<tk2dSprite>().SetSprite("frame_select_ad");
							
						}else{
							secondUIObject[i].transform.Find("Ad").gameObject.GetComponent<tk2dSprite>().SetSprite("frame_select_ad");
						}
						secondUIObject[i].transform.Find("Ad").gameObject.SetActive(true);
						mAdMissionNum = i;
						sw = false;
					}
					else
					{
						secondUIObject[i].transform.Find("Lock").gameObject.SetActive(true);
						secondUIObject[i].transform.Find("Ad").gameObject.SetActive(false);
					}
				}
				else
				{
					secondUIObject[i].transform.Find("Lock").gameObject.SetActive(false);
					secondUIObject[i].transform.Find("Ad").gameObject.SetActive(false);
					originObject[(int)Mission.CupType.FlagHunt].getRotationInfo()[i].locks = false;
				}
			}
		}
	}

	/// <summary>
	/// nowNum indexes the panel, the RotationGUI entry and the saved stage data, while the wrapped
	/// m picks the unlock flag, the mission asset and the level sprite.
	/// </summary>
	private void InformationUpdate(int mOpenLvNum , int nowNum , Mission.CupType mCupType ,GameObject parentObject)
	{
		int m = 0;
		
		m = nowNum;
		
		// Wraps by one step only: -1 becomes mOpenLvNum - 1 and mOpenLvNum becomes 0, e.g. 16
		// wraps to 0 for Standard.
		if (m < 0) {
			m = mOpenLvNum - 1;
		} else if (m >= mOpenLvNum) {
			m = 0;
		}


		GameObject guiCamera = GameObject.Find ("GUICamera");
		tk2dCamera guiCamera_Tk2dCamera = guiCamera.GetComponent<tk2dCamera>();
		float mScaleX = guiCamera_Tk2dCamera.TargetResolution.x / guiCamera_Tk2dCamera.NativeResolution.x;
		float mScaleY = guiCamera_Tk2dCamera.TargetResolution.y / guiCamera_Tk2dCamera.NativeResolution.y;
		Debug.Log ("Screen width " + Screen.width + " height " + Screen.height);



		//アンロック受け取っておく
		if (Game.Instance.GetStageUnlockFlg(mCupType, m))
		{
			// The panel overlay and the RotationGUI locks flag are set together so the two always
			// agree.
			parentObject.transform.Find("Lock").gameObject.SetActive(false);
			originObject[(int)mCupType].getRotationInfo()[nowNum].locks = false;
		}
		else
		{
			parentObject.transform.Find("Lock").gameObject.SetActive(true);
			originObject[(int)mCupType].getRotationInfo()[nowNum].locks = true;
		}

		//デバッグカップ選択デバッグ用
		if (Debug.isDebugBuild && mDebugOpenStage)
		{
			// This comes after the normal lock step, so in a debug build with the flag set every
			// panel is shown unlocked.
			parentObject.transform.Find("Lock").gameObject.SetActive(false);
			originObject[(int)mCupType].getRotationInfo()[nowNum].locks = false;
		}

		//エクセル情報送っておく
		MissionExcelData mMissionExcelData = Resources.Load<MissionExcelData>("Data/Mission/" + mCupType.ToString() + m.ToString("D2"));

		//レベル表示
		tk2dSprite	mTk2dSprite;	
		// The mission asset loaded above is named by the cup plus m in two digits, e.g.
		// "Data/Mission/Standard05" for m 5.
		mTk2dSprite = (tk2dSprite) parentObject.transform.Find ("CupLvNum").gameObject.GetComponent("tk2dSprite");
		// Level sprites count from 1, so m 0 shows "cosel_lv_1".
		mTk2dSprite.spriteId = mTk2dSprite.GetSpriteIdByName("cosel_lv_" + (m + 1).ToString());


		//standardのマッチング
		if (mCupType == Mission.CupType.Standard)
		{
			//表示
			parentObject.transform.Find("Title_meter").gameObject.SetActive(true);
			//画像のチェンジ
			//タイトル
			tk2dSprite mTk2dSpriteTitle = (tk2dSprite) parentObject.transform.Find ("Title_meter").gameObject.GetComponent("tk2dSprite");
			string mPlusMeter =string.Empty;
			//コース距離の表示変更(MissionExcelData側できめていたのを直接設定)
			if (mMissionExcelData.courseLength == Mission.CourseLength.Short)
			{
				mPlusMeter = "cosel_title_20m";
			} else if (mMissionExcelData.courseLength == Mission.CourseLength.Long)
			{
				mPlusMeter = "cosel_title_50m";
			}

			// Non-Japanese titles use the "_usa" variant, e.g. "cosel_title_20m_usa".
			if(Application.systemLanguage != SystemLanguage.Japanese){
				mPlusMeter += "_usa";
			}
			mTk2dSpriteTitle.spriteId = mTk2dSpriteTitle.GetSpriteIdByName(mPlusMeter);

			// The title is placed at x -50 for Japanese and -70 otherwise; the other axes are
			// kept.
			if(Application.systemLanguage == SystemLanguage.Japanese){
				Vector3 mPoint = mTk2dSpriteTitle.gameObject.transform.localPosition;
				mPoint.x = -50.0f;
				mTk2dSpriteTitle.gameObject.transform.localPosition = mPoint;
			}else{
				Vector3 mPoint = mTk2dSpriteTitle.gameObject.transform.localPosition;
				mPoint.x = -70.0f;
				mTk2dSpriteTitle.gameObject.transform.localPosition = mPoint;
			}
		}else if(mCupType == Mission.CupType.FlagHunt)
		{
			//表示
			parentObject.transform.Find("Title_meter").gameObject.SetActive(false);
		}


		if (mCupType == Mission.CupType.Standard)
		{
			//表示
			parentObject.transform.Find("Title_type").gameObject.SetActive(true);
			//画像のチェンジ
			//タイトル
			tk2dSprite mTk2dSpriteTitle = (tk2dSprite) parentObject.transform.Find ("Title_type").gameObject.GetComponent("tk2dSprite");
			string mPlusObstacles = string.Empty;
			if (mMissionExcelData.courseObstacles == Mission.CourseObstacles.Straight)
			{
				mPlusObstacles = "cosel_title_straight";
			} else if (mMissionExcelData.courseObstacles == Mission.CourseObstacles.Obstacles)
			{
				mPlusObstacles = "cosel_title_obstacles";
			}
			if(Application.systemLanguage != SystemLanguage.Japanese){
				mPlusObstacles += "_en";
				mTk2dSpriteTitle.spriteId = mTk2dSpriteTitle.GetSpriteIdByName(mPlusObstacles);
			}else{
				mPlusObstacles += "_jp";
				mTk2dSpriteTitle.spriteId = mTk2dSpriteTitle.GetSpriteIdByName(mPlusObstacles);
			}
		}else{
			//表示
			parentObject.transform.Find("Title_type").gameObject.SetActive(false);
		}

		//レースタイトル
		tk2dSprite	mSpriteTitle;	
		mSpriteTitle = (tk2dSprite) parentObject.transform.Find ("Title_num").gameObject.GetComponent("tk2dSprite");

		// Rules other than Tournament and PointMatch leave this sprite as it was.
		if (mMissionExcelData.courseRule == Mission.CourseRule.Tournament)
		{
			string mSpriteName = string.Empty;
			if(Application.systemLanguage != SystemLanguage.Japanese){
				mSpriteName = "cosel_title_tournament_en";
			}else{
				mSpriteName = "cosel_title_tournament_jp";
			}
			mSpriteTitle.spriteId = mSpriteTitle.GetSpriteIdByName(mSpriteName);
			
		} else if (mMissionExcelData.courseRule == Mission.CourseRule.PointMatch)
		{
			string mSpriteName = string.Empty;
			// Point counts other than 3, 4 or 5 fall back to the 3-point title.
			switch(mMissionExcelData.pointRule)
			{
			case 3:
				mSpriteName = "cosel_title_3point";
				break;
			case 4:
				mSpriteName = "cosel_title_4point";
				break;
			case 5:
				mSpriteName = "cosel_title_5point";
				break;
			default:
				mSpriteName = "cosel_title_3point";
				break;
				
			}
			if(Application.systemLanguage != SystemLanguage.Japanese){
				mSpriteName += "_en";
			}else{
				mSpriteName += "_jp";
			}
			mSpriteTitle.spriteId = mSpriteTitle.GetSpriteIdByName(mSpriteName);
		} 

		//クリアーした星の数を表示
		//星のサプライト
		GameObject[] starArray = new GameObject[3];
		//初期設定String で取得する
		starArray [0] = parentObject.transform.Find ("Star1").gameObject;
		// All three stars are enabled and turned off first, so a panel that is rebuilt drops stars
		// from its earlier state; rules other than the two below leave all three off.
		starArray [0].gameObject.SetActive (true);

		starArray [1] = parentObject.transform.Find ("Star2").gameObject;
		starArray [1].gameObject.SetActive (true);

		starArray [2] = parentObject.transform.Find ("Star3").gameObject;
		starArray [2].gameObject.SetActive (true);

		//読み込み初期化
		int mClearFlagNum = 0;
		//最初チェックし直す
		for (int i = 0; i < starArray.Length; ++i)
		{
			starArray[i].GetComponent<tk2dSprite>().SetSprite("e_star_off");
		}

		//ランキング勝負の場合
		if (mMissionExcelData.courseRule == Mission.CourseRule.Tournament)
		{
			if (mCupType == Mission.CupType.Standard)
			{
				//リザルト結果受け取る
				mClearFlagNum =  Game.Instance.StageInfoDataStandard[nowNum].IsClearFlagNum;
			}else
			{
				mClearFlagNum =  Game.Instance.StageInfoDataFlagHunt[nowNum].IsClearFlagNum;
			}
			// For tournaments the clear count is the star count, clamped to 0..3.
			mClearFlagNum = Mathf.Clamp(mClearFlagNum , 0 , 3);
			for (int i = 0; i < mClearFlagNum; ++i)
			{
				//つけっぱにしとく
				starArray[i].GetComponent<tk2dSprite>().SetSprite("e_star_on");
			}
		}
		//勝ち星ランキングの場合
		else if(mMissionExcelData.courseRule == Mission.CourseRule.PointMatch)
		{
			int mStarNum = 0;
			if (mCupType == Mission.CupType.Standard)
			{
				mClearFlagNum =  Game.Instance.StageInfoDataStandard[nowNum].IsClearFlagNum;
			}else
			{
				mClearFlagNum =  Game.Instance.StageInfoDataFlagHunt[nowNum].IsClearFlagNum;
			}
			mStarNum = mClearFlagNum;

			// Maps the clear count to stars by point rule: rule 3 uses the count as is; rule 4
			// gives 2 stars for 2 or 3 clears and 3 for 4 or more; rule 5 gives 1 for 1 or 2, 2
			// for 3 or 4, and 3 for 5 or more. For example, 4 clears under rule 5 give 2 stars,
			// and 1 clear under rule 4 stays at 1.
			switch(mMissionExcelData.pointRule)
			{
			case 3:
				break;
			case 4:
				if (mClearFlagNum >= 2 && mClearFlagNum <= 3)
				{
					mStarNum = 2;
				}
				else if (mClearFlagNum >= 4)
				{
					mStarNum = 3;
				}
				break;
			case 5:
				if (mClearFlagNum >= 1 && mClearFlagNum <= 2)
				{
					mStarNum = 1;
				}
				else if (mClearFlagNum >= 3 && mClearFlagNum <= 4)
				{
					mStarNum = 2;
				}
				else if (mClearFlagNum >= 5)
				{
					mStarNum = 3;
				}
				break;
			default:
				break;
				
			}
			// Caps counts above three from rule 3 or an unknown rule, and lifts negatives to zero.
			mStarNum = Mathf.Clamp(mStarNum , 0 , 3);
			for (int i = 0; i < mStarNum; ++i)
			{
				//つけっぱにしとく
				starArray[i].GetComponent<tk2dSprite>().SetSprite("e_star_on");
			}
		}
	}
}
