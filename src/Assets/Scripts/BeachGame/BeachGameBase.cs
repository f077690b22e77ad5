/*
 * Sets up one stage of a flag-grabbing beach game and then decides how that stage ends. Awake
 * resets shared Game and CharacterModelManager state. It spawns the player and the remaining
 * opponents at shuffled start points, giving each opponent its own behaviour pattern. It places
 * flags either at every fixed stage position (Standard cup) or at a random subset of candidate
 * points registered with FlagManager (FlagHunt cup). Start fades in and launches the demo camera,
 * which must already be registered, while Update watches for all flags being taken while the
 * player holds none. SetResult and ResultWait hand leftover flags to the nearest opponents, update
 * scores and progress, and either show the result GUI or fade out to the clear sequence on the
 * last stage.
 */
using UnityEngine;
using System.Collections;

public class BeachGameBase : Singleton<BeachGameBase> {
//ゲームの状態
	public enum GameState{
		NONE = -1,
		Standby,
		GameMain,
		Result,
	}
	
	[SerializeField]
	private Mission.CupType mCupType;//得点方式
	
	
	/// <summary>
	/// Index into mStagePosData, copied from Game.GameNowStageNum in Awake, so that value must be a
	/// valid stage index.
	/// </summary>
	private int mNowStage = 0;//現在のステージ
	
	/// <summary>
	/// Number of fixed flag positions for the current stage, set in Awake; it counts the Standard
	/// positions even when the FlagHunt cup is played.
	/// </summary>
	private int mFlagNum;//ステージのフラグ数
	public int FlagNum {
		get{ return mFlagNum; }
	}
	
	//ステージの最大数
	//コースが増えたら増やす
	[SerializeField]
	private int mStageNum = 1;
	/// <summary>
	/// Awake overwrites the inspector value with the length of mStagePosData, so after Awake this
	/// is the number of configured stages; ResultWait treats index StageNum - 1 as the final stage.
	/// </summary>
	public int StageNum {
		get{ return mStageNum; }
	}

	private float mGameStartWait = 1.0f;
	/// <summary>
	/// Randomised in Awake to 1, 2 or 3 seconds and only read through this property.
	/// </summary>
	public float GameStartWait {
		get{ return mGameStartWait; }
	}

	[SerializeField]
	private GameState mNowGameState = GameState.NONE;//ゲームの状態
	/// <summary>
	/// Awake sets Standby; SetResult and the failure coroutine set Result; other code may also
	/// write it through the setter.
	/// </summary>
	public GameState NowGameState {
		get{ return mNowGameState; }
		set{ mNowGameState = value; }
	}
	
	/// <summary>
	/// Holds the character parameter asset last loaded in the Awake spawn loop; it is overwritten
	/// for each spawned character.
	/// </summary>
	private CharaParamExcelData mData;
	
	[System.Serializable]
    private class StartData
    {
		//スタート地点の座標
		[SerializeField]
		public Vector3 mStartPosData;
		[SerializeField]
		public float angle;
    }
	
	/// <summary>
	/// Per-stage layout indexed by the current stage number: mStartData gives one start slot per
	/// possible participant, and mFlagPosData gives the Standard flag positions.
	/// </summary>
	[System.Serializable]
    private class StagePosData
    {
		//スタート地点の座標を格納する配列
		[SerializeField]
		public StartData[] mStartData;
		//フラグの初期位置の座標を格納する配列
		[SerializeField]
		public Vector3[] mFlagPosData;
    }
	
	//ステージごとの情報
	//ステージが増えたら要素を増やす
	[SerializeField]
	private StagePosData[] mStagePosData;
	
	[SerializeField]
	private GameObject mFlagModel;
	
	/// <summary>
	/// One FlagHunt candidate point; openFlag splits the points into two kinds, and the selection
	/// in Awake tries to include both kinds.
	/// </summary>
	[System.Serializable]
    private class FlagPoaData
    {
		//フラッグが存在するかの候補地の座標
		[SerializeField]
		public Vector3 pos;
		[SerializeField]
		public bool openFlag;
    }
	
	/// <summary>
	/// FlagHunt settings: mFlagPointPos is one pool shared by all stages, while mSetCandidateNum
	/// and mSetFlagPointNum are indexed by stage. Per stage, the flag count must not exceed the
	/// candidate count and the candidate count must not exceed the pool size, or the distinct-pick
	/// loops in Awake cannot finish.
	/// </summary>
	[System.Serializable]
    private class FlagPointData
    {
		//フラッグが存在するかの候補地の座標
		[SerializeField]
		public FlagPoaData[] mFlagPointPos;
		
		//フラッグが生成される場所の座標を生成する座標を選ぶための候補地の数
		[SerializeField]
		public int[] mSetCandidateNum;
		
		//フラッグの生成数を指定するための値
		[SerializeField]
		public int[] mSetFlagPointNum;
    }
	
	[SerializeField]
	private FlagPointData mFlagPointData;
	
	/// <summary>
	/// Set through RegisterGameDemoCamera; Start dereferences it, so registration has to happen
	/// before Start runs.
	/// </summary>
	protected GameDemoCamera mGameDemoCamera; //デモのカメラ
	
	/// <summary>
	/// Runs before Start, so the shared game state, characters and flags exist before the fade-in
	/// and demo begin.
	/// </summary>
	void Awake (){
		//ゲームシーンに入れるようにする
		Singleton<Game>.Instance.IsGame = true;
		Singleton<Game>.Instance.IsGameRetun = true;
		
		Singleton<Game>.Instance.NextSceneName = Application.loadedLevelName;
		
		//選択している競技の情報を受け取る
		Singleton<Game>.Instance.NotGet = false;
		Singleton<Game>.Instance.StageEndFlg = false;
		Singleton<Game>.Instance.GameProgression = 0;
		mNowStage = Singleton<Game>.Instance.GameNowStageNum;
		
		//CharacterModelManagerのリセット
		Singleton<CharacterModelManager>.Instance.ResetData();
		Singleton<CharacterModelManager>.Instance.MenuCamera = false;
		Singleton<CharacterModelManager>.Instance.GameCamera = true;
		
		// Integer Random.Range excludes the upper bound, so values run 0 to 9. A draw of 0 or 1
		// (20%) gives 2.0 × 1.5 = 3.0 s, 2 or 3 (20%) gives 2.0 × 0.5 = 1.0 s, and 4 to 9 (60%)
		// keeps 2.0 s.
		int mRandomNum = Random.Range(0,10);
		mGameStartWait = 2.0f;
		if(mRandomNum<2){
		mGameStartWait *= 1.5f;
		}else if(mRandomNum<4){
		mGameStartWait *= 0.5f;
		}
		
		mNowGameState = GameState.Standby;
		// Reads mStagePosData with mNowStage before anything else checks it, so an out-of-range
		// GameNowStageNum throws here.
		mFlagNum = mStagePosData[mNowStage].mFlagPosData.Length;
		Singleton<BeachGameGUIManager>.Instance.SetResultGUIActive(false);
		
		mStageNum = mStagePosData.Length;
		
		if(Singleton<Game>.Instance.SelectCupType == Mission.CupType.Standard){
			Singleton<SoundManager>.Instance.PlayBGM("BGM_ST", SoundManager.BGMType.Primary);
		}else{
			Singleton<SoundManager>.Instance.PlayBGM("BGM_FH", SoundManager.BGMType.Primary);
		}
		
		
		
		//デフォルトのスタート位置が格納してある配列に格納されている配列の要素数を格納しておく
		int[] mRandomData = new int[mStagePosData[mNowStage].mStartData.Length];
		
		//スタート位置の座標を格納している要素数を格納しておく
		//キャラを含めた人数分を配列の要素数として用意
		for(int i=0;i<mStagePosData[mNowStage].mStartData.Length;i++){
			// mRandomData starts as the identity mapping 0..n-1; after the shuffle, entry mCount
			// names the start slot given to the mCount-th spawned character.
			mRandomData[i] = i;
		}
		
		//スタート位置を格納している配列をシャッフルする(フィッシャー・イェイツのシャッフル)
		System.Random rnd = new System.Random();
        // Fisher–Yates from the end: for length 4, n takes 3, 2 and 1, and each step swaps
        // position n with a random k in 0..n, so every ordering is equally likely; arrays of
        // length 0 or 1 are left unchanged.
        int n = mRandomData.Length;
        while(n > 1)
        {
            n--;
            int k = rnd.Next(n + 1);
            int tmpInt = mRandomData[k];
            mRandomData[k] = mRandomData[n];
            mRandomData[n] = tmpInt;
        }
		
		//ループを回す際に使うカウント変数の初期化
		int mCount = 0;
		
		// The mission asset name is the cup type name plus the stage number padded to two digits,
		// e.g. the Standard cup with StageNo 3 loads Data/Mission/Standard03; its NPCCondition
		// table supplies the opponent behaviour below.
		MissionExcelData data = Resources.Load("Data/Mission/" + Singleton<Game>.Instance.SelectCupType.ToString() + Singleton<Game>.Instance.StageNo.ToString("D2")) as MissionExcelData;

		//0番目の要素だけキャラにして、それ以外はNPCとして生成する
		//例）{キャラ,NPCA,NPCB,NPCC}
		int[] old = new int[4];
		// Index 0 is the player and the rest are opponents; entries whose TournamentCharaFlg is
		// false were eliminated in an earlier stage and get no model or start slot.
		for(int i = 0; i < Singleton<Game>.Instance.TournamentCharaType.Length; i++){
			//まだ勝利していないキャラだけを勘定する
			//現在の仕様だと共通で引き継ぐ
			if(!Singleton<Game>.Instance.TournamentCharaFlg[i]){
				continue;
			}
			
			Player2.ModelNum mModelNum = Player2.ModelNum.Model00;
			
			//連戦の途中であれば、プレイヤーはリザルト動作で、それ以外はモデル表示のみになります。
			if(i == 0){
				// The player's type comes from IsUseCharaType rather than the tournament table;
				// GameLoadCharaType is written first because the asset path below is built from
				// it.
				Singleton<Game>.Instance.GameLoadCharaType = (Player2.CharaType)Singleton<Game>.Instance.IsUseCharaType;
			}else {
				Singleton<Game>.Instance.GameLoadCharaType = Singleton<Game>.Instance.TournamentCharaType[i];
			}

			mData = Resources.Load("Data/Chara/" + Singleton<Game>.Instance.GameLoadCharaType.ToString()) as CharaParamExcelData;
			mModelNum = mData.ModelNum;
			
			// mCount, not i, picks the slot, so skipped characters leave no gaps: the characters
			// spawned first, second and third take the shuffled slots mRandomData[0], [1] and [2].
			StartData mGetData = mStagePosData[mNowStage].mStartData[mRandomData[mCount]];
			Singleton<CharacterModelManager>.Instance.GetCharaModel(mModelNum,mGetData.mStartPosData, mGetData.angle);
			
			if(i != 0){
				// Draws 0–4 until the value differs from this opponent's pattern in the previous
				// stage and from the patterns already given to lower-numbered opponents in this
				// stage.
				int condition = 0;
				//同じ動作パターンをとらないようにするため
				//現在の動作パターンと一緒のパターンの場合はもう一回抽選し直しできるようにする
				while(true){
					condition = Random.Range(0,5);
					//引き直しの条件に現在の動作パターンを入れておく
					if(Singleton<Game>.Instance.NPCOldCondition[i] == condition){
						continue;
					}
					//使用していないパターンが選択された場合
					//使っているキャラの配分を確認して、使っていない場合は抜け出す
					bool flag = false;
					for(int j = 1; j < i; j++){
						if(old[j] == condition){
							flag = true;
						}
					}
					if(flag){
						continue;
					}
					old[i] = condition;
				 	Singleton<Game>.Instance.NPCOldCondition[i] = condition;
					break;
				}
				// GetCharaData is indexed by spawn order mCount rather than by tournament index i,
				// and the chosen pattern number selects an entry of the mission's NPCCondition
				// table.
				Singleton<CharacterModelManager>.Instance.GetCharaData(mCount).SetNPCCondition(data.NPCCondition[old[i]]);
			}else {
			 	// The player slot gets -1, a value the 0–4 draw never produces.
			 	Singleton<Game>.Instance.NPCOldCondition[0] = -1;
			}
			
			mCount++;
			
			// Stops spawning once every start slot is used, so surviving characters beyond the
			// slot count are not spawned.
			if(mCount >= mStagePosData[mNowStage].mStartData.Length){
				break;
			}
		}
		
		// Standard cup: one flag goes at every fixed position of the stage; the shuffle, reusing
		// the same rnd, only changes the order in which they are instantiated.
		if(Singleton<Game>.Instance.SelectCupType == Mission.CupType.Standard){
			//デフォルトのフラグの生成位置の配列に格納されている配列の要素数を格納しておく
			int[] mFlagRandomData = new int[mStagePosData[mNowStage].mFlagPosData.Length];
			
			//フラグの生成位置の座標を格納している要素数を格納しておく
			for(int i = 0; i < mStagePosData[mNowStage].mFlagPosData.Length; i++){
				mFlagRandomData[i] = i;
		    }
		    
		    //フラグの生成位置の座標を格納している配列をシャッフルする(フィッシャー・イェイツのシャッフル)
		    n = mFlagRandomData.Length;
		    while(n > 1)
		    {
		        n--;
		        int k = rnd.Next(n + 1);
		        int tmpInt = mFlagRandomData[k];
		        mFlagRandomData[k] = mFlagRandomData[n];
		        mFlagRandomData[n] = tmpInt;
		    }
			
		    //フラグオブジェクトを生成
			for(int i = 0; i < mStagePosData[mNowStage].mFlagPosData.Length; i++){
				Instantiate(mFlagModel,mStagePosData[mNowStage].mFlagPosData[mFlagRandomData[i]],Quaternion.identity);
		    }
		}else if(Singleton<Game>.Instance.SelectCupType == Mission.CupType.FlagHunt){
		    // FlagHunt picks in two rounds: first a set of distinct candidate points from the
		    // shared pool into tmpRandomData, then a subset of those candidates that actually
		    // receive flags.
		    int[] tmpRandomData = new int[mFlagPointData.mSetCandidateNum[mNowStage]];

			int mFlagCount = 0;
			int j = 0;
			bool firstFlag = false;
			bool secondFlag = false;
			
			//フラグが置かれる座標を設定する
			while(true){
				if(mFlagCount == mFlagPointData.mSetCandidateNum[mNowStage]){
					break;
				}
				
				j = Random.Range(0,mFlagPointData.mFlagPointPos.Length);
				
				
				bool flag = false;
				for(int i = 0;i<mFlagCount;i++){
					if(tmpRandomData[i] == j){
						flag = true;
						break;
					}
				}
				
				if(flag){
					continue;
				}
				
				// On the last pick, a point of a kind not yet chosen is required: if no open point
				// has been taken, closed ones are rejected, and the reverse. Example with three
				// candidates: if the first two are both open, only a closed point can fill the
				// third.
				if(firstFlag == false 
				&& mFlagCount == mFlagPointData.mSetCandidateNum[mNowStage] - 1
				&& mFlagPointData.mFlagPointPos[j].openFlag == false){
					continue;
				}
				
				if(secondFlag == false  
				&& mFlagCount == mFlagPointData.mSetCandidateNum[mNowStage] - 1
				&& mFlagPointData.mFlagPointPos[j].openFlag == true){
					continue;
				}
				
				tmpRandomData[mFlagCount] = j;
				if(mFlagPointData.mFlagPointPos[j].openFlag){
					firstFlag = true;
				}else {
					secondFlag = true;
				}
				mFlagCount++;
			}
			
			//フラグが生成される候補地を設定しているのでそれを見てフラグを生成する
			int[] selectFlagNum = new int[mFlagPointData.mSetFlagPointNum[mNowStage]];
			
			// The second round reuses the counters; selectFlagNum stores indices into
			// tmpRandomData (0 to mSetCandidateNum - 1), not pool indices.
			mFlagCount = 0;
			j = 0;
			firstFlag = false;
			secondFlag = false;
			while(true){
				//ステージの状態からフラグの置かれる数を設定する
				//キャラ一人の場合はリストで回すと死ぬほど時間がかかるので乱数とループで実装する
				if(mFlagCount == mFlagPointData.mSetFlagPointNum[mNowStage]){
					break;
				}
				
				// j is a candidate slot, and a slot already chosen is redrawn by the linear scan
				// below.
				j = Random.Range(0,mFlagPointData.mSetCandidateNum[mNowStage]);
				
				bool flag = false;
				for(int i = 0;i<mFlagCount;i++){
					if(selectFlagNum[i] == j){
						flag = true;
						break;
					}
				}
				
				if(flag){
					continue;
				}
				
				//フラグ生成数が複数設定してある場合は両方とも表示してくれるフラグ設定がないと
				//表示されないフラグが生成されてしまうのでそれの対策
				if(mFlagPointData.mSetFlagPointNum[mNowStage] > 1){
					//フラグ生成数が一種類……出力する数全部openFlag設定がtrue/false
					//フラグ生成数が複数……最後に入れる値が確実に値が入っていて、nowCandidateが確実にオープンフラグが生成されるようになっているかの条件を借りては訊いてしまう。
					if(firstFlag == false 
					&& mFlagCount == mFlagPointData.mSetFlagPointNum[mNowStage] - 1 
					&& mFlagPointData.mFlagPointPos[tmpRandomData[j]].openFlag == false)
					{
						continue;
					}
					if(secondFlag == false 
					&& mFlagCount == mFlagPointData.mSetFlagPointNum[mNowStage] - 1
					&& mFlagPointData.mFlagPointPos[tmpRandomData[j]].openFlag == true){
						continue;
					}
				}
								
				// The both-kinds check above applies only when more than one flag is placed and
				// reads each candidate's openFlag through tmpRandomData; a single flag may land on
				// either kind.
				selectFlagNum[mFlagCount] = j;
				if(mFlagPointData.mFlagPointPos[tmpRandomData[j]].openFlag){
					firstFlag = true;
				}else {
					secondFlag = true;
				}

				mFlagCount++;
			}
						
			// FlagManager first receives the chosen slot indices in order, then the full candidate
			// list with each openFlag, so flag i sits at candidate selectFlagNum[i]. Example:
			// tmpRandomData {7,2,5} with selectFlagNum {2,0} places flags at pool points 5 and 7.
			Singleton<FlagManager>.Instance.InitializeSelectFlagNum(mFlagPointData.mSetFlagPointNum[mNowStage]);
			for(int i = 0;i<mFlagPointData.mSetFlagPointNum[mNowStage];i++){
				Instantiate(mFlagModel,mFlagPointData.mFlagPointPos[tmpRandomData[selectFlagNum[i]]].pos,Quaternion.identity);
				Singleton<FlagManager>.Instance.SetSelectFlagNum(i,selectFlagNum[i]);
			}
			//フラグを生成できる候補地の数
			Singleton<FlagManager>.Instance.InitializeCandidate(mFlagPointData.mSetCandidateNum[mNowStage]);
			Singleton<FlagManager>.Instance.InitializeFlagOpenFlg(mFlagPointData.mSetCandidateNum[mNowStage]);
			for(int i = 0;i<mFlagPointData.mSetCandidateNum[mNowStage];i++){
				Singleton<FlagManager>.Instance.SetCandidatePos(i ,mFlagPointData.mFlagPointPos[tmpRandomData[i]].pos);
				Singleton<FlagManager>.Instance.SetFlagOpenFlg(i ,mFlagPointData.mFlagPointPos[tmpRandomData[i]].openFlag);
			}
		}

	}
	
	// Use this for initialization
	void Start () {
		Singleton<Fade>.Instance.FadeIn(Singleton<Fade>.Instance.DefaultFadeTime,gameObject,"CompleteFadeIn");
		
		// The main GUI and both dash buttons stay disabled while the demo plays.
		Singleton<BeachGameGUIManager>.Instance.SetMainGUIActive(false);
		Singleton<BeachGameGUIManager>.Instance.SetDushButtonState(0,false);
		Singleton<BeachGameGUIManager>.Instance.SetDushButtonState(1,false);
		//デモの最初に入る
		if(!Singleton<Game>.Instance.StageDemoFlg){
			Singleton<Game>.Instance.StageDemoFlg = true;
			mGameDemoCamera.CameraDemoStart(GameDemoCamera.DemoType.StageDemo);
		}else{
			mGameDemoCamera.CameraDemoStart(GameDemoCamera.DemoType.GameStart);
		}
	}
	
	/// <summary>
	/// Polled each frame, it counts flags whose CatchFlag is false. When none remain and the player
	/// holds no flag, the stage is lost; NotGet, reset in Awake, makes the failure coroutine start
	/// only once.
	/// </summary>
	void Update(){
		int rCountFlag = 0;
		for(int i = 0; i < Singleton<FlagManager>.Instance.FlagNowNum; i++){
			if(!Singleton<FlagManager>.Instance.GetFlagData(i).CatchFlag){
				rCountFlag++;
			}
		}
		
		if(rCountFlag == 0 && !Singleton<CharacterModelManager>.Instance.GetCharaData(0).FlagCatchSuccess){
			if(!Singleton<Game>.Instance.NotGet){
				Singleton<Game>.Instance.NotGet = true;
				StartCoroutine("StartResultFailedWait");
			}
		}
	}
	
	/// <summary>
	/// Waits one second before the failure production, then switches the player to the result
	/// camera, marks the state as Result and zeroes AcceleRight.
	/// </summary>
	IEnumerator StartResultFailedWait(){
		yield return new WaitForSeconds(1.0f);
		Singleton<GameProductionManager>.Instance.StageFailedStart();
		Singleton<CharacterModelManager>.Instance.GetCharaData(0).SetPointMatchResultCamera();
		mNowGameState = GameState.Result;
		Singleton<BeachGameGUIManager>.Instance.AcceleRight = 0.0f;
	}
	
	
	/// <summary>
	/// Only under PointMatch, every character with FlagCatchSuccess gains one point, indexed by
	/// character number. For the player, the stage's IsClearFlagNum is raised to the new total when
	/// it is not above it: a record of 2 with 3 points stores 3, while a record of 4 with 3 points
	/// stays 4.
	/// </summary>
	public void PointAdd(){
		if(Singleton<Game>.Instance.SelectCourseRule == Mission.CourseRule.PointMatch){
			for(int i = 0; i < Singleton<CharacterModelManager>.Instance.CharaNowNum; i++){
				if(Singleton<CharacterModelManager>.Instance.GetCharaData(i).FlagCatchSuccess){
					Singleton<Game>.Instance.TournamentCharaPoint[i]++;
					
					//プレイヤーの点数上昇に合わせて、クリアしている得点を上げておく
		            if(i==0){
		                if(Singleton<Game>.Instance.SelectCupType == Mission.CupType.Standard){
										if(Singleton<Game>.Instance.StageInfoDataStandard[Singleton<Game>.Instance.StageNo].IsClearFlagNum <= Singleton<Game>.Instance.TournamentCharaPoint[i]){
		                        Singleton<Game>.Instance.StageInfoDataStandard[Singleton<Game>.Instance.StageNo].IsClearFlagNum = Singleton<Game>.Instance.TournamentCharaPoint[i];
		                    }
										}else if(Singleton<Game>.Instance.StageInfoDataFlagHunt[Singleton<Game>.Instance.StageNo].IsClearFlagNum <= Singleton<Game>.Instance.TournamentCharaPoint[i]){
		                        Singleton<Game>.Instance.StageInfoDataFlagHunt[Singleton<Game>.Instance.StageNo].IsClearFlagNum = Singleton<Game>.Instance.TournamentCharaPoint[i];
		                }
		            }
				}
			}
		}
	}
	
	/// <summary>
	/// Empty target for the fade-in callbacks passed by name from Start and ResultCompleteFadeOut.
	/// </summary>
	void CompleteFadeIn(){
	}

	/// <summary>
	/// Sets Result at once, while the outcome itself waits 1.5 s in ResultWait, started by name.
	/// </summary>
	public void SetResult(){
		mNowGameState = GameState.Result;
		StartCoroutine("ResultWait");
	}
	
	/// <summary>
	/// Game.UpdateStar runs before any points or progress change below. Both rules treat
	/// GameNowStageNum == StageNum - 1 as the final stage: with three stages, stages 0 and 1 show
	/// the result GUI, and stage 2 fades out to the clear sequence instead.
	/// </summary>
	IEnumerator ResultWait(){
		yield return new WaitForSeconds(1.5f);
		
		//現在の星獲得数の確認
		Singleton<Game>.Instance.UpdateStar();
		
		switch(Singleton<Game>.Instance.SelectCourseRule)
		{
		case Mission.CourseRule.Tournament:
			//今のステージ番号が決め打ちの要素数の番号だった場合はリザルトを表示しない
			if(Singleton<Game>.Instance.GameNowStageNum < Singleton<BeachGameBase>.Instance.StageNum - 1){
				//フラグを持っていないかを確認するために使う
				int rCountFlag = 0;
				
				//クリアしているステージ数を上昇させる
				if(Singleton<Game>.Instance.SelectCourseRule == Mission.CourseRule.Tournament){
					if(Singleton<Game>.Instance.SelectCupType == Mission.CupType.Standard){
						// Progress is stored as the number of stages cleared, GameNowStageNum + 1,
						// and is only raised: finishing stage 1 stores 2 unless the record is
						// already higher. The cup type picks the Standard or FlagHunt record.
						if(Singleton<Game>.Instance.StageInfoDataStandard[Singleton<Game>.Instance.StageNo].IsClearFlagNum <= Singleton<Game>.Instance.GameNowStageNum + 1){
	                 		Singleton<Game>.Instance.StageInfoDataStandard[Singleton<Game>.Instance.StageNo].IsClearFlagNum = Singleton<Game>.Instance.GameNowStageNum + 1;
						}
					
					}else if(Singleton<Game>.Instance.StageInfoDataFlagHunt[Singleton<Game>.Instance.StageNo].IsClearFlagNum <= Singleton<Game>.Instance.GameNowStageNum + 1){
                 		Singleton<Game>.Instance.StageInfoDataFlagHunt[Singleton<Game>.Instance.StageNo].IsClearFlagNum = Singleton<Game>.Instance.GameNowStageNum + 1;
					}
				}
				
				for(int i = 0; i < Singleton<FlagManager>.Instance.FlagNowNum; i++){
					if(!Singleton<FlagManager>.Instance.GetFlagData(i).CatchFlag){
						rCountFlag++;
					}
				}
				
				// Each uncaught flag goes to one opponent that holds no flag. If some such
				// opponent targets this flag, only the targeting opponents compete; otherwise all
				// of them do. The nearest by horizontal distance wins, with height ignored:
				// offsets (3,_,4) and (6,_,0) give 5 and 6, so the first wins. Marking the winner
				// keeps it from winning a second flag.
				if(rCountFlag > 0){
					for(int i = 0; i < Singleton<FlagManager>.Instance.FlagNowNum; i++){
						if(!Singleton<FlagManager>.Instance.GetFlagData(i).CatchFlag){
							bool mFlagTmpFlag = true;
							
							//同じフラグを別のキャラが持っていないかを確認する
							for(int j = 0; j < Singleton<CharacterModelManager>.Instance.CharaNowNum; j++){
								if(j==0){
									continue;
								}
								
								//持っている場合は探索はそこで抜け出して、次のフラグを探索する
								if(Singleton<CharacterModelManager>.Instance.GetCharaData(j).FlagCatchSuccess){
									continue;
								}
								
								//ゲット対象をしているキャラの数値とForで一致しているかを確認
								//一致していたら先にフラグをゲットしていると設定する
								if(Singleton<CharacterModelManager>.Instance.GetCharaData(j).TargetFlagNum != i){
									continue;
								}
								
								mFlagTmpFlag = false;
							}
							
							// Start value; any competing opponent closer than 10000 units replaces
							// it.
							float mFlagDistance = 10000.0f;
							int mNowCount = 0;
							//キャラで無いかを確認する
							for(int j = 0; j < Singleton<CharacterModelManager>.Instance.CharaNowNum; j++){
								if(j==0){
									continue;
								}
								
								//持っている場合は探索はそこで抜け出して、次のフラグを探索する
								if(Singleton<CharacterModelManager>.Instance.GetCharaData(j).FlagCatchSuccess){
									continue;
								}
								
								//フラグをまだ持っていないキャラだった場合の初期化が走っているか
								if(mFlagTmpFlag == false){
									//ゲット対象をしているキャラの数値とForで一致しているかを確認
									//一致していたら先にフラグをゲットしていると設定する
									if(Singleton<CharacterModelManager>.Instance.GetCharaData(j).TargetFlagNum != i){
										continue;
									}
								}
								
								Vector3 mFlagDistanceVec3 = Singleton<FlagManager>.Instance.GetFlagPos(i) - Singleton<CharacterModelManager>.Instance.GetCharaPos(j);
								float mTmpDistance = Mathf.Sqrt(mFlagDistanceVec3.x * mFlagDistanceVec3.x + mFlagDistanceVec3.z * mFlagDistanceVec3.z);
								if(mTmpDistance < mFlagDistance){
									mFlagDistance = mTmpDistance;
									mNowCount = j;
								}
							}
							Singleton<CharacterModelManager>.Instance.GetCharaData(mNowCount).FlagCatchSuccess = true;
						}
					}
				}

				//獲得できなかったキャラ情報を取り出し、同じキャラだったらフラグをfalseにする
				for(int j = 0; j < Singleton<CharacterModelManager>.Instance.CharaNowNum; j++){
					if(j==0){
						continue;
					}
					
					//持っている場合は探索はそこで抜け出して、次のフラグを探索する
					if(Singleton<CharacterModelManager>.Instance.GetCharaData(j).FlagCatchSuccess){
						continue;
					}
					
					for(int i = 0; i <Singleton<Game>.Instance.TournamentCharaType.Length; i++){
						//探索しているキャラクターの種類とクラスから取り出したキャラの種類名が一致するかを探索する
						if(Singleton<Game>.Instance.TournamentCharaType[i] != Singleton<CharacterModelManager>.Instance.GetCharaData(j).UseCharaType){
							continue;
						}
						//連戦を行っているテーブルをセット
						Singleton<Game>.Instance.TournamentCharaFlg[i] = false;
						break;
					}
				}
				
				Singleton<BeachGameGUIManager>.Instance.SetResultGUIActive(true);
			}else{
				//クリアしているステージ数を上昇させる
				if(Singleton<Game>.Instance.SelectCourseRule == Mission.CourseRule.Tournament){
					if(Singleton<Game>.Instance.SelectCupType == Mission.CupType.Standard){
						if(Singleton<Game>.Instance.StageInfoDataStandard[Singleton<Game>.Instance.StageNo].IsClearFlagNum <= Singleton<Game>.Instance.GameNowStageNum + 1){
                 		Singleton<Game>.Instance.StageInfoDataStandard[Singleton<Game>.Instance.StageNo].IsClearFlagNum = Singleton<Game>.Instance.GameNowStageNum + 1;
						}
					}else if(Singleton<Game>.Instance.StageInfoDataFlagHunt[Singleton<Game>.Instance.StageNo].IsClearFlagNum <= Singleton<Game>.Instance.GameNowStageNum + 1){
                 		Singleton<Game>.Instance.StageInfoDataFlagHunt[Singleton<Game>.Instance.StageNo].IsClearFlagNum = Singleton<Game>.Instance.GameNowStageNum + 1;
					}
				}
				
				// On the final stage no result GUI is shown; when the fade-out finishes, it calls
				// ResultCompleteFadeOut.
				Singleton<Fade>.Instance.FadeOutLose(0.5f,gameObject,"ResultCompleteFadeOut");
			}
		break;
		
		case Mission.CourseRule.PointMatch:
			//今のステージ番号が決め打ちの要素数の番号だった場合はリザルトを表示しない
			if(Singleton<Game>.Instance.GameNowStageNum < Singleton<BeachGameBase>.Instance.StageNum - 1){
				//フラグを持っていないかを確認するために使う
				int rCountFlag = 0;
				
				for(int i = 0; i < Singleton<FlagManager>.Instance.FlagNowNum; i++){
					if(!Singleton<FlagManager>.Instance.GetFlagData(i).CatchFlag){
						rCountFlag++;
					}
				}
				
				// PointMatch uses the same handout of leftover flags, then adds points as PointAdd
				// does; TournamentCharaFlg is left unchanged here, so nobody is eliminated.
				if(rCountFlag > 0){
					for(int i = 0; i < Singleton<FlagManager>.Instance.FlagNowNum; i++){
						if(!Singleton<FlagManager>.Instance.GetFlagData(i).CatchFlag){
							bool mFlagTmpFlag = true;
							
							//同じフラグを別のキャラが持っていないかを確認する
							for(int j = 0; j < Singleton<CharacterModelManager>.Instance.CharaNowNum; j++){
								if(j==0){
									continue;
								}
								
								//持っている場合は探索はそこで抜け出して、次のフラグを探索する
								if(Singleton<CharacterModelManager>.Instance.GetCharaData(j).FlagCatchSuccess){
									continue;
								}
								
								//ゲット対象をしているキャラの数値とForで一致しているかを確認
								//一致していたら先にフラグをゲットしていると設定する
								if(Singleton<CharacterModelManager>.Instance.GetCharaData(j).TargetFlagNum != i){
									continue;
								}
								
								mFlagTmpFlag = false;
							}
							
							float mFlagDistance = 10000.0f;
							int mNowCount = 0;
							//キャラで無いかを確認する
							for(int j = 0; j < Singleton<CharacterModelManager>.Instance.CharaNowNum; j++){
								if(j==0){
									continue;
								}
								
								//持っている場合は探索はそこで抜け出して、次のフラグを探索する
								if(Singleton<CharacterModelManager>.Instance.GetCharaData(j).FlagCatchSuccess){
									continue;
								}
								
								//フラグをまだ持っていないキャラだった場合の初期化が走っているか
								if(mFlagTmpFlag == false){
									//ゲット対象をしているキャラの数値とForで一致しているかを確認
									//一致していたら先にフラグをゲットしていると設定する
									if(Singleton<CharacterModelManager>.Instance.GetCharaData(j).TargetFlagNum != i){
										continue;
									}
								}
								
								Vector3 mFlagDistanceVec3 = Singleton<FlagManager>.Instance.GetFlagPos(i) - Singleton<CharacterModelManager>.Instance.GetCharaPos(j);
								float mTmpDistance = Mathf.Sqrt(mFlagDistanceVec3.x * mFlagDistanceVec3.x + mFlagDistanceVec3.z * mFlagDistanceVec3.z);
								if(mTmpDistance < mFlagDistance){
									mFlagDistance = mTmpDistance;
									mNowCount = j;
								}
							}
							Singleton<CharacterModelManager>.Instance.GetCharaData(mNowCount).FlagCatchSuccess = true;
						}
					}
				}
				
				for(int i = 0; i < Singleton<CharacterModelManager>.Instance.CharaNowNum; i++){
					if(Singleton<CharacterModelManager>.Instance.GetCharaData(i).FlagCatchSuccess){
						Singleton<Game>.Instance.TournamentCharaPoint[i]++;
					
						//プレイヤーの点数上昇に合わせて、クリアしている得点を上げておく
			            if(i==0){
			                if(Singleton<Game>.Instance.SelectCupType == Mission.CupType.Standard){
								if(Singleton<Game>.Instance.StageInfoDataStandard[Singleton<Game>.Instance.StageNo].IsClearFlagNum <= Singleton<Game>.Instance.TournamentCharaPoint[i]){
			                        Singleton<Game>.Instance.StageInfoDataStandard[Singleton<Game>.Instance.StageNo].IsClearFlagNum = Singleton<Game>.Instance.TournamentCharaPoint[i];
			                    }
								}else if(Singleton<Game>.Instance.StageInfoDataFlagHunt[Singleton<Game>.Instance.StageNo].IsClearFlagNum <= Singleton<Game>.Instance.TournamentCharaPoint[i]){
			                        Singleton<Game>.Instance.StageInfoDataFlagHunt[Singleton<Game>.Instance.StageNo].IsClearFlagNum = Singleton<Game>.Instance.TournamentCharaPoint[i];
			                }
			            }
					}
				}
				
				Singleton<BeachGameGUIManager>.Instance.SetResultGUIActive(true);
			}else{
				// On the final PointMatch stage, no handout and no points happen before the
				// fade-out.
				Singleton<Fade>.Instance.FadeOutLose(0.5f,gameObject,"ResultCompleteFadeOut");
			}
		break;
		}
	}
	//デバッグ用のクリアボタン
	public void OnGUI(){
		//デバッグ時のみ有効にする
		if(Debug.isDebugBuild){
			// Scales a 960×540 layout to the screen: at 1920×1080, w and h are 2, so the button is
			// drawn at 1120,240 with size 256×128.
			float w = Screen.width / 960.0f;
			float h = Screen.height / 540.0f;
			if(GUI.Button(new Rect(560.0f * w, 120.0f * h, 128.0f * w, 64.0f * h), "Clear")) {
				Singleton<CharacterModelManager>.Instance.GetCharaData(0).DebugClear();
				Debug.Log("Clearが呼ばれました");
			}
      	}
	}
	
	/// <summary>
	/// Callback from the final-stage fade-out: it starts the player's result and the stage-clear
	/// production, then runs a 0.3 s fade-in that again calls the empty CompleteFadeIn.
	/// </summary>
	void ResultCompleteFadeOut() {
		//フェードアウト演出の終了をキャラに受け渡し
		Singleton<CharacterModelManager>.Instance.GetCharaData(0).StartResult(true);
		//演出を管理しているクラスにリザルトの演出のスタートを受け渡し
		Singleton<GameProductionManager>.Instance.StageClearStart();
		Singleton<Fade>.Instance.FadeIn(0.3f,gameObject,"CompleteFadeIn","JIN_Win");
	}
	
	//カメラの受け渡し用
	public void RegisterGameDemoCamera(GameDemoCamera gameDemoCamera)
	{
		// The camera is hidden when it is registered; Start later starts its demo.
		mGameDemoCamera = gameDemoCamera;
		mGameDemoCamera.SetActive(false);
	}
}
