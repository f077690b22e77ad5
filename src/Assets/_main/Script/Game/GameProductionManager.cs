/*
 * Drives the timed banners around a race stage: the opening title with mission details, the round
 * label, the ready countdown, the start or false-start banner, and the clear, lose, failed,
 * flag-get and retry screens. Most steps are chained by coroutines started by name, so each step
 * runs after a fixed wait or a fade, and the countdown can be halted with StopCoroutine. Shared
 * flags link the steps: mReadyTimeFlg keeps delayed title steps from showing once the countdown
 * begins, and mFlyingFlg keeps the countdown from starting play after a false start. On a clear,
 * and on a lost last Point Match stage, progress counters in the Game singleton are updated before
 * the banners run.
 */
using UnityEngine;
using System.Collections;

public class GameProductionManager : Singleton<GameProductionManager> {
	[SerializeField]
	private tk2dSprite TitleBarAnimation;

	/// <summary>
	/// Four title items, indexed as in the switch in BeginTitleAnimation: 0 picks a sprite by
	/// course length, 1 by system language, 2 by point rule, 3 by course rule; the loops over it
	/// assume exactly four entries.
	/// </summary>
	[SerializeField]
	private GameObject[] TitleStrAnimation = new GameObject[4];
	/// <summary>
	/// Index 0 holds the round or playoff label and index 1 the round number; the loops over it
	/// touch exactly two entries.
	/// </summary>
	[SerializeField]
	private tk2dSprite[] TitleStageNumAnimation = new tk2dSprite[2];
	[SerializeField]
	private tk2dSprite ReadyAnimation;
	/// <summary>
	/// EndReadyWaitTime reveals the first three entries one per second, and the hide loops touch
	/// exactly three, so at least three are needed.
	/// </summary>
	[SerializeField]
	private tk2dSprite[] ReadySubAnimation;

	[SerializeField]
	private ScaleBouncingAnimation StartAnimation;
	[SerializeField]
	private tk2dSprite FlyingStartSprite;

	[SerializeField]
	private StageClearAnim StageClearAnimtion;
	[System.Serializable]
	public class StageClearAnim {
		[SerializeField]
		public FallBouncingAnimation StageClearSlide;
		[SerializeField]
		public ScaleBouncingAnimation StageClearScale;
		[SerializeField]
		public tk2dSprite StageClearAlpha;
	}
	
	[SerializeField]
	private FallBouncingAnimation StageLoseSprite;
	[SerializeField]
	private FallBouncingAnimation StageFailedSprite;

	[SerializeField]
	private GetFlagAnim GetFlagAnimtion;
	[System.Serializable]
	public class GetFlagAnim {
		[SerializeField]
		public FallBouncingAnimation GetFlagSlide;
		[SerializeField]
		public tk2dSprite GetFlagAlpha;
	}

	/// <summary>
	/// True from BeginReadyAnimation until BeginStartAnimation; the delayed title coroutines check
	/// it so they show nothing once the countdown has begun.
	/// </summary>
	private bool mReadyTimeFlg;
	public bool ReadyTimeFlg { get{ return mReadyTimeFlg; } }

	/// <summary>
	/// Set by FlyingStart and cleared by BeginReadyAnimation; while true, EndReadyWaitTime does not
	/// start play.
	/// </summary>
	private bool mFlyingFlg;
	public bool FlyingFlg { get{ return mFlyingFlg; } }

	/// <summary>
	/// Seconds that RewardRetryWait and StageLoseAnimWait wait before acting; StartLoseAnim sets it
	/// to 2, and RetryCancel and RewardRetryWait reset it to 0.
	/// </summary>
	private float finishTime = 2.0f;

	private bool mReadyAnimStart;
	public bool ReadyAnimStart { get{ return mReadyAnimStart; } }

	[HeaderAttribute("リトライUI")]
	[SerializeField]
	private GameObject m_RetryUI;
	[HeaderAttribute("リトライ用Titleスプライト")]
	[SerializeField]
	private tk2dSprite m_RetrySprite;

	/// <summary>
	/// Set by LoadMissionData; BeginTitleAnimation reads its fields directly, so it must be loaded
	/// first, while StageClearStart checks it for null.
	/// </summary>
	private MissionExcelData mData;

	void Awake () {
		mReadyAnimStart = false;
	}
	
	/// <summary>
	/// Empty handler, passed by name as the fade-in callback in LoseCompleteFadeOut.
	/// </summary>
	void CompleteFadeIn() {

	}

	//ゲームが開始されゲーム情報が出る
	public void BeginGameStartAnimation() {
		TitleBarAnimation.gameObject.SetActive(true);

		LoadMissionData();

		// Fades the title bar in over one second, then starts BeginTitleAnimationWait by name,
		// which waits one more second before laying out the title items.
		StartCoroutine( AnimationFadeIn(TitleBarAnimation, 1.0f, "BeginTitleAnimationWait") );
	}

	//ミッションデータを読み込む
	public void LoadMissionData() {
		// The path is the cup type name followed by the stage number padded to two digits, so
		// stage 3 gives the cup name then 03 under Data/Mission/.
		mData = Resources.Load<MissionExcelData>("Data/Mission/" + Singleton<Game>.Instance.SelectCupType.ToString() + Singleton<Game>.Instance.StageNo.ToString( "D2" ));
		Debug.Log("Load Data/Mission/" + Singleton<Game>.Instance.SelectCupType.ToString() + Singleton<Game>.Instance.StageNo.ToString( "D2" ));
	}

	//ゲームが開始されて画面が切り替わりゲーム情報が出る
	public void BeginTitleAnimation() {
		Debug.Log("BeginTitleAnimation");

		// A continue inside this switch moves to the next loop pass, so a skipped index never
		// reaches the SetActive and animation lines below and stays hidden: indexes 0 and 1 for
		// FlagHunt, index 2 for Tournament.
		for( int i = 0; i < 4; ++i ) {
			switch( i ) {
				//距離情報初期化
				case 0:
				if(Singleton<Game>.Instance.SelectCupType == Mission.CupType.FlagHunt)
					continue;

				tk2dSprite distanceSprite = (tk2dSprite)TitleStrAnimation[i].GetComponent("tk2dSprite");
				// Only Short and Long swap the sprite; any other length keeps whatever sprite the
				// object already has.
				if(mData.courseLength == Mission.CourseLength.Short) {
					distanceSprite.spriteId = distanceSprite.GetSpriteIdByName("title_2");
				}else if(mData.courseLength == Mission.CourseLength.Long) {
					distanceSprite.spriteId = distanceSprite.GetSpriteIdByName("title_5");
				}
				break;
				//気温情報初期化
				case 1:
				if(Singleton<Game>.Instance.SelectCupType == Mission.CupType.FlagHunt)
					continue;

				tk2dSprite ondoSprite = (tk2dSprite)TitleStrAnimation[i].GetComponent("tk2dSprite");
				string str = "title_0m";
				if( Application.systemLanguage != SystemLanguage.Japanese ) {
					str += "_usa";
				}
				ondoSprite.spriteId = ondoSprite.GetSpriteIdByName(str);
				break;
				//ルール情報初期化
				case 2:
				if(Singleton<Game>.Instance.SelectCourseRule == Mission.CourseRule.Tournament)
					continue;

				// The sprite name is title_ followed by the mission's pointRule value as text.
				if(Singleton<Game>.Instance.SelectCourseRule == Mission.CourseRule.PointMatch) {
					tk2dSprite countSprite = (tk2dSprite)TitleStrAnimation[i].GetComponent("tk2dSprite");
					countSprite.spriteId = countSprite.GetSpriteIdByName("title_" + mData.pointRule);
				}
				break;
				//タイム情報初期化
				case 3:
				tk2dSprite timeSprite = (tk2dSprite)TitleStrAnimation[i].GetComponent("tk2dSprite");

				string str2 = string.Empty;
				// Uses the mission data's own rule, whereas case 2 checks the rule selected in
				// Game.
				if(mData.courseRule == Mission.CourseRule.Tournament) {
					str2 = "title_tm";
				}else if(mData.courseRule == Mission.CourseRule.PointMatch) {
					str2 = "title_3p";
				}
				if( Application.systemLanguage != SystemLanguage.Japanese ) {
					str2 += "_en";
				}
				timeSprite.spriteId = timeSprite.GetSpriteIdByName(str2);

				break;
			}

			// Each shown item is first fitted to the screen by AutoScaleSprite, and its
			// drop-bounce animation starts from that scale.
			TitleStrAnimation[i].SetActive(true);
			AutoScaleSprite autoScaleSprite = TitleStrAnimation[i].GetComponent<AutoScaleSprite>();
			autoScaleSprite.Scaling();
			TitleStrAnimation[i].GetComponent<FallBouncingAnimation>().StartAnimation(autoScaleSprite.Scale);
		}
	}

	//画面切り替え処理終了時
	public void EndTitleAnimation() {
		// Hides every title element; BeginReadyAnimation calls this first so the countdown starts
		// on a clear screen.
		TitleBarAnimation.gameObject.SetActive(false);
		for( int i = 0; i < 4; ++i ){
			TitleStrAnimation[i].SetActive(false);
		}

		for( int i = 0; i < 2; ++i ){
			TitleStageNumAnimation[i].gameObject.SetActive(false);
		}
	}

	//競技開始表示
	public void BeginTitleStageNumAnimation() {
		// Shows the round label after a one-second delay.
		StartCoroutine( "BeginTitleStageNumAnimationWait" );
	}

	private IEnumerator BeginTitleAnimationWait() {
		yield return new WaitForSeconds(1.0f);
		if( mReadyTimeFlg == false ) {
			BeginTitleAnimation();
		}
	}

	private IEnumerator BeginTitleStageNumAnimationWait() {

		yield return new WaitForSeconds(1.0f);

		// Stops revealing the two sprites if the countdown began during the wait; the sprite names
		// below are still assigned either way.
		for( int i = 0;  i < 2; ++i ) {
			if(mReadyTimeFlg == true)
				break;

			TitleStageNumAnimation[i].gameObject.SetActive(true);
			StartCoroutine( AnimationFadeIn(TitleStageNumAnimation[i], 1.0f, string.Empty) );
		}

		string str = "title_round";
		if( Application.systemLanguage != SystemLanguage.Japanese ) {
			str += "_en";
		}
		TitleStageNumAnimation[0].spriteId = TitleStageNumAnimation[0].GetSpriteIdByName(str);

		GameObject GUICamObj = GameObject.Find("GUICamera");
		tk2dCamera viewCamera = GUICamObj.GetComponent<tk2dCamera>();
		float widthRate = viewCamera.TargetResolution.x / viewCamera.NativeResolution.x;
		float heightRate = viewCamera.TargetResolution.y / viewCamera.NativeResolution.y;

		// Tournament always shows the round number; other rules show it until the last stage,
		// where the playoff label replaces the round label and the number sprite is hidden. With
		// StageNum 3, GameNowStageNum 0 and 1 show title_r1 and title_r2, and 2 shows the playoff
		// label.
		if(Singleton<Game>.Instance.SelectCourseRule == Mission.CourseRule.Tournament) {
			TitleStageNumAnimation[1].spriteId = TitleStageNumAnimation[1].GetSpriteIdByName("title_r" + (Singleton<Game>.Instance.GameNowStageNum + 1));
			//左詰めに
			if( Application.systemLanguage != SystemLanguage.Japanese ) {
				Vector3 pos = TitleStageNumAnimation[1].gameObject.transform.position;
				// A fixed world x of 401; the position is not restored anywhere in this class.
				pos.x = 401.0f;
				TitleStageNumAnimation[1].gameObject.transform.position = pos;
			}
		}
		else if(Singleton<Game>.Instance.GameNowStageNum < Singleton<BeachGameBase>.Instance.StageNum - 1) {
			TitleStageNumAnimation[1].spriteId = TitleStageNumAnimation[1].GetSpriteIdByName("title_r" + (Singleton<Game>.Instance.GameNowStageNum + 1));
			//左詰めに
			if( Application.systemLanguage != SystemLanguage.Japanese ) {
				Vector3 pos = TitleStageNumAnimation[1].gameObject.transform.position;
				pos.x = 401.0f;
				TitleStageNumAnimation[1].gameObject.transform.position = pos;
			}
		}else {
			string str2 = "title_playoff";
			if( Application.systemLanguage != SystemLanguage.Japanese ) {
				str2 += "_en";
			}
			TitleStageNumAnimation[0].spriteId = TitleStageNumAnimation[0].GetSpriteIdByName(str2);
			TitleStageNumAnimation[1].gameObject.SetActive(false);
		}
	}

	//レディ表示
	public void BeginReadyAnimation() {
		EndTitleAnimation();
		ReadyAnimation.gameObject.SetActive(true);
		// Started by name so FlyingStart can halt it with StopCoroutine("EndReadyWaitTime"), which
		// only stops coroutines started by string.
		StartCoroutine( "EndReadyWaitTime" );
		mFlyingFlg = false;
		// Setting this makes any still pending BeginTitleAnimationWait or
		// BeginTitleStageNumAnimationWait skip showing title items.
		mReadyTimeFlg = true;
		mReadyAnimStart = true;
	}

	private IEnumerator EndReadyWaitTime() {
		int i = 0;
		// Trace: passes i = 0, 1 and 2 each wait one second, then show ReadySubAnimation[i]; pass
		// i = 3 waits GameStartWait and exits, so play starts about 3 + GameStartWait seconds
		// after the ready call.
		while( true ) {
			
			if( i < 3 ){
				yield return new WaitForSeconds(1.0f);
			}else {
				yield return new WaitForSeconds( Singleton<BeachGameBase>.Instance.GameStartWait );
			}
			if( i >= 3 ) {
				break;
			}

			ReadySubAnimation[i].gameObject.SetActive(true);
			++i;
		}

		// Play starts only if no false start was flagged; the countdown graphics are then hidden.
		if( mFlyingFlg == false ) {
			BeginStartAnimation();
			ReadyAnimation.gameObject.SetActive(false);
			for( int i1 = 0; i1 < 3; ++i1 ){
				ReadySubAnimation[i1].gameObject.SetActive(false);
			}
		}
	}

	// スタート表示
	public void BeginStartAnimation() {
		// Clears the countdown flag, switches BeachGameBase to GameMain, enables dash buttons 0
		// and 1 and starts the NPCs, so this is where the race itself begins.
		mReadyTimeFlg = false;
		Singleton<BeachGameBase>.Instance.NowGameState = BeachGameBase.GameState.GameMain;
		Singleton<BeachGameGUIManager>.Instance.SetMainGUISpriteActive("StartSprite", true);
		Singleton<BeachGameGUIManager>.Instance.StartSpriteAnimStart();
		Singleton<BeachGameGUIManager>.Instance.SetDushButtonState( 0, true );
		Singleton<BeachGameGUIManager>.Instance.SetDushButtonState( 1, true );
		Singleton<NPCAIManager>.Instance.NPCStart();

		StartAnimation.gameObject.SetActive(true);
		StartAnimation.StartAnimation();

		Singleton<SoundManager>.Instance.PlaySE( "SE_Start" );
	}

	// スタート表示
	public void EndStartAnimation() {
		// Hides the start banner half a second later through EndStartDrawWait.
		StartCoroutine( "EndStartDrawWait" );
	}

	private IEnumerator EndStartDrawWait() {
		yield return new WaitForSeconds( 0.5f );
		StartAnimation.gameObject.SetActive(false);
	}

	// フライング表示
	public void FlyingStart() {
		// Set first so EndReadyWaitTime cannot start play; the coroutine is also stopped below.
		mFlyingFlg = true;

		// Adds _en outside Japanese and _jp in Japanese, while the title sprites only add a suffix
		// for other languages.
		string str = "falsestart";
		if( Application.systemLanguage != SystemLanguage.Japanese ) {
			str += "_en";
		}else {
			str += "_jp";
		}
		FlyingStartSprite.spriteId = FlyingStartSprite.GetSpriteIdByName(str);
		FlyingStartSprite.gameObject.SetActive(true);

		StopCoroutine( "EndReadyWaitTime" );
		ReadyAnimation.gameObject.SetActive(false);
		for( int i = 0; i < 3; ++i ){
			ReadySubAnimation[i].gameObject.SetActive(false);
		}
		Singleton<SoundManager>.Instance.PlaySE( "SE_Frying" );
	}

	//ステージクリア表示
	public void StageClearStart() {
		Debug.Log("StageClearStart");
		Singleton<Game>.Instance.GameWinFlg = true;
		Singleton<Game>.Instance.StageEndFlg = true;
		
		//表示前のクリア状態を取る
		bool bfClearFlg = Singleton<Game>.Instance.GetStageClearFlg( Singleton<Game>.Instance.SelectCupType, Singleton<Game>.Instance.StageNo );
		
		//ステージクリアフラグ設定
		Singleton<Game>.Instance.SetStageClearFlg( Singleton<Game>.Instance.SelectCupType, Singleton<Game>.Instance.StageNo );
		
		Singleton<Game>.Instance.OpenCharaFlg = false;
		Singleton<Game>.Instance.OpenStageFlg = false;

		Debug.Log("StageClearStart 1");
		
		//以前がクリアしていなくて、表示前のクリア状態がクリアしていない場合
		int stageCount = (Singleton<Game>.Instance.SelectCupType == Mission.CupType.FlagHunt) ? 8 : 16;
		// bfClearFlg was read before SetStageClearFlg, so only a first clear unlocks a stage.
		// FlagHunt has 8 slots, others 16; the loop unlocks only the lowest locked index, saves
		// and raises OpenCharaFlg. With stages 0 to 4 unlocked, stage 5 is unlocked; if all are
		// unlocked, nothing changes.
		if( bfClearFlg == false ) {
			for( int i = 0; i < stageCount; ++i ){
					if( Singleton<Game>.Instance.GetStageUnlockFlg(Singleton<Game>.Instance.SelectCupType, i) == false ) {
						Singleton<Game>.Instance.SetStageUnlockFlg(Singleton<Game>.Instance.SelectCupType, i);    
						//opencharaフラグを立てる
						Singleton<Game>.Instance.Save();//GOOGLEPlay用  
						Singleton<Game>.Instance.OpenCharaFlg = true;
						break;
					}
			}
		}
		
		Debug.Log("StageClearStart 2");
		
		//opencharaフラグを立てる
		if( mData != null && mData.openChara != Player2.ModelNum.NULL && Singleton<Game>.Instance.GetCharaUseOpen(mData.openChara ) == false ) {
			// Reached only when the mission names a reward character that is not yet open; it is
			// opened, saved and OpenStageFlg is raised.
			if( Singleton<Game>.Instance.GameWinFlg == true ) {
				Singleton<Game>.Instance.SetCharaUseOpen(mData.openChara );
				Singleton<Game>.Instance.Save();//GOOGLEPlay用  
				Singleton<Game>.Instance.OpenStageFlg = true;
			}
		}
		
		if(mData == null) {
			Debug.Log("StageClearStart null check hit!!!!!!!!!!!!!!!!!!!!!!!");
		}

		Debug.Log("StageClearStart 3");

		Singleton<BeachGameGUIManager>.Instance.SetMainGUIActive(false);
		
		GetFlagAnimtion.GetFlagSlide.gameObject.SetActive(false);
		GetFlagAnimtion.GetFlagAlpha.gameObject.SetActive(false);

		// Index 0 stays visible; every other loaded character model is hidden behind the banner,
		// as in StageLoseStart.
		for( int i = 0; i < Singleton<CharacterModelManager>.Instance.CharaNowNum; ++i ) {
			if( i == 0 ) {
				continue;
			}
			
			Singleton<CharacterModelManager>.Instance.SetActive( i, false );
		}

		Debug.Log("StageClearStart 4");

		TitleBarAnimation.gameObject.SetActive(true);
		StageClearAnimtion.StageClearSlide.gameObject.SetActive(true);
		// The banner is fitted to the screen before its bounce starts, as in BeginTitleAnimation.
		AutoScaleSprite autoScaleSprite = StageClearAnimtion.StageClearSlide.gameObject.GetComponent<AutoScaleSprite>();
		autoScaleSprite.Scaling();
		StageClearAnimtion.StageClearSlide.StartAnimation(autoScaleSprite.Scale);

		Singleton<Game>.Instance.UpdateAchievement();

		Singleton<SoundManager>.Instance.StopBGM(SoundManager.BGMType.Primary);

		Debug.Log("StageClearStart End");
	}

	//ステージクリア表示
	public void StageClearScaleStart() {
		// Replaces the slide banner with the scale banner and starts its animation.
		StageClearAnimtion.StageClearSlide.gameObject.SetActive(false);
		StageClearAnimtion.StageClearScale.gameObject.SetActive(true);
		
		StageClearAnimtion.StageClearScale.StartAnimation();
	}

	//ステージクリア表示
	public void StageClearAlphaStart() {
		StartCoroutine( "StageClearAlphaAnim" );
	}


	/// <summary>
	/// Flashes the sprite once: alpha rises at 2 per second to 1 (0.5 s), then falls back to 0 (0.5
	/// s). At 60 fps each frame moves about 0.033, so each half takes about 30 frames. Clamping
	/// makes the last frame show exactly 1 or 0 before the loop exits.
	/// </summary>
	private IEnumerator StageClearAlphaAnim() {
		StageClearAnimtion.StageClearAlpha.gameObject.SetActive(true);
		tk2dSprite sprite = StageClearAnimtion.StageClearAlpha;
		sprite.color = new Color( sprite.color.r, sprite.color.g, sprite.color.b, 0.0f );
		float alpha = 0.0f;
		while( true ) {
			alpha += Time.deltaTime * ( 1f / 0.5f );
			// 透明度が0～1で補正する
			if( alpha >= 1.0f ) 
				alpha = 1.0f;
			
			sprite.color = new Color( sprite.color.r, sprite.color.g, sprite.color.b, alpha );
			if( alpha >= 1.0f ) {
				break;
			}
			
			yield return 0;
		}
		
		//点滅させるための
		while( true ) {
			alpha -= Time.deltaTime * ( 1f / 0.5f );
			// 透明度が0～1で補正する
			if( alpha <= 0.0f ) 
				alpha = 0.0f;
			
			sprite.color = new Color( sprite.color.r, sprite.color.g, sprite.color.b, alpha );
			if( alpha <= 0.0f ) {
				break;
			}
			
			yield return 0;
		}

		StartCoroutine( "ResultDrawWait" );
	}

	//ステージ負け表示
	public void StageLoseStart() {
		// Marks the stage as ended but, unlike StageClearStart, leaves the clear and unlock flags
		// untouched.
		Singleton<Game>.Instance.StageEndFlg = true;
		Singleton<BeachGameGUIManager>.Instance.SetMainGUIActive(false);

		for( int i = 0; i < Singleton<CharacterModelManager>.Instance.CharaNowNum; ++i ) {
			if( i == 0 ) {
				continue;
			}
			
			Singleton<CharacterModelManager>.Instance.SetActive( i, false );
		}

		TitleBarAnimation.gameObject.SetActive(true);
		StageLoseSprite.gameObject.SetActive(true);
		AutoScaleSprite autoScaleSprite = StageLoseSprite.gameObject.GetComponent<AutoScaleSprite>();
		autoScaleSprite.Scaling();
		StageLoseSprite.StartAnimation(autoScaleSprite.Scale);

		// Hides any false-start banner still on screen.
		FlyingStartSprite.gameObject.SetActive(false);

		StartCoroutine( "ResultDrawWait" );

		Singleton<SoundManager>.Instance.StopBGM(SoundManager.BGMType.Primary);
	}

	//ステージ失敗表示
	public void StageFailedStart() {
		// Unlike StageLoseStart, neither sets StageEndFlg nor hides other characters; it logs a
		// Failed result event.
		Singleton<BeachGameGUIManager>.Instance.SetMainGUIActive(false);

		TitleBarAnimation.gameObject.SetActive(true);
		StageFailedSprite.gameObject.SetActive(true);
		AutoScaleSprite autoScaleSprite = StageFailedSprite.gameObject.GetComponent<AutoScaleSprite>();
		autoScaleSprite.Scaling();
		StageFailedSprite.StartAnimation(autoScaleSprite.Scale);

		FlyingStartSprite.gameObject.SetActive(false);

		Singleton<SoundManager>.Instance.StopBGM(SoundManager.BGMType.Primary);

		Singleton<SoundManager>.Instance.PlaySE( "JIN_FlagMiss" );
		GoogleAnalyticsV3.instance.LogEvent("PlayResult", "Failed", null, 0);
	}

	//負け演出開始
	public void StartLoseAnim() {
		// RewardRetryWait waits these 2 seconds before pausing the game and showing the retry UI.
		finishTime = 2.0f;
		StartCoroutine( "RewardRetryWait" );
	}

	//リトライを辞めた
	public void RetryCancel() {
		Singleton<BeachGameBase>.Instance.PointAdd();

		// Zero makes StageLoseAnimWait act at once. timeScale is restored because RewardRetryWait
		// set it to 0, and WaitForSeconds counts scaled time, so the wait would otherwise never
		// end.
		finishTime = 0.0f;
		m_RetryUI.SetActive(false);

		Time.timeScale = 1.0f;

		StartCoroutine( "StageLoseAnimWait" );
	}

	//リトライを始める
	public void StartRetry() {
		// Only shows the rewarded ad and logs the event; the retry UI stays up and timeScale stays
		// 0 here.
		AdmobRewardManager.Instance.Show();
		GoogleAnalyticsV3.instance.LogEvent("RewardStart", "GameRetry", null, 0);
	}

	//リトライ成功の時の処理
	public void RetrySuccess() {
		// Hides the retry UI and the failed banner, then restarts through BeachGameGUIManager;
		// timeScale is not changed in this method.
		m_RetryUI.SetActive(false);
		StageFailedSprite.gameObject.SetActive(false);
		
		Singleton<BeachGameGUIManager>.Instance.Restart();
		GoogleAnalyticsV3.instance.LogEvent("PlayResult", "Retry", null, 0);
	}

	private IEnumerator RewardRetryWait() {
		// This wait uses scaled time, so it must finish before timeScale is set to 0 below.
		yield return new WaitForSeconds( finishTime );

		//リワードUIが出る前に余白を殺す
		Time.timeScale = 0.0f;

		string str = "retry_title";
		if( Application.systemLanguage != SystemLanguage.Japanese ) {
			str += "_en";
		}else {
			str += "_jp";
		}
		m_RetrySprite.spriteId = m_RetrySprite.GetSpriteIdByName(str);

		m_RetryUI.SetActive(true);

		// Reset so a later wait on finishTime starts with no delay.
		finishTime = 0.0f;
		yield break;
	}

	private IEnumerator StageLoseAnimWait() {
		yield return  new WaitForSeconds( finishTime );

		// Tournament fades straight to the lose sequence. Point Match shows the result window
		// before the last stage; on the last stage it lowers the stage's IsClearFlagNum by one if
		// the stage was never cleared, then fades to the lose sequence. Other rules do nothing
		// here.
		if(Singleton<Game>.Instance.SelectCourseRule == Mission.CourseRule.Tournament) {
			// LoseCompleteFadeOut is passed by name as the fade-out callback.
			Singleton<Fade>.Instance.FadeOutLose(0.5f, gameObject, "LoseCompleteFadeOut");
		//ポイントマッチの場合、
		}else if(Singleton<Game>.Instance.SelectCourseRule == Mission.CourseRule.PointMatch) {
			if(Singleton<Game>.Instance.GameNowStageNum < Singleton<BeachGameBase>.Instance.StageNum - 1) {
					Singleton<BeachGameGUIManager>.Instance.SetResultGUIActive(true);
			}else {
				//クリアフラグが立っていなかったら減らす
				if(Singleton<Game>.Instance.GetStageClearFlg(Singleton<Game>.Instance.SelectCupType, Singleton<Game>.Instance.StageNo) == false) {
					// Chooses the per-cup array, indexed by StageNo, that holds the counter.
					if(Singleton<Game>.Instance.SelectCupType == Mission.CupType.Standard)
						Singleton<Game>.Instance.StageInfoDataStandard[Singleton<Game>.Instance.StageNo].IsClearFlagNum--;
					else
						Singleton<Game>.Instance.StageInfoDataFlagHunt[Singleton<Game>.Instance.StageNo].IsClearFlagNum--;
				}

				Singleton<Fade>.Instance.FadeOut(0.5f, gameObject, "LoseCompleteFadeOut");
			}
		}
	}

	/// <summary>
	/// Fades back in with CompleteFadeIn as the callback, starts character 0's lose result, then
	/// swaps the failed banner for the lose banner through StageLoseStart.
	/// </summary>
	private void LoseCompleteFadeOut() {
		Singleton<Fade>.Instance.FadeIn( 0.5f , gameObject, "CompleteFadeIn", "JIN_Lose");
		Singleton<CharacterModelManager>.Instance.GetCharaData( 0 ).StartResult( false );
		
		StageFailedSprite.gameObject.SetActive(false);
		
		StageLoseStart();
	}

	//ステージ獲得表示
	public void GetFlagStart() {
		TitleBarAnimation.gameObject.SetActive(true);
		
		GetFlagAnimtion.GetFlagSlide.gameObject.SetActive(true);
		AutoScaleSprite autoScaleSprite = GetFlagAnimtion.GetFlagSlide.gameObject.GetComponent<AutoScaleSprite>();
		autoScaleSprite.Scaling();
		GetFlagAnimtion.GetFlagSlide.StartAnimation(autoScaleSprite.Scale);;
		
		Singleton<SoundManager>.Instance.StopBGM(SoundManager.BGMType.Primary);
		
		Singleton<SoundManager>.Instance.PlaySE( "JIN_FlagGet" );
		GoogleAnalyticsV3.instance.LogEvent("PlayResult", "GetFlag", null, 0);
	}

	//ステージ獲得表示
	public void GetFlagAlphaStart() {
		StartCoroutine( "GetFlagAlphaAnim" );
	}

	/// <summary>
	/// Last step of the flag-get flash; hands over to BeachGameBase.SetResult.
	/// </summary>
	public void GetFlagAnimEnd() {
		Singleton<BeachGameBase>.Instance.SetResult();
	}

	/// <summary>
	/// Same half-second fade up and down as StageClearAlphaAnim, then calls GetFlagAnimEnd.
	/// </summary>
	private IEnumerator GetFlagAlphaAnim() {
		GetFlagAnimtion.GetFlagAlpha.gameObject.SetActive(true);
		tk2dSprite sprite = GetFlagAnimtion.GetFlagAlpha;
		sprite.color = new Color( sprite.color.r, sprite.color.g, sprite.color.b, 0.0f );
		float alpha = 0.0f;
		while( true ) {
			alpha += Time.deltaTime * ( 1f / 0.5f );
			// 透明度が0～1で補正する
			if( alpha >= 1.0f ) 
				alpha = 1.0f;
			
			sprite.color = new Color( sprite.color.r, sprite.color.g, sprite.color.b, alpha );
			if( alpha >= 1.0f ) {
				break;
			}
			
			yield return 0;
		}
		
		//点滅させるための
		while( true ) {
			alpha -= Time.deltaTime * ( 1f / 0.5f );
			// 透明度が0～1で補正する
			if( alpha <= 0.0f ) 
				alpha = 0.0f;
			
			sprite.color = new Color( sprite.color.r, sprite.color.g, sprite.color.b, alpha );
			if( alpha <= 0.0f ) {
				break;
			}
			
			yield return 0;
		}

		GetFlagAnimEnd();
	}

	private IEnumerator ResultDrawWait() {
		yield return new WaitForSeconds(2.0f);
	}

	//ポイントマッチの終わり用処理
	public void PointMatchWindowDraw() {
		// Clears the banners left on screen by the failed and flag-get paths.
		TitleBarAnimation.gameObject.SetActive(false);
		StageFailedSprite.gameObject.SetActive(false);
		GetFlagAnimtion.GetFlagSlide.gameObject.SetActive(false);
	}

	//画像を透明から徐々に出す
	private IEnumerator AnimationFadeIn( tk2dSprite obj, float time, string next ) {
		tk2dSprite sprite = obj;
		sprite.color = new Color( sprite.color.r, sprite.color.g, sprite.color.b, 0.0f );
		float alpha = 0.0f;
		while( true ) {
			alpha += Time.deltaTime * ( 1f / time );
			// 透明度が0～1で補正する
			if( alpha >= 1.0f ) 
				alpha = 1.0f;
			
			sprite.color = new Color( sprite.color.r, sprite.color.g, sprite.color.b, alpha );
			if( alpha >= 1.0f ) {
				break;
			}
			
			yield return 0;
		}
		// next is a method name; the round-label fades pass string.Empty, which ends the chain
		// here.
		if( next != string.Empty ) {
			StartCoroutine( next );
		}
	}
}
