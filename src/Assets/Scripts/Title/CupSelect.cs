/*
 * Runs the cup and stage selection screen. CupSelectOpen reads the chosen cup and the last stage
 * from the Game singleton, sets the cup and player sprites, and then draws the current page.
 * AddPage (a relative step) and UpdatePage (an absolute index) both wrap mNowSelectLv into
 * 0..mOpenLvNum-1 and load that stage's MissionExcelData. They then refresh the lock, entry
 * button, title sprites, description text and opponent portraits. Update polls the cup's
 * RotationGUI and redraws when its mission number differs, and GameStart copies the loaded mission
 * data into Game before loading the stage scene. CupSelectOpen must run before any paging, because
 * it sets mCupType and mOpenLvNum.
 */
using UnityEngine;

public class CupSelect : MonoBehaviour {
	/// <summary>
	/// Receives a text index. Standard stages pass the stage index, and FlagHunt stages pass 16
	/// plus the index, so both cups share one text table.
	/// </summary>
	[SerializeField]
	private AutoTextSetter AutoTextCourseDec;
	/// <summary>
	/// Slot 0 shows the player's character. Slots 1 to 3 are filled in order with opponents taken
	/// from the mission's npcType list.
	/// </summary>
	[SerializeField]
	public GameObject[] CharaImage = new GameObject[4];
	/// <summary>
	/// Indexed by (int)mCupType, so it needs one entry per cup type. Update reads the current
	/// mission number from the entry for the open cup.
	/// </summary>
	[SerializeField]
	private RotationGUI[] rotationGui;
	/// <summary>
	/// Opened with the selected cup's index, but only once the tutorial has been played.
	/// </summary>
	[SerializeField]
	private RotationSelector rotationSelector;
	// ステージ数
	private int mOpenLvNum = 1;

	// カップの種類
	private Mission.CupType mCupType;
	// 今の選択ステージ
	private int mNowSelectLv;
	// 今のバナー種類	
	private int mNowBannerType;
	// 選択したマップ情報
	private MissionExcelData mData;

	private bool mDebugOpenStage;        // デバッグ時のステージ解放用、true ステージ開放 false 通常
	
	// Use this for initialization

	void Awake ()
	{
		mDebugOpenStage = false;
	}

	void OnDisable()
	{
	}
	
	void Start () 
	{
		// The cast to int drops any fraction, so a counter of 25 with a change time of 10 gives
		// banner 2.
		mNowBannerType  = (int)(Singleton<Game>.Instance.BannerTimeCounter / Singleton<Game>.Instance.BannerChangeTime);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The page is redrawn only when the rotation GUI's mission number differs from the shown
		// stage. This keeps the Find and Resources.Load work in UpdatePage out of frames where
		// nothing changed.
		int missionNum = rotationGui[(int)mCupType].GetMissionNum();
		if(mNowSelectLv != missionNum)
		{
			UpdatePage(missionNum);
		}
	}

	/// <summary>
	/// ImGU表示（デバッグ用）
	/// </summary>
	void OnGUI()
	{
		// GUIの幅と高さを求める
		float xScale = (float)Screen.width / 960;
		// Scales from a 960x540 layout. At 1920x1080 both factors are 2, so the 128x64 button at
		// (0,80) is drawn as 256x128 at (0,160).
		float yScale = (float)Screen.height / 540;

		// デバッグビルド時のみ
		if(Debug.isDebugBuild)
		{
			// ステージ開く
			if(!mDebugOpenStage)
			{
				// The flag decides which of the two buttons is drawn. Clicking either one flips
				// the flag and calls AddPage(0) to redraw the same stage with the new lock
				// override.
				if (GUI.Button(new Rect(0 * xScale, 80 * yScale, 128 * xScale, 64 * yScale), "OpenStage"))
				{
					mDebugOpenStage = true;
					AddPage(0);
					Debug.Log("MapOpenが呼ばれました");
				}
			}
			// ステージ開かない
			if(mDebugOpenStage)
			{
				if (GUI.Button(new Rect(0 * xScale, 80 * yScale, 128 * xScale, 64 * yScale), "CloseStage"))
				{
					mDebugOpenStage = false;
					AddPage(0);
					Debug.Log("MapCloseが呼ばれました");
				}
			}
		}
	}
	
	/// <summary>
	/// カップ選択画面を開く
	/// </summary>
	public void CupSelectOpen()
	{
		// When the cup differs from the last one opened, the screen starts at stage 0. Otherwise
		// it resumes at Game.StageNo, which every page change writes.
		if(Singleton<Game>.Instance.OldSelectCup != Singleton<Game>.Instance.SelectCupType)
		{
			mNowSelectLv = 0;
		}
		else
		{
			mNowSelectLv = Singleton<Game>.Instance.StageNo;
		}
		mCupType = Singleton<Game>.Instance.SelectCupType;
		// Stored so the next call can tell whether the cup changed.
		Singleton<Game>.Instance.OldSelectCup = mCupType;

		// カップの種類によって初期値とスプライトを変更する
		string CupName = string.Empty;
		// Standard has 16 stages and FlagHunt has 8. Any other cup type leaves CupName empty and
		// mOpenLvNum at its previous value, which starts at 1.
		switch (mCupType) {
		case Mission.CupType.Standard:
			CupName = "st";
			mOpenLvNum = 16;
			break;
		case Mission.CupType.FlagHunt:
			CupName = "flaghunt";
			mOpenLvNum = 8;
			break;
		}
		tk2dSprite cupType = (tk2dSprite)base.transform.Find ("Window/CupType").gameObject.GetComponent ("tk2dSprite");
		// For example, the Standard cup gives "cosel_lv_st".
		cupType.spriteId = cupType.GetSpriteIdByName ("cosel_lv_" + CupName);
		// キャラ写真
		tk2dSprite charaImageSprite = (tk2dSprite)CharaImage[0].gameObject.GetComponent ("tk2dSprite");
		// Appends the chara type after a literal "0", so type 3 gives "cosel_pc_03".
		charaImageSprite.spriteId = charaImageSprite.GetSpriteIdByName ("cosel_pc_0" + Singleton<Game>.Instance.IsUseCharaType);
		// キャラネーム
		tk2dSprite charaNameSprite = (tk2dSprite)CharaImage[0].gameObject.transform.Find ("Name").gameObject.GetComponent ("tk2dSprite");
		string charaName = "cosel_name_pc_0" + Singleton<Game>.Instance.IsUseCharaType;
		// Any system language other than Japanese uses the "_en" name sprite.
		if (Application.systemLanguage != SystemLanguage.Japanese) {
			charaName += "_en";
		}
		charaNameSprite.spriteId = charaNameSprite.GetSpriteIdByName (charaName);

		// Draws the stage chosen above without moving it. This runs before the tutorial block, so
		// the entry button that AddPage may show is hidden again right after.
		AddPage(0);
		// チュートリアル
		if(!Singleton<Game>.Instance.IsTutorialPlayed)
		{
			// The tutorial window stays up and the start button stays hidden until
			// CloseTutorialWindow is called.
			base.transform.Find("Tutorial").gameObject.SetActive(true);
			// スタートボタンオブジェクトを非表示にする
			base.transform.Find ("Window/EntryButton").gameObject.SetActive(false);
		}
		// After the tutorial, the rotation selector is opened with the cup index. Before it, this
		// object is simply activated.
		if(Singleton<Game>.Instance.IsTutorialPlayed)
		{
			rotationSelector.Open((int)Singleton<Game>.Instance.SelectCupType);
		}
		else
		{
			gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// 左矢印ボタン
	/// </summary>
	public void ArrowButtonLeft()
	{
		AddPage(-1);
	}
	/// <summary>
	/// 右矢印ボタン
	/// </summary>
	public void ArrowButtonRight()
	{
		AddPage(1);
	}
	/// <summary>
	/// CupSelectOpen runs first so that mCupType and mOpenLvNum are set before UpdatePage wraps num
	/// into range.
	/// </summary>
	public void OpenNewPage(int num)
	{
		CupSelectOpen();
		UpdatePage(num);
	}
	/// <summary>
	/// ページを送る処理
	/// </summary>
	/// <param name="add">Add.</param>
	public void AddPage(int add)
	{
		// Wraps only once rather than taking a modulus. With 16 stages, 0 plus -1 becomes 15, and
		// 15 plus 1 becomes 16, which wraps to 0.
		mNowSelectLv += add;

		// ページ選択範囲外
		if(mNowSelectLv < 0)
		{
			mNowSelectLv = mOpenLvNum - 1;
		}else if(mNowSelectLv >= mOpenLvNum)
		{
			mNowSelectLv = 0;
		}

		// 最初のステージなら左矢印を表示しない
		base.transform.Find ("LeftButton").gameObject.SetActive(mNowSelectLv != 0);
		// 最後のステージなら右矢印を表示しない
		base.transform.Find ("RightButton").gameObject.SetActive(mNowSelectLv != mOpenLvNum - 1);
		
		// カメラ情報取得
		GameObject cameraObj = GameObject.Find("GUICamera");
		// screenDifX is the target width divided by the native width, and the fixed x offsets
		// below are multiplied by it. A ratio of 1.5 would turn the offset 24 into 36.
		tk2dCamera camera = cameraObj.GetComponent<tk2dCamera>();
		
		// IPhoneを基準に計算
		float screenDifX = camera.TargetResolution.x / camera.NativeResolution.x;
		Debug.Log("Screen width " + Screen.width + " height " + Screen.height);

		// チュートリアル中なら戻るボタンを表示しない
		if(!Singleton<Game>.Instance.IsTutorialPlayed)
		{
			// AddPage only hides the back button here and never shows it again. UpdatePage is the
			// path that turns it back on.
			base.transform.Find ("BackButton").gameObject.SetActive(false);
		}

		// 開放判定
		if(Singleton<Game>.Instance.GetStageUnlockFlg(mCupType, mNowSelectLv))
		{
			// 鍵を非表示
			base.transform.Find ("Window/Lock").gameObject.SetActive(false);
			// On an unlocked stage, AddPage shows the entry button even while the tutorial window
			// is open.
			base.transform.Find ("Window/EntryButton").gameObject.SetActive(true);
		}
		else 
		{
			base.transform.Find ("Window/Lock").gameObject.SetActive(true);
			base.transform.Find ("Window/EntryButton").gameObject.SetActive(false);
		}

#region デバッグ用
		// Runs after the normal unlock check so that in debug builds it overrides that result.
		if(Debug.isDebugBuild && mDebugOpenStage)
		{
			base.transform.Find ("Window/Lock").gameObject.SetActive(false);
			base.transform.Find ("Window/EntryButton").gameObject.SetActive(true);
		}
#endregion

		// ステージ解放用
		Singleton<Game>.Instance.StageNo = mNowSelectLv;
		// ミッションデータ読み込み
		mData = Resources.Load<MissionExcelData> ("Data/Mission/" + mCupType.ToString() + mNowSelectLv.ToString("D2"));
		// カップレベル
		tk2dSprite cupLv = (tk2dSprite)base.transform.Find ("Window/CupLvNum").gameObject.GetComponent ("tk2dSprite");
		// mData has just been loaded from the cup name plus a two-digit index, for example
		// Data/Mission/Standard03 for Standard stage 3. The level sprite uses the 1-based number,
		// so index 0 shows "cosel_lv_1".
		cupLv.spriteId = cupLv.GetSpriteIdByName ("cosel_lv_" + (mNowSelectLv + 1));	
		// 距離表示
		if(mCupType == Mission.CupType.Standard)
		{
			// 表示
			base.transform.Find ("Window/Title_meter").gameObject.SetActive (true);
			tk2dSprite meterSpNum = (tk2dSprite)base.transform.Find ("Window/Title_meter").gameObject.GetComponent ("tk2dSprite");
			string meterSpriteName = string.Empty;
			// Short courses map to the 20m sprite and Long courses to the 50m sprite. Any other
			// value leaves the name empty, and non-Japanese languages add "_usa".
			switch(mData.courseLength)
			{
			case Mission.CourseLength.Short:
				meterSpriteName = "cosel_title_20m";
				break;
			case Mission.CourseLength.Long:
				meterSpriteName = "cosel_title_50m";
				break;
			}
			if(Application.systemLanguage != SystemLanguage.Japanese)
			{
				meterSpriteName += "_usa";
			}
			meterSpNum.spriteId = meterSpNum.GetSpriteIdByName (meterSpriteName);
		}
		else if(mCupType == Mission.CupType.FlagHunt)
		{
			// 非表示
			base.transform.Find ("Window/Title_meter").gameObject.SetActive (false);
		}
		// 直線か障害物かの表示
		if(mCupType == Mission.CupType.Standard)
		{
			// 表示
			base.transform.Find ("Window/Title_type").gameObject.SetActive (true);
			tk2dSprite typeSp = (tk2dSprite)base.transform.Find ("Window/Title_type").gameObject.GetComponent ("tk2dSprite");
			string spriteName = string.Empty;
			// Straight and Obstacles pick their base sprite. The language suffix and position are
			// then set together, since the English and Japanese art differ in width.
			switch(mData.courseObstacles)
			{
			case Mission.CourseObstacles.Straight:
				spriteName = "cosel_title_straight";
				break;
			case Mission.CourseObstacles.Obstacles:
				spriteName = "cosel_title_obstacles";
				break;
			}
			// Only x is replaced, with 24 for English or -4 for Japanese, scaled by screenDifX.
			// The y and z values are kept.
			Vector3 placementPos = base.transform.Find("Window/Title_type").gameObject.transform.position;
			if(Application.systemLanguage != SystemLanguage.Japanese)
			{
				spriteName += "_en";
				// イラストの表示位置調整
				placementPos.x = 24 * screenDifX;
			}else 
			{
				spriteName += "_jp";
				// イラストの表示位置調整
				placementPos.x = -4 * screenDifX;
			}
			base.transform.Find ("Window/Title_type").gameObject.transform.position = placementPos;
			typeSp.spriteId = typeSp.GetSpriteIdByName (spriteName);
		}
		else
		{
			// 非表示
			base.transform.Find ("Window/Title_type").gameObject.SetActive (false);
		}
		// ステージルール
		tk2dSprite ruleSprite = (tk2dSprite)base.transform.Find ("Window/Title_num").gameObject.GetComponent ("tk2dSprite");
		// Only Tournament and PointMatch set the rule sprite. Any other rule leaves whatever
		// sprite the previous page showed.
		if (mData.courseRule == Mission.CourseRule.Tournament) {
			string ruleNum = string.Empty;
			if(Application.systemLanguage != SystemLanguage.Japanese)
			{
				ruleNum = "cosel_title_tournament_en";
			}else 
			{
				ruleNum = "cosel_title_tournament_jp";
			}
			ruleSprite.spriteId = ruleSprite.GetSpriteIdByName (ruleNum);
		} else if (mData.courseRule == Mission.CourseRule.PointMatch) {
			string scoreNum = string.Empty;
			// A pointRule of 3, 4 or 5 picks its own sprite. Any other value falls back to the
			// 3-point sprite.
			switch(mData.pointRule) {
			case 3:
				scoreNum = "cosel_title_3point";
				break;
			case 4:
				scoreNum = "cosel_title_4point";
				break;
			case 5:
				scoreNum = "cosel_title_5point";
				break;
			default:
				scoreNum = "cosel_title_3point";
				break;
			}
			if(Application.systemLanguage != SystemLanguage.Japanese)
			{
				scoreNum += "_en";
			}
			else 
			{
				scoreNum += "_jp";
			}
			ruleSprite.spriteId = ruleSprite.GetSpriteIdByName (scoreNum);
		}
		// 英語名の場合は長くなるので座標をずらして表示する
		if(mCupType == Mission.CupType.Standard)
		{
			// On the Standard cup the rule title moves right for English (232) compared with
			// Japanese (188), both scaled by screenDifX.
			Vector3 placementPos = ((tk2dSprite)base.transform.Find ("Window/Title_num").gameObject.GetComponent ("tk2dSprite")).transform.position;
			if(Application.systemLanguage != SystemLanguage.Japanese)
			{
				placementPos.x = 232 * screenDifX;
			}else 
			{
				placementPos.x = 188 * screenDifX;
			}
			base.transform.Find ("Window/Title_num").gameObject.transform.position = placementPos;
		}
		else if(mCupType == Mission.CupType.FlagHunt)
		{
			Vector3 placementPos = ((tk2dSprite)base.transform.Find ("Window/Title_num").gameObject.GetComponent ("tk2dSprite")).transform.position;
			// Multiplying -0 by screenDifX yields 0, so FlagHunt always puts the rule title at x
			// 0.
			placementPos.x = -0 * screenDifX;
			
			base.transform.Find ("Window/Title_num").gameObject.transform.position = placementPos;
		}
		// 開催内容文章
		if(mCupType == Mission.CupType.Standard)
		{
			// Standard stage 5 reads text 5, while FlagHunt stage 5 reads text 21.
			AutoTextCourseDec.LoadText(mNowSelectLv);
		}
		else if(mCupType == Mission.CupType.FlagHunt)
		{
			AutoTextCourseDec.LoadText(16 + mNowSelectLv);
		}
		// クリア画像切り替え
		base.transform.Find ("Window/Clear").gameObject.SetActive(Singleton<Game>.Instance.GetStageClearFlg(mCupType, mNowSelectLv));

		// キャラクター画像
		int charaNum = 0;
		// Walks the four npcType entries, skips the one equal to the player's character, and fills
		// slots 1 to 3, stopping after three. For example, {2,5,9,11} with player 5 shows 2, 9 and
		// 11. If no entry matches the player, the fourth entry is never shown.
		for(int i = 0; i < 4; i++)
		{
			if((int)mData.npcType[i] == Singleton<Game>.Instance.IsUseCharaType)
			{
				continue;
			}
			// スプライト
			tk2dSprite charaImageSp = (tk2dSprite)CharaImage[1 + charaNum].gameObject.GetComponent ("tk2dSprite");
			// キャラネーム
			tk2dSprite charaNameSp = (tk2dSprite)CharaImage[1 + charaNum].gameObject.transform.Find ("Name").gameObject.GetComponent ("tk2dSprite");
			// Types 0 to 7 use the player-character art, for example "cosel_pc_02". Higher types
			// use NPC art indexed by the type modulo 8, so 9 gives "cosel_npc_01". The name sprite
			// always uses the full type, as in "cosel_name_npc_09".
			if((int)mData.npcType[i] <= 7)
			{
				// 表示するキャラ
				charaImageSp.spriteId = charaImageSp.GetSpriteIdByName ("cosel_pc_" + ((int)mData.npcType[i]).ToString("D2"));
			}
			else 
			{
				// 表示するキャラ
				charaImageSp.spriteId = charaImageSp.GetSpriteIdByName ("cosel_npc_" + ((int)mData.npcType[i] % 8).ToString("D2"));
			}
			string charaName = "cosel_name_npc_" + ((int)mData.npcType[i]).ToString("D2");
			if(Application.systemLanguage != SystemLanguage.Japanese)
			{
				charaName += "_en";
			}
			// 表示するキャラネーム
			charaNameSp.spriteId = charaNameSp.GetSpriteIdByName (charaName);	
			charaNum ++;
			if(charaNum == 3)
			{
				break;
			}
		}
	}
	/// <summary>
	/// Does the same work as AddPage, but jumps to an absolute index. Unlike AddPage, it keeps the
	/// entry button hidden while the Tutorial object is active, and it sets the back button to
	/// match IsTutorialPlayed.
	/// </summary>
	public void UpdatePage(int num)
	{
		mNowSelectLv = num;
		
		// ページ選択範囲外
		if(mNowSelectLv < 0)
		{
			mNowSelectLv = mOpenLvNum - 1;
		}else if(mNowSelectLv >= mOpenLvNum)
		{
			mNowSelectLv = 0;
		}
		
		// 最初のステージなら左矢印を表示しない
		base.transform.Find ("LeftButton").gameObject.SetActive(mNowSelectLv != 0);
		// 最後のステージなら右矢印を表示しない
		base.transform.Find ("RightButton").gameObject.SetActive(mNowSelectLv != mOpenLvNum - 1);
		
		// カメラ情報取得
		GameObject cameraObj = GameObject.Find("GUICamera");
		tk2dCamera camera = cameraObj.GetComponent<tk2dCamera>();
		
		// IPhoneを基準に計算
		float screenDifX = camera.TargetResolution.x / camera.NativeResolution.x;
		Debug.Log("Screen width " + Screen.width + " height " + Screen.height);
		
		// チュートリアル中なら戻るボタンを表示しない
		if(!Singleton<Game>.Instance.IsTutorialPlayed)
		{
			base.transform.Find ("BackButton").gameObject.SetActive(false);
		}
		
		// 開放判定
		if(Singleton<Game>.Instance.GetStageUnlockFlg(mCupType, mNowSelectLv))
		{
			// 鍵を非表示
			base.transform.Find ("Window/Lock").gameObject.SetActive(false);
			// スタートボタンはチュートリアルのウィンドウを閉じるまで出さない
			base.transform.Find ("Window/EntryButton").gameObject.SetActive(!base.transform.Find ("Tutorial").gameObject.activeSelf);
		}
		else 
		{
			base.transform.Find ("Window/Lock").gameObject.SetActive(true);
			base.transform.Find ("Window/EntryButton").gameObject.SetActive(false);
		}
		
		#region デバッグ用
		if(Debug.isDebugBuild && mDebugOpenStage)
		{
			base.transform.Find ("Window/Lock").gameObject.SetActive(false);
			base.transform.Find ("Window/EntryButton").gameObject.SetActive(true);
		}
		#endregion

		// ステージ解放用
		Singleton<Game>.Instance.StageNo = mNowSelectLv;
		// ミッションデータ読み込み
		mData = Resources.Load<MissionExcelData> ("Data/Mission/" + mCupType.ToString() + mNowSelectLv.ToString("D2"));
		// カップレベル
		tk2dSprite cupLv = (tk2dSprite)base.transform.Find ("Window/CupLvNum").gameObject.GetComponent ("tk2dSprite");
		cupLv.spriteId = cupLv.GetSpriteIdByName ("cosel_lv_" + (mNowSelectLv + 1));	
		// 距離表示
		if(mCupType == Mission.CupType.Standard)
		{
			// 表示
			base.transform.Find ("Window/Title_meter").gameObject.SetActive (true);
			tk2dSprite meterSpNum = (tk2dSprite)base.transform.Find ("Window/Title_meter").gameObject.GetComponent ("tk2dSprite");
			string meterSpriteName = string.Empty;
			switch(mData.courseLength)
			{
			case Mission.CourseLength.Short:
				meterSpriteName = "cosel_title_20m";
				break;
			case Mission.CourseLength.Long:
				meterSpriteName = "cosel_title_50m";
				break;
			}
			if(Application.systemLanguage != SystemLanguage.Japanese)
			{
				meterSpriteName += "_usa";
			}
			meterSpNum.spriteId = meterSpNum.GetSpriteIdByName (meterSpriteName);
		}
		else if(mCupType == Mission.CupType.FlagHunt)
		{
			// 非表示
			base.transform.Find ("Window/Title_meter").gameObject.SetActive (false);
		}
		// 直線か障害物かの表示
		if(mCupType == Mission.CupType.Standard)
		{
			// 表示
			base.transform.Find ("Window/Title_type").gameObject.SetActive (true);
			tk2dSprite typeSp = (tk2dSprite)base.transform.Find ("Window/Title_type").gameObject.GetComponent ("tk2dSprite");
			string spriteName = string.Empty;
			switch(mData.courseObstacles)
			{
			case Mission.CourseObstacles.Straight:
				spriteName = "cosel_title_straight";
				break;
			case Mission.CourseObstacles.Obstacles:
				spriteName = "cosel_title_obstacles";
				break;
			}
			Vector3 placementPos = base.transform.Find("Window/Title_type").gameObject.transform.position;
			if(Application.systemLanguage != SystemLanguage.Japanese)
			{
				spriteName += "_en";
				// イラストの表示位置調整
				placementPos.x = 24 * screenDifX;
			}else 
			{
				spriteName += "_jp";
				// イラストの表示位置調整
				placementPos.x = -4 * screenDifX;
			}
			base.transform.Find ("Window/Title_type").gameObject.transform.position = placementPos;
			typeSp.spriteId = typeSp.GetSpriteIdByName (spriteName);
		}
		else
		{
			// 非表示
			base.transform.Find ("Window/Title_type").gameObject.SetActive (false);
		}

		// チュートリアル中でなければ戻るボタンを表示
		base.transform.Find ("BackButton").gameObject.SetActive(Singleton<Game>.Instance.IsTutorialPlayed);
		// ステージルール
		tk2dSprite ruleSprite = (tk2dSprite)base.transform.Find ("Window/Title_num").gameObject.GetComponent ("tk2dSprite");
		if (mData.courseRule == Mission.CourseRule.Tournament) {
			string ruleNum = string.Empty;
			if(Application.systemLanguage != SystemLanguage.Japanese)
			{
				ruleNum = "cosel_title_tournament_en";
			}else 
			{
				ruleNum = "cosel_title_tournament_jp";
			}
			ruleSprite.spriteId = ruleSprite.GetSpriteIdByName (ruleNum);
		} else if (mData.courseRule == Mission.CourseRule.PointMatch) {
			string scoreNum = string.Empty;
			switch(mData.pointRule) {
			case 3:
				scoreNum = "cosel_title_3point";
				break;
			case 4:
				scoreNum = "cosel_title_4point";
				break;
			case 5:
				scoreNum = "cosel_title_5point";
				break;
			default:
				scoreNum = "cosel_title_3point";
				break;
			}
			if(Application.systemLanguage != SystemLanguage.Japanese)
			{
				scoreNum += "_en";
			}
			else 
			{
				scoreNum += "_jp";
			}
			ruleSprite.spriteId = ruleSprite.GetSpriteIdByName (scoreNum);
		}
		// 英語名の場合は長くなるので座標をずらして表示する
		if(mCupType == Mission.CupType.Standard)
		{
			Vector3 placementPos = ((tk2dSprite)base.transform.Find ("Window/Title_num").gameObject.GetComponent ("tk2dSprite")).transform.position;
			if(Application.systemLanguage != SystemLanguage.Japanese)
			{
				placementPos.x = 232 * screenDifX;
			}else 
			{
				placementPos.x = 188 * screenDifX;
			}
			base.transform.Find ("Window/Title_num").gameObject.transform.position = placementPos;
		}
		else if(mCupType == Mission.CupType.FlagHunt)
		{
			Vector3 placementPos = ((tk2dSprite)base.transform.Find ("Window/Title_num").gameObject.GetComponent ("tk2dSprite")).transform.position;
			placementPos.x = -0 * screenDifX;

			base.transform.Find ("Window/Title_num").gameObject.transform.position = placementPos;
		}
		// 開催内容文章
		if(mCupType == Mission.CupType.Standard)
		{
			AutoTextCourseDec.LoadText(mNowSelectLv);
		}
		else if(mCupType == Mission.CupType.FlagHunt)
		{
			AutoTextCourseDec.LoadText(16 + mNowSelectLv);
		}
		// クリア画像切り替え
		base.transform.Find ("Window/Clear").gameObject.SetActive(Singleton<Game>.Instance.GetStageClearFlg(mCupType, mNowSelectLv));
		
		// キャラクター画像
		int charaNum = 0;
		for(int i = 0; i < 4; i++)
		{
			if((int)mData.npcType[i] == Singleton<Game>.Instance.IsUseCharaType)
			{
				continue;
			}
			// スプライト
			tk2dSprite charaImageSp = (tk2dSprite)CharaImage[1 + charaNum].gameObject.GetComponent ("tk2dSprite");
			// キャラネーム
			tk2dSprite charaNameSp = (tk2dSprite)CharaImage[1 + charaNum].gameObject.transform.Find ("Name").gameObject.GetComponent ("tk2dSprite");
			if((int)mData.npcType[i] <= 7)
			{
				// 表示するキャラ
				charaImageSp.spriteId = charaImageSp.GetSpriteIdByName ("cosel_pc_" + ((int)mData.npcType[i]).ToString("D2"));
			}
			else 
			{
				// 表示するキャラ
				charaImageSp.spriteId = charaImageSp.GetSpriteIdByName ("cosel_npc_" + ((int)mData.npcType[i] % 8).ToString("D2"));
			}
			string charaName = "cosel_name_npc_" + ((int)mData.npcType[i]).ToString("D2");
			if(Application.systemLanguage != SystemLanguage.Japanese)
			{
				charaName += "_en";
			}
			// 表示するキャラネーム
			charaNameSp.spriteId = charaNameSp.GetSpriteIdByName (charaName);	
			charaNum ++;
			if(charaNum == 3)
			{
				break;
			}
		}
	}
	
	/// <summary>
	/// ゲームスタートボタン
	/// </summary>
	public void GameStart()
	{
		#region デバッグ用
		// In debug builds with the override on, the unlock check is skipped. Otherwise a locked
		// stage returns before any game state is changed.
		if(Debug.isDebugBuild && mDebugOpenStage)
		{

		}
		else
		{
			if(!Singleton<Game>.Instance.GetStageUnlockFlg(mCupType, mNowSelectLv))
			{
				return;
			}
		}
		#endregion

		// チュートリアルかどうか
		Singleton<Game>.Instance.IsTutorial = false;
		// IsTutorial ends up true only when the tutorial has not been played yet.
		if(!Singleton<Game>.Instance.IsTutorialPlayed)
		{
			Singleton<Game>.Instance.IsTutorial = true;
		}
		// ルールを渡す
		Singleton<Game>.Instance.SelectCourseRule = mData.courseRule;
		// コース長さを渡す
		Singleton<Game>.Instance.SelectCourseLength = mData.courseLength;
		// 獲得ポイント
		Singleton<Game>.Instance.RuleGetPoint = mData.pointRule;

		// 参加キャラ配列初期化
		Singleton<Game>.Instance.TournamentCharaFlg = new bool[]{true, true, true, true};
		// キャラごとの獲得ポイント初期化
		Singleton<Game>.Instance.TournamentCharaPoint = new int[4];
		
		// The player always takes index 0. The loop below fills indices 1 to 3 with the same
		// skip-and-stop rule as the portraits, so the game's order matches what the screen showed.
		int charaNum = 0;
		// 選んだキャラを先頭にくっつける
		Singleton<Game>.Instance.TournamentCharaType[0] = (Player2.CharaType)Singleton<Game>.Instance.IsUseCharaType;
		for(int i = 0; i < 4; i++)
		{
			// 選んだキャラは飛ばす
			if((int)mData.npcType[i] == Singleton<Game>.Instance.IsUseCharaType)
			{
				continue;
			}

			// 参加キャラ格納
			Singleton<Game>.Instance.TournamentCharaType[1 + charaNum] = mData.npcType[i];
			
			charaNum ++;
			if(charaNum == 3)
			{
				break;
			}
		}

		// ゲームシーンでチャレンジ前画面からゲームスタートできないようにするため、フラグ初期化
		Singleton<Game>.Instance.GameWinFlg        = false;
		Singleton<Game>.Instance.IsGame            = true;
		// Also written so the next CupSelectOpen on the same cup resumes at this stage.
		Singleton<Game>.Instance.StageNo           = mNowSelectLv;
		// ステージのデモを再生
		Singleton<Game>.Instance.StageDemoFlg      = false;
		for (int i = 0; i < 4; i++) 
		{
			// Resets all four entries to -1 before the game scene loads.
			Singleton<Game>.Instance.NPCOldCondition [i] = -1;
		}
		
		// ゲームシーンへ
		if(mCupType == Mission.CupType.Standard)
		{
			// The scene name matches the mission asset name, for example FlagHunt02, and any other
			// cup loads testStage2. The analytics event below reports any non-Standard cup as
			// FlagHunt, with a 1-based level label such as Level3 for index 2.
			Singleton<Game>.Instance.LoadNextScene(mCupType.ToString() + mNowSelectLv.ToString("D2"));

		}
		else if(mCupType == Mission.CupType.FlagHunt)
		{
			Singleton<Game>.Instance.LoadNextScene(mCupType.ToString() + mNowSelectLv.ToString("D2"));

		}
		else 
		{
			Singleton<Game>.Instance.LoadNextScene("testStage2");
		}
		//GoogleAnalytics レベルを押した
		GoogleAnalyticsV3.instance.LogEvent(mCupType == Mission.CupType.Standard ? "Standard" : "FlagHunt",
		                                    "Level" + (mNowSelectLv + 1).ToString(), null, 0);

	}
	
	/// <summary>
	/// チュートリアルウィンドウを閉じる
	/// </summary>
	public void CloseTutorialWindow()
	{
		// Shows the entry button without rechecking whether the current stage is unlocked.
		base.transform.Find("Tutorial").gameObject.SetActive(false);
		// ゲームスタートオブジェクトを表示する
		base.transform.Find ("Window/EntryButton").gameObject.SetActive(true);
	}
}
