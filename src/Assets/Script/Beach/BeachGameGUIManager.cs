/*
 * Drives the beach race's on-screen controls and result screens for the character at index 0. Each
 * frame, Update first calls GyroUpdate, which turns tilt or the analog control into steering,
 * decays the left and right run values and passes acceleRight to the character manager's Run. It
 * then calls ButtonUpdate to re-skin the jump button and FlagMapUpdate to move the map markers,
 * and finally reads the arrow keys. Touch buttons wired in Start feed the same left/right state,
 * and one-second coroutines mark a side as recently pressed so its value does not decay. The
 * result, retire, pause, tutorial and false-start methods toggle named child objects and hand
 * scene loads and progress to the shared Game singleton.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// ビーチゲームGUIマネージャークラス
/// GUIを管理する
/// </summary>
public class BeachGameGUIManager : Singleton<BeachGameGUIManager>
{
	/// <summary>
	/// ジャンプボタン
	/// </summary>
	[SerializeField]
	private tk2dButton JumpButton;
	/// <summary>
	/// Jump button for analog mode. Both this and JumpButton call the same left-side handlers, but
	/// ButtonUpdate only re-skins the one that matches analogFlag.
	/// </summary>
	[SerializeField]
	private tk2dButton JumpButton_Analog;
	/// <summary>
	/// 走りボタン
	/// </summary>
	[SerializeField]
	private tk2dButton RunButton;
	
	/// <summary>
	/// コース外表示スプライト
	/// </summary>
	[SerializeField]
	private tk2dSprite courseOutSprite;
	
	/// <summary>
	/// スキップボタン
	/// </summary>
	[SerializeField]
	private tk2dButton skipButton;
	
	/// <summary>
	/// 観客カメラ視点へのカメラ制御クラス
	/// </summary>
	[SerializeField]
	private GameDemoCamera demoCamera;
	/// <summary>
	/// メインGUI
	/// </summary>
	[SerializeField]
	private GameObject mainGUI;
	/// <summary>
	/// ポーズ中GUI
	/// </summary>
	[SerializeField]
	private GameObject pauseGUI;
	/// <summary>
	/// リザルトGUI
	/// </summary>
	[SerializeField]
	private GameObject resultGUI;

	/// <summary>
	/// 傾きの調整値
	/// </summary>
	[SerializeField]
	private float dushAngle = 5.0f;

	/// <summary>
	/// 走る速さのデフォルト値
	/// </summary>
	[SerializeField]
	private float acceleDefault = 0.15f;

	/// <summary>
	/// 走る速さの減速量のデフォルト値
	/// </summary>
	[SerializeField]
	private float speedDownDefault = 0.3f;

	/// <summary>
	/// 走るアニメーションをスピードを速くするまでの待ち時間
	/// </summary>
	private const float waitSpeed = 0.2f;
	
	/// <summary>
	/// 開始時の加速度
	/// </summary>
	[SerializeField]
	private float playerStartSpeed = 0.5f;
	/// <summary>
	/// スタート時のゲージ
	/// </summary>
	private const float startCoefficient = 0.2f;

	/// <summary>
	/// Its WidthPercentage drives analog steering in AnalogAngleMath, and its HighPercentage
	/// triggers running in WalkUpdate. StartDash shows its object and CloseTutorialWindow hides it.
	/// </summary>
	[SerializeField]
	public ControlManager controlManager;

	/// <summary>
	/// 角度の制限
	/// </summary>
	[SerializeField]
	private float[] accelerationAngle = new float[2];

	/// <summary>
	/// 角度の係数
	/// </summary>
	[SerializeField]
	private float angleCoefficient = 1.0f;
	
	/// <summary>
	/// コントローラー（タッチ）かアクセレのチェック
	/// </summary>
	[SerializeField]
	public bool analogFlag = false;
	
	/// <summary>
	/// チュートリアル用GUI
	/// </summary>
	[SerializeField]
	private GameObject[] tutorialGUI;

	/// <summary>
	/// 左ボタンのタッチが押されているフラグ
	/// </summary>
	private bool touchLeft;
	/// <summary>
	/// 右ボタンのタッチが押されているフラグ
	/// </summary>
	private bool touchRight;

	/// <summary>
	/// 左ボタンを押して走る速さの係数
	/// </summary>
	private float acceleLeft;
	/// <summary>
	/// 右ボタンを押して走る速さの係数
	/// </summary>
	private float acceleRight;

	/// <summary>
	/// 左側のボタンの押した回数
	/// </summary>
	private int countLeft;
	/// <summary>
	/// 右側のボタンの押した回数
	/// </summary>
	private int countRight;

	/// <summary>
	/// 左のボタンを連打したかのフラグ
	/// </summary>
	private bool notDownLeft;
	/// <summary>
	/// 右のボタンを連打したかのフラグ
	/// </summary>
	private bool notDownRight;
	
	/// <summary>
	/// マルチボタンチェックを行っているかのフラグ
	/// </summary>
	private bool multiTouchCehek;
	
	/// <summary>
	/// コース外を表示しているか
	/// </summary>
	private bool courseOutActiveFlg;

	/// <summary>
	/// ビーチキャラクターマネージャークラス
	/// GUIに表示する
	/// </summary>
	private CharacterModelManager charaManager;
	
	/// <summary>
	/// Set by a right-button touch and cleared in GyroUpdate once acceleRight is at or below
	/// waitSpeed. While it is false, analog input in WalkUpdate sets acceleRight back to waitSpeed
	/// instead of leaving it higher.
	/// </summary>
	private bool touchRun;

	/// <summary>
	/// Sampled from the device in every GyroUpdate that is not skipped for a false start; only
	/// acceleration.y is carried forward, into oldAcceleration.
	/// </summary>
	private Vector3 acceleration;
	private Quaternion gyro;
	
	
	/// <summary>
	/// Its font size follows screen height through integer division by 22, so a 1080-pixel screen
	/// gives 49.
	/// </summary>
	private GUIStyle labelStyle;
	
	/// <summary>
	/// Accelerometer y stored by the last GyroUpdate that ran outside the result state.
	/// </summary>
	private float oldAcceleration;

	/// <summary>
	/// Mission data for the selected cup and stage, loaded in Start. FlagMapUpdate reads mapType
	/// and OpenCharaOpenWindow reads openChara, so both depend on Start having loaded it.
	/// </summary>
	private MissionExcelData mData;
	
	/// <summary>
	/// 起動時の初期化処理
	/// <para> -- フラグの初期化 </para>
	/// </summary>
	void Awake ()
	{
		// Both sides start with no touch, a zero run value, a zero press count and no recent-press
		// window, so each scene load begins from a standstill.
		touchLeft = touchRight = false;
		acceleLeft = acceleRight = 0.0f;
		countLeft = countRight = 0;
		notDownLeft = notDownRight = false;
		multiTouchCehek = false;
		// The main and result GUIs start hidden. CloseTutorialWindow later shows the main GUI and
		// SetResultGUIActive shows the result.
		mainGUI.SetActive(false);
		resultGUI.SetActive(false);
		
		// Multitouch lets both side buttons be held at once, which the two-button check in
		// ButtonUpdate needs.
		Input.multiTouchEnabled = true;
	}
	
	/// <summary>
	/// 開始時の処理
	/// <para>-- イベント追加 </para>
	/// <para>-- publicメンバの参照取得 </para>
	/// </summary>
	void Start ()
	{
		// Both jump buttons share the left handlers, while the run button drives the right side.
		// The release handlers clear the touch flags that ButtonUpdate reads for a two-button
		// press.
		JumpButton.ButtonDownEvent += DushButtonTouchBeginLeft;
		JumpButton_Analog.ButtonDownEvent += DushButtonTouchBeginLeft;
		RunButton.ButtonDownEvent += DushButtonTouchBeginRight;

		JumpButton.ButtonUpEvent += DushButtonTouchEndedLeft;
		JumpButton_Analog.ButtonUpEvent += DushButtonTouchEndedLeft;
		RunButton.ButtonUpEvent += DushButtonTouchEndedRight;


		// Update, the button handlers and the coroutines all dereference this cached manager, so
		// they rely on Start having run first.
		charaManager = Singleton<CharacterModelManager>.Instance;
		
		labelStyle = new GUIStyle();
		labelStyle.fontSize = Screen.height/22;
		labelStyle.normal.textColor = Color.white;

		// The resource path is the cup type name followed by a two-digit stage number; for
		// example, stage 3 gives the suffix "03".
		mData = Resources.Load<MissionExcelData>("Data/Mission/" + Singleton<Game>.Instance.SelectCupType + Singleton<Game>.Instance.StageNo.ToString("D2"));
		// For flag hunt, the map background sprite is picked by map type as "map_" plus two
		// digits.
		if(Singleton<Game> .Instance.SelectCupType == Mission.CupType.FlagHunt)
		{
			GameObject map = mainGUI.transform.Find("FlagMap").gameObject;
			tk2dSprite mapSprite =( (tk2dSprite)map.GetComponent("tk2dSprite") );
			mapSprite.spriteId = mapSprite.GetSpriteIdByName("map_" + ((int)mData.mapType).ToString ("D2"));
		}
		// During a stage demo the tutorial object is hidden at once; the next call still sets its
		// description sprite.
		if(Singleton<Game>.Instance.StageDemoFlg)
		{
			gameObject.transform.Find ("Tutorial").gameObject.SetActive(false);
		}
		OpenTutorialWindow2();
	}

	void CompleteFadeIn()
	{
	}
	
	/// <summary>
	/// 更新処理
	/// </summary>
	void Update()
	{
		// Steering, run decay, button skins and the map are updated before keyboard input is read.
		// A value a key changes this frame therefore reaches Run only in the next frame's
		// GyroUpdate.
		GyroUpdate();
		
		ButtonUpdate();
		
		FlagMapUpdate ();
		// During the ready window, a left arrow press counts as a false start; outside main play
		// it is ignored.
		if (Input.GetKeyDown("left"))
		{
			if(Singleton<GameProductionManager>.Instance.ReadyTimeFlg)
			{
				Singleton<GameProductionManager>.Instance.FlyingStart();
				SetMainGUIActive(false);
				// After two seconds, FlyingWait counts the false start and then opens either the
				// retry window or the losing path.
				StartCoroutine("FlyingWait");
				return;
			}else if(Singleton<BeachGameBase>.Instance.NowGameState != BeachGameBase.GameState.GameMain)
			{
				return;
			}
			// From standby, the first press starts the dash and seeds both run values with
			// playerStartSpeed. During the start dash, each further press raises the animator
			// speed by 0.1.
			if (charaManager.GetNowState(0) == Player2.PlayerState.Standby)
			{
				charaManager.ChangeState(0, Player2.PlayerState.StartDush);
				
				acceleLeft = acceleRight = playerStartSpeed;
			}
			else if (charaManager.GetNowState(0) == Player2.PlayerState.StartDush)
			{
				charaManager.AddAnimtorSpeed(0,0.1f);
			}
			else
			{
				// Stopping and restarting the one-second coroutine extends the window in which
				// this side's run value is exempt from decay in GyroUpdate.
				if(notDownLeft)
				{
					StopCoroutine("SetNotDownTimeLeft");
				}
				
				touchLeft = true;
				notDownLeft = true;
				StartCoroutine("SetNotDownTimeLeft");
				
				// Each left press tilts the character by -dushAngle and adds acceleDefault times
				// the character's rate, capped at 1. With the defaults and a rate of 1, seven
				// presses from 0 reach 1.05, which is clamped to 1.0.
				charaManager.AddAngle(0,-dushAngle);
				acceleLeft += acceleDefault * charaManager.GetCharaData(0).RunAcceleRate;
				
				if(acceleLeft >= 1.0f)
				{
					acceleLeft = 1.0f;
				}
				
				// Counts consecutive presses on this side, and a press on the other side resets
				// it; CountLeft exposes the value.
				countLeft++;
				countRight = 0;
			}
		}
		else if (Input.GetKeyUp("left"))
		{
			touchLeft = false;
		}
		
		
		// Same flow as the left arrow, but the press steers by +dushAngle and raises acceleRight,
		// which is the value GyroUpdate hands to Run.
		if (Input.GetKeyDown("right"))
		{
			if(Singleton<GameProductionManager>.Instance.ReadyTimeFlg)
			{
				Singleton<GameProductionManager>.Instance.FlyingStart();
				SetMainGUIActive(false);
				StartCoroutine("FlyingWait");
				return;
			}else if(Singleton<BeachGameBase>.Instance.NowGameState != BeachGameBase.GameState.GameMain)
			{
				return;
			}
			if (charaManager.GetNowState(0) == Player2.PlayerState.Standby)
			{
				charaManager.ChangeState(0, Player2.PlayerState.StartDush);
				
				acceleLeft = acceleRight = playerStartSpeed;
			}
			else if (charaManager.GetNowState(0) == Player2.PlayerState.StartDush)
			{
				charaManager.AddAnimtorSpeed(0, 0.1f);
			}
			else
			{
				if(notDownRight)
				{
					StopCoroutine("SetNotDownTimeRight");
				}
				
				touchRight = true;
				notDownRight = true;
				StartCoroutine("SetNotDownTimeRight");
				
				charaManager.AddAngle(0,dushAngle);
				acceleRight += acceleDefault * charaManager.GetCharaData(0).RunAcceleRate;
				
				if(acceleRight >= 1.0f)
				{
					acceleRight = 1.0f;
				}
				
				countRight++;
				countLeft = 0;
			}
		}
		else if (Input.GetKeyUp("right"))
		{
			touchRight = false;
		}

		// While space is held during a dash, the catch check runs on every frame.
		if(Input.GetKey(KeyCode.Space) && charaManager.GetNowState(0) == Player2.PlayerState.Dush)
		{
			charaManager.RunningCatchCheck(0);
		}
		
		// JumpStart is called on every frame the down arrow is held.
		if (Input.GetKey("down"))
		{
			charaManager.JumpStart(0);
		}
		
	}
	
	/// <summary>
	/// ジャイロ更新
	/// </summary>
	void GyroUpdate()
	{
		// While a false start is in progress, this whole step is skipped: no steering, no decay
		// and no Run call.
		if( Singleton<GameProductionManager>.Instance .FlyingFlg)
		{
			return;
		}
		// Analog run input is handled before the decay below, so a press this frame already keeps
		// notDownRight true.
		WalkUpdate();
		
		
		
		
		Input.gyro.enabled = true;
		gyro = Input.gyro.attitude;
		acceleration = Input.acceleration;
		
		
		
		// Steering applies only outside the result state, and only in character states whose enum
		// value is at or above Dush.
		if(Singleton<BeachGameBase>.Instance .NowGameState != BeachGameBase.GameState.Result)
		{
			if(((int)charaManager.GetCharaData(0).NowState) >= (int)Player2.PlayerState.Dush )
			{
				if(analogFlag == false)
				{
					// Tilt is gravity.x multiplied by 180/π; for example, 0.1 gives about 5.73. A
					// magnitude at or above accelerationAngle[0] and below accelerationAngle[1]
					// steers by rotAngle × angleCoefficient × deltaTime, and any other magnitude
					// steers by 0. In the editor, tilt steering is skipped entirely.
					float rotAngle = Input.gyro.gravity.x * 180.0f / Mathf.PI;
					if(!Application.isEditor){
						if(rotAngle >= accelerationAngle[0] ||rotAngle <= -accelerationAngle[0])
						{
							if(rotAngle < accelerationAngle[1] &&rotAngle> -accelerationAngle[1])
							{
								charaManager.AddAngle(0,rotAngle * angleCoefficient * Time.deltaTime);
							}
							else
							{
								charaManager.AddAngle(0,0);
							}
						}
						else
						{
							charaManager.AddAngle(0,0);
						}
					}
				}else
				{
					// Analog mode steers by AnalogAngleMath instead, and it also does so in the
					// editor.
					charaManager.AddAngle (0,AnalogAngleMath ()*angleCoefficient*Time.deltaTime);
				}
			}
			oldAcceleration = acceleration.y;
		}
		
		if(((int)charaManager.GetCharaData(0).NowState) >= (int)Player2.PlayerState.Dush )
		{
			// A side decays only when it has had no press in the last second. The loss is
			// speedDownDefault × rate per second, so with the defaults and a rate of 1, a value of
			// 1.0 reaches the floor of 0 after about 3.3 s.
			if(acceleLeft > 0.0f && notDownLeft == false)
			{
				acceleLeft -= speedDownDefault * charaManager.GetCharaData(0).RunSpeedDownRate * Time.deltaTime;
				
				if(acceleLeft <= 0)
				{
					acceleLeft = 0;
				}
			}
			if(acceleRight > 0.0f && notDownRight == false)
			{
				acceleRight -= speedDownDefault * charaManager.GetCharaData(0).RunSpeedDownRate * Time.deltaTime;
				if(acceleRight <= 0)
				{
					acceleRight = 0;
				}
			}
		}
		// Once the run value has fallen to waitSpeed or below, the touch-run state ends and
		// WalkUpdate may reset the value to waitSpeed again.
		if(acceleRight <= waitSpeed)
		{
			touchRun = false;
		}
		// acceleRight is the run value handed to the character each frame.
		charaManager.Run(0,acceleRight);
	}

	/// <summary>
	/// ボタン更新
	/// </summary>
	void ButtonUpdate()
	{
		// When both sides are touched, MultiButtonTouch is started once, guarded by
		// multiTouchCehek. Releasing either side stops it and clears the guard, so the next double
		// press can start it again.
		if(touchLeft && touchRight)
		{
			if(!multiTouchCehek)
			{
				StartCoroutine("MultiButtonTouch");
			}
		}
		else
		{
			if(multiTouchCehek)
			{
				multiTouchCehek = false;
				StopCoroutine("MultiButtonTouch");
			}
		}		
		
		
		// The sprite "button_jump00" is shown only while dashing with the jump-catch flag set;
		// every other case shows "button_jump". Only the button that matches analogFlag is
		// changed.
		if(charaManager.GetCharaData(0).NowState == Player2.PlayerState.Dush)
		{
		if(charaManager.GetCharaData(0).GetJumpCatchFlg())
			{
				if(analogFlag == true)
				{
					tk2dSprite jumpSprite = ((tk2dSprite)JumpButton_Analog.gameObject.GetComponent("tk2dSprite"));
					jumpSprite.spriteId = jumpSprite.GetSpriteIdByName("button_jump00");
				}else
				{
					tk2dSprite jumpSprite = ((tk2dSprite)JumpButton.gameObject.GetComponent("tk2dSprite"));
					jumpSprite.spriteId = jumpSprite.GetSpriteIdByName("button_jump00");
				}
			}
			else
			{
				if(analogFlag == true)
				{
					tk2dSprite jumpSprite = ((tk2dSprite)JumpButton_Analog.gameObject.GetComponent("tk2dSprite"));
					jumpSprite.spriteId = jumpSprite.GetSpriteIdByName("button_jump");
				}else
				{
						tk2dSprite jumpSprite = ((tk2dSprite)JumpButton.gameObject.GetComponent("tk2dSprite"));
						jumpSprite.spriteId = jumpSprite.GetSpriteIdByName("button_jump");
				}
				}
	}
		else
		{
			if(analogFlag == true)
			{
				tk2dSprite jumpSprite = ((tk2dSprite)JumpButton_Analog.gameObject.GetComponent("tk2dSprite"));
				jumpSprite.spriteId = jumpSprite.GetSpriteIdByName("button_jump");
			}else
			{
				tk2dSprite jumpSprite = ((tk2dSprite)JumpButton.gameObject.GetComponent("tk2dSprite"));
				jumpSprite.spriteId = jumpSprite.GetSpriteIdByName("button_jump");
			}
		}
	}
	
	/// <summary>
	/// 旗GUI（マップのGUI）
	/// </summary>
	void FlagMapUpdate()
	{
		// In the Standard cup the map is skipped; every other cup type needs a FlagMap child under
		// the main GUI.
		if(Singleton<Game>.Instance .SelectCupType == Mission.CupType.Standard)
		{
			return;
		}

		GameObject flagmap = mainGUI.transform.Find("FlagMap").gameObject;
		
		GameObject FlagMapPlayer = flagmap.transform.Find("Player").gameObject;
		Vector3 pos = Singleton<CharacterModelManager> .Instance .GetCharaData (0).transform.localPosition;


		// On map type 00, world x is shifted by -15 and z by -35 before scaling, and the same
		// shift is applied to the flags.
		if(mData.mapType == Mission.MapTypeNum.MapType00)
		{
				pos.x -= 15;
				pos.z -= 35;
		}

		// World to map: map x = -z × ratio × widthRate and map y = x × ratio × heightRate. The
		// ratio is 1.36, or 1.088 on map type 03, so z = 10 with widthRate 1 gives map x = -13.6.
		Vector3 playerPos = new Vector3 (0,0,0);
		float ratio = 1.36f;
		if(mData.mapType == Mission.MapTypeNum.MapType03)
				{
					ratio /= 1.25f;
				}

				// Each rate is the tk2d target resolution over the native resolution; for example,
				// a target width of 1920 over a native width of 960 gives 2.
				GameObject tk2dCamObj = GameObject.Find("GUICamera");
				tk2dCamera viewCamera = tk2dCamObj.GetComponent<tk2dCamera>();
				float widthRate = viewCamera.TargetResolution.x / viewCamera.NativeResolution.x;
				float heightRate = viewCamera.TargetResolution.y / viewCamera.NativeResolution.y;
		playerPos.x= -pos.z*ratio*widthRate;
				playerPos.y= pos.x*ratio*heightRate;
				playerPos.z = FlagMapPlayer.transform.localPosition.z;
				FlagMapPlayer.transform.localPosition = playerPos;
				
				// The marker is rotated about z by 90 minus the player's angle.
				FlagMapPlayer.transform.rotation = Quaternion.Euler(0,0,-Singleton<CharacterModelManager>.Instance .GetCharaData(0).GetPlayerAngle() + 90);
		// Flags 0 to FlagNowNum-1 need children named "Flag00", "Flag01" and so on. Caught flags
		// are hidden, and each marker uses the same world-to-map mapping as the player.
		for(int flag = 0;flag < Singleton<FlagManager>.Instance .FlagNowNum;flag++)
		{
			GameObject FlagMapFlag = flagmap.transform.Find("Flag"+ flag.ToString ("D2")).gameObject;
			if(!Singleton<FlagManager>.Instance .GetCatchFlag(flag))
			{
				FlagMapFlag.SetActive(true);
			}else
			{
				FlagMapFlag.SetActive(false);
			}
			Vector3 posFlag = Singleton<FlagManager>.Instance .GetFlagPos(flag);
			
			if(mData.mapType == Mission.MapTypeNum.MapType00)
			{
				posFlag.x -= 15;
				posFlag.z -= 35;
			}
			
			playerPos = new Vector3 (0,0,0);
			
			playerPos.x= -posFlag.z*ratio*widthRate;
			playerPos.y= posFlag.x*ratio*heightRate;
			playerPos.z = FlagMapFlag.transform.localPosition.z;
			FlagMapFlag.transform.localPosition = playerPos;
		}
		
}
	/// <summary>
	/// Debug builds only: a restart button laid out on a 960×540 grid and scaled to the screen. On
	/// 1920×1080 it sits at x 1120, y 16, with a size of 256×128.
	/// </summary>
	void OnGUI(){
		float width = Screen.width/960.0f;
		float height = Screen.height/540.0f;
		if(Debug.isDebugBuild)
		{
			if( GUI.Button( new Rect( 560*width,8 * height,128*width,64 *height ),"ReStart" ) )
			{
				Restart();
				
				Debug.Log("Restartが呼ばれました");
			}
		}
	}

	/// <summary>
	/// メインGUIの表示状態を設定します。
	/// </summary>
	/// <param name='active'>
	/// Active.
	/// </param>
	public void SetMainGUIActive(bool active)
	{
		mainGUI.SetActive(active);
	}

	/// <summary>
	/// メインGUIの表示オブジェクトの表示状態を設定します。
	/// </summary>
	/// <param name='sprite'>
	/// 表示.
	/// </param>
	/// <param name='active'>
	/// Active.
	/// </param>
	public void SetMainGUISpriteActive(string sprite, bool active)
	{
		// The sprite argument is the name of a child directly under mainGUI.
		GameObject childObj = mainGUI.transform.Find (sprite).gameObject;
		childObj.SetActive(active);
	}
	
	public void StartSpriteAnimStart()
	{
		
	}
	/// <summary>
	/// Cycles StartSprite through frames 00, 01 and 02, holding them for 0.7 s, 0.5 s and 0.5 s. It
	/// stops at any check that finds the object inactive.
	/// </summary>
	IEnumerator StartSpriteAnim()
	{
		GameObject childObj = mainGUI.transform.Find ("StartSprite").gameObject;
		tk2dSprite sprite =( (tk2dSprite)childObj.GetComponent("tk2dSprite") );
		sprite.spriteId = sprite.GetSpriteIdByName("sousa_okiagari_00");
		while(true)
		{
			yield return new WaitForSeconds (0.7f);
			if(!childObj.activeSelf)
			{
				break;
			}
			sprite.spriteId = sprite.GetSpriteIdByName("sousa_okiagari_01");
			yield return new WaitForSeconds(0.5f);

			if(!childObj.activeSelf)
			{
				break;
			}
			sprite.spriteId = sprite.GetSpriteIdByName("sousa_okiagari_02");

			yield return new WaitForSeconds(0.5f);

			if(!childObj.activeSelf)
			{
				break;
			}
			sprite.spriteId = sprite.GetSpriteIdByName("sousa_okiagari_00");
		}

	}
	
	/// <summary>
	/// スタート時の走り開始
	/// </summary>
	void StartDash()
	{
		// Acts only from standby, once the ready animation has begun and while no false start is
		// being handled.
		if(charaManager.GetNowState(0) == Player2.PlayerState.Standby &&
		   Singleton<GameProductionManager>.Instance .ReadyAnimStart&&
		   !Singleton<GameProductionManager>.Instance .FlyingFlg)
		{

			// Inside the ready window this counts as a false start: the GUI is hidden, FlyingWait
			// starts and the character still moves to StartDush.
			if( Singleton <GameProductionManager>.Instance.ReadyTimeFlg)
			{
				Singleton<GameProductionManager>.Instance.FlyingStart();
				SetMainGUIActive(false);
				StartCoroutine("FlyingWait");
				charaManager.ChangeState(0, Player2.PlayerState.StartDush);
				return;
			}
			// On a valid start, the start prompt gives way to the run controls. The operation hint
			// is shown only in non-analog mode, and both run values are seeded.
			SetMainGUISpriteActive("StartSprite",false);
			SetMainGUISpriteActive("RunButton",true);
			controlManager.gameObject.SetActive(true);
			if(analogFlag)
			{
				SetMainGUISpriteActive("OperationSprite",false);
			}else
			{
				SetMainGUISpriteActive("OperationSprite",true);
			}
			charaManager.ChangeState(0, Player2.PlayerState.StartDush);
			
			acceleLeft = acceleRight = playerStartSpeed;
		}
	}
	
	public void SetDushButtonState(int button, bool state)
	{

	}
	
	/// <summary>
	/// Maps the control's horizontal percentage to a steering amount whose limit shrinks with
	/// speed: speedRate = clamp(acceleRight - 0.2, 0, 1) and limit = 50 - 25 × speedRate. For
	/// example, acceleRight 0.7 gives a limit of 37.5, so a width of -0.4 returns -15. Lerp clamps
	/// its t argument, so widths beyond ±1 give the full limit.
	/// </summary>
	float AnalogAngleMath(){
		float width = controlManager.WidthPercentage();
		float speedRate = Mathf.Clamp (acceleRight-startCoefficient,0,1);
		float minusValue =Mathf.Lerp (0,25,speedRate);
		if(width <0){
			width *=-1;
			return Mathf.Lerp (0,-50+minusValue,width);
		}
		else{
			return Mathf.Lerp (0,50 - minusValue,width);
		}
	}
	/// <summary>
	/// 走りの処理
	/// </summary>
	void WalkUpdate()
	{

		// Any positive vertical percentage counts as a right-side press on every frame, refreshing
		// the decay window and the counts. Unless a touch run is active, acceleRight is set to
		// waitSpeed (0.2) rather than raised.
		float decideWalkPower = controlManager.HighPercentage();
		if(decideWalkPower > 0)
		{
			if(notDownRight)
			{
				StopCoroutine("SetNotDownTimeRight");
			}
			touchRight = true;
			notDownRight = true;
			StartCoroutine("SetNotDownTimeRight");
			
			if(!touchRun)
			{
				acceleRight = waitSpeed;
			}
			
			countRight++;
			countLeft = 0;
		}
	}

	/// <summary>
	/// リザルト表示中かの設定
	/// </summary>
	/// <param name='active'>
	/// リザルト表示中かの設定
	/// </param>
	public void SetResultGUIActive(bool active)
	{
		// Tournament: the standings window is hidden, and ExitResult replaces NextStage and Retire
		// after the last stage (index ≥ StageNum-1, so index 2 when StageNum is 3), after two
		// false starts, or when NotGet is set. PointMatch: the same exit applies after two false
		// starts or when StageEndFlg is set; otherwise the standings window opens.
		resultGUI.SetActive(active);
		if(active)
		{
			if(Singleton<Game>.Instance .SelectCourseRule == Mission.CourseRule.Tournament)
			{
				resultGUI.transform.Find("Window").gameObject.SetActive(false);
				if(Singleton<Game>.Instance.GameNowStageNum >= Singleton<BeachGameBase>.Instance .StageNum -1 || Singleton<Game>.Instance .FlyingNum >= 2 || Singleton<Game>.Instance .NotGet)
				{
					resultGUI.transform.Find("NextStage").gameObject.SetActive(false);
					resultGUI.transform.Find("RetireButton").gameObject.SetActive(false);
					resultGUI.transform.Find("ExitResult").gameObject.SetActive(true);
				}
				else
				{
					resultGUI.transform.Find("NextStage").gameObject.SetActive(true);
					resultGUI.transform.Find("RetireButton").gameObject.SetActive(true);
					resultGUI.transform.Find("ExitResult").gameObject.SetActive(false);
				}
					
			}else if(Singleton<Game>.Instance .SelectCourseRule == Mission.CourseRule.PointMatch)
			{
				if(Singleton<Game>.Instance .FlyingNum >= 2 || Singleton<Game>.Instance .StageEndFlg)
				{
					resultGUI.transform.Find("NextStage").gameObject.SetActive(false);
					resultGUI.transform.Find("RetireButton").gameObject.SetActive(false);
					resultGUI.transform.Find("ExitResult").gameObject.SetActive(true);
					resultGUI.transform.Find("Window").gameObject.SetActive(false);
				}
				else
				{
					Singleton<GameProductionManager>.Instance.PointMatchWindowDraw();
					resultGUI.transform.Find("ExitResult").gameObject.SetActive(false);
					resultGUI.transform.Find("Window").gameObject.SetActive(true);
					PointMatchWindowOpen ();
				}
			}

			
		}
	}
	
	/// <summary>
	/// ポイント対戦のリザルトのウィンドウを表示
	/// </summary>
	public void PointMatchWindowOpen()
	{
		// Every title sprite here takes an "_en" suffix when the system language is not Japanese.
		GameObject pointMatchWindow = resultGUI.transform.Find("Window").gameObject;

		tk2dSprite pointNum = ((tk2dSprite)pointMatchWindow.transform.Find("Title").gameObject.GetComponent("tk2dSprite"));
		string mes = "title_3p";
		if(Application.systemLanguage != SystemLanguage.Japanese)
		{
			mes  += "_en";
		}
		pointNum.spriteId = pointNum.GetSpriteIdByName(mes);
		

		tk2dSprite pointWinNum = ((tk2dSprite)pointMatchWindow.transform.Find("TitleNum").gameObject.GetComponent("tk2dSprite"));
		// The target point count picks the sprite, so a RuleGetPoint of 3 gives "title_3".
		pointWinNum.spriteId = pointWinNum.GetSpriteIdByName("title_" + Singleton<Game>.Instance .RuleGetPoint.ToString ());
		
		
		tk2dSprite stageNum = ((tk2dSprite)pointMatchWindow.transform.Find("Stage").gameObject.GetComponent("tk2dSprite"));
		string stageMes = "title_round";
		if(Application.systemLanguage != SystemLanguage.Japanese)
		{
			stageMes  += "_en";
		}
		stageNum.spriteId = stageNum.GetSpriteIdByName(stageMes);

		GameObject tk2dCamObj = GameObject.Find("GUICamera");
		tk2dCamera viewCamera = tk2dCamObj.GetComponent<tk2dCamera>();
		float widthRate = viewCamera.TargetResolution.x / viewCamera.NativeResolution.x;
		float heightRate = viewCamera.TargetResolution.y / viewCamera.NativeResolution.y;
		
		
		tk2dSprite stageNumRBase = ((tk2dSprite)pointMatchWindow.transform.Find("StageNum").gameObject.GetComponent("tk2dSprite"));
		// Shows the round as one-based, so GameNowStageNum 0 gives "title_r1".
		stageNumRBase.spriteId =  stageNumRBase.GetSpriteIdByName("title_r" + (Singleton<Game>.Instance .GameNowStageNum +1).ToString ());
		
		// For non-Japanese text, the round number is moved to world x 314 to sit after the longer
		// label.
		if(Application.systemLanguage != SystemLanguage.Japanese)
		{
			Vector3 newPos = pointMatchWindow.transform.Find("StageNum").gameObject.transform.position;
			newPos.x = 314;
			pointMatchWindow.transform.Find("StageNum").gameObject.transform.position = newPos;
		}
		

		// Rows Chara00 to Chara03 match character indices 0 to 3.
		for(int pos = 0;pos <4;pos ++)
		{
			string charaObj = "Chara0" + pos.ToString ();
			
			GameObject charaWindow = pointMatchWindow.transform.Find(charaObj).gameObject;

			tk2dSprite Chara = ((tk2dSprite)charaWindow.GetComponent("tk2dSprite"));
			tk2dSprite name = ((tk2dSprite)charaWindow.transform.Find("Name").gameObject.GetComponent("tk2dSprite"));


			// Character types 0 to 7 use "chara_NN". Higher types map onto NPC art modulo 8, so
			// type 10 gives "chara_npc_02". Only index 0 uses the "pc" name prefix.
			if((int)Singleton<CharacterModelManager>.Instance.GetCharaData(pos).UseCharaType <= 7)
			{
				Chara.spriteId = Chara.GetSpriteIdByName("chara_" + ((int)Singleton<CharacterModelManager>.Instance.GetCharaData(pos).UseCharaType).ToString ("D2"));
			}else
			{
				Chara.spriteId = Chara.GetSpriteIdByName("chara_npc_" +( (int)Singleton<CharacterModelManager>.Instance.GetCharaData(pos).UseCharaType%8).ToString ("D2"));
			}


			string charaName = string.Empty;
			if(pos == 0)
			{
				charaName = "cosel_name_pc_" + ((int)Singleton<CharacterModelManager>.Instance.GetCharaData(pos).UseCharaType).ToString ("D2");
			}else{
				charaName = "cosel_name_npc_" + ((int)Singleton<CharacterModelManager>.Instance.GetCharaData(pos).UseCharaType).ToString ("D2");
			}
			if(Application.systemLanguage != SystemLanguage.Japanese)
			{
				charaName += "_en";
			}
			name.spriteId = name.GetSpriteIdByName(charaName);

			charaWindow.transform.Find ("GetFlag").gameObject.SetActive (false);
			
			// Draws one flag per point: the first reuses the Flag child and each later one is
			// cloned 56 × widthRate further right. If the character caught a flag this round, the
			// last slot is skipped for ResultNextWait to add. For example, with 3 points, slots 0
			// and 1 are drawn here and slot 2 later.
			for(int winPoint = 0;winPoint < Singleton<Game>.Instance.TournamentCharaPoint[pos];winPoint++)
			{
				if( Singleton<CharacterModelManager> .Instance .GetCharaData (pos).FlagCatchSuccess && winPoint == Singleton<Game>.Instance.TournamentCharaPoint[pos] -1)
				{
					continue;
				}
				GameObject flag = charaWindow.transform.Find("Flag").gameObject;
				if(winPoint == 0)
				{
					
					
					flag.SetActive(true);
					
				}else
				{
					GameObject newObj = (GameObject)Instantiate(flag,flag.transform.position + new Vector3(56 * winPoint * widthRate,0,0),Quaternion.identity);
					newObj.transform.parent = charaWindow.transform;
				}
				
			}
		}


		// Starts the delayed reveal of this round's flags and the next-step buttons.
		StartCoroutine ("ResultNextWait");
	
	}

	/// <summary>
	/// After 1.5 s, plays a sound and gives each character who caught a flag its GetFlag badge and
	/// the flag at slot points-1. One second later NextStage appears. RetireButton appears unless
	/// exactly one character's points equal RuleGetPoint.
	/// </summary>
	IEnumerator ResultNextWait()
	{
		yield return new WaitForSeconds (1.5f);




		GameObject tk2dCamObj = GameObject.Find("GUICamera");
		tk2dCamera viewCamera = tk2dCamObj.GetComponent<tk2dCamera>();
		float widthRate = viewCamera.TargetResolution.x / viewCamera.NativeResolution.x;
		float heightRate = viewCamera.TargetResolution.y / viewCamera.NativeResolution.y;

		GameObject window = resultGUI.transform.Find("Window").gameObject;
		Singleton<SoundManager>.Instance.PlaySE("SE_bonus");
		for(int Chara = 0; Chara < 4 ;Chara ++)
		{
			string charaObj = "Chara0" + Chara.ToString ();
			GameObject charaWindow = window.transform.Find(charaObj).gameObject;
		if(Singleton<CharacterModelManager>.Instance .GetCharaData (Chara).FlagCatchSuccess)
			{
				charaWindow.transform.Find("GetFlag").gameObject.SetActive(true);
			}
			if(Singleton<CharacterModelManager>.Instance.GetCharaData(Chara).FlagCatchSuccess)
			{
				GameObject flag = charaWindow.transform.Find("Flag").gameObject;
				int winPoint = Singleton<Game>.Instance.TournamentCharaPoint[Chara] -1;
				if(winPoint == 0)
				{
					flag.SetActive(true);
				}else
				{
					GameObject newObj = (GameObject)Instantiate(flag,flag.transform.position + new Vector3(56 * winPoint*widthRate,0,0),Quaternion.identity);
					newObj.transform.parent = charaWindow.transform;
				}
			}
		}
		yield return new WaitForSeconds (1.0f);
		
		int clearCount = 0;
		
		
		for(int ClearCheck =0; ClearCheck < 4;ClearCheck++)
		{
			if(Singleton<Game>.Instance .TournamentCharaPoint [ClearCheck] == Singleton<Game>.Instance.RuleGetPoint)
			{
				clearCount++;
			}
		}
		
		resultGUI.transform.Find("NextStage").gameObject.SetActive(true);
		
		
		if(clearCount != 1)
		{
			resultGUI.transform.Find("RetireButton").gameObject.SetActive(true);
		}
		
		
	}

	/// <summary>
	/// スキップボタンの表示中かの設定
	/// </summary>
	/// <param name='active'>
	/// スキップボタンの表示中かの設定
	/// </param>
	public void SetSkipButtonActive(bool active)
	{
		skipButton.gameObject.SetActive(active);
	}
	
	/// <summary>
	/// 左側ボタンのタッチ開始時の処理
	/// <para> -- キャラクターがダッシュ中なら ジャンプゲージのチェックを行う </para>
	/// <para> -- キャラクターがダッシュ中ならジャンプを開始する </para>
	/// </summary>
	/// <param name='source'>
	/// Source.
	/// </param>
	public void DushButtonTouchBeginLeft(tk2dButton source)
	{
		// JumpStart runs only if the state, read again after JumpCatchCheck, is still Dush.
		if(charaManager.GetNowState(0) == Player2.PlayerState.Dush)
		{
			charaManager.JumpCatchCheck(0);
		}
		if(charaManager.GetNowState(0) == Player2.PlayerState.Dush)
		{
			charaManager.JumpStart(0);
		}
	}

	/// <summary>
	/// 左側ボタンの連打したかのチェック
	/// </summary>
	IEnumerator SetNotDownTimeLeft()
	{
		// One second after the last press on this side, decay resumes and the press count resets.
		// Each new press restarts this timer.
		yield return new WaitForSeconds(1.0f);
		notDownLeft = false;
		countLeft = 0;
	}
	
	/// <summary>
	/// 左側ボタンの指を離した時
	/// </summary>
	/// <param name='source'>
	/// Source.
	/// </param>
	public void DushButtonTouchEndedLeft(tk2dButton source)
	{
		touchLeft = false;
	}
	
	/// <summary>
	/// 右側のボタンにタッチしたとき
	/// <para> -- フライング判定の時間なら フライングの処理を行う </para>
	/// <para> -- ゲームメインではないらならリターンする </para>
	/// <para> -- 走る加速度を設定する </para>
	/// <para> -- ダッシュ状態のさいは カウントに数える</para>
	/// </summary>
	/// <param name='source'>
	/// Source.
	/// </param>
	public void DushButtonTouchBeginRight(tk2dButton source)
	{
		// Ignored while a false start is in progress. Inside the ready window the touch counts as
		// a false start, and outside main play it does nothing.
		if(Singleton<GameProductionManager>.Instance.FlyingFlg)
		{
			return;
		}
		if(Singleton<GameProductionManager>.Instance.ReadyTimeFlg)
		{
			Singleton<GameProductionManager>.Instance.FlyingStart();
			StartCoroutine("FlyingWait");
			return;
		}else if(Singleton<BeachGameBase>.Instance.NowGameState != BeachGameBase.GameState.GameMain)
		{
			return;
		}
		// A touch in standby does nothing here, and a touch during the start dash only raises the
		// animator speed. Otherwise, unless the character is stumbling, the touch starts a touch
		// run and raises acceleRight.
		if (charaManager.GetNowState(0) == Player2.PlayerState.Standby)
		{

		}
		else if (charaManager.GetNowState(0) == Player2.PlayerState.StartDush)
		{
			charaManager.AddAnimtorSpeed(0, 0.1f);
			return;
		}else if(!charaManager.GetCharaData(0).StumbleFlag)
		{
			if(notDownRight)
			{
				StopCoroutine("SetNotDownTimeRight");
			}
			touchRight = true;
			notDownRight = true;
			touchRun = true;
			StartCoroutine("SetNotDownTimeRight");
			
			// Each tap adds 0.15 × rate, capped at 1. Starting from a seeded 0.5, four taps at
			// rate 1 reach 1.1, which is clamped to 1.0.
			acceleRight += acceleDefault * charaManager.GetCharaData(0).RunAcceleRate;
			
			if(acceleRight >= 1.0f)
			{
				acceleRight = 1.0f;
			}
			
			countRight++;
			countLeft = 0;
		}
	}
	
	/// <summary>
	/// 右側ボタンを連打したかのチェック
	/// </summary>
	/// <returns>
	/// The not down time right.
	/// </returns>
	IEnumerator SetNotDownTimeRight()
	{
		yield return new WaitForSeconds(1.0f);
		notDownRight = false;
		countRight = 0;
	}
	
	/// <summary>
	/// 右側ボタンの指を離した時
	/// </summary>
	/// <param name='source'>
	/// Source.
	/// </param>
	public void DushButtonTouchEndedRight(tk2dButton source)
	{
		touchRight = false;
	}

	/// <summary>
	/// 左右2つのボタンを押したときのチェック
	/// <para> -- 左側ボタンのタッチが左右一緒にしたとき処理を行う </para>
	/// <para> -- キャラクターがダッシュ中なら ジャンプゲージのチェックを行う </para>
	/// <para> -- キャラクターがダッシュ中ならジャンプを開始する </para>
	/// </summary>
	/// <returns>
	/// The button touch.
	/// </returns>
	IEnumerator MultiButtonTouch()
	{
		// The guard is set before the wait so ButtonUpdate does not start a second copy. Both
		// buttons must stay held for 0.08 s, because a release stops this coroutine. The guard
		// stays set while both are held, giving one jump attempt per double hold.
		multiTouchCehek = true;
		yield return new WaitForSeconds (0.08f);
		if(charaManager.GetNowState(0) == Player2.PlayerState.Dush)
		{
			charaManager.JumpCatchCheck(0);
		}
		if(charaManager.GetNowState(0) == Player2.PlayerState.Dush)
		{
			charaManager.JumpStart(0);
		}
	}
	
	
	/// <summary>
	/// ポーズ中のGUIを開く
	/// </summary>
	public void OpenPauseGUI()
	{
		// Pausing swaps the main GUI for the pause GUI and sets the shared pause flag;
		// ClosePauseGUI reverses both.
		pauseGUI.SetActive(true);
		mainGUI.SetActive(false);
		
		Singleton<Game>.Instance.IsPause = true;
		
	}
	
	/// <summary>
	/// ポーズ中のGUIを閉じる
	/// </summary>
	public void ClosePauseGUI()
	{
		pauseGUI.SetActive(false);
		mainGUI.SetActive(true);
		Singleton<Game>.Instance.IsPause = false;
	}
	
	/// <summary>
	/// メニューをフェードアウトしてからリトライを行う
	/// </summary>
	public void Retry()
	{
		// Resets cup progress: stage index, false-start count, NotGet, all four characters active,
		// points zeroed and NPC conditions set to -1. It then loads NextSceneName.
		Singleton<Game>.Instance.GameNowStageNum = 0;
		Singleton<Game>.Instance.FlyingNum = 0;
		Singleton<Game>.Instance.NotGet = false;
		Singleton<Game>.Instance.TournamentCharaFlg = new bool[]{ true, true, true, true };
		Singleton<Game>.Instance.TournamentCharaPoint = new int[4];
		Singleton<Game>.Instance.StageDemoFlg = false;
		for(int nCond = 0;nCond < 4;nCond ++)
		{
			Singleton<Game>.Instance.NPCOldCondition[nCond] = -1;
		}

		Singleton<Game>.Instance.LoadNextScene(Singleton<Game>.Instance .NextSceneName);

		
	}
	
	/// <summary>
	/// 現在のステージをやり直す
	/// </summary>
	public void Restart()
	{
		// Reloads NextSceneName without touching cup progress or the false-start count.
		Singleton<Game>.Instance.LoadNextSceneFlagAds(Singleton<Game>.Instance .NextSceneName,true,true);
	}


	public void NextStage()
	{
		// The stage-end flag and the next/retire buttons are cleared before the outcome is
		// decided.
		Singleton<Game>.Instance .StageEndFlg = false;
		resultGUI.transform.Find("NextStage").gameObject.SetActive(false);
		resultGUI.transform.Find("RetireButton").gameObject.SetActive(false);
		if(Singleton<Game>.Instance .SelectCourseRule == Mission.CourseRule.PointMatch)
		{
			resultGUI.transform.Find("Window").gameObject.SetActive(false);
			// On the final PointMatch round, character 0 wins if its points are at or above
			// RuleGetPoint; otherwise it loses after a fade.
			if(Singleton<Game>.Instance.GameNowStageNum == Singleton<BeachGameBase>.Instance .StageNum -1)
			{
				
				if(Singleton<Game>.Instance .TournamentCharaPoint [0] >= Singleton<Game>.Instance.RuleGetPoint)
				{
					Singleton<GameProductionManager>.Instance.StageClearStart();
					Singleton<CharacterModelManager>.Instance.GetCharaData(0).StartResult(true);
					
					return;
					
				}else
				{
					Singleton<Fade>.Instance.FadeOut(0.5f,gameObject, "LoseCompleteFadeOut");
				}
				return;
			}else
			{
				// On earlier rounds, only characters whose points exactly equal RuleGetPoint are
				// counted. If any reached it but character 0 did not, the player loses.
				int clearCount = 0;
				
				bool clearPCFlg = false;
				for(int ClearCheck =0; ClearCheck < 4;ClearCheck++)
				{
					if(Singleton<Game>.Instance .TournamentCharaPoint [ClearCheck] == Singleton<Game>.Instance.RuleGetPoint)
					{
						clearCount++;
						if(ClearCheck == 0)
						{
							clearPCFlg = true;
						}
					}
				}
				
				if(clearCount >0 && !clearPCFlg)
				{
					Singleton<Fade>.Instance.FadeOut(0.5f,gameObject, "LoseCompleteFadeOut");
					return;
				}
				
				// With one such character, which must then be the player, the stage is won. With
				// two, the characters below the target are dropped and play jumps straight to the
				// final stage. With zero or any other count, play advances normally below.
				switch (clearCount)
				{
				case 0://デフォルト
					
					break;
				case 1:
					Singleton<SoundManager>.Instance.PlaySE("JIN_Win");
					Singleton<GameProductionManager>.Instance.StageClearStart();
					Singleton<CharacterModelManager> .Instance .GetCharaData(0).StartResult (true);
					
					
					return;
				case 2:
					for (int i = 0;i < 4;i ++)
					{
						if(Singleton<Game>.Instance .TournamentCharaPoint [i] < Singleton<Game>.Instance.RuleGetPoint)
						{
							Singleton<Game>.Instance.TournamentCharaFlg [i] = false;
						}
					}
					Singleton<Game>.Instance .GameNowStageNum = Singleton<BeachGameBase>.Instance .StageNum -1;
					Singleton<Game>.Instance.LoadNextScene(Singleton<Game>.Instance .NextSceneName);
					
					return;
					
				}
			}
		}
		// Unless the game is upgraded, an interstitial is queued. The false-start count is then
		// reset, the stage index increases and the scene reloads.
		if(!Singleton<Game>.Instance .IsUpgrade)
		{
			Singleton<AdmobAllManager>.Instance .NextFadeDispAdmobInterstitia();
		}
			Singleton<Game>.Instance .FlyingNum =0;
			Singleton<Game>.Instance.GameNowStageNum ++;
			Singleton<Game>.Instance.LoadNextSceneFlagAds(Singleton<Game>.Instance .NextSceneName,true,true);
			
			

	}
	
	/// <summary>
	/// リタイア確認のウィンドウをひらく
	/// </summary>
	public void OpenRetireWindow()
	{
		// The confirm window replaces the NextStage and Retire buttons, and its title follows the
		// same "_en" rule.
		resultGUI.transform.Find ("RetireWindow").gameObject.SetActive (true);
		tk2dSprite titleSprite = ((tk2dSprite)resultGUI.transform.Find("RetireWindow").transform.Find ("Title").gameObject.GetComponent("tk2dSprite"));
		string mes = "retire_title";
		if(Application.systemLanguage != SystemLanguage.Japanese)
		{
			mes +="_en";
		}
		titleSprite.spriteId = titleSprite.GetSpriteIdByName(mes);
		
		resultGUI.transform.Find("NextStage").gameObject.SetActive(false);
		resultGUI.transform.Find("RetireButton").gameObject.SetActive(false);
	}
	
	/// <summary>
	/// リタイアウィンドウを閉じる
	/// </summary>
	public void CloseRetireWindow()
	{
		// Closing it shows both NextStage and Retire again.
		resultGUI.transform.Find ("RetireWindow").gameObject.SetActive (false);
		
		
		resultGUI.transform.Find("NextStage").gameObject.SetActive(true);
		resultGUI.transform.Find("RetireButton").gameObject.SetActive(true);
	}
	
	/// <summary>
	/// リザルト中のアドメニューを押したときの処理
	/// </summary>
	public void ReturnMenu()
	{
		// Chains the unlock notices. A set OpenCharaFlg is cleared and opens the next-cup window;
		// a later call with OpenStageFlg set opens the character window. Only when both are clear
		// does it save and load "BeachMenu".
		if(!Singleton<Game>.Instance .IsUpgrade)
		{
			Singleton<AdmobAllManager>.Instance .NextFadeDispAdmobInterstitia();
		}
		resultGUI.transform.Find("NextCupOpenWindow").gameObject.SetActive(false);
		resultGUI.transform.Find("CharaOpenWindow").gameObject.SetActive(false);
		if(Singleton<Game>.Instance.OpenCharaFlg)
		{
			Singleton<Game>.Instance.OpenCharaFlg = false;
			OpenNextCupOpenWindow ();
			return;
		}
		else if(Singleton<Game>.Instance.OpenStageFlg)
		{
			Singleton<Game>.Instance.OpenStageFlg = false;
			OpenCharaOpenWindow ();
			return;
		}

		Singleton<Game> .Instance .IsGame = false;
		Singleton<Game> .Instance .Save ();
		Singleton<Game>.Instance.LoadNextSceneFlagAds("BeachMenu",true,true);
	}

	/// <summary>
	/// リザルト中のアドメニューを押したときの処理
	/// </summary>
	public void RetryReturnMenu()
	{
		// Runs the same notice chain and the same save and return to "BeachMenu" as ReturnMenu.
		if(!Singleton<Game>.Instance .IsUpgrade)
		{
			Singleton<AdmobAllManager>.Instance .NextFadeDispAdmobInterstitia();
		}
		resultGUI.transform.Find("NextCupOpenWindow").gameObject.SetActive(false);
		resultGUI.transform.Find("CharaOpenWindow").gameObject.SetActive(false);
		if(Singleton<Game>.Instance.OpenCharaFlg)
		{
			Singleton<Game>.Instance.OpenCharaFlg = false;
			OpenNextCupOpenWindow ();
			return;
		}
		else if(Singleton<Game>.Instance.OpenStageFlg)
		{
			Singleton<Game>.Instance.OpenStageFlg = false;
			OpenCharaOpenWindow ();
			return;
		}
		
		Singleton<Game> .Instance .IsGame = false;
		Singleton<Game> .Instance .Save ();
		Singleton<Game>.Instance.LoadNextSceneFlagAds("BeachMenu",true,true);
	}

	
	/// <summary>
	/// コース解放の告知ウィンドウを表示する
	/// </summary>
	public void OpenNextCupOpenWindow()
	{
		// ExitResult is hidden while the notice is up; the notice plays the bonus sound.
		resultGUI.transform.Find("ExitResult").gameObject.SetActive(false);
		GameObject window = resultGUI.transform.Find("NextCupOpenWindow").gameObject;
		window.SetActive(true);
	tk2dSprite titleSprite = ((tk2dSprite)window.transform.Find ("Title").gameObject.GetComponent("tk2dSprite"));
	string mes = "levelopened_title";
	if(Application.systemLanguage != SystemLanguage.Japanese)
	{
		mes +="_en";
	}
	titleSprite.spriteId = titleSprite.GetSpriteIdByName(mes);

		Singleton<SoundManager>.Instance.PlaySE("SE_bonus");
}

	/// <summary>
	/// キャラクター解放の告知ウィンドウを表示する
	/// </summary>
	public void OpenCharaOpenWindow()
	{
		resultGUI.transform.Find("ExitResult").gameObject.SetActive(false);
		GameObject window = resultGUI.transform.Find("CharaOpenWindow").gameObject;
		window.SetActive(true);
		tk2dSprite titleSprite = ((tk2dSprite)window.transform.Find ("Title").gameObject.GetComponent("tk2dSprite"));
		string mes = "newcharacter_title";
		if(Application.systemLanguage != SystemLanguage.Japanese)
		{
			mes +="_en";
		}
		titleSprite.spriteId = titleSprite.GetSpriteIdByName(mes);

		tk2dSprite charaSprite = ((tk2dSprite)window.transform.Find ("Chara").gameObject.GetComponent("tk2dSprite"));
		tk2dSprite charaNameSprite = ((tk2dSprite)window.transform.Find ("Chara").transform.Find ("Name").gameObject.GetComponent("tk2dSprite"));
		// The unlocked character comes from mData.openChara and is shown with "chara_NN" art and a
		// "pc" name sprite.
		charaSprite.spriteId = charaSprite.GetSpriteIdByName("chara_" + ((int)mData.openChara).ToString ("D2"));
		string charaName = string.Empty;
		charaName = "cosel_name_pc_" + ((int)mData.openChara).ToString ("D2");
		if(Application.systemLanguage != SystemLanguage.Japanese)
		{
			charaName += "_en";
		}
		charaNameSprite.spriteId = charaNameSprite.GetSpriteIdByName(charaName);


		Singleton<SoundManager>.Instance.PlaySE("SE_bonus");
	}

	/// <summary>
	/// デモカメラのスキップ
	/// </summary>
	public void DemoCameraSkip()
	{
		// Time scale is set back to 1 before the current demo ends. The tutorial is hidden and
		// characters return to the "Wait" motion.
		Time.timeScale = 1.0f;
		gameObject.transform.Find ("Tutorial").gameObject.SetActive(false);

		Singleton<CharacterModelManager>.Instance .SetMotion("Wait");
		demoCamera.CameraDemoEnd((GameDemoCamera.DemoType)demoCamera.NowDemoType,true);
	}

	IEnumerator FlyingWait()
	{
		// Two seconds after a false start, the shared count goes up. On the second false start in
		// the final PointMatch stage, an uncleared stage's IsClearFlagNum for the selected cup is
		// decremented, and the player then loses. After a first false start, the retry window
		// opens instead.
		yield return new WaitForSeconds(2.0f);
		Singleton<Game> .Instance .FlyingNum ++;
		if(Singleton<Game>.Instance.FlyingNum >= 2)
		{
			if(Singleton<Game> .Instance .SelectCourseRule == Mission.CourseRule.PointMatch)
			{
				
				if(Singleton<Game>.Instance.GameNowStageNum >= Singleton<BeachGameBase>.Instance .StageNum -1)
				{
					if(!Singleton<Game>.Instance .GetStageClearFlg(Singleton<Game>.Instance .SelectCupType,Singleton<Game>.Instance.StageNo))
					{
						if(Singleton<Game>.Instance .SelectCupType == Mission.CupType.Standard)
						{
							Singleton<Game>.Instance .StageInfoDataStandard [Singleton<Game>.Instance.StageNo].IsClearFlagNum --;
						}else
						{
							Singleton<Game>.Instance .StageInfoDataFlagHunt [Singleton<Game>.Instance.StageNo].IsClearFlagNum --;
						}
					}
				}
				
			}
			Singleton<Fade>.Instance.FadeOutLose(0.5f,gameObject, "LoseCompleteFadeOut");
		}else
		{
			transform.Find ("FlyingDec").gameObject.SetActive(true);
		}
	}
	

	
	public void CloseFlyingDecWindow()
	{
		// Restart keeps FlyingNum, so a further false start after this retry reaches the losing
		// path.
		transform.Find ("FlyingDec").gameObject.SetActive(false);
		Restart();
	}
	
	void LoseCompleteFadeOut()
	{
		
		
		// Runs when the losing fade-out completes: the player's result is set to false, the lose
		// sequence starts, and the screen fades in with the "JIN_Lose" sound.
		Singleton<CharacterModelManager>.Instance.GetCharaData(0).StartResult (false);
		Singleton<GameProductionManager>.Instance.StageLoseStart();
		Singleton<Fade>.Instance.FadeIn(0.5f,gameObject,"CompleteFadeIn","JIN_Lose");
	}

	/// <summary>
	/// 左側の押した回数
	/// </summary>
	/// <value>
	/// 左側の押した回数
	/// </value>
	public int CountLeft
	{
		// Number of consecutive left presses, reset by a right press or one second without a left
		// press.
		get{ return countLeft; }
	}
	
	/// <summary>
	/// 右側の押した回数
	/// </summary>
	/// <value>
	/// 右側の押した回数
	/// </value>
	public int CountRight
	{
		get{ return countRight; }
	}

	/// <summary>
	/// デモ用カメラのGameObjectを取得します
	/// </summary>
	/// <value>
	/// The demo camera.
	/// </value>
	public GameDemoCamera DemoCamera
	{
		get{ return demoCamera; }
	}
	
	/// <summary>
	/// 右側のアクセル値を指定
	/// </summary>
	public float AcceleRight
	{
		// Lets other code set the run value directly; the next GyroUpdate passes it to Run.
		set{ acceleRight = value; }
	}

	/// <summary>
	/// コース外表示の表示切り替え
	/// </summary>
	/// <param name='active'>
	/// </param>
	public void SetCourseOutSpriteActive(bool active)
	{
		// StartCoroutine runs CourseOutActiveTime up to its first yield, so the flag is set at
		// once. For the next second, every call returns early and the sprite stays shown; a call
		// to hide it takes effect only after that.
		if(active && !courseOutActiveFlg)
		{
			StartCoroutine("CourseOutActiveTime");
		}else if(courseOutActiveFlg)
		{
			return;
		}
		courseOutSprite.gameObject.SetActive(active);    
	}
	/// <summary>
	/// コース外表示の表示オブジェクトの表示時間
	/// </summary>
	/// <returns>
	/// The out active time.
	/// </returns>
	IEnumerator CourseOutActiveTime()
	{
		courseOutActiveFlg = true;
		yield return new WaitForSeconds(1.0f);
		courseOutActiveFlg = false;
	}
	
	/// <summary>
	/// チュートリアルオブジェクト表示
	/// </summary>
	public void OpenTutorialWindow()
	{
	    // Shows the tutorial root and every tutorialGUI entry, with the help sprite suffixed "_en"
	    // or "_jp".
	    gameObject.transform.Find ("Tutorial").gameObject.SetActive (true);
		for(int tutorialCount =0; tutorialCount < tutorialGUI.Length;tutorialCount++ )
		{
			tutorialGUI[tutorialCount].SetActive(true);
		}
		tk2dSprite decSprite = ((tk2dSprite)gameObject.transform.Find ("Tutorial").transform.Find ("DecSprite").gameObject.GetComponent("tk2dSprite"));
		string spriteName = "help_00";
		if(Application.systemLanguage != SystemLanguage.Japanese)
		{
			spriteName += "_en";
		}
		else
		{
			spriteName += "_jp";
		}	
		decSprite.spriteId = decSprite.GetSpriteIdByName(spriteName);
	
	}
	/// <summary>
	/// チュートリアルオブジェクト表示2
	/// </summary>
	public void OpenTutorialWindow2()
	{

		// Sets only the help sprite and leaves visibility unchanged.
		tk2dSprite decSprite = ((tk2dSprite)gameObject.transform.Find ("Tutorial").transform.Find ("DecSprite").gameObject.GetComponent("tk2dSprite"));
		string spriteName = "help_00";
		if(Application.systemLanguage != SystemLanguage.Japanese)
		{
			spriteName += "_en";
		}
		else
		{
			spriteName += "_jp";
		}	
		decSprite.spriteId = decSprite.GetSpriteIdByName(spriteName);
	}
	/// <summary>
	/// チュートリアルオブジェクト表示3
	/// </summary>
	public void OpenTutorial()
	{
		// Shows the tutorial root and sets its sprite but does not touch tutorialGUI.
		gameObject.transform.Find ("Tutorial").gameObject.SetActive(true);

		tk2dSprite decSprite = ((tk2dSprite)gameObject.transform.Find ("Tutorial").transform.Find ("DecSprite").gameObject.GetComponent("tk2dSprite"));
		string spriteName = "help_00";
		if(Application.systemLanguage != SystemLanguage.Japanese)
		{
			spriteName += "_en";
		}
		else
		{
			spriteName += "_jp";
		}	
		decSprite.spriteId = decSprite.GetSpriteIdByName(spriteName);
	}
	/// <summary>
	/// チュートリアルオブジェクト非表示
	/// </summary>
	public void CloseTutorialWindow()
	{
		
		// Marks the tutorial as played and saves. The main GUI is shown with all controls hidden
		// until StartDash, FlagMap only for flag hunt, and the ready animation then begins.
		gameObject.transform.Find ("Tutorial").gameObject.SetActive (false);
		Singleton<Game>.Instance .IsTutorialPlayed = true;
		Singleton<Game>.Instance .Save ();
		SetMainGUIActive(true);
		SetMainGUISpriteActive("JumpButton",false);
		SetMainGUISpriteActive("JumpButton_Analog",false);
		SetMainGUISpriteActive("JumpButton_Analog",false);
		controlManager .gameObject.SetActive(false);
		SetMainGUISpriteActive("RunButton",false);
		SetMainGUISpriteActive("OperationSprite",false);
		if(Singleton<Game>.Instance .SelectCupType == Mission.CupType.Standard)
		{
			SetMainGUISpriteActive("FlagMap",false);
		}
		if(Singleton<Game> .Instance .SelectCupType == Mission.CupType.FlagHunt)
		{
			SetMainGUISpriteActive("FlagMap",true);
		}
		Singleton<GameProductionManager>.Instance.BeginReadyAnimation ();
	}
	
}
