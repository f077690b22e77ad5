/*
 * Keeps one game-wide object that survives scene loads and holds two kinds of data: the current
 * session's choices (cup, course, stage, tournament characters, pause) and the saved progress kept
 * in a SaveData object. Awake loads the save, makes sure the first stage of each cup is unlocked
 * and passes the stored volumes to the sound manager. Most setters for saved values change only
 * memory, while the stage clear and unlock setters also save at once. Scene changes go through a
 * fade whose end calls CompleteFadeOut, which unpauses and loads the stored scene name. Star
 * totals and the highest cleared stage are combined into leaderboard scores and achievement
 * reports.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

/**
Gameクラス
*/
public class Game : Singleton <Game> {
	public const double AppVersion = 0.0;
	public enum DebugLanguageType
	{
		Japanese,
		English,
	}
	
	[SerializeField]
	DebugLanguageType debugLanguage;

	string mNextSceneName ;
	int mStageNo;
	
	bool mIsPause;
	bool mIsTutorial;
	
	float mAdmobElapsedTime;
	
	bool mIsGame;
    bool mIsGameRetun;

    /// <summary>
    /// Stage counts per cup. The loops below index the save data's stage arrays up to these counts,
    /// so those arrays need at least this many entries.
    /// </summary>
    const int MissionStandardNum = 16;
    const int MissionFlagHuntNum = 8;

    bool mInterstitiaShow;

    /// <summary>
    /// Decides which stage array, star total and leaderboard UpdateStar and UpdateAchievement use.
    /// In those score paths any value other than Standard is treated as FlagHunt; the achievement
    /// block checks FlagHunt explicitly.
    /// </summary>
    private Mission.CupType mSelectCupType;
    private Mission.CupType mOldSelectCup;
    private float mBannerTimeCounter;
    // バナー切り替え時間
    const float mBannerChangeTime = 10;
    // より面白いゲームをプレイするへの切り替え周期
    const int mBannerMoreGames = 9;

    // コースルール
    private Mission.CourseRule mSelectCourseRule;
    // コースルール
    private Mission.CourseLength mSelectCourseLength;
    // ゲット点数の増減
    private int mRuleGetPoint;
    // プレイヤーの使用キャラ
    private Player2.CharaType mGameLoadCharaType;
    // NPCの条件値保存訳
    private int[] mNPCOldCondition = new int[4];
    // ゲーム中のNPCキャラクタのタイプ取得
    private Player2.CharaType[] mTournamentCharaType = new Player2.CharaType[4];
    // トーナメントで勝ち残ったキャラ
    private bool[] mTournamentCharaFlg = new bool[] {true,true,true,true};
    // プレイヤーがゲーム中に獲得したポイント
    private int[] mTournamentCharaPoint = new int[4];
    // 勝敗フラグ
    private bool mGameWinFlg = false;
    // キャラクターアンロック解除フラグ
    private bool mOpenCharaFlg = false;
    // ステージアンロック解除フラグ
    private bool mOpenStageFlg = false;
    // ゲームの進行状況を管理(if文で強制的にトーナメントの対戦相手を変える処理に使用)
    private int mGameProgression = 0;
    // ステージ終了判定
    private bool mStageEndFlg = false;
    // カットシーンのフラグ
    private bool mStageDemoFlg = false;
    private int mGameNowStageNum = 0;
    private int mFlyingNum = 0;
    private bool mNotGet = false;

    // ゲーム進行保存用カップタイプ
    private Mission.CupType mCupType = Mission.CupType.Standard;
    // ゲーム進行保存用ミッションナンバー
    private int mMissionNum = 0;

    private bool isRewardRestart = false;
    private bool isRestartSkip = false;


    /// <summary>
    /// Inspector switch over the saved vibration setting: when true, IsVibrationActive is false
    /// whatever the player chose.
    /// </summary>
    [Header("バイブレーションを使わないフラグ")]
    public bool IsNotVibration;

    //
    // セーブデータ
    //
	[SerializeField]
	SaveData saveData = new SaveData();
	
	


	//touchされた座標を格納
	public static Vector3 GetTouchPosition(){
		// On iOS and Android the first touch is used, and with no finger down the result is
		// Vector3.zero. On other platforms the mouse position is returned even when no button is
		// held.
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			if(Input.touchCount > 0)
				return Input.GetTouch(0).position;
			
			return Vector3.zero;
		}
		
		return Input.mousePosition;
	}
	
	//回転量を出す
	public static float AxisAngleOnAxisPlane(Vector3 origin,Vector3 fromDirection,
				                             Vector3 toDirection,Vector3 axis)
	{
		// Subtracting the part of toDirection along axis projects it onto the plane at right
		// angles to axis. This gives an exact projection only when axis has unit length.
		Vector3 toDirectionProjected = toDirection - axis * Vector3.Dot (axis , toDirection);



		toDirection.Normalize ();
		toDirectionProjected.Normalize ();

		// Acos of the dot product gives the unsigned angle in radians. The clamp stops rounding
		// just above 1 from producing NaN. fromDirection must already have unit length, since it
		// is not normalized here.
		float angle = Mathf.Acos (Mathf.Clamp (Vector3.Dot (fromDirection, toDirectionProjected), -1, 1));
		// The sign depends on which side of the plane through axis and fromDirection the
		// projection lies, and the factor also converts radians to degrees. Example: axis (0,1,0),
		// fromDirection (0,0,1), toDirection (1,0,0) gives projection (1,0,0) and dot 0, so the
		// angle is π/2. Cross(axis, from) is (1,0,0), whose dot with the projection is 1, so the
		// result is +90; toDirection (-1,0,0) gives -90.
		float sign = Vector3.Dot (Vector3.Cross (axis, fromDirection), toDirectionProjected) < 0 ? -180 / Mathf.PI : 180 / Mathf.PI;
		return angle * sign;
	}
	
	

	//セーブデータの保存場所を取得
	public static string GetDocumentPath(){
		// Mobile builds build save paths from the persistent data folder plus a trailing slash;
		// every other platform gets an empty prefix.
		switch(Application.platform)
		{
		case RuntimePlatform.IPhonePlayer:
		case RuntimePlatform.Android:
			//デバイス上のパス
			return Application.persistentDataPath + "/";
			
		default:
			//パソコン上のパス
			return string.Empty;
		}
	}

    //Gameクラスのメソッド：スターの更新処理(発展)：score(スコア)を加えて更新
    public void UpdateStar()
	{
		// The star gain is fixed at one per call, so the branch always runs and the selected cup's
		// star total rises by one before the save.
		int score = 1;
		if(score > 0)
		{
			//スター獲得
			if (SelectCupType == Mission.CupType.Standard){
                SetStarStandard(score);
			}
			else{
				SetStarHunt(score);
			}
			
			//キャラデータ保存
			Save();

			//ハイスコア送信
			int iAchievementNum = 0;
			
			// The loop keeps the highest cleared index plus one, not the number of cleared stages.
			// With stages 0, 1 and 4 cleared the value is 5.
			if (SelectCupType == Mission.CupType.Standard){
				for(int i=0; i<Game.MissionStandardNum; i++){
					if(saveData.standardStageData[i].IsClear){
						iAchievementNum = i+1;
					}
				}
			}else{
				for(int i=0; i<Game.MissionFlagHuntNum; i++){
					if(saveData.flagHuntStageData[i].IsClear){
						iAchievementNum = i+1;
					}
				}
			}
			

            int score1 = 0;

			if (SelectCupType == Mission.CupType.Standard){
                // The leaderboard score packs progress and stars together. A highest cleared stage
                // of 5 with 12 stars gives 5*1000+12 = 5012.
                score1 = iAchievementNum * 1000 + GetStarStandard();			}
			else{
                score1 = iAchievementNum * 1000 + GetStarHunt();			}

			if (SelectCupType == Mission.CupType.Standard){
				// The callback is null, so whether the report succeeded is not checked.
				Social.ReportScore(score1,"LEADERBOARD_STANDARD_ID",null);
			}
			else{
				Social.ReportScore(score1,"LEADERBOARD_FLAGHUNT_ID",null);
			}
		}
	}

	//Gameクラスのメソッド：アチーブメントの更新
	public void UpdateAchievement()
	{
		//アチーブメント(アチーブ
		int iAchievementNum = 0;

		// Uses the same highest-cleared scan and score formula as UpdateStar, but adds no star and
		// does not save.
		if (SelectCupType == Mission.CupType.Standard){
			for(int i=0; i<Game.MissionStandardNum; i++){
				if(saveData.standardStageData[i].IsClear){
					iAchievementNum = i+1;
				}
			}
		}else{
			for(int i=0; i<Game.MissionFlagHuntNum; i++){
				if(saveData.flagHuntStageData[i].IsClear){
					iAchievementNum = i+1;
				}
			}
		}
		
		//Socialハイスコア送信
		int score = 0;
		if (SelectCupType == Mission.CupType.Standard){
            score = iAchievementNum * 1000 + GetStarStandard();
		}
		else{
            score = iAchievementNum * 1000 + GetStarHunt();
		}
		
		if (SelectCupType == Mission.CupType.Standard){
			Social.ReportScore(score,"LEADERBOARD_STANDARD_ID",null);
		}
		else{
			Social.ReportScore(score,"LEADERBOARD_FLAGHUNT_ID",null);
		}
		
		if (SelectCupType == Mission.CupType.Standard){
			// StageNo is zero-based, so +1 gives the stage number. StageNo 4 (fifth stage) reports
			// the first Standard achievement, 9 the second, and 15 (last of 16) the third. Only
			// the stage just played is checked, each time at full progress of 100.
			if(StageNo+1 == 5){
				Social.ReportProgress("ACHIEVEMENT_STANDARD_1_ID",100,null);				
			}else if(StageNo+1 == 10){
				Social.ReportProgress("ACHIEVEMENT_STANDARD_2_ID",100,null);				
			}else if (StageNo+1 == Game.MissionStandardNum){
				Social.ReportProgress("ACHIEVEMENT_STANDARD_3_ID",100,null);
			}
		}else if(SelectCupType == Mission.CupType.FlagHunt){
			// FlagHunt milestones are the fourth stage (StageNo 3) and the last of 8 (StageNo 7).
			if(StageNo+1 == 4){
				Social.ReportProgress("ACHIEVEMENT_FLAGHUNT_1_ID",100,null);
			}else if(StageNo+1 == Game.MissionFlagHuntNum){
				Social.ReportProgress("ACHIEVEMENT_FLAGHUNT_2_ID",100,null);
			}
		}
	}

	/// <summary>
	/// Instance comes from the Singleton base. Any other copy destroys its own object and returns
	/// before touching the save, so the loading below runs only on the kept object.
	/// </summary>
	void Awake(){
		// シングルトンインスタンス以外を削除
		if(Instance == this as Game){
			// シーンをまたいでも削除しないように
			DontDestroyOnLoad(gameObject);
		}else{
			// 削除
			Destroy(gameObject);
			return;
		}		

        // The save is loaded first, so the unlocks below are applied on top of stored progress and
        // the volumes read afterwards are the saved ones.
        Load();

        // Stage 0 of each cup is forced unlocked at every start, so a fresh save always has a
        // playable stage. Each of these calls also saves.
        SetStageUnlockFlg(Mission.CupType.Standard, 0);
        SetStageUnlockFlg(Mission.CupType.FlagHunt, 0);

        // The getters turn the stored 0–100 integers into 0–1 values before they reach the sound
        // manager.
        Singleton<SoundManager>.Instance.BGMVolume = BGMVolume;
        Singleton<SoundManager>.Instance.SEVolume = SEVolume;
        Save();
    }
	
	//Gameクラスのメソッド：スタートの処理
    //最初のシーンに遷移した時に、最初に１回だけ1/1Gの描画の前に呼びされます。
	void Start(){
		
		// Clearing pause through the setter also resets Time.timeScale to 1.
		IsPause = false;
	
		IsTutorial = false;

	}

	void OnApplicationPause(bool pauseStatus) {
	}
	
	//Gameクラスのプロパティ：次シーン名
	public string NextSceneName {
		get {
			return mNextSceneName;
		}
		
		set {
			mNextSceneName = value;
		}
	}
	
	//Gameクラスのプロパティ：ポーズ
	public bool IsPause {
		get {
			return mIsPause;
		}
		
		set {
			mIsPause = value;
			// Time.timeScale is global, so pausing freezes scaled time for every object until it
			// is set back. For this reason CompleteFadeOut unpauses before each load.
			if(value)
			{
				Time.timeScale = 0.0f;
			}
			else
			{
				Time.timeScale = 1.0f;
			}	
		}
	}

	/// <summary>
	/// 選択されたステージ
	/// </summary>
	/// <value>The stage no.</value>
	public int StageNo {
		get {
			return mStageNo;
		}
		set {
			mStageNo = value;
		}
	}

	/// <summary>
	/// admobフルスクリーン広告の経過時間計測
	/// </summary>
	public float AdmobElapsedTime {
		get {
			return mAdmobElapsedTime;
		}
		set {
			mAdmobElapsedTime = value;
		}
	}


	//Gameクラスのプロパティ：チュートリアル
	public bool IsTutorial {
		get {
			return mIsTutorial;
		}
		
		set {
			mIsTutorial = value;
		}
	}

	//Gameクラスのプロパティ：チュートリアル
	public bool IsTutorialPlayed {
		get {
			// These properties read and write the save data directly, so a change is kept on disk
			// only after Save is called.
			return saveData.playerData.IsTutorialPlayed;
		}
		
		set {
			saveData.playerData.IsTutorialPlayed = value;
		}
	}

	//Gameクラスのプロパティ：使用キャラ
	public int IsUseCharaType {
		get {
			return saveData.playerData.IsUseCharaType;
		}
		
		set {
			saveData.playerData.IsUseCharaType = value;
		}
	}

	//Gameクラスのプロパティ：使用テクスチャ
	public int IsUseTexType {
		get {
			return saveData.playerData.IsUseTexType;
		}
		
		set {
			saveData.playerData.IsUseTexType = value;
		}
	}
	
	//Gameクラスのプロパティ：BGM音量
	public float BGMVolume {
		get {
			// Stored as a whole percentage, and the setter rounds to nearest: 0.756 becomes
			// (int)(75.6+0.5) = 76 and reads back as 0.76. Values outside 0–1 are not clamped
			// here.
			return saveData.systemData.BGMVolume/100.0f;
		}
		
		set {
			saveData.systemData.BGMVolume = (int)(100.0f*value + 0.5f);
		}
	}
	
	//Gameクラスのプロパティ：SE音量
	public float SEVolume {
		get {
			return saveData.systemData.SEVolume/100.0f;
		}
		
		set {
			saveData.systemData.SEVolume = (int)(100.0f*value + 0.5f);
		}
	}

	//Gameクラスのプロパティ：課金アップグレード
	public bool IsUpgrade {
		get {
			return saveData.systemData.IsUpgrade;
		}
		
		set {
			saveData.systemData.IsUpgrade = value;
		}
	}

	//Gameクラスのプロパティ：PlayerDataを返す
	public SaveData.PlayerData PlayerData {
		get {
			return saveData.playerData;
		}
	}



	//Gameクラスのプロパティ：スタンダードカップClearData
	public SaveData.StageClearDataInfo[] StageInfoDataStandard {
		get {

			// The array itself is returned, so callers' element changes go straight into the save
			// data.
			return saveData.standardStageInfoData;
		}
	}

	//Gameクラスのプロパティ：フラッグハントカップClearData
	public SaveData.StageClearDataInfo[] StageInfoDataFlagHunt {
		get {

			return saveData.flagHuntStageInfoData;
		}
	}

	//Gameクラスのプロパティ：ゲーム中かどうか
	public bool IsGame {
		get {
			return mIsGame;
		}
		
		set {
			mIsGame = value;
		}
	}
	
	public bool IsGameRetun {
		get {
			return mIsGameRetun;
		}
		
		set {
			mIsGameRetun = value;
		}
	}
	
	/// <summary>
	/// 選択されたカップ
	/// </summary>
	/// <value>The stage type.</value>
	public Mission.CupType SelectCupType {
		get {
			return mSelectCupType;
		}
		set {
			mSelectCupType = value;
		}
	}

	/// <summary>
	/// ひとつ前に選択されたカップ
	/// </summary>
	/// <value>The stage type.</value>
	public Mission.CupType OldSelectCup {
		get {
			return mOldSelectCup;
		}
		set {
			mOldSelectCup = value;
		}
	}
	
	/// <summary>
	/// フラグハントバナー切り替えまでの経過時間
	/// </summary>
	public float BannerTimeCounter {
		get {
			return mBannerTimeCounter;
		}
		set {
			mBannerTimeCounter = value;
		}
	}
	
	/// <summary>
	/// フラグハントバナー切り替え時間
	/// </summary>
	public float BannerChangeTime {
		get {
			return mBannerChangeTime;
		}
	}
	
	/// <summary>
	/// フラグハントバナー「より面白いゲームをプレイする」への切り替え周期
	/// </summary>
	public int BannerMoreGames {
		get {
			return mBannerMoreGames;
		}
	}


    /// <summary>
    /// NPCの条件値保存用メソッド
    /// </summary>
    public int[] NPCOldCondition
    {
        get
        {
            return mNPCOldCondition;
        }
        set
        {
            mNPCOldCondition = value;
        }
    }
	
	/// <summary>
	/// 選択されたコースルール
	/// </summary>
	public Mission.CourseRule SelectCourseRule {
		get {
			return mSelectCourseRule;
		}
		set {
			mSelectCourseRule = value;
		}
	}
	
	/// <summary>
	/// 選択されたコース長
	/// </summary>
	public Mission.CourseLength SelectCourseLength {
		get {
			return mSelectCourseLength;
		}
		set {
			mSelectCourseLength = value;
		}
	}

	/// <summary>
	/// 点数増減
	/// </summary>
	public int RuleGetPoint {
		get {
			return mRuleGetPoint;
		}
		set {
			mRuleGetPoint = value;
		}
	}


    public Player2.CharaType GameLoadCharaType
    {
        get
        {
            return mGameLoadCharaType;
        }
        set
        {
            mGameLoadCharaType = value;
        }
    }

    public Player2.CharaType[] TournamentCharaType
    {
        get
        {
            return mTournamentCharaType;
        }
        set
        {
            mTournamentCharaType = value;
        }
    }

    public bool[] TournamentCharaFlg
    {
        get
        {
            return mTournamentCharaFlg;
        }
        set
        {
            mTournamentCharaFlg = value;
        }
    }

    public bool GameWinFlg
    {
        get
        {
            return mGameWinFlg;
        }
        set
        {
            mGameWinFlg = value;
        }
    }

    public bool OpenCharaFlg
    {
        get
        {
            return mOpenCharaFlg;
        }
        set
        {
            mOpenCharaFlg = value;
        }
    }

    public bool OpenStageFlg
    {
        get
        {
            return mOpenStageFlg;
        }
        set
        {
            mOpenStageFlg = value;
        }
    }

    
    /// <summary>
    /// ゲームの進行状況
    /// </summary>
    public int GameProgression
    {
        get
        {
            return mGameProgression;
        }
        set
        {
            mGameProgression = value;
        }
    }
    
    public int[] TournamentCharaPoint
    {
        get
        {
            return mTournamentCharaPoint;
        }
        set
        {
            mTournamentCharaPoint = value;
        }
    }

     public bool StageEndFlg
    {
        get
        {
            return mStageEndFlg;
        }
        set
        {
            mStageEndFlg = value;
        }
    }

     public bool StageDemoFlg
    {
        get
        {
            return mStageDemoFlg;
        }
        set
        {
            mStageDemoFlg = value;
        }
    }

    public int GameNowStageNum
    {
        get
        {
            return mGameNowStageNum;
        }
        set
        {
            mGameNowStageNum = value;
        }
    }

    public int FlyingNum
    {
        get
        {
            return mFlyingNum;
        }
        set
        {
            mFlyingNum = value;
        }
    }
    public bool NotGet
    {
        get
        {
            return mNotGet;
        }
        set
        {
            mNotGet = value;
        }
    }

    public bool InterstitiaShow
    {
		get {
			return mInterstitiaShow;
		}
		set {
			mInterstitiaShow = value;
		}

    }

	//シーンを遷移するためのメソッド
	public void LoadNextScene(string sceneName){
		// CompleteFadeOut reads NextSceneName when the fade ends, so it is stored before the fade
		// starts. The string names the method on this object that the fade calls back.
		NextSceneName = sceneName;
		Fade.Instance.FadeOut(Fade.Instance.DefaultFadeTime, gameObject, "CompleteFadeOut");

        // Ads are requested again during the fade, but only when each manager's flag asks for it,
        // so loading overlaps the transition.
        if (AdMobInterstitialManager.Instance.IsAgainRequest)
        {
            AdMobInterstitialManager.Instance.Request();
        }
        if (AdmobRewardManager.Instance.IsAdRequest)
        {
            AdmobRewardManager.Instance.RequestAd();
        }
	}

    // !引数でフラグ指定できるシーン遷移
    public void LoadNextSceneFlagAds(string sceneName, bool flag = false,bool interstitialFlag = false)
    {
        NextSceneName = sceneName;
        // interstitialFlag selects the interstitial fade variant; otherwise flag is passed through
        // to the normal fade.
        if (interstitialFlag)
        {
            Fade.Instance.FadeOutInterstitial(Fade.Instance.DefaultFadeTime, gameObject, "CompleteFadeOut");
        }
        else
        {
            Fade.Instance.FadeOut(Fade.Instance.DefaultFadeTime, gameObject, "CompleteFadeOut", flag);
        }

        if (AdMobInterstitialManager.Instance.IsAgainRequest)
        {
            AdMobInterstitialManager.Instance.Request();
        }
        if (AdmobRewardManager.Instance.IsAdRequest)
        {
            AdmobRewardManager.Instance.RequestAd();
        }
    }
	
	//FadeOut終了をイベントで受け取り、シーン変移処理をするメソッド
	void CompleteFadeOut(){
		// Unpausing first sets Time.timeScale back to 1, so the next scene does not start frozen.
		// iTween.Stop halts running tweens before their objects are unloaded.
		IsPause = false;
		iTween.Stop();
		
		//シーンを変移する
		Application.LoadLevel(NextSceneName);
		
		Debug.Log("LoadNextScene:"+NextSceneName);
	}
	
	//セーブ処理
	public void Save(){
		saveData.Save();
	}
	
	//ロード処理
	public void Load(){
		saveData.Load();
	}

    public bool GetCharaUseOpen( Player2.ModelNum modelNum )
    {
        // ModelNum is cast and used directly as the index into the character array.
        return saveData.charaData[(int)modelNum].IsUseOpen;
    }

    public void SetCharaUseOpen( Player2.ModelNum modelNum )
    {
        saveData.charaData[(int)modelNum].IsUseOpen = true;
    }

    public int GetCharaUseOpenNum( )
    {
        int wNum = 0;
        // Counts unlocked characters among the first eight entries only; three unlocked there
        // gives 3.
        for (int i = 0; i < 8; i++)
        {
            if (saveData.charaData[i].IsUseOpen)
            {
                wNum++;
            }
        }
        return wNum;
    }

    public bool GetCharaOpenCosplay( Player2.ModelNum modelNum, int i )
    {
        return saveData.charaData[(int)modelNum].GetCharaCosplay(i);
    }

	public int GetStageNum( Mission.CupType type )
	{
		switch (type) 
		{
		case Mission.CupType.Standard:
			{
				return Game.MissionStandardNum;
			}

		case Mission.CupType.FlagHunt:
			{
				return Game.MissionFlagHuntNum;
			}
			
		// Any other CupType, including the Num count member, returns -1.
		default:
			{
				return -1;
			}
		}
	}

    public bool GetStageClearFlg( Mission.CupType type, int num )
    {
        switch (type)
        {
            case Mission.CupType.Standard:
                {
                    // num is not range-checked; it indexes the cup's stage array directly.
                    return saveData.standardStageData[num].IsClear;
                }

            case Mission.CupType.FlagHunt:
                {
                    return saveData.flagHuntStageData[num].IsClear;
                }

            default:
                {
                    return false;
                }
        }
    }

    public void SetStageClearFlg(Mission.CupType type, int num)
    {
        switch (type)
        {
            case Mission.CupType.Standard:
                {
                    // The flag is only ever set, never cleared here. The method saves at once, and
                    // other CupType values change nothing but still save.
                    saveData.standardStageData[num].IsClear = true;
                    break;
                }
            case Mission.CupType.FlagHunt:
                {
                    saveData.flagHuntStageData[num].IsClear = true;
                    break;
                }
            default:
                {
                    break;
                }
        }
        Save();
    }

    public bool GetStageUnlockFlg(Mission.CupType type, int num)
    {
        // A negative index returns false instead of indexing, for example num-1 asked for the
        // first stage.
        if (num < 0)
        {
            return false;
        }

        switch (type)
        {
            case Mission.CupType.Standard:
                {
                    return saveData.standardStageData[num].IsUnlock;
                }

            case Mission.CupType.FlagHunt:
                {
                    return saveData.flagHuntStageData[num].IsUnlock;
                }

            default:
                {
                    return false;
                }
        }
    }

    public void SetStageUnlockFlg(Mission.CupType type, int num)
    {
        switch (type)
        {
            case Mission.CupType.Standard:
                {
                    saveData.standardStageData[num].IsUnlock = true;
                    break;
                }
            case Mission.CupType.FlagHunt:
                {
                    saveData.flagHuntStageData[num].IsUnlock = true;
                    break;
                }
            default:
                {
                    break;
                }
        }
        Save();
    }
	
	
	
    public bool IsVibration{
        get { return saveData.commonSaveData.IsVibration; }
        set { saveData.commonSaveData.IsVibration = value; }
    }

    public bool IsVibrationActive
    {
        // All three must hold: the device supports vibration, the player's saved setting is on,
        // and the inspector override IsNotVibration is off.
        get { return (SystemInfo.supportsVibration && saveData.commonSaveData.IsVibration && !IsNotVibration); }
}

    //バイブレーションの実行
    public void VibrationActive(long msec)
    {
        // Unsupported devices log an error on every call before the settings are checked.
        // Supported devices with vibration turned off return without a message.
        if (!SystemInfo.supportsVibration)
        {
            Debug.LogError("対象の機種は対応しておりません");
            return;
        }

        if (!IsVibrationActive)
        {
            return;
        }

        HandheldUtil.Instance.Vibrate(msec);
    }

    //カップ：Standardスターのセット
    public void SetStarStandard(int addNum)
    {
        // Adds to the saved total without saving; UpdateStar calls Save after this.
        saveData.starData.GetStarStandard += addNum;
    }

    //カップ：Standardスターのゲット
    public int GetStarStandard()
    {
        return saveData.starData.GetStarStandard;
    }

    //カップ：FlagHuntスターのセット
    public void SetStarHunt(int addNum)
    {
        saveData.starData.GetStarHunt += addNum;
    }

    //カップ：FlagHuntスターのゲット
    public int GetStarHunt()
    {
        return saveData.starData.GetStarHunt;
    }

    /// <summary>
    /// Records which stage a reward video would unlock. GetAdReward reads these values, so this
    /// must be called before the video finishes.
    /// </summary>
    public void SetMissionInfo(Mission.CupType cuptype,int missionNum)
    {
        mCupType = cuptype;
        mMissionNum = missionNum;
    }

    /// <summary>
    /// 動画視聴完了時
    /// </summary>
    public void GetAdReward()
    {
        //自然に促す動画視聴
        if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("BeachMenu"))
        {
            // In the menu scene the reward unlocks the stage stored by SetMissionInfo, or Standard
            // stage 0 if it was never called. The unlock saves immediately.
            GoogleAnalyticsV3.instance.LogEvent("RewardSucces", "ReleaseStage", null, 0);
            Game.Instance.SetStageUnlockFlg(mCupType, mMissionNum);
        }
        else       //ゲーム再開動画視聴
        {
            // In any other scene the reward is a retry. Both restart flags are raised before
            // RetrySuccess runs, so whatever it triggers already sees them.
            IsRewardRestart = true;
            IsRestartSkip = true;
            GameProductionManager.Instance.RetrySuccess();
            GoogleAnalyticsV3.instance.LogEvent("RewardSucces", "GameRetry", null,0);
        }
    }

    /// <summary>
    /// 動画視聴中止時
    /// </summary>
    public void CancelAdReward()
    {
        //自然に促す動画視聴
        if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("BeachMenu"))
        {
            GoogleAnalyticsV3.instance.LogEvent("RewardCancel", "ReleaseStage", null, 0);
        }
        else //ゲーム再開動画視聴
        {
            // Cancelling outside the menu hands control back through RetryCancel. In the menu only
            // the event is logged and no stage is unlocked.
            GameProductionManager.Instance.RetryCancel();
            GoogleAnalyticsV3.instance.LogEvent("RewardCancel", "GameRetry", null, 0);
        }
    }

    //デバック用言語設定取得
    public DebugLanguageType DebugLanguage
    {
        // Set only from the inspector; no code here changes it.
        get { return debugLanguage; }
    }

    //リワードでのリスタートフラグ設定
    public bool IsRewardRestart
    {
        // Both restart flags are raised here only by GetAdReward, and nothing in this class clears
        // them.
        set { isRewardRestart = value; }
        get { return isRewardRestart; }
    }

    //リワードでのリスタートスキップフラグ設定
    public bool IsRestartSkip
    {
        set { isRestartSkip = value; }
        get { return isRestartSkip; }
    }

}
