/*
 * Runs one racer in a flag-grabbing race, either the human-controlled character (charIndex 0) or
 * an NPC. It covers the start dash, running, steering, jumps, flag catches, obstacle stumbles,
 * camera work and the result sequence. Awake loads per-character data and textures, registers with
 * CharacterModelManager to obtain charIndex and, in a race, enters Standby. Each Update then runs
 * RunningCatchCheck (in Dush), UpdateAngle, VibrationUpdate, UpdateRun, UpdateCollision and
 * CameraUpdate in that order, while outside callers feed input through Accele or NPCAccele,
 * SetNewAngle, LookToTarget, ChangeState and the catch checks. Progress lives in mNowState, whose
 * enum order many range comparisons depend on, and coroutines poll animator float curves to
 * advance states and move the caught flag between the left hand and FlagManager.
 */
using UnityEngine;

using System.Collections;

public class Player2 : MonoBehaviour
{
	/// <summary>
	/// プレイヤーのオブジェクト名
	/// </summary>
	[SerializeField]
	private string mStringPCNum = string.Empty;

	/// <summary>
	/// Multiplied by runMaxSpeed in Awake to give MaxSpeed, e.g. 6 * 3 = 18 world units per second
	/// at runSpeed 1.
	/// </summary>
	private const float MaxSpeedBase = 6.0f;

	/// <summary>
	/// Distance scale shared by movement (MaxSpeed * runSpeed * deltaTime) and by every catch-range
	/// test (MaxSpeed * runSpeed * a FlagCatchRang value). When Awake returns early outside a race,
	/// it stays at MaxSpeedBase.
	/// </summary>
	private float MaxSpeed = MaxSpeedBase;

	// プレイヤー識別子
	[SerializeField]
	private int charIndex = 0;

	/// <summary>
	/// プレイヤーモデルのスケール
	/// </summary>
	[SerializeField]
	private Vector3 charaScale = new Vector3(1, 1, 1);

	/// <summary>
	/// Read only in a race and only when mUseExcelData is true, where it overwrites the inspector
	/// values for speed, acceleration, stamina and start-wait settings.
	/// </summary>
	private CharaParamExcelData mData;

	/// <summary>
	/// プレイヤーのキャラクタータイプ
	/// </summary>
	[SerializeField]
	private CharaType useCharaType;

	/// <summary>
	/// テクスチャーの種類
	/// </summary>
	[SerializeField]
	private TexNum texNum;

	/// <summary>
	/// プレイヤーのステイト
	/// </summary>
	[SerializeField]
	private PlayerState mNowState = PlayerState.NONE;

	/// <summary>
	/// モデルオブジェクト
	/// </summary>
	[SerializeField]
	private GameObject modelObj = null;

	/// <summary>
	/// 顔用のレンダラー
	/// </summary>
	[SerializeField]
	private Renderer faceRenderer = null;

	/// <summary>
	/// 左手のルートオブジェクト
	/// </summary>
	[SerializeField]
	private Transform leftHand = null;

	/// <summary>
	/// 走るスピード
	/// </summary>
	[SerializeField]
	private float runMaxSpeed = 3;

	/// <summary>
	/// 現在の走る速度
	/// </summary>
	[SerializeField]
	private float runSpeed;

	/// <summary>
	/// 走る加速度
	/// </summary>
	[SerializeField]
	private float runAcceleRate = 1;

	/// <summary>
	/// NPCの走る加速度
	/// </summary>
	[SerializeField]
	private float NPCRunAccele = 0.1f;

	/// <summary>
	/// 走る時の減速量
	/// </summary>
	[SerializeField]
	private float runSpeedDownRate = 1;

	/// <summary>
	/// NPCの走る時の減速量
	/// </summary>
	[SerializeField]
	private float NPCRunSpeedDown = 0.2f;

	/// <summary>
	/// ジャンプ時の減速量
	/// </summary>
	[SerializeField]
	private float jumpSpeedDownRate = 0.8f;

	/// <summary>
	/// ゲーム用カメラオブジェクト
	/// </summary>
	[SerializeField]
	private GameObject mGameCamera = null;

	/// <summary>
	/// ゲーム用カメラの距離
	/// </summary>
	[SerializeField]
	private Vector3 mGameCameraLength = new Vector3(0, 1.8f, 2.0f);

	/// <summary>
	/// データシートを使用するかどうか
	/// </summary>
	[SerializeField]
	private bool mUseExcelData = false;

	/// <summary>
	/// NPCのAIの種類
	/// </summary>
	[SerializeField]
	private NPCAIType mNPCAIType = NPCAIType.Default;

	/// <summary>
	/// NPCのAIの種類
	/// </summary>
	[SerializeField]
	private NPCTargetAIType mNPCTargetAIType = NPCTargetAIType.Standard;

	/// <summary>
	/// スタミナの基本値
	/// </summary>
	private const int NPCStaminaBase = 60;

	/// <summary>
	/// スタミナの倍率
	/// </summary>
	[SerializeField]
	private float NPCStaminaRate = 1.0f;

	/// <summary>
	/// スタミナ回復倍率
	/// </summary>
	[SerializeField]
	private float NPCStaminaRecovery = 1.0f;

	/// <summary>
	/// runSpeed given to an NPC on the frame StartDushWait switches it to Dush; the player instead
	/// gets speed from Accele.
	/// </summary>
	[SerializeField]
	private float NPCStartDushSpeed = 0.5f;

	/// <summary>
	/// NPCの加速度ベース
	/// </summary>
	private const float NPCRunAcceleBase = 0.01f;

	/// <summary>
	/// NPCの減速度ベース
	/// </summary>
	private const float NPCRunSpeedDownBase = 0.2f;

	/// <summary>
	/// スタンドバイからダッシュまでの持ち時間
	/// </summary>
	[SerializeField]
	private float mStartWaitMin = 0.3f;

	/// <summary>
	/// Upper bound paired with mStartWaitMin; both can be replaced from mData and are exposed
	/// through StartWaitMin and StartWaitMax.
	/// </summary>
	[SerializeField]
	private float mStartWaitMax = 1.5f;

	/// <summary>
	/// Speed thresholds for the run animation: UpdateRun picks the first index i from 0 to 2 with
	/// runSpeed &lt;= mDushMotionRate[i] as animDushState, otherwise 3. With thresholds 0.3, 0.6,
	/// 0.9, a runSpeed of 0.5 gives state 1 ("dush_low"). Only the first three entries are read.
	/// </summary>
	[SerializeField]
	private float[] mDushMotionRate = new float[4];

	/// <summary>
	/// スタート時のフリモ回転の値
	/// </summary>
	[SerializeField]
	private float[] mStartDushRotate = new float[2];

	/// <summary>
	/// Indexed by mFlagCatchType: entry 0 frames the jump-catch demo and entry 1 the running-catch
	/// demo, both relative to koshi1 and the body's heading.
	/// </summary>
	[SerializeField]
	public DemoAnimCamera[] mDemoCamera = new DemoAnimCamera[2];

	[SerializeField]
	[Header("回転速度")]
	public float m_RotationSpeed = 0.01f;

	/// <summary>
	/// charIndex 0 marks the human-controlled racer throughout this class; the checks below compare
	/// against the literal 0.
	/// </summary>
	public const int PLAYER_INDEX = 0;

	private CharacterController mController = null;

	private Animator mAnimator = null;

	/// <summary>
	/// Cached from FlagManager.Instance in Awake after the race check, so every flag lookup in this
	/// class assumes Awake ran in a race.
	/// </summary>
	private FlagManager flagManager = null;

	/// <summary>
	/// 顔のレンダラーの数値
	/// </summary>
	private int mFaceMaterialIndex = 0;

	/// <summary>
	/// 顔のデフォルトのテクスチャー
	/// </summary>
	private Texture mDefaultFaceTexture = null;

	/// <summary>
	/// 補正加算角度
	/// </summary>
	private float mCorrectionAngle = 0;

	/// <summary>
	/// 補正待ちタイマー
	/// </summary>
	private float mWaitTime = 0;

	/// <summary>
	/// 補正フラグ
	/// </summary>
	private bool IsCorrection = false;

	/// <summary>
	/// スタート時の角度
	/// </summary>
	private float mStartAngle = 0;

	/// <summary>
	/// 現在の回転角
	/// </summary>
	private float mNewAngle = 0;

	/// <summary>
	/// スタンバイ時に触っている長さ（角度ではない）
	/// </summary>
	private float mTouchSpeed = 0;

	/// <summary>
	/// ジャンプキャッチの際に使用する撃ち出し速度
	/// </summary>
	private float mJumpCatchSpeed = 0;

	/// <summary>
	/// Horizontal distance to the nearest uncaught flag, recorded by JumpCatchStart when a jump
	/// catch begins.
	/// </summary>
	private float mJumpCatchLength = 0;

	/// <summary>
	/// 衝突時のフラグ
	/// </summary>
	private bool mHitCheckFront = false;

	/// <summary>
	/// 右側に衝突を検知したフラグ
	/// </summary>
	private bool mHitCheckRight = false;

	/// <summary>
	/// 左側に衝突を検知したフラグ
	/// </summary>
	private bool mHitCheckLeft = false;

	/// <summary>
	/// 走る時のSEが鳴っているかフラグ
	/// </summary>
	public bool mSoundStepPlayFlg = false;

	/// <summary>
	/// ジャンと時のSEが鳴っているかフラグ
	/// </summary>
	public bool mSoundJumpPlayFlg = false;

	/// <summary>
	/// コースアウト表示を待っているかのフラグ
	/// </summary>
	private bool mCourseOutDrawWaitFlg = false;

	/// <summary>
	/// 旗取得に成功しているかのフラグ
	/// </summary>
	private bool mFlagCatchSuccess = false;

	/// <summary>
	/// 走った時に旗キャッチ後の回転待ちのフラグ
	/// </summary>
	private bool mRunningCatchFailedWait = false;

	/// <summary>
	/// 旗キャッチ失敗時のペナルティワイトフラグ
	/// </summary>
	private bool mRunningCatchFailedPenalty = false;

	/// <summary>
	/// 旗キャッチする際に何の旗キャッチなのかをチェックする
	/// </summary>
	private int mFlagCatchType = -1;

	/// <summary>
	/// 旗キャッチする際の旗の相対位置の制限
	/// </summary>
	[SerializeField]
	private FlagCatchRang mFlagCatchRang;

	/// <summary>
	/// 障害物によるバキバキ中かのフラグ
	/// </summary>
	private bool mStumbleFlag = false;

	/// <summary>
	/// バキバキ状態が解除されるまでの時間
	/// </summary>
	private float mStumbleTime = 2;

	/// <summary>
	/// バキバキ状態の際の最大スピード
	/// </summary>
	private float mStumbleSpeed = 1;

	/// <summary>
	/// スタート直後に曲がりだすのを防ぐためのフラグ
	/// </summary>
	private bool mStartCurveWait = false;

	/// <summary>
	/// リザルト用カメラの移動オブジェクト
	/// </summary>
	private ResultCameraMove mResultCamera = null;

	/// <summary>
	/// リザルトカメラを使用しているかのフラグ
	/// </summary>
	private bool mResultCameraFlg = false;

	/// <summary>
	/// Index of the result-camera segment in mResultCamera.move that CameraUpdate is currently
	/// playing.
	/// </summary>
	private int mResultCameraNowNum = 0;

	/// <summary>
	/// Seconds left in the current result-camera segment; CameraUpdate counts it down and moves to
	/// the next segment when it reaches zero.
	/// </summary>
	private float mResultCameraTime = 0;

	/// <summary>
	/// リザルトカメラのオブジェクト
	/// </summary>
	[SerializeField]
	public GameObject mResultCameraObj = null;

	/// <summary>
	/// NPCのスタミナの現在値
	/// </summary>
	private float NPCStamina = 0;

	/// <summary>
	/// NPCのスタミナの最大値
	/// </summary>
	private float NPCStaminaMax = 0;

	/// <summary>
	/// NPCのスタミナクールタイム（回復時間）
	/// </summary>
	private float NPCCoolTime = 0;

	/// <summary>
	/// NPCのスタミナ回復フラグ
	/// </summary>
	private bool NPCCoolTimeFlg = false;

	/// <summary>
	/// NPCのスタミナ回復時に出力されるスタミナ速度
	/// </summary>
	private int NPCCoolTimeSpeed = 0;

	/// <summary>
	/// NPCが次の目標を捉えているか
	/// </summary>
	private bool mLookFlag = false;

	/// <summary>
	/// NPCがチェックポイントを通過したかのフラグ
	/// </summary>
	private bool[] mCheckPointFlg = null;

	/// <summary>
	/// NPCの目標座標
	/// </summary>
	private Vector3 mNPCTargetPos = Vector3.zero;

	/// <summary>
	/// ダッシュした際のスタート位置
	/// </summary>
	private Vector3 mDushStartPos = Vector3.zero;

	/// <summary>
	/// ダッシュした際のスタート位置とゴール位置との距離
	/// </summary>
	private float mTargetLength = 0;

	/// <summary>
	/// スタート連続押しをしてからコントロールできるかのフラグ
	/// </summary>
	private bool mStartCurveFlg = false;

	/// <summary>
	/// 城を見つけたかどうか
	/// </summary>
	private bool mFindCastle = false;

	/// <summary>
	/// 障害物を見つけたかどうか
	/// </summary>
	private bool mFindObject = false;

	/// <summary>
	/// 一番近いオブジェクトのチェック距離
	/// </summary>
	private float mContactCheckLength = 0;

	/// <summary>
	/// バイブレーションの待ち時間
	/// </summary>
	private float mVibrationWaitTimer = 0;

	/// <summary>
	/// Interval between run vibrations, recomputed every frame from runSpeed by GetMoveTimerRate;
	/// VibrationUpdate compares mVibrationWaitTimer against it.
	/// </summary>
	private float mVibrationWaitTime = 0;

	/// <summary>
	/// アニメーターの再生速度
	/// </summary>
	private float mAnimatorSpeed = 1;

	/// <summary>
	/// ジャンプの高さ
	/// </summary>
	private float mJumpHeight = 0.4f;

	/// <summary>
	/// 旗キャッチ開始時のポジション
	/// </summary>
	private Vector3 mCatchStartPos = new Vector3(0, 0, 0);

	/// <summary>
	/// ターゲットの旗のポジション
	/// </summary>
	private Vector3 mTargetFlagPos = new Vector3(0, 0, 0);

	/// <summary>
	/// 設置判定の開始高さ
	/// </summary>
	private float mGroundCheckStartHeight = 5;

	/// <summary>
	/// Index into FlagManager's flag list of the flag this racer is trying to catch; -1 before any
	/// target is chosen.
	/// </summary>
	private int mTargetFlagNum = -1;

	/// <summary>
	/// 旗の元のポジション
	/// </summary>
	private Vector3 mSubFlagPos = new Vector3(0, 0, 0);

	/// <summary>
	/// Checkpoint number assigned from outside through TargetPointNum. FindCheckPoint compares it
	/// with GetSelectFlagNum and uses it to index mCheckPointFlg.
	/// </summary>
	private int mTargetPointNum = -1;

	/// <summary>
	/// World position of the obstacle or castle that NPCCheckObjCollision is tracking; Vector3.zero
	/// means nothing is tracked.
	/// </summary>
	private Vector3 mContactObjPos = new Vector3(0, 0, 0);

	/// <summary>
	/// スタミナの消費量
	/// </summary>
	[SerializeField]
	private float StaminaDown = 10;

	/// <summary>
	/// スタミナ回復クールタイムの時間（回復の時間）
	/// </summary>
	[SerializeField]
	private float RecoveryTime = 5;

	/// <summary>
	/// ゲーム状況を想定して適正取得速度を求める
	/// </summary>
	[SerializeField]
	private float NPCConditionRate = 1.0f;

	/// <summary>
	/// World position of koshi1 at the end of the previous UpdateCollision pass, used to measure
	/// how far an animation moved the body during RunningCatchEnd.
	/// </summary>
	public Vector3 mOldDemoPos = new Vector3(0, 0, 0);

	/// <summary>
	/// リザルト時のカメラ位置まで移動する数値
	/// </summary>
	[SerializeField]
	public ResultCameraMove[] mResultCameraMove = new ResultCameraMove[2];

	/// <summary>
	/// SEのボリューム
	/// </summary>
	[SerializeField]
	public float mSoundVolume = 1.0f;

	/// <summary>
	/// Sets up model, textures and the menu camera in every scene, then, in a race only, applies
	/// data-sheet values, rolls NPC stamina and starts the Standby coroutine. The order matters:
	/// mFaceMaterialIndex and mDefaultFaceTexture must be set before the first ChangeFace call.
	/// </summary>
	private void Awake()
	{
		// The asset path uses the enum name of the selected character type; it is loaded before
		// the race check, but only dereferenced when mUseExcelData is true.
		mData = Resources.Load<CharaParamExcelData>("Data/Chara/" + Game.Instance.GameLoadCharaType);
		Debug.Log("mData Data/Chara/" + Game.Instance.GameLoadCharaType);

		useCharaType = Game.Instance.GameLoadCharaType;

		mController = GetComponent<CharacterController>();
		mAnimator = GetComponentInChildren<Animator>();

		modelObj.gameObject.transform.localScale = charaScale;

		mNewAngle = transform.localEulerAngles.y;

		//テクスチャーの番号でベースパーツとなる場所が変わるのでその配列を用意
		int[] baseArray = { 1, 1, 1, 1, 1, 1, 0, 0 };
		//テクスチャー番号で配列を検索し、ベースパーツの番号を取得
		mFaceMaterialIndex = baseArray[(int)useCharaType % 8];

		// mFaceMaterialIndex, picked just above as baseArray[type % 8] (Chara03 gives 1, Chara06
		// and Chara14 give 0), selects the face material slot. Its texture is cached here before
		// the loop below replaces textures, so FaceType.Default later restores this texture.
		mDefaultFaceTexture = faceRenderer.materials[mFaceMaterialIndex].mainTexture;
		ChangeFace(FaceType.Default);
		ChangeHandType(HandType.Hand00);

		mNowState = PlayerState.Wait;

		// The returned index identifies this racer to the managers; 0 makes it the
		// human-controlled one for input, sound, vibration, GUI and camera code below.
		charIndex = CharacterModelManager.Instance.SetCharaData(this);

		// The timer starts 0.1 s past Vibration_MoveStart, so if GetMoveTimerRate returns an
		// interval no larger than that, the first eligible running frame vibrates at once.
		mVibrationWaitTimer = DefineTable.Instance.GameParame.Vibration_MoveStart + 0.1f;

		Debug.Log("useCharaType " + useCharaType);

		int num = (int)useCharaType;
		// "D2" pads to two digits, so Chara05 gives "pc05" and Chara12 gives "pc12"; the string is
		// both the folder and the file prefix for every texture loaded below.
		string tmpString = "pc" + num.ToString("D2");

		// mStringPCNum names the child that holds the model parts ("hair", "body", "hand_00",
		// "hand_01", "koshi1"); Awake, CameraUpdate and UpdateCollision look parts up through it
		// by name each time.
		Renderer rend = transform.Find(mStringPCNum).transform.Find("hair").GetComponent<Renderer>();
		Material mat = rend.materials[0];
		mat.mainTexture = Resources.Load("Texture/Character/" + tmpString + "/" + tmpString + "_hair00", typeof(Texture)) as Texture;

		rend = transform.Find(mStringPCNum).transform.Find("body").GetComponent<Renderer>();
		// The face renderer's first two materials are textured here: the slot at
		// mFaceMaterialIndex gets _face00 and the other gets _body00, so the renderer must have at
		// least two materials.
		for (int i = 0; i < 2; i++)
		{
			mat = faceRenderer.materials[i];

			if (i == mFaceMaterialIndex)
			{
				mat.mainTexture = Resources.Load("Texture/Character/" + tmpString + "/" + tmpString + "_face00", typeof(Texture)) as Texture;
			}
			else
			{
				mat.mainTexture = Resources.Load("Texture/Character/" + tmpString + "/" + tmpString + "_body00", typeof(Texture)) as Texture;
			}
		}

		rend = transform.Find(mStringPCNum).transform.Find("hand_00").GetComponent<Renderer>();
		mat = rend.materials[0];
		mat.mainTexture = Resources.Load("Texture/Character/" + tmpString + "/" + tmpString + "_body00", typeof(Texture)) as Texture;

		rend = transform.Find(mStringPCNum).transform.Find("hand_01").GetComponent<Renderer>();
		mat = rend.materials[0];
		mat.mainTexture = Resources.Load("Texture/Character/" + tmpString + "/" + tmpString + "_body00", typeof(Texture)) as Texture;

		// Scales the menu camera's x offset by the screen aspect ratio divided by 1.7777778. A
		// 2400x1080 screen gives 2.222 / 1.778 = 1.25, so the offset moves 25% further out; a
		// screen with exactly that ratio leaves it unchanged.
		float tmpWidth = ((float)Screen.width / Screen.height) / 1.7777778f;
		Vector3 localPos = transform.Find("PlayerMenuCamera").gameObject.transform.localPosition;
		localPos.x *= tmpWidth;
		transform.Find("PlayerMenuCamera").gameObject.transform.localPosition = localPos;

		// Outside a race, setup stops here, leaving MaxSpeed, stamina and flagManager at their
		// defaults; Start and Update also return early in that case.
		if (Game.Instance.IsGame == false)
		{
			return;
		}

		// Data-sheet values replace the inspector values before MaxSpeed is derived on the next
		// line.
		if (mUseExcelData == true)
		{
			mNPCAIType = mData.NPCAIType;
			mNPCTargetAIType = mData.NPCTargetAIType;
			runMaxSpeed = mData.RunMAxSpeed;
			runAcceleRate = mData.RunAccele;
			NPCRunAccele = mData.NPCRunAccele;
			runSpeedDownRate = mData.RunSpeedDown;
			NPCRunSpeedDown = mData.NPCRunSpeedDown;
			jumpSpeedDownRate = mData.JumpSpeedDownRate;
			NPCStaminaRate = mData.NPCStaminaRate;
			NPCStaminaRecovery = mData.NPCStaminaRecovery;
			mStartWaitMin = mData.StartWaitMin;
			mStartWaitMax = mData.StartWaitMax;
		}
		MaxSpeed = MaxSpeedBase * runMaxSpeed;

		float tmpCourseRate = 1.0f;
		if (Game.Instance.SelectCourseLength == Mission.CourseLength.Long)
		{
			tmpCourseRate = 2.0f;
		}

		// Stamina is (base 60 * NPCStaminaRate * random 0.5 to 1.5), truncated to int, then
		// multiplied by 2 on long courses. With rate 1.0 and a roll of 1.2, that is 72, or 144 on
		// a long course. The same value is both the current amount and the cap.
		NPCStamina = NPCStaminaMax = (int)((NPCStaminaBase * NPCStaminaRate) * Random.Range(0.5f, 1.5f)) * tmpCourseRate;

		NPCCoolTimeFlg = false;

		mJumpCatchSpeed = 0;

		mJumpCatchLength = 0;

		mFlagCatchType = -1;

		flagManager = FlagManager.Instance;

		mNowState = PlayerState.Standby;

		// Started by name, so it keeps running until the state leaves Standby.
		StartCoroutine("StandbyWait");

		mFlagCatchSuccess = false;
		mStumbleFlag = false;

		mStumbleTime = 2.0f;
	}

	/// <summary>
	/// While in Standby, mirrors the animator's animDemoHandType curve onto the hand model. It
	/// switches only when the value changes to exactly 0 or 1 and ignores values in between, then
	/// ends on the first frame the state is no longer Standby.
	/// </summary>
	private IEnumerator StandbyWait()
	{
		float fDemoFlagHandType = mAnimator.GetFloat("animDemoHandType");
		ChangeHandType(HandType.Hand00);

		while (true)
		{
			if (fDemoFlagHandType != mAnimator.GetFloat("animDemoHandType"))
			{
				fDemoFlagHandType = mAnimator.GetFloat("animDemoHandType");
				if (fDemoFlagHandType == 0)
				{
					ChangeHandType(HandType.Hand00);
				}
				else if (fDemoFlagHandType == 1)
				{
					ChangeHandType(HandType.Hand01);
				}
			}

			if (mNowState != PlayerState.Standby)
			{
				yield break;
			}

			yield return 0;
		}
	}

	/// <summary>
	/// Records the starting yaw after Awake so CameraUpdate can hold the camera on the start
	/// direction until the dash begins.
	/// </summary>
	private void Start()
	{
		if (Game.Instance.IsGame == false)
		{
			return;
		}

		mStartAngle = transform.localEulerAngles.y;

		mNewAngle = transform.localEulerAngles.y;
	}

	private void Update()
	{
		if (this.gameObject.activeSelf == false)
		{
			return;
		}
		if (Game.Instance.IsGame == false)
		{
			return;
		}

		// Runs before UpdateAngle, so a running catch that starts this frame already steers toward
		// the flag in the same frame.
		if (mNowState == PlayerState.Dush)
		{
			RunningCatchCheck();
		}

		// Order matters: heading is settled before UpdateRun moves along it, UpdateCollision can
		// then push back a step that left the ground, and the camera follows the final position.
		UpdateAngle();

		VibrationUpdate();

		UpdateRun();

		UpdateCollision();

		CameraUpdate();
	}

	/// <summary>
	/// カメラの更新処理を動かす
	/// </summary>
	private void CameraUpdate()
	{
		// Result-camera playback moves linearly through each segment. Every frame adds (End -
		// Start) / MoveTime * deltaTime to position and Euler angles, e.g. x from 0 to 3 over 1.5
		// s advances 2 units per second. Each new segment snaps to its StartPos and StartAngle.
		if (mResultCameraFlg == true)
		{
			Vector3 tmpPos = mResultCameraObj.transform.localPosition;
			tmpPos.x += (mResultCamera.move[mResultCameraNowNum].EndPos.x - mResultCamera.move[mResultCameraNowNum].StartPos.x) / mResultCamera.move[mResultCameraNowNum].MoveTime * Time.deltaTime;
			tmpPos.y += (mResultCamera.move[mResultCameraNowNum].EndPos.y - mResultCamera.move[mResultCameraNowNum].StartPos.y) / mResultCamera.move[mResultCameraNowNum].MoveTime * Time.deltaTime;
			tmpPos.z += (mResultCamera.move[mResultCameraNowNum].EndPos.z - mResultCamera.move[mResultCameraNowNum].StartPos.z) / mResultCamera.move[mResultCameraNowNum].MoveTime * Time.deltaTime;
			mResultCameraObj.transform.localPosition = tmpPos;

			Vector3 tmpAngle = Vector3.zero;
			tmpAngle.x = mResultCameraObj.transform.localEulerAngles.x + (mResultCamera.move[mResultCameraNowNum].EndAngle.x - mResultCamera.move[mResultCameraNowNum].StartAngle.x) / mResultCamera.move[mResultCameraNowNum].MoveTime * Time.deltaTime;
			tmpAngle.y = mResultCameraObj.transform.localEulerAngles.y + (mResultCamera.move[mResultCameraNowNum].EndAngle.y - mResultCamera.move[mResultCameraNowNum].StartAngle.y) / mResultCamera.move[mResultCameraNowNum].MoveTime * Time.deltaTime;
			tmpAngle.z = mResultCameraObj.transform.localEulerAngles.z + (mResultCamera.move[mResultCameraNowNum].EndAngle.z - mResultCamera.move[mResultCameraNowNum].StartAngle.z) / mResultCamera.move[mResultCameraNowNum].MoveTime * Time.deltaTime;
			mResultCameraObj.transform.localRotation = Quaternion.Euler(tmpAngle);

			if (mResultCameraTime > 0)
			{
				mResultCameraTime -= Time.deltaTime;
			}
			else if (mResultCameraTime <= 0)
			{
				// After the last segment, playback stops and the result GUI is shown; the last
				// camera pose is kept.
				mResultCameraNowNum++;
				if (mResultCameraNowNum >= mResultCamera.move.Length)
				{
					mResultCameraFlg = false;

					BeachGameGUIManager.Instance.SetResultGUIActive(true);
				}
				else
				{
					mResultCameraTime = mResultCamera.move[mResultCameraNowNum].MoveTime;
					mResultCameraObj.transform.localPosition = mResultCamera.move[mResultCameraNowNum].StartPos;
					mResultCameraObj.transform.localRotation = Quaternion.Euler(mResultCamera.move[mResultCameraNowNum].StartAngle);
				}
			}
		}
		else
		{
			// The game camera sits mGameCameraLength.z behind koshi1 along the yaw mAngle, at
			// fixed height mGameCameraLength.y. With mAngle 0 and the defaults, it is 2.0 behind
			// on z and 1.8 up.
			Vector3 pos = transform.Find(mStringPCNum).transform.Find("koshi1").gameObject.transform.localPosition;
			float mAngle = 0;
			// Before Dush, the camera yaw is set to the start yaw minus the body's current yaw,
			// which cancels the body's turning so the view stays on the start direction during
			// standby and the start turn.
			if (mNowState < PlayerState.Dush)
			{
				mAngle = mStartAngle - transform.localEulerAngles.y;
				mGameCamera.transform.localRotation = Quaternion.Euler(15, mAngle, 0);
			}
			else
			{
				// From Dush on, the camera eases back to straight behind the body at 15 degrees
				// pitch, covering deltaTime of the remaining rotation each frame.
				mGameCamera.transform.localRotation = Quaternion.Slerp(mGameCamera.transform.localRotation, Quaternion.Euler(15, 0, 0), Time.deltaTime);
				mAngle = mGameCamera.transform.localEulerAngles.y;
			}

			mAngle = mAngle * Mathf.Deg2Rad;
			pos.x -= Mathf.Sin(mAngle) * mGameCameraLength.z;
			pos.y = mGameCameraLength.y;
			pos.z -= Mathf.Cos(mAngle) * mGameCameraLength.z;
			mGameCamera.transform.localPosition = pos;

			// mFlagCatchType is -1 until a catch coroutine sets it to 0 (jump) or 1 (running). The
			// demo camera is then placed at koshi1 scaled by charaScale plus the matching
			// mDemoCamera offset, and Slerp with t 1 sets its rotation directly to the body's
			// angles plus the configured angle.
			if (mFlagCatchType != -1)
			{
				pos = transform.Find(mStringPCNum).transform.Find("koshi1").gameObject.transform.localPosition;
				pos.x = pos.x * charaScale.x + mDemoCamera[mFlagCatchType].mDemoCameraPos.x;
				pos.y = mDemoCamera[mFlagCatchType].mDemoCameraPos.y * charaScale.y;
				pos.z = pos.z * charaScale.z + mDemoCamera[mFlagCatchType].mDemoCameraPos.z;

				GameObject tmpDemoCamera = transform.Find("PlayerDemoAnimCamera").gameObject;
				tmpDemoCamera.transform.localPosition = pos;

				Vector3 tmpV = transform.localEulerAngles;
				tmpV += mDemoCamera[mFlagCatchType].mDemoCameraAngle;

				tmpDemoCamera.transform.rotation = Quaternion.Slerp(tmpDemoCamera.transform.rotation, Quaternion.Euler(tmpV), 1.0f);
			}
		}
	}

	/// <summary>
	/// Handles controller vibration for the human racer in states after Standby and before Result.
	/// </summary>
	private void VibrationUpdate()
	{
		if (mNowState <= PlayerState.Standby)
		{
			return;
		}
		if (mNowState >= PlayerState.Result)
		{
			return;
		}

		// The interval depends on current speed, so faster running can change how often the run
		// vibration fires.
		mVibrationWaitTime = DefineTable.Instance.GameParame.GetMoveTimerRate(runSpeed);

		//プレイヤーの場合のみ
		if (charIndex == 0 && runSpeed != 0)
		{
			// While running or catching on the run, a vibration fires each time the timer passes
			// the interval, and the timer then restarts at 0.
			if (mNowState == PlayerState.Standby ||
				mNowState == PlayerState.StartDush ||
				mNowState == PlayerState.Dush ||
				mNowState == PlayerState.RunningCatch ||
				mNowState == PlayerState.RunningCatchEnd)
			{
				mVibrationWaitTimer += Time.deltaTime;
				if (mVibrationWaitTimer > mVibrationWaitTime)
				{
					Game.Instance.VibrationActive(DefineTable.Instance.GameParame.Vibration_Run);
					mVibrationWaitTimer = 0;
				}
			}
			else if (mNowState == PlayerState.JumpCatch && mVibrationWaitTimer != -1)
			{
				// A jump catch schedules one delayed sliding vibration. Setting the timer to -1
				// blocks rescheduling during the same JumpCatch; back in a running state the timer
				// counts up from -1.
				Invoke("WaitVibe", DefineTable.Instance.GameParame.Vibration_SlidingWaitTime);
				mVibrationWaitTimer = -1;
			}
		}
	}

	/// <summary>
	/// キャラクターを走らせる
	/// </summary>
	private void UpdateRun()
	{
		// Movement runs only from Dush through RunningCatchEnd; standby, start dash and result
		// states return here.
		if (mNowState < PlayerState.Dush)
		{
			return;
		}

		if (mNowState >= PlayerState.Result)
		{
			return;
		}

		// Catch end states go back to Dush once their animator curve reaches 1: after a jump catch
		// with the walk animation state, and after a running catch (failed or successful) with
		// state 1.
		if (mNowState == PlayerState.JumpCatchEnd && mAnimator.GetFloat("animJumpCatchToStand") >= 1)
		{
			mAnimator.SetInteger("animDushState", 0);
			mAnimator.SetBool("animJumpCatch", false);

			mNowState = PlayerState.Dush;
		}
		else if (mNowState == PlayerState.RunningCatchEnd && mAnimator.GetFloat("animRunningCatchFailed") >= 1 && !mFlagCatchSuccess)
		{
			Debug.Log("mNowState = PlayerState.Dush charIndex " + charIndex);
			mAnimator.SetInteger("animDushState", 1);
			mAnimator.SetBool("animRunningCatch", false);
			mNowState = PlayerState.Dush;
		}
		else if (mNowState == PlayerState.RunningCatchEnd && mAnimator.GetFloat("animRunningCatchEnd") >= 1 && mFlagCatchSuccess)
		{
			mAnimator.SetInteger("animDushState", 1);
			mAnimator.SetBool("animRunningCatch", false);
			mNowState = PlayerState.Dush;
		}

		Vector3 localPos = transform.localPosition;

		// Converts the yaw into the range -180 to 180 before taking sine and cosine, e.g. 270
		// becomes (180 - 90) * -1 = -90.
		float angleRad = transform.localEulerAngles.y;
		angleRad %= 360;
		if (angleRad > 180)
		{
			angleRad = (180 - (angleRad - 180)) * -1;
		}
		else if (angleRad < -180)
		{
			angleRad = 180 + (angleRad + 180);
		}
		angleRad = angleRad * Mathf.Deg2Rad;

		// Jumping scales forward speed by jumpSpeedDownRate, e.g. 0.8 makes a jump cover 80% of
		// the ground a run would.
		float tmpJumpSpeed = (mNowState == PlayerState.Jump) ? jumpSpeedDownRate : 1.0f;

		// Yaw 0 moves along +z and 90 along +x. With yaw 90, MaxSpeed 18, runSpeed 0.5 and
		// deltaTime 0.02, x grows by 0.18 this frame.
		localPos.x += Mathf.Sin(angleRad) * MaxSpeed * runSpeed * tmpJumpSpeed * Time.deltaTime;

		localPos.z += Mathf.Cos(angleRad) * MaxSpeed * runSpeed * tmpJumpSpeed * Time.deltaTime;

		transform.localPosition = localPos;

		// This runs after the move, so the old speed still applies this frame. From JumpCatchEnd
		// on, speed drops to 0; during JumpCatch it decays by a third of the speed the catch
		// started with per second, reaching 0 after about 3 s.
		if (mNowState >= PlayerState.JumpCatchEnd)
		{
			runSpeed = 0;
		}
		else if (mNowState == PlayerState.JumpCatch)
		{
			runSpeed -= (mJumpCatchSpeed / 3) * Time.deltaTime;
		}

		// The thresholds in mDushMotionRate map runSpeed to an animation state from 0 (walk) to 3
		// (fastest run).
		int animState = mAnimator.GetInteger("animDushState");
		int tmpState = 3;
		for (int i = 0; i < 3; i++)
		{
			if (runSpeed <= mDushMotionRate[i])
			{
				tmpState = i;
				break;
			}
		}

		if (animState != tmpState && mNowState < PlayerState.Jump && mAnimator.GetBool("animStaggersFlg") == false)
		{
			// The current motion time is passed to CrossFade so the new run cycle continues from
			// the same step phase. The change is skipped while jumping, catching or staggering.
			float tmpTime = mAnimator.GetFloat("animDushMotionTime");

			mAnimator.SetInteger("animDushState", tmpState);

			string tmpTarget;

			switch (tmpState)
			{
				case 0:
					tmpTarget = "walk";
				break;

				case 1:
					tmpTarget = "dush_low";
				break;

				case 2:
					tmpTarget = "dush";
				break;

				case 3:
					tmpTarget = "dush_hight";
				break;

				default:
					tmpTarget = "dush";
				break;
			}

			mAnimator.CrossFade(tmpTarget, 0.45f, -1, tmpTime);
		}

		//一番近い旗までの距離でゲームの進行度を求める
		int flagLong = -1;
		// Progress is measured against the nearest uncaught flag by horizontal distance; ties go
		// to the later index because the test uses >=.
		float longFlagLength = 0;
		for (int i = 0; i < flagManager.FlagNowNum; i++)
		{
			if (flagManager.GetCatchFlag(i) == true)
			{
				continue;
			}
			Vector3 v = (transform.localPosition - flagManager.GetFlagPos(i));
			float flagPlayerLength = Mathf.Sqrt(v.x * v.x + v.z * v.z);

			if (longFlagLength >= flagPlayerLength || flagLong == -1)
			{
				longFlagLength = flagPlayerLength;

				flagLong = i;
			}
		}

		if (flagLong != -1)
		{
			float[] lengthRates = { 0.7f, 0.4f, 0.0f };
			int progression = 0;
			Vector3 v = (transform.localPosition - flagManager.GetFlagPos(flagLong));
			float flagPlayerLength = Mathf.Sqrt(v.x * v.x + v.z * v.z);
			for (int i = 0; i < 2; i++)
			{
				// The ratio distance / mTargetLength sets progression: 0 while the ratio is at
				// least 0.7, 1 from 0.4 up to 0.7, 2 below 0.4. With mTargetLength 20 and distance
				// 10, the ratio is 0.5, so progression is 1. While mTargetLength is still 0, a
				// nonzero distance gives infinity, so progression stays 0.
				if ((flagPlayerLength / mTargetLength) >= lengthRates[i])
				{
					break;
				}

				progression = i + 1;
			}

			// GameProgression is shared by all racers and only ever raised here, so the leading
			// racer sets the phase that NPCAccele uses for every NPC.
			if (Game.Instance.GameProgression < progression)
			{
				Game.Instance.GameProgression = progression;
			}
		}

		// Footstep and jump sounds for the human racer. A sound plays when its animator curve
		// passes +0.85 or -0.85, and the flag blocks repeats until the curve returns to the middle
		// band, giving one sound per swing.
		if (charIndex == 0)
		{
			if (mAnimator.GetFloat("animStepSE") >= 0.85f)
			{
				if (mSoundStepPlayFlg == false)
				{
					SoundManager.Instance.PlaySE("SE_Run_1", mSoundVolume);
				}
				mSoundStepPlayFlg = true;
			}
			else if (mAnimator.GetFloat("animStepSE") <= -0.85f)
			{
				if (mSoundStepPlayFlg == false)
				{
					SoundManager.Instance.PlaySE("SE_Run_2", mSoundVolume);
				}
				mSoundStepPlayFlg = true;
			}
			else
			{
				mSoundStepPlayFlg = false;
			}

			if (mAnimator.GetFloat("animJumpSE") >= 0.85f)
			{
				if (mSoundJumpPlayFlg == false)
				{
					SoundManager.Instance.PlaySE("SE_Jump_1", mSoundVolume);
				}
				mSoundJumpPlayFlg = true;
			}
			else if (mAnimator.GetFloat("animJumpSE") <= -0.85f)
			{
				if(mSoundJumpPlayFlg == false)
				{
					SoundManager.Instance.PlaySE("SE_Jump_2", mSoundVolume);
				}
				mSoundJumpPlayFlg = true;
			}
			else
			{
				mSoundJumpPlayFlg = false;
			}
		}

		// On reaching zero speed, animWalkToStop is raised once and WaitStopToWait is started.
		// Moving again clears it and, if the idle pose was already entered, restores the running
		// hand.
		if (runSpeed <= 0)
		{
			runSpeed = 0;
			if (mAnimator.GetBool("animWalkToStop") == false)
			{
				mAnimator.SetBool("animWalkToStop", true);

				StartCoroutine("WaitStopToWait");
			}
		}
		else
		{
			if (mAnimator.GetBool("animWalkToStop") == true)
			{
				mAnimator.SetBool("animWalkToStop", false);
			}

			if (mAnimator.GetBool("animStopToWait") == true)
			{
				mAnimator.SetBool("animStopToWait", false);

				ChangeHandType(HandType.Hand01);
			}
		}
	}

	/// <summary>
	/// 減速してからバイブを鳴らす時に使う関数
	/// </summary>
	private void WaitVibe()
	{
		// Called through Invoke after Vibration_SlidingWaitTime, so the sliding vibration lands
		// later in the jump catch rather than at its start.
		Game.Instance.VibrationActive(DefineTable.Instance.GameParame.Vibration_Sliding);
	}

	/// <summary>
	/// スタンバイ中のスピード計算
	/// </summary>
	/// <param name="speed"> 速度 </param>
	public void Accele(float speed)
	{
		// Maps the human racer's input level `speed` to runSpeed, ignored from JumpCatch on.
		// Rising input (not below the previous value) without a stumble uses the ease-out curve 1
		// - (1 - s)^2; otherwise it uses s^2. At s = 0.5, rising gives 0.75 and falling gives
		// 0.25.
		if (mNowState >= PlayerState.JumpCatch)
		{
			return;
		}

		float tmpRunSpeed = runSpeed;

		if (mTouchSpeed <= speed && mStumbleFlag == false)
		{
			runSpeed = 1 - Mathf.Pow(1 - speed, 2);
		}
		else
		{
			runSpeed = Mathf.Pow(speed, 2);
		}

		mTouchSpeed = speed;

		// At full output, the speed instead creeps up from its previous value by runAcceleRate *
		// random(0.01, 0.3) per second and is capped at 1.15. For example, 1.0 with rate 1, roll
		// 0.2 and deltaTime 0.02 becomes 1.004.
		if (runSpeed >= 1.0f)
		{
			runSpeed = tmpRunSpeed + runAcceleRate * Random.Range(NPCRunAcceleBase, 0.3f) * Time.deltaTime;
			if (runSpeed >= 1.15f)
			{
				runSpeed = 1.15f;
			}
		}

		// 速度制限
		if (runSpeed <= 0)
		{
			runSpeed = 0;
		}
	}

	/// <summary>
	/// プレイヤー位置とゴール位置のデータをもらう
	/// </summary>
	public void NPCSetDushStartPos()
	{
		// Counts uncaught flags; with none left, the stored start position and distance are kept
		// as they were.
		int flag = 0;
		for (int i = 0; i < FlagManager.Instance.FlagNowNum; i++)
		{
			if (FlagManager.Instance.GetFlagData(i).CatchFlag == false)
			{
				flag++;
			}
		}

		if (flag == 0)
		{
			return;
		}

		// mNPCTargetPos must already be set, because the horizontal distance to it becomes
		// mTargetLength, the denominator of the progression ratios in UpdateRun and NPCAccele.
		mDushStartPos = transform.localPosition;

		Vector3 v = transform.localPosition - mNPCTargetPos;
		mTargetLength = Mathf.Sqrt(v.x * v.x + v.z * v.z);
	}

	/// <summary>
	/// NPCの加速度関数
	/// </summary>
	public void NPCAccele()
	{
		// Per-call NPC speed update: progression, stamina and cooldown, then acceleration or
		// deceleration capped by the AI type's per-phase limits.
		if (this.gameObject.activeSelf == false)
		{
			return;
		}

		if (mNowState == PlayerState.Jump)
		{
			return;
		}

		// Runs below JumpCatch except while jumping, and also during RunningCatch and
		// RunningCatchEnd.
		if (mNowState >= PlayerState.JumpCatch && 
			mNowState != PlayerState.RunningCatch && 
			mNowState != PlayerState.RunningCatchEnd)
		{
			return;
		}

		float tmp = runSpeed;

		// Same progression rule as in UpdateRun, but measured against this NPC's own target
		// position and mTargetLength.
		float[] lengthRates = { 0.7f, 0.4f, 0.0f };
		int progression = 0;
		Vector3 v = transform.localPosition - mNPCTargetPos;
		float targetPlayerLength = Mathf.Sqrt(v.x * v.x + v.z * v.z);
		for (int i = 0; i < 2; i++)
		{
			if ((targetPlayerLength / mTargetLength) >= lengthRates[i])
			{
				break;
			}

			progression = i + 1;
		}

		if (Game.Instance.GameProgression < progression)
		{
			Game.Instance.GameProgression = progression;
		}

		if (mNowState == PlayerState.Dush)
		{
			bool tmpFlag = false;
			// In the Standard cup, each AI type has one free phase: FsatDush at progression 0,
			// MarkDush at 1 and FinalDush at 2. In that phase, stamina does not drain and any
			// cooldown ends at once.
			if (Game.Instance.SelectCupType == Mission.CupType.Standard)
			{
				switch (mNPCAIType)
				{
					case NPCAIType.Default:
					break;
					case NPCAIType.FsatDush:
						if (Game.Instance.GameProgression == 0)
						{
							tmpFlag = true;
						}
					break;
					case NPCAIType.FinalDush:
						if (Game.Instance.GameProgression == 2)
						{
							tmpFlag = true;
						}
						break;
					case NPCAIType.MarkDush:
						if (Game.Instance.GameProgression == 1)
						{
							tmpFlag = true;
						}
						break;
				}
			}

			if (NPCCoolTimeFlg == false && tmpFlag == false)
			{
				//ダッシュしたことによるスタミナの消費
				NPCStamina -= StaminaDown * Time.deltaTime;
				// Stamina drains by StaminaDown per second, so 60 stamina at 10 per second lasts 6
				// s, after which the cooldown starts.
				if (NPCStamina <= 0)
				{
					NPCStamina = 0;
					NPCCoolTimeFlg = true;

					//スタミナゼロのクールタイム
					if (runSpeed == 0)
					{
						// NPCCoolTimeSpeed is 0 if stopped, else animDushState + 1 (1 to 4), so
						// faster running picks a longer cooldown and a lower minimum recovery roll
						// below.
						NPCCoolTimeSpeed = 0;
					}
					else
					{
						NPCCoolTimeSpeed = mAnimator.GetInteger("animDushState") + 1;
					}

					int[] coolTimeNum = { 5, 15, 30, 45, NPCStaminaBase };
					// Cooldown = RecoveryTime * table value / 60. With RecoveryTime 5 and index 3,
					// that is 5 * 45 / 60 = 3.75 s; when stopped, it is 5 * 5 / 60, about 0.42 s.
					NPCCoolTime = RecoveryTime * (coolTimeNum[NPCCoolTimeSpeed] / (float)NPCStaminaBase);
				}
			}
			else if (NPCCoolTimeFlg == true)
			{
				//ダッシュしないことによるスタミナの回復　急激なほど回復することが多い
				float[,] recoveryRate =
				{
					{ 0.9f, 1.0f },
					{ 0.8f, 1.0f },
					{ 0.7f, 1.0f },
					{ 0.6f, 1.0f },
					{ 0.5f, 1.0f }
				};
				// Each call adds a whole-number amount, 60 * NPCStaminaRate * a random factor from
				// the row's low value to 1, not scaled by deltaTime, so stamina refills to the cap
				// within a few calls. Speed stays limited until the cooldown timer runs out.
				NPCStamina += (int)(NPCStaminaBase * NPCStaminaRate * Random.Range(recoveryRate[NPCCoolTimeSpeed, 0], recoveryRate[NPCCoolTimeSpeed, 1]));
				if (NPCStamina >= NPCStaminaMax)
				{
					NPCStamina = NPCStaminaMax;
				}

				NPCCoolTime -= Time.deltaTime;
				if (NPCCoolTime <= 0 || tmpFlag == true)
				{
					NPCCoolTime = 0;
					NPCCoolTimeFlg = false;
				}
			}
		}

		//各種モードによる適正速度の違い
		float[] acceleRates = {1, 1, 1};
		// Index 0 to 2 of both arrays matches GameProgression. Default, and every cup other than
		// Standard, keeps all multipliers at 1.
		float[] maxSpeedRates = {1, 1, 1};

		if (Game.Instance.SelectCupType == Mission.CupType.Standard)
		{
			switch (mNPCAIType)
			{
				case NPCAIType.Default:
					acceleRates[0] = 1.0f;
					acceleRates[1] = 1.0f;
					acceleRates[2] = 1.0f;
					maxSpeedRates[0] = 1.0f;
					maxSpeedRates[1] = 1.0f;
					maxSpeedRates[2] = 1.0f;
					break;
				case NPCAIType.FsatDush:
					acceleRates[0] = 1.3f;
					acceleRates[1] = 0.95f;
					acceleRates[2] = 0.75f;

					maxSpeedRates[0] = 1.3f;
					maxSpeedRates[1] = 1.0f;
					maxSpeedRates[2] = 0.9f;
					break;
				case NPCAIType.FinalDush:
					acceleRates[0] = 1.1f;
					acceleRates[1] = 1.0f;
					acceleRates[2] = 0.9f;

					maxSpeedRates[0] = 0.85f;
					maxSpeedRates[1] = 0.95f;
					maxSpeedRates[2] = 1.15f;
					break;
				case NPCAIType.MarkDush:
					acceleRates[0] = 1.1f;
					acceleRates[1] = 1.0f;
					acceleRates[2] = 0.9f;

					maxSpeedRates[0] = 1.0f;
					maxSpeedRates[1] = 1.05f;
					maxSpeedRates[2] = 0.95f;
					break;
			}
		}

		// After a successful catch, the NPC slows at three times the normal rate.
		if (mFlagCatchSuccess == true)
		{
			tmp -= NPCRunSpeedDownBase * NPCRunSpeedDown * 3 * Time.deltaTime;
		}
		else if (mStumbleFlag == false && NPCCoolTimeFlg == false && flagManager.GetCatchFlag(mTargetFlagNum) == false)
		{
			// Acceleration per second is 0.01 * NPCRunAccele * phase rate * 24. With NPCRunAccele
			// 0.1 and rate 1.3, that is 0.0312 per second. It applies only when not stumbling, not
			// in cooldown and while the target flag is still uncaught; otherwise the NPC slows.
			tmp += NPCRunAcceleBase * NPCRunAccele * acceleRates[Game.Instance.GameProgression] * 3 * 8 * Time.deltaTime;
		}
		else
		{
			tmp -= NPCRunSpeedDownBase * NPCRunSpeedDown * Time.deltaTime;
		}


		// Speed is capped at the phase's max rate times NPCConditionRate and floored at 0.
		if (tmp >= maxSpeedRates[Game.Instance.GameProgression] * NPCConditionRate)
		{
			tmp = maxSpeedRates[Game.Instance.GameProgression] * NPCConditionRate;
		}
		else if (tmp <= 0)
		{
			tmp = 0;
		}

		//スタート時点の速度
		if (mNowState < PlayerState.Dush)
		{
			// Before Dush, the speed is fixed at 30% of the phase-0 cap, e.g. 0.39 for FsatDush.
			tmp = maxSpeedRates[0] * 0.3f;
		}

		// While stumbling, only a lower result is applied, so a stumble can slow the NPC but never
		// speed it up.
		if (mStumbleFlag == true && runSpeed <= tmp)
		{
			return;
		}
		runSpeed = tmp;
	}

	/// <summary>
	/// NPCの動きを一括して調整するための変数
	/// </summary>
	/// <param name="rate"></param>
	public void SetNPCCondition(float rate)
	{
		// The given rate is scaled by 0.8 before it caps NPC speed, so a rate of 1.25 allows a cap
		// of 1.0.
		NPCConditionRate = rate * 0.8f;
	}

	public float RunMaxSpeed
	{
		get
		{
			return runMaxSpeed;
		}
	}

	public float RunAcceleRate
	{
		get
		{
			return runAcceleRate;
		}
	}

	public float RunSpeedDownRate
	{
		get
		{
			return runSpeedDownRate;
		}
	}

	/// <summary>
	/// スタートダッシュから走り出しまでの処理
	/// </summary>
	/// <returns></returns>
	private IEnumerator StartDushWait()
	{
		// Start-dash sequence, started by ChangeState(StartDush) with the animator at half speed.
		// It picks the turn direction, applies the start rotation, and switches to Dush when the
		// dash motion finishes.
		bool fAnimStartTurnChange = false;
		bool fAnimStandupTurnStart = false;
		bool rotateSucces = false; //フリモが正確に回転できたかどうかのフラグ

		// NPCs always use turn direction 1 and never count as a successful tilt, so they get the
		// mStartDushRotate[1] rotation.
		if (charIndex != 0)
		{
			//NPCは回転方向を固定する
			mAnimator.SetInteger("animStartAngleState", 1);
		}

		while (true)
		{
			// Until animStartTurnChange reaches 1, the human racer's device tilt picks the
			// direction. The angle is the gravity direction in degrees plus 90, so gravity (0, -1)
			// gives 0. At 5 or more the direction is 1, at -5 or less it is 2, and either counts
			// as success; inside that band a random direction is chosen each frame.
			if (mAnimator.GetFloat("animStartTurnChange") < 1 && fAnimStartTurnChange == false)
			{
				//角度を使ったタイミング認識
				float angle = Mathf.Atan2(Input.gyro.gravity.y, Input.gyro.gravity.x) * 180 / Mathf.PI + 90;

				if (charIndex != 0)
				{
					//NPCは固定した回転方向のまま
				}
				else if (angle >= 5.0f)
				{
					mAnimator.SetInteger("animStartAngleState", 1);
					rotateSucces = true;
				}
				else if (angle <= -5.0f)
				{
					mAnimator.SetInteger("animStartAngleState", 2);
					rotateSucces = true;
				}
				else
				{
					mAnimator.SetInteger("animStartAngleState", Random.Range(1, 3));
				}
			}
			else
			{
				// When the turn-change curve reaches 1, StartLookWait is started exactly once; it
				// unlocks LookToTarget steering 0.95 s later.
				if (fAnimStartTurnChange == false)
				{
					StartCoroutine("StartLookWait");
				}

				fAnimStartTurnChange = true;
			}

			// Applied once, when animStandupTurnStart first goes above 0: the heading turns by
			// mStartDushRotate[0] after a real tilt or by [1] otherwise, added for direction 1 and
			// subtracted for direction 2.
			if (mAnimator.GetFloat("animStandupTurnStart") > 0 && fAnimStandupTurnStart == false)
			{
				fAnimStandupTurnStart = true;

				if (mAnimator.GetInteger("animStartAngleState") == 1)
				{
					if (rotateSucces == true)
					{
						mNewAngle += mStartDushRotate[0];
					}
					else
					{
						mNewAngle += mStartDushRotate[1];
					}
				}
				else if (mAnimator.GetInteger("animStartAngleState") == 2)
				{
					if (rotateSucces == true)
					{
						mNewAngle -= mStartDushRotate[0];
					}
					else
					{
						mNewAngle -= mStartDushRotate[1];
					}
				}

				mStartCurveWait = rotateSucces;
			}

			// When the dash motion completes, animator speed returns to 1 (halved by ChangeState),
			// the running hand is shown, heading correction is scheduled and the state becomes
			// Dush.
			if (mAnimator.GetFloat("animDushMotion") >= 1)
			{
				//アニメーションスピードを元に戻す処理
				mAnimator.speed = 1.0f;
				mAnimatorSpeed = 1.0f;

				ChangeHandType(HandType.Hand01);
				StartCoroutine("StartCurveWait");

				mNowState = PlayerState.Dush;

				if (charIndex != 0)
				{
					runSpeed = NPCStartDushSpeed;
				}

				// The jump button is shown only for the human racer, in the analog or standard
				// variant to match the GUI setting.
				if (charIndex == 0)
				{
					//ジャンプボタンを出す
					if (BeachGameGUIManager.Instance.analogFlag == true)
					{
						BeachGameGUIManager.Instance.SetMainGUISpriteActive("JumpButton_Analog", true);
					}
					else
					{
						BeachGameGUIManager.Instance.SetMainGUISpriteActive("JumpButton", true);
					}
				}

				yield break;
			}

			yield return 0;
		}
	}

	/// <summary>
	/// Half a second into the dash, the human racer in the Standard cup gets an automatic heading
	/// correction toward the nearest uncaught flag, which UpdateAngle spreads over about one
	/// second.
	/// </summary>
	private IEnumerator StartCurveWait()
	{
		//ダッシュ直後の曲がりを軽減するためにちょっとだけ待って判定する処理
		yield return new WaitForSeconds(0.5f);

		if (charIndex == 0 && Game.Instance.SelectCupType == Mission.CupType.Standard)
		{
			//一番近い旗を見つける処理
			int flag = -1;
			float leng = 0;
			for (int i = 0; i < flagManager.FlagNowNum; i++)
			{
				if (flagManager.GetCatchFlag(i) == true)
				{
					continue;
				}
				Vector3 v = transform.localPosition - flagManager.GetFlagPos(i);
				float flagPlayerLeng = Mathf.Sqrt(v.x * v.x + v.z * v.z);
				if (leng >= flagPlayerLeng || flag == -1)
				{
					leng = flagPlayerLeng;
					flag = i;
				}
			}

			float angle = mNewAngle;
			angle %= 360;
			if (angle > 180)
			{
				angle = (180 - (angle - 180)) * -1;
			}
			else if (angle < -180)
			{
				angle = 180 + (angle + 180);
			}
			angle = angle * Mathf.Deg2Rad;
			Vector3 vA = (flagManager.GetFlagPos(flag) - transform.position);

			//基準点との角度の取得
			float newSin = Mathf.Sin(angle);
			float newCos = Mathf.Cos(angle);
			// Dot product of the flag direction with the unit heading (sin, cos) over the lengths
			// gives the cosine of the angle between them; Acos returns 0 to 180 degrees.
			float newRad = (vA.x * newSin + vA.z * newCos) / (Mathf.Sqrt(vA.x * vA.x + vA.z * vA.z) * Mathf.Sqrt(newSin * newSin + newCos * newCos));

			float radResult = Mathf.Acos(newRad) * 180 / Mathf.PI;

			//マイナスかプラスかの判定をするための計算の値
			float radResult2 = ((vA.x * newCos - vA.z * newSin) * 180 / Mathf.PI) % 360;

			Debug.Log("StartCurveWait radIp " + radResult + " radOp " + radResult2);

			// The sign of vA.x * cos - vA.z * sin decides the side: with heading 0, a flag on +x
			// is positive and adds the angle (turn right). A flag 30 degrees to the right adds 30
			// to mCorrectionAngle.
			if (radResult2 < 0)
			{
				mCorrectionAngle -= radResult;
			}
			else
			{
				mCorrectionAngle += radResult;
			}

			// UpdateAngle adds mCorrectionAngle * deltaTime to the heading while mWaitTime is
			// below 1 second, then clears this flag.
			IsCorrection = true;
		}
	}

	/// <summary>
	/// 止まってから数秒後にWAITへ遷移する
	/// </summary>
	/// <returns></returns>
	private IEnumerator WaitStopToWait()
	{
		// Three seconds after stopping, the idle pose and empty hand are set, unless a catch or
		// later state has begun. UpdateAngle stops these by name when the racer turns on the spot.
		yield return new WaitForSeconds(3.0f);

		if (mNowState < PlayerState.JumpCatch)
		{
			if (mAnimator.GetBool("animStopToWait") == false)
			{
				mAnimator.SetBool("animStopToWait", true);
			}

			ChangeHandType(HandType.Hand00);
		}
	}

	/// <summary>
	/// キャラクターの角度を更新する
	/// </summary>
	private void UpdateAngle()
	{
		// Steering applies up to RunningCatch; later states keep their rotation.
		if (mNowState > PlayerState.RunningCatch)
		{
			return;
		}

		float oldAngle = transform.localEulerAngles.y;

		if (IsCorrection == true && mWaitTime < 1.0f)
		{
			mNewAngle += mCorrectionAngle * Time.deltaTime;
			mWaitTime += Time.deltaTime;
		}
		else if (mWaitTime > 1.0f)
		{
			mWaitTime = 0;
			IsCorrection = false;
		}

		// During catches, the body turns toward the direction from the catch start to the target
		// flag, by 5% of the remaining rotation per frame for a jump catch and 10% for a running
		// catch.
		if (mNowState == PlayerState.JumpCatch)
		{
			transform.rotation = Quaternion.Slerp
				(
					transform.rotation,
					Quaternion.LookRotation(mTargetFlagPos - mCatchStartPos),
					0.05f
				);
		}
		else if (mNowState == PlayerState.RunningCatch)
		{
			transform.rotation = Quaternion.Slerp
				(
					transform.rotation,
					Quaternion.LookRotation(mTargetFlagPos - mCatchStartPos),
					0.1f
				);
		}
		else if (mFindObject == true)
		{
			// Otherwise it turns toward mNewAngle, by half the remaining rotation per frame while
			// avoiding an obstacle and 30% otherwise. These fractions are per frame, so the turn
			// rate follows the frame rate.
			transform.rotation = Quaternion.Slerp
				(
					transform.rotation,
					Quaternion.Euler(0, mNewAngle, 0),
					0.5f
				);
		}
		else
		{
			transform.rotation = Quaternion.Slerp
				(
					transform.rotation,
					Quaternion.Euler(0, mNewAngle, 0), 
					0.3f
				);
		}

		float sub = oldAngle - transform.localEulerAngles.y;

		// A yaw change of 0.1 degree or more while standing still plays the turn animation and
		// cancels the pending switch to idle.
		if ((sub >= 0.1f || sub <= -0.1f) && runSpeed <= 0)
		{
			mAnimator.SetBool("animTurnFlg", true);
			StopCoroutine("WaitStopToWait");
		}
		else
		{
			mAnimator.SetBool("animTurnFlg", false);
			if (runSpeed <= 0)
			{
				StartCoroutine("WaitStopToWait");
			}
		}
	}

	/// <summary>
	/// Sets both the target heading and the current rotation (Slerp with t 1), so UpdateAngle keeps
	/// the racer at this angle.
	/// </summary>
	public void SetAngle(float angle)
	{
		mNewAngle = angle;

		transform.rotation = Quaternion.Slerp
		(
			transform.rotation,
			Quaternion.Euler(0, angle, 0),
			1.0f
		);
	}

	/// <summary>
	/// Adds `angle` to the target heading, which UpdateAngle turns toward over the following
	/// frames. Ignored during StartDush, while StartDushWait adjusts mNewAngle itself.
	/// </summary>
	public void SetNewAngle(float angle)
	{
		if (mNowState == PlayerState.StartDush)
		{
			return;
		}

		float cornerRotate = 1.5f - runSpeed;

		if (charIndex == 0)
		{
			int countLeft = BeachGameGUIManager.Instance.CountLeft;
			int countRight = BeachGameGUIManager.Instance.CountRight;
			if (Mathf.Abs(countLeft - countRight) >= 2)
			{
				cornerRotate = 1.5f;
			}
		}

		if (mNowState < PlayerState.Dush)
		{
			cornerRotate = 1.0f;
		}

		mNewAngle += angle;
	}

	/// <summary>
	/// Same body as SetNewAngle: the heading grows by `angle`, except during StartDush.
	/// </summary>
	public void SetNewAnglePlayer(float angle)
	{
		if (mNowState == PlayerState.StartDush)
		{
			return;
		}

		float cornerRotate = 1.5f - runSpeed;

		if (charIndex == 0)
		{
			int countLeft = BeachGameGUIManager.Instance.CountLeft;
			int countRight = BeachGameGUIManager.Instance.CountRight;
			if (Mathf.Abs(countLeft - countRight) >= 2)
			{
				cornerRotate = 1.5f;
			}
		}

		if (mNowState < PlayerState.Dush)
		{
			cornerRotate = 1.0f;
		}

		mNewAngle += angle;
	}

	/// <summary>
	/// NPC steering toward `pos`. It waits until StartLookWait has set mStartCurveFlg and is
	/// skipped while avoiding an obstacle. `time` is the Slerp fraction per call; mNewAngle is
	/// synced afterwards so UpdateAngle does not pull the body back.
	/// </summary>
	public void LookToTarget(Vector3 pos, float time)
	{
		if (mStartCurveFlg == false)
		{
			return;
		}
		if (mFindObject == true)
		{
			return;
		}

		//mRunningCatchFailedPenaltyで旗キャッチ出来なかったペナルティを実装（回転を悪くする）
		float tmp = 1.0f;
		// For 1.5 s after the 1 s block that follows a failed running catch, turning uses 12% of
		// the usual fraction.
		if (mRunningCatchFailedPenalty == true)
		{
			tmp = 0.12f;
		}

		Vector3 v = transform.localPosition - mNPCTargetPos;
		float targetPlayerLength = Mathf.Sqrt(v.x * v.x + v.z * v.z);

		// Within MaxSpeed * runSpeed * mNotCatchRang of the target (for example 18 * 0.5 * 0.45 =
		// 4.05 units), the body snaps to face `pos` at once.
		if (targetPlayerLength < MaxSpeed * runSpeed * mFlagCatchRang.mNotCatchRang)
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(pos - transform.position), 1.0f);
			mNewAngle = transform.localEulerAngles.y;
			return;
		}

		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(pos - transform.position), time * tmp);
		mNewAngle = transform.localEulerAngles.y;
	}

	/// <summary>
	/// Delay between the start turn change and NPC steering being allowed.
	/// </summary>
	private IEnumerator StartLookWait()
	{
		yield return new WaitForSeconds(0.95f);

		mStartCurveFlg = true;
	}

	/// <summary>
	/// Clears the steering penalty; started by RunnningCatchFailedWait, so the penalty ends 2.5 s
	/// after the failure.
	/// </summary>
	private IEnumerator RunningCatchFailedPenalty()
	{
		yield return new WaitForSeconds(1.5f);

		mRunningCatchFailedPenalty = false;
	}

	/// <summary>
	/// Returns the yaw in the range -180 to 180, e.g. 350 becomes -10.
	/// </summary>
	public float GetPlayerAngle()
	{
		float angle = transform.localEulerAngles.y;
		angle %= 360;
		if (angle > 180)
		{
			angle = (180 - (angle - 180)) * -1;
		}
		else if (angle < -180)
		{
			angle = 180 + (angle + 180);
		}
		return angle;
	}

	/// <summary>
	/// NPC checkpoint logic: near its target it looks for a catchable flag at that checkpoint;
	/// otherwise it retargets to any uncaught flag within reach and roughly ahead.
	/// </summary>
	public void FindCheckPoint()
	{
		Vector3 v = transform.localPosition - mNPCTargetPos;
		float targetPlayerLength = Mathf.Sqrt(v.x * v.x + v.z * v.z);

		// Reach is MaxSpeed * runSpeed * mJumpCatchRang, e.g. 18 * 0.6 * 1.0 = 10.8 units, so it
		// grows with speed.
		if (targetPlayerLength <= (MaxSpeed * runSpeed * mFlagCatchRang.mJumpCatchRang))
		{
			for (int i = 0; i < flagManager.GetSelectFlagNumLength(); i++)
			{
				// Any uncaught flag whose select number equals the target checkpoint becomes the
				// target and sets mLookFlag; if several match, the last index wins.
				if (flagManager.GetSelectFlagNum(i) == mTargetPointNum &&
					flagManager.GetCatchFlag(i) == false)
				{
					mLookFlag = true;
					mTargetFlagNum = i;
				}
			}

			// A checkpoint is marked passed once. If no flag was found there, NPCAIManager picks
			// the next target point for this racer.
			if (mCheckPointFlg[mTargetPointNum] == false)
			{
				mCheckPointFlg[mTargetPointNum] = true;

				//通過した際に次の行き先を変更する処理（旗を持っているプレイヤー）
				if (mLookFlag == false)
				{
					NPCAIManager.Instance.NPCSetTargetPoint(charIndex);
				}
			}

			return;
		}

		// Scans uncaught flags in index order; the first one within reach and less than 45 degrees
		// from the heading becomes the new target through CharacterModelManager.
		for (int i = 0; i < flagManager.FlagNowNum; i++)
		{
			if (flagManager.GetCatchFlag(i) == true)
			{
				continue;
			}

			v = transform.localPosition - flagManager.GetFlagPos(i);
			targetPlayerLength = Mathf.Sqrt(v.x * v.x + v.z * v.z);
			//何も取ってないときは最初の旗をターゲットにするので
			if (targetPlayerLength <= (MaxSpeed * runSpeed * mFlagCatchRang.mJumpCatchRang))
			{
				Vector3 vA = flagManager.GetFlagPos(i) - transform.localPosition;

				float angle = transform.localEulerAngles.y;
				angle %= 360;
				if (angle > 180)
				{
					angle = (180 - (angle - 180)) * -1;
				}
				else if (angle < -180)
				{
					angle = 180 + (angle + 180);
				}
				angle = angle * Mathf.Deg2Rad;

				//基準点との角度の取得
				float newSin = Mathf.Sin(angle);
				float newCos = Mathf.Cos(angle);
				float newRad = (vA.x * newSin + vA.z * newCos) / (Mathf.Sqrt(vA.x * vA.x + vA.z * vA.z) * Mathf.Sqrt(newSin * newSin + newCos * newCos));

				float radResult = Mathf.Acos(newRad) * 180 / Mathf.PI;

				if (radResult < 45 && radResult > -45)
				{
					Debug.Log("NPCSetTargetPoint change flagManager.GetSelectFlagNum(i) " + flagManager.GetSelectFlagNum(i));
					CharacterModelManager.Instance.NPCSetTargetPoint(charIndex, flagManager.GetSelectFlagNum(i));
					break;
				}
			}
		}
	}

	public bool GetCheckPointFlg(int point)
	{
		return mCheckPointFlg[point];
	}

	/// <summary>
	/// Requests a jump unless one is already requested or the racer is staggering; the state
	/// changes only when JumpStartWait sees the animation reach its jump phase.
	/// </summary>
	public void JumpStart()
	{
		if (mAnimator.GetBool("animJumpStart") == true)
		{
			return;
		}

		if (mAnimator.GetBool("animStaggersFlg") == true)
		{
			return;
		}

		mAnimator.SetBool("animJumpStart", true);

		StartCoroutine("JumpStartWait");
	}

	/// <summary>
	/// The Jump state lasts from animJumpState reaching 1 until it falls back to 0. Only during
	/// that span does UpdateRun slow movement and UpdateCollision add jump height.
	/// </summary>
	private IEnumerator JumpStartWait()
	{
		while (true)
		{
			if (mAnimator.GetFloat("animJumpState") >= 1)
			{
				mNowState = PlayerState.Jump;
				StartCoroutine("JumpEndWait");
				yield break;
			}

			yield return 0;
		}
	}

	/// <summary>
	/// Ends the jump by returning to Dush and clearing the request, so JumpStart can be used again.
	/// </summary>
	private IEnumerator JumpEndWait()
	{
		while (true)
		{
			if (mAnimator.GetFloat("animJumpState") <= 0)
			{
				mNowState = PlayerState.Dush;
				mAnimator.SetBool("animJumpStart", false);
				yield break;
			}

			yield return 0;
		}
	}

	/// <summary>
	/// ジャンプキャッチのチェック
	/// </summary>
	public void JumpCatchCheck()
	{
		// Once a flag has been caught, no further jump catch starts.
		if (mFlagCatchSuccess == true)
		{
			return;
		}

		// The human racer targets the nearest uncaught flag; it must lie between the not-catch and
		// jump-catch distances and within 45 degrees of the heading.
		if (charIndex == 0)
		{
			//一番近い旗を見つける処理
			int flag = -1;
			float leng = 0;
			for (int i = 0; i < flagManager.FlagNowNum; i++)
			{
				if (flagManager.GetCatchFlag(i) == true)
				{
					continue;
				}
				Vector3 v = transform.localPosition - flagManager.GetFlagPos(i);
				float flagPlayerLeng = Mathf.Sqrt(v.x * v.x + v.z * v.z);
				if (leng >= flagPlayerLeng || flag == -1)
				{
					leng = flagPlayerLeng;
					flag = i;
				}
			}

			if (flag == -1)
			{
				return;
			}

			// With MaxSpeed 18 and runSpeed 0.5, the catchable band is 4.05 to 9 units; at zero
			// speed both bounds are 0, so only a flag at exactly zero distance passes.
			if (leng > (MaxSpeed * runSpeed * mFlagCatchRang.mJumpCatchRang) || leng < MaxSpeed * runSpeed * mFlagCatchRang.mNotCatchRang)
			{
				return;
			}

			Vector3 vA = flagManager.GetFlagPos(flag) - transform.localPosition;

			float angle = transform.localEulerAngles.y;
			angle %= 360;
			if (angle > 180)
			{
				angle = (180 - (angle - 180)) * -1;
			}
			else if (angle < -180)
			{
				angle = 180 + (angle + 180);
			}

			angle = angle * Mathf.Deg2Rad;

			//基準点との角度の取得
			float newSin = Mathf.Sin(angle);
			float newCos = Mathf.Cos(angle);
			float newRad = (vA.x * newSin + vA.z * newCos) / (Mathf.Sqrt(vA.x * vA.x + vA.z * vA.z) * Mathf.Sqrt(newSin * newSin + newCos * newCos));

			float radResult = Mathf.Acos(newRad) * 180 / Mathf.PI;

			if (radResult >= 45 || radResult <= -45)
			{
				return;
			}

			mTargetFlagNum = flag;
			mTargetFlagPos = flagManager.GetFlagPos(flag);
		}
		else
		{
			// An NPC tries only with a target in sight and then with a 1-in-90 chance per call
			// (integer Range excludes 90). It relies on mTargetFlagNum already set by
			// FindCheckPoint.
			if (mLookFlag == false)
			{
				return;
			}

			int rand = UnityEngine.Random.Range(0, 90);
			if (rand != 0)
			{
				return;
			}

			Vector3 v = transform.localPosition - mNPCTargetPos;
			float tmpLength = Mathf.Sqrt(v.x * v.x + v.z * v.z);

			if (tmpLength > MaxSpeed * runSpeed * mFlagCatchRang.mJumpCatchRang || tmpLength < (MaxSpeed * runSpeed * mFlagCatchRang.mNotCatchRang))
			{
				return;
			}

			Vector3 vA = mNPCTargetPos - transform.localPosition;

			float angle = transform.localEulerAngles.y;
			angle %= 360;
			if (angle > 180)
			{
				angle = (180 - (angle - 180)) * -1;
			}
			else if (angle < -180)
			{
				angle = 180 + (angle + 180);
			}

			angle = angle * Mathf.Deg2Rad;

			//基準点との角度の取得
			float newSin = Mathf.Sin(angle);
			float newCos = Mathf.Cos(angle);
			float newRad = (vA.x * newSin + vA.z * newCos) / (Mathf.Sqrt(vA.x * vA.x + vA.z * vA.z) * Mathf.Sqrt(newSin * newSin + newCos * newCos));

			float radResult = Mathf.Acos(newRad) * 180 / Mathf.PI;

			if (radResult >= 45 || radResult <= -45)
			{
				return;
			}

			mTargetFlagPos = mNPCTargetPos;
		}

		// ChangeState records the start speed and position and starts JumpCatchEndWait.
		ChangeState(PlayerState.JumpCatch);
	}

	/// <summary>
	/// Reports whether the nearest uncaught flag is within the jump-catch distance band. Unlike
	/// JumpCatchCheck, it makes no heading test and returns false from JumpCatch on or when no flag
	/// is left.
	/// </summary>
	public bool GetJumpCatchFlg()
	{
		if (mNowState >= PlayerState.JumpCatch)
		{
			return false;
		}

		//一番近い旗を見つける処理
		int flag = -1;
		float leng = 0;
		for (int i = 0; i < flagManager.FlagNowNum; i++)
		{
			if (flagManager.GetCatchFlag(i) == true)
			{
				continue;
			}
			Vector3 v = transform.localPosition - flagManager.GetFlagPos(i);
			float flagPlayerLeng = Mathf.Sqrt(v.x * v.x + v.z * v.z);
			if (leng >= flagPlayerLeng || flag == -1)
			{
				leng = flagPlayerLeng;
				flag = i;
			}
		}

		if (flag == -1)
		{
			return false;
		}

		if (leng > (MaxSpeed * runSpeed * mFlagCatchRang.mJumpCatchRang) || leng < MaxSpeed * runSpeed * mFlagCatchRang.mNotCatchRang)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// ジャンプキャッチを開始する
	/// </summary>
	public void JumpCatchStart()
	{
		// The starting speed sets how fast UpdateRun decays runSpeed during the dive, a third of
		// it per second.
		mJumpCatchSpeed = runSpeed;

		//一番近い旗を見つける処理
		int flag = -1;
		float leng = 0;
		for (int i = 0; i < flagManager.FlagNowNum; i++)
		{
			if (flagManager.GetCatchFlag(i) == true)
			{
				continue;
			}
			Vector3 v = transform.localPosition - flagManager.GetFlagPos(i);
			float flagPlayerLeng = Mathf.Sqrt(v.x * v.x + v.z * v.z);
			if (leng >= flagPlayerLeng || flag == -1)
			{
				leng = flagPlayerLeng;
				flag = i;
			}
		}

		mJumpCatchLength = leng;

		// The start position and the target flag define the direction UpdateAngle turns toward
		// during the catch.
		mCatchStartPos = transform.localPosition;
	}

	/// <summary>
	/// ランニングキャッチのチェック
	/// </summary>
	public void RunningCatchCheck()
	{
		// Running catches are blocked during the 1 s after a failed attempt, while stumbling,
		// after a success and while jumping.
		if (mRunningCatchFailedWait == true)
		{
			return;
		}

		if (mStumbleFlag == true)
		{
			return;
		}

		if (mFlagCatchSuccess == true)
		{
			return;
		}

		if (mNowState == PlayerState.Jump)
		{
			return;
		}

		if (charIndex == 0)
		{
			//一番近い旗を見つける処理
			int flag = -1;
			float leng = 0;
			for (int i = 0; i < flagManager.FlagNowNum; i++)
			{
				if (flagManager.GetCatchFlag(i) == true)
				{
					continue;
				}

				Vector3 v = transform.localPosition - flagManager.GetFlagPos(i);
				float flagPlayerLeng = Mathf.Sqrt(v.x * v.x + v.z * v.z);
				if (leng >= flagPlayerLeng || flag == -1)
				{
					leng = flagPlayerLeng;
					flag = i;
				}
			}

			if (flag == -1)
			{
				return;
			}

			// The human racer uses the shorter running-catch reach: with MaxSpeed 18 and runSpeed
			// 1, the band is 8.1 to 12.6 units.
			if (leng > (MaxSpeed * runSpeed * mFlagCatchRang.mRunnimgCatchRang) || leng < (MaxSpeed * runSpeed * mFlagCatchRang.mNotCatchRang))
			{
				return;
			}

			Vector3 vA = flagManager.GetFlagPos(flag) - transform.localPosition;

			float angle = transform.localEulerAngles.y;
			angle %= 360;
			if (angle > 180)
			{
				angle = (180 - (angle - 180)) * -1;
			}
			else if (angle < -180)
			{
				angle = 180 + (angle + 180);
			}

			angle = angle * Mathf.Deg2Rad;

			//基準点との角度の取得
			float newSin = Mathf.Sin(angle);
			float newCos = Mathf.Cos(angle);
			float newRad = (vA.x * newSin + vA.z * newCos) / (Mathf.Sqrt(vA.x * vA.x + vA.z * vA.z) * Mathf.Sqrt(newSin * newSin + newCos * newCos));

			float radResult = Mathf.Acos(newRad) * 180 / Mathf.PI;

			if (radResult >= 45 || radResult <= -45)
			{
				return;
			}

			mTargetFlagNum = flag;
			mTargetFlagPos = flagManager.GetFlagPos(flag);

			//ターゲットの旗から操作しているプレイヤーの位置までのベクトル
			vA = transform.localPosition - mTargetFlagPos;

			// With angle 0, the formula reduces to the angle between the flag-to-racer vector and
			// +z (0 to 180 degrees). Adding 90 and moving the aim point 0.5 units that way shifts
			// it beside the flag. A racer straight on -z of the flag gives 180 + 90 = 270, so the
			// aim moves 0.5 units toward -x.
			angle = 0;
			newSin = Mathf.Sin(angle);
			newCos = Mathf.Cos(angle);
			newRad = (vA.x * newSin + vA.z * newCos) / (Mathf.Sqrt(vA.x * vA.x + vA.z * vA.z) * Mathf.Sqrt(newSin * newSin + newCos * newCos));

			radResult = Mathf.Acos(newRad) * 180 / Mathf.PI;

			radResult += 90;

			radResult = radResult * Mathf.Deg2Rad;

			float tmp = 0.5f;
			mTargetFlagPos.x += Mathf.Sin(radResult) * tmp;
			mTargetFlagPos.z += Mathf.Cos(radResult) * tmp;
		}
		else
		{
			// An NPC needs a target in sight and at least one uncaught flag, and it checks only
			// the upper distance bound before the heading test.
			if (mLookFlag == false)
			{
				return;
			}

			int flagCount = 0;
			for (int i = 0; i < FlagManager.Instance.FlagNowNum; i++)
			{
				if (FlagManager.Instance.GetFlagData(i).CatchFlag == false)
				{
					flagCount++;
				}
			}

			if (flagCount == 0)
			{
				return;
			}

			Vector3 v = transform.localPosition - mNPCTargetPos;
			float tmpLength = Mathf.Sqrt(v.x * v.x + v.z * v.z);

			if (tmpLength > MaxSpeed * runSpeed * mFlagCatchRang.mRunnimgCatchRang)
			{
				return;
			}

			Vector3 vA = mNPCTargetPos - transform.localPosition;

			float angle = transform.localEulerAngles.y;
			angle %= 360;
			if (angle > 180)
			{
				angle = (180 - (angle - 180)) * -1;
			}
			else if (angle < -180)
			{
				angle = 180 + (angle + 180);
			}

			angle = angle * Mathf.Deg2Rad;

			//基準点との角度の取得
			float newSin = Mathf.Sin(angle);
			float newCos = Mathf.Cos(angle);
			float newRad = (vA.x * newSin + vA.z * newCos) / (Mathf.Sqrt(vA.x * vA.x + vA.z * vA.z) * Mathf.Sqrt(newSin * newSin + newCos * newCos));

			float radResult = Mathf.Acos(newRad) * 180 / Mathf.PI;

			if (radResult >= 45 || radResult <= -45)
			{
				return;
			}

			mTargetFlagPos = mNPCTargetPos;

			//ターゲットの旗から操作しているプレイヤーの位置までのベクトル
			vA = transform.localPosition - mTargetFlagPos;

			angle = 0;
			newSin = Mathf.Sin(angle);
			newCos = Mathf.Cos(angle);
			newRad = (vA.x * newSin + vA.z * newCos) / (Mathf.Sqrt(vA.x * vA.x + vA.z * vA.z) * Mathf.Sqrt(newSin * newSin + newCos * newCos));

			radResult = Mathf.Acos(newRad) * 180 / Mathf.PI;

			radResult += 90;

			radResult = radResult * Mathf.Deg2Rad;

			float tmp = 0.5f;
			mTargetFlagPos.x += Mathf.Sin(radResult) * tmp;
			mTargetFlagPos.z += Mathf.Cos(radResult) * tmp;
		}

		// ChangeState records the start position and starts RunningCatchEndWait.
		ChangeState(PlayerState.RunningCatch);
	}

	/// <summary>
	/// Starts a running catch of flag 0 with no range or heading test; mNowState is left unchanged.
	/// </summary>
	public void DebugClear()
	{
		mAnimator.SetBool("animRunningCatch", true);
		RunningCatchStart();
		mTargetFlagNum = 0;

		StartCoroutine("RunningCatchEndWait");
	}

	/// <summary>
	/// ランニングキャッチ開始
	/// </summary>
	public void RunningCatchStart()
	{
		// Records where the catch began, used by UpdateAngle's turn toward the flag.
		mCatchStartPos = transform.localPosition;
	}

	/// <summary>
	/// 現在選択されている旗を左手に確保する処理
	/// </summary>
	public void FlagToHand()
	{
		// Marks the flag caught and remembers its local position for FlagToStart. It is then
		// parented to the left hand at zero offset so it moves with the animation.
		flagManager.SetCatchFlag(mTargetFlagNum, true);
		mFlagCatchSuccess = true;
		mSubFlagPos = flagManager.GetFlagData(mTargetFlagNum).transform.localPosition;
		flagManager.GetFlagData(mTargetFlagNum).transform.parent = leftHand;
		flagManager.GetFlagData(mTargetFlagNum).transform.localPosition = Vector3.zero;
		flagManager.GetFlagData(mTargetFlagNum).transform.localRotation = Quaternion.identity;
	}

	/// <summary>
	/// 旗をスタート地点へ移す処理
	/// </summary>
	public void FlagToStart()
	{
		// Finds the flag under the left hand by its instantiated name, returns it to FlagManager
		// at the stored position and clears its rotation, so the demo can place the racer relative
		// to it.
		leftHand.transform.Find("BeachFlag(Clone)").gameObject.transform.parent = flagManager.transform;
		flagManager.GetFlagData(mTargetFlagNum).transform.localPosition = mSubFlagPos;
		flagManager.GetFlagData(mTargetFlagNum).transform.localRotation = Quaternion.identity;
	}

	/// <summary>
	/// ジャンプキャッチ終了まで待機して決められたステートに遷移する
	/// </summary>
	/// <returns></returns>
	private IEnumerator JumpCatchEndWait()
	{
		// Drives a jump catch by polling animator curves: grab the flag, enter JumpCatchEnd, play
		// the dive sound and, for a successful human catch, stage the catch demo.
		bool fCatchFlag = false;
		bool fJumpCatchEnd = false;
		bool fFlagCatchDemoStart = false;
		bool fDivingSE = false;

		// Selects mDemoCamera[0] for CameraUpdate's demo camera.
		mFlagCatchType = 0;

		while (true)
		{
			if (mAnimator.GetFloat("animCatchFlag") >= 1 && fCatchFlag == false)
			{
				// The flag is taken only if it is still uncaught when the grab curve reaches 1; if
				// another racer already holds it, the catch fails and mFlagCatchSuccess stays as
				// it was.
				if (flagManager.GetCatchFlag(mTargetFlagNum) == false)
				{
					FlagToHand();
					mAnimator.SetBool("animFlagCatchSucces", true);
				}

				fCatchFlag = true;

				mLookFlag = false;
			}

			//キャッチ成功状態にする
			if (mAnimator.GetFloat("animJumpCatchEnd") >= 1 && fJumpCatchEnd == false)
			{
				// UpdateRun sets speed to 0 in this state and returns to Dush once
				// animJumpCatchToStand reaches 1.
				mNowState = PlayerState.JumpCatchEnd;

				fJumpCatchEnd = true;
			}

			if (mAnimator.GetFloat("animDivingSE") >= 1 && charIndex == 0 && fDivingSE == false)
			{
				SoundManager.Instance.PlaySE("SE_DivingCatch", mSoundVolume);

				fDivingSE = true;
			}

			if (mAnimator.GetFloat("animFlagCatchDemoStart") >= 1 && charIndex == 0 && fFlagCatchDemoStart == false && mFlagCatchSuccess == true)
			{
				FlagToStart();
				//ジャンプボタンを消す
				BeachGameGUIManager.Instance.SetMainGUIActive(false);

				// The racer is placed 4.1 units behind the restored flag along its current
				// heading, e.g. at yaw 0 the flag's z minus 4.1, before the demo animation plays.
				Vector3 tmpPos = flagManager.GetFlagPos(mTargetFlagNum);
				float angle = transform.localEulerAngles.y;
				angle %= 360;
				if (angle > 180)
				{
					angle = (180 - (angle - 180)) * -1;
				}
				else if (angle < -180)
				{
					angle = 180 + (angle + 180);
				}
				angle *= Mathf.Deg2Rad;
				tmpPos.x -= Mathf.Sin(angle) * 4.1f;
				tmpPos.z -= Mathf.Cos(angle) * 4.1f;

				transform.localPosition = tmpPos;
				mAnimator.Play("FlagJumpCatchDemo");

				// Other racers (every index but 0) are hidden, and the human racer's view switches
				// from the game camera to the demo camera.
				CharacterModelManager.Instance.AddLightAngle(transform.localEulerAngles.y);
				for (int i = 0; i < CharacterModelManager.Instance.CharaNowNum; i++)
				{
					if (i == 0)
					{
						continue;
					}
					CharacterModelManager.Instance.SetActive(i, false);
				}

				if (charIndex == 0)
				{
					mGameCamera.SetActive(false);
					transform.Find("PlayerDemoAnimCamera").gameObject.SetActive(true);
				}
				//デモ用のアニメーションを開始する
				StartCoroutine("DemoFlagAnimaWait");
				fFlagCatchDemoStart = true;
			}

			// The loop ends after the end state once the demo has started, or straight away for an
			// NPC or a failed catch.
			if (fJumpCatchEnd == true && (fFlagCatchDemoStart == true || charIndex != 0 || mFlagCatchSuccess == false))
			{
				yield break;
			}

			yield return 0;
		}
	}

	/// <summary>
	/// Running-catch version of JumpCatchEndWait, with a failure branch. The loop exits on the
	/// frame the end state is reached, so the demo block can fire only on or before that frame.
	/// </summary>
	private IEnumerator RunningCatchEndWait()
	{
		bool fCatchFlag = false;
		bool fRunningCatchEnd = false;
		bool fFlagCatchDemoStart = false;

		// Selects mDemoCamera[1] for CameraUpdate's demo camera.
		mFlagCatchType = 1;

		while (true)
		{
			if (mAnimator.GetFloat("animCatchFlag") >= 1 && fCatchFlag == false)
			{
				// Cleared first so the success flag in the animator reflects only this grab.
				mAnimator.SetBool("animFlagCatchSucces", false);

				if (flagManager.GetCatchFlag(mTargetFlagNum) == false)
				{
					FlagToHand();

					mAnimator.SetBool("animFlagCatchSucces", true);
				}

				fCatchFlag = true;

				mLookFlag = false;
			}

			//キャッチ成功状態にする
			if (mAnimator.GetFloat("animRunningCatchEnd") >= 1 && fRunningCatchEnd == false)
			{
				mNowState = PlayerState.RunningCatchEnd;

				fRunningCatchEnd = true;
			}

			// A failed grab enters RunningCatchEnd, blocks new running catches for 1 s through
			// RunnningCatchFailedWait, then weakens NPC steering for 1.5 s more.
			if (mAnimator.GetFloat("animRunningCatchFailed") >= 1 && mFlagCatchSuccess == false)
			{
				Debug.Log("mNowState = PlayerState.RunningCatchEnd charIndex " + charIndex);

				mNowState = PlayerState.RunningCatchEnd;
				fRunningCatchEnd = true;

				mRunningCatchFailedWait = true;
				mRunningCatchFailedPenalty = true;
				//待ち時間終了までキャッチしない処理（回転が回るようになったら待ち時間終了）
				StartCoroutine("RunnningCatchFailedWait");
			}

			//キャッチ成功の際にデモ用を開始
			if (mAnimator.GetFloat("animFlagCatchDemoStart") >= 1 && charIndex == 0 && fFlagCatchDemoStart == false && mFlagCatchSuccess == true)
			{
				// Same staging as the jump catch, but 3.3 units behind the flag, with the body
				// turned at once toward the target point.
				mNowState = PlayerState.RunningCatchEnd;

				FlagToStart();
				//ジャンプボタンを消す
				BeachGameGUIManager.Instance.SetMainGUIActive(false);

				Vector3 tmpPos = flagManager.GetFlagPos(mTargetFlagNum);
				float angle = transform.localEulerAngles.y;
				angle %= 360;
				if (angle > 180)
				{
					angle = (180 - (angle - 180)) * -1;
				}
				else if (angle < -180)
				{
					angle = 180 + (angle + 180);
				}
				angle *= Mathf.Deg2Rad;
				tmpPos.x -= Mathf.Sin(angle) * 3.3f;
				tmpPos.z -= Mathf.Cos(angle) * 3.3f;

				transform.localPosition = tmpPos;

				Quaternion tmpAngle = transform.rotation;
				transform.rotation = Quaternion.Slerp
					(
						tmpAngle,
						Quaternion.LookRotation(mTargetFlagPos - tmpPos),
						1.0f
					);

				mAnimator.Play("FlagRunningCatchDemo");

				CharacterModelManager.Instance.AddLightAngle(transform.localEulerAngles.y);
				for (int i = 0; i < CharacterModelManager.Instance.CharaNowNum; i++)
				{
					if (i == 0)
					{
						continue;
					}
					CharacterModelManager.Instance.SetActive(i, false);
				}

				if (charIndex == 0)
				{
					mGameCamera.SetActive(false);
					transform.Find("PlayerDemoAnimCamera").gameObject.SetActive(true);
				}
				//デモ用のアニメーションを開始する
				StartCoroutine("DemoFlagAnimaWait");
				fFlagCatchDemoStart = true;
				yield break;
			}

			// Ends on the first frame the end state is reached, whether the catch succeeded or
			// failed.
			if (fRunningCatchEnd == true)
			{
				Debug.Log("fRunningCatchEnd true yield break charIndex " + charIndex);

				yield break;
			}

			yield return 0;
		}
	}

	/// <summary>
	/// Ends the 1 s block on running catches, then starts the 1.5 s steering penalty.
	/// </summary>
	private IEnumerator RunnningCatchFailedWait()
	{
		yield return new WaitForSeconds(1.0f);

		mRunningCatchFailedWait = false;
		StartCoroutine("RunningCatchFailedPenalty");
	}

	/// <summary>
	/// キャッチした旗を持って移動する時の処理
	/// </summary>
	/// <returns></returns>
	private IEnumerator DemoFlagAnimaWait()
	{
		// Runs the catch demo: stops the racer, hides every uncaught flag, then follows animator
		// curves to put the flag in hand, show the happy face, switch hands, play the dive sound
		// and start the result flow.
		bool fDemoFlagToHand = false;
		bool fDemoFlagToFace = false;
		bool fDivingSE = false;
		bool fResultStart = false;
		float fDemoFlagHandType = mAnimator.GetFloat("animDemoHandType");
		ChangeHandType(HandType.Hand01);

		// Zero speed stops UpdateRun from moving the racer during the demo.
		runSpeed = 0;

		for (int i = 0; i < flagManager.FlagNowNum; i++)
		{
			if (flagManager.GetCatchFlag(i) == true)
			{
				continue;
			}
			flagManager.GetFlagData(i).transform.gameObject.SetActive(false);
		}

		while (true)
		{
			// FlagToHand runs again here because FlagToStart had returned the flag to FlagManager
			// before the demo.
			if (mAnimator.GetFloat("animDemoFlagToHand") >= 1 && fDemoFlagToHand == false)
			{
				FlagToHand();

				fDemoFlagToHand = true;
			}

			if (mAnimator.GetFloat("animDemoFlagFaceType") >= 1 && fDemoFlagToFace == false)
			{
				ChangeFace(FaceType.Happy);

				fDemoFlagToFace = true;
			}

			if (fDemoFlagHandType != mAnimator.GetFloat("animDemoHandType"))
			{
				fDemoFlagHandType = mAnimator.GetFloat("animDemoHandType");
				if (fDemoFlagHandType == 0)
				{
					ChangeHandType(HandType.Hand00);
				}
				else if (fDemoFlagHandType == 1)
				{
					ChangeHandType(HandType.Hand01);
				}
			}

			if (mAnimator.GetFloat("animDivingSE") >= 1 && charIndex == 0 && fDivingSE == false)
			{
				SoundManager.Instance.PlaySE("SE_DivingCatch", mSoundVolume);
				fDivingSE = true;
			}

			if (mAnimator.GetFloat("animResultStart") >= 1 && fResultStart == false)
			{
				// Hands off to GameProductionManager once the animation reaches its result point.
				GameProductionManager.Instance.GetFlagStart();
				fResultStart = true;
			}

			// Finishes only after the hand, face and result events have each fired once.
			if (fDemoFlagToHand == true && fDemoFlagToFace == true && fResultStart == true)
			{
				yield break;
			}

			yield return 0;
		}
	}

	/// <summary>
	/// デモ用リザルトの開始
	/// </summary>
	/// <param name="result"></param>
	public void StartResult(bool result)
	{
		// Result state stops UpdateRun, VibrationUpdate and UpdateAngle. A win uses camera path 0
		// and a loss path 1, with matching animation and face.
		mNowState = PlayerState.Result;

		mResultCamera = null;

		if (result)
		{
			mAnimator.Play("Win");
			ChangeFace(FaceType.Happier);
			mResultCamera = mResultCameraMove[0];
		}
		else
		{
			mAnimator.Play("Lose");
			ChangeFace(FaceType.Bad);
			mResultCamera = mResultCameraMove[1];
		}
		// Faces the racer toward yaw 0 at once so the result camera paths frame it consistently.
		SetAngle(0);
		
		CharacterModelManager.Instance.ResetLightAngle();

		mGameCamera.SetActive(false);
		transform.Find("PlayerDemoAnimCamera").gameObject.SetActive(false);
		mResultCameraObj.SetActive(true);

		// Starts playback at segment 0; the chosen path needs at least one segment.
		mResultCameraNowNum = 0;
		mResultCameraFlg = true;
		mResultCameraTime = mResultCamera.move[0].MoveTime;
		mResultCameraObj.transform.localPosition = mResultCamera.move[0].StartPos;
		mResultCameraObj.transform.localRotation = Quaternion.Euler(mResultCamera.move[0].StartAngle);
	}

	/// <summary>
	/// Switches from the game camera to the result camera and turns the light with the body's yaw.
	/// </summary>
	public void SetPointMatchResultCamera()
	{
		transform.Find("PlayerGameCamera").gameObject.SetActive(false);
		mResultCameraObj.SetActive(true);

		CharacterModelManager.Instance.AddLightAngle(transform.localEulerAngles.y);
	}

	/// <summary>
	/// 地面設置判定を見て地面に設置させる
	/// 障害物の設置判定を見てはじく処理
	/// </summary>
	private void UpdateCollision()
	{
		// Ground snapping and course-edge handling, run only while the CharacterController reports
		// not grounded.
		if (mController.isGrounded == false)
		{
			RaycastHit hit;
			//障害物の判定で地面の高さを消さないように別に受ける
			RaycastHit objectHit;

			// Rays start 5 units above koshi1 and point straight down.
			Vector3 checkPos = transform.Find(mStringPCNum).transform.Find("koshi1").gameObject.transform.position;

			checkPos.y += mGroundCheckStartHeight;

			// The body is snapped to the Ground hit height only when the same ray hits nothing on
			// the Object layer, so standing over an obstacle keeps the current height.
			if (Physics.Raycast(checkPos, -Vector3.up, out hit, float.PositiveInfinity, 1 << LayerMask.NameToLayer("Ground")))
			{
				if (Physics.Raycast(checkPos, -Vector3.up, out objectHit, float.PositiveInfinity, 1 << LayerMask.NameToLayer("Object")) == false)
				{
					Vector3 pos = transform.position;
					pos.y = hit.point.y;
					if (mNowState == PlayerState.Jump)
					{
						// During a jump, the height adds mJumpHeight times the animJumpHeight
						// curve, e.g. 0.4 above the ground at a curve value of 1.
						pos.y += mJumpHeight * mAnimator.GetFloat("animJumpHeight");
					}
					transform.position = pos;
				}
			}

			// The side flags come from the previous pass's probes at the bottom of this method.
			// With neither side over clear ground, the racer counts as off course: the human racer
			// in Dush starts the course-out timer, and the forward step is reversed.
			if (mHitCheckRight == false && mHitCheckLeft == false)
			{
				if (charIndex == 0 && mNowState == PlayerState.Dush)
				{
					if (mCourseOutDrawWaitFlg == false)
					{
						StartCoroutine("CourseOutDrawWait");
					}

					mCourseOutDrawWaitFlg = true;
				}

				Vector3 localPos = transform.localPosition;

				float angleRad = transform.localEulerAngles.y;
				angleRad %= 360;
				if (angleRad > 180)
				{
					angleRad = (180 - (angleRad - 180)) * -1;
				}
				else if (angleRad < -180)
				{
					angleRad = 180 + (angleRad + 180);
				}
				angleRad = angleRad * Mathf.Deg2Rad;

				float tmpJumpSpeed = (mNowState == PlayerState.Jump) ? jumpSpeedDownRate : 1.0f;

				///オブジェクトとの設置判定によりマイナス（後退）してしまったのを打開する処理（オブジェクトとの当たり判定を検知できない時がある）
				if (mNowState == PlayerState.RunningCatchEnd && mAnimator.GetFloat("animRunnigCatchEndWait") < 1)
				{
					//旗をキャッチするモーションに移行した際に、モーションで座標が移動する処理があり、
					//その移動する処理を遡って判定処理に送る

					//判定の座標（その回のコード起動時の座標）
					Vector3 checkPos2 = transform.Find(mStringPCNum).transform.Find("koshi1").gameObject.transform.position;

					// During RunningCatchEnd, until animRunnigCatchEndWait reaches 1, the
					// horizontal distance koshi1 moved since the last pass is pushed back instead
					// of the speed-based step.
					Vector3 mAdd = mOldDemoPos - checkPos2;
					float mFloat = Mathf.Sqrt(mAdd.x * mAdd.x + mAdd.z * mAdd.z);

					localPos.x -= Mathf.Sin(angleRad) * mFloat;
					localPos.z -= Mathf.Cos(angleRad) * mFloat;
				}
				else
				{
					// Subtracts exactly what UpdateRun added this frame, so the racer stays in
					// place while off course.
					localPos.x -= Mathf.Sin(angleRad) * MaxSpeed * runSpeed * tmpJumpSpeed * Time.deltaTime;
					localPos.z -= Mathf.Cos(angleRad) * MaxSpeed * runSpeed * tmpJumpSpeed * Time.deltaTime;
				}

				transform.localPosition = localPos;
			}
			else
			{
				// With the front probe off clear ground, exactly one side flag set reaches the
				// slide below; both set, or the front clear, cancel the course-out display
				// instead.
				if (mHitCheckFront == false)
				{
					if (mHitCheckLeft == false || mHitCheckRight == false)
					{
						if (charIndex == 0 && mNowState == PlayerState.Dush)
						{
							if (mCourseOutDrawWaitFlg == false)
							{
								StartCoroutine("CourseOutDrawWait");
							}

							mCourseOutDrawWaitFlg = true;
						}

						Vector3 localPos = transform.localPosition;

						float angleRad = transform.localEulerAngles.y;

						// In Dush, the racer slides sideways toward the side still over clear
						// ground at full forward speed: +90 degrees when the right probe is clear,
						// -90 when the left is.
						if (mNowState == PlayerState.Dush)
						{
							if (mHitCheckRight == true)
							{
								angleRad += 90;
							}
							else if (mHitCheckLeft == true)
							{
								angleRad -= 90;
							}
						}

						angleRad %= 360;
						if (angleRad > 180)
						{
							angleRad = (180 - (angleRad - 180)) * -1;
						}
						else if (angleRad < -180)
						{
							angleRad = 180 + (angleRad + 180);
						}
						angleRad = angleRad * Mathf.Deg2Rad;

						///オブジェクトとの設置判定によりマイナス（後退）してしまったのを打開する処理（オブジェクトとの当たり判定を検知できない時がある）
						if (mNowState == PlayerState.RunningCatchEnd && mAnimator.GetFloat("animRunnigCatchEndWait") < 1)
						{
							//旗をキャッチするモーションに移行した際に、モーションで座標が移動する処理があり、
							//その移動する処理を遡って判定処理に送る

							//判定の座標（その回のコード起動時の座標）
							Vector3 checkPos2 = transform.Find(mStringPCNum).transform.Find("koshi1").gameObject.transform.position;

							Vector3 mAdd = mOldDemoPos - checkPos2;
							float mFloat = Mathf.Sqrt(mAdd.x * mAdd.x + mAdd.z * mAdd.z);

							localPos.x -= Mathf.Sin(angleRad) * mFloat;
							localPos.z -= Mathf.Cos(angleRad) * mFloat;
						}
						else
						{
							localPos.x += Mathf.Sin(angleRad) * MaxSpeed * runSpeed * Time.deltaTime;
							localPos.z += Mathf.Cos(angleRad) * MaxSpeed * runSpeed * Time.deltaTime;
						}

						transform.localPosition = localPos;
					}
					else
					{
						// Both sides are clear, so the course-out timer and sprite are reset.
						if (charIndex == 0 && mNowState == PlayerState.Dush)
						{
							StopCoroutine("CourseOutDrawWait");
							mCourseOutDrawWaitFlg = false;
							BeachGameGUIManager.Instance.SetCourseOutSpriteActive(false);
						}
					}
				}
				else
				{
					// The front is clear, so the course-out timer and sprite are reset.
					if (charIndex == 0 && mNowState == PlayerState.Dush)
					{
						StopCoroutine("CourseOutDrawWait");
						mCourseOutDrawWaitFlg = false;
						BeachGameGUIManager.Instance.SetCourseOutSpriteActive(false);
					}
				}
			}

			// Stored after any pushback so the next pass measures only new movement.
			mOldDemoPos = transform.Find(mStringPCNum).transform.Find("koshi1").gameObject.transform.position;

			//障害物への衝突判定
			float[] checkAngles = {45, -45, 0};
			// Three probes 0.5 units from koshi1, at +45 (right), -45 (left) and 0 (front) degrees
			// from the heading. At yaw 0, the right probe sits at about (+0.354, +0.354).
			int numA = 0;
			mHitCheckRight = false;
			mHitCheckLeft = false;
			mHitCheckFront = false;
			while (true)
			{
				checkPos = transform.Find(mStringPCNum).transform.Find("koshi1").gameObject.transform.position;

				checkPos.y += mGroundCheckStartHeight;

				float angle = transform.localEulerAngles.y + checkAngles[numA];
				angle %= 360;
				if (angle > 180)
				{
					angle = (180 - (angle - 180)) * -1;
				}
				else if (angle < -180)
				{
					angle = 180 + (angle + 180);
				}
				angle *= Mathf.Deg2Rad;
				checkPos.x += Mathf.Sin(angle) * 0.5f;
				checkPos.z += Mathf.Cos(angle) * 0.5f;

				if (Physics.Raycast(checkPos, -Vector3.up, out hit, float.PositiveInfinity, 1 << LayerMask.NameToLayer("Ground")))
				{
					// A probe counts as clear when its ray hits Ground and no Object below the
					// same point. The result sets the flag for the next pass.
					if (Physics.Raycast(checkPos, -Vector3.up, out hit, float.PositiveInfinity, 1 << LayerMask.NameToLayer("Object")) == false)
					{
						if (numA == 0)
						{
							mHitCheckRight = true;
						}
						else if (numA == 1)
						{
							mHitCheckLeft = true;
						}
						else
						{
							mHitCheckFront = true;
						}
					}
				}

				if (numA == 2)
				{
					break;
				}
				numA++;
			}
		}
		else
		{
			// The grounded case does no snapping or probing.
			Debug.Log("UpdateCollision mController.isGrounded true");
		}
	}

	/// <summary>
	/// The course-out sprite appears only if the racer is still off course 1 s later; leaving that
	/// condition stops this coroutine by name.
	/// </summary>
	private IEnumerator CourseOutDrawWait()
	{
		yield return new WaitForSeconds(1.0f);

		if (mCourseOutDrawWaitFlg == true)
		{
			BeachGameGUIManager.Instance.SetCourseOutSpriteActive(true);
		}
	}

	/// <summary>
	/// NPC look-ahead at a point runSpeed units ahead of the body (for example 0.8 units at speed
	/// 0.8). An unbroken castle triggers a jump; an obstacle turns the heading away.
	/// </summary>
	public void NPCCheckObjCollision()
	{
		RaycastHit hit;

		Vector3 checkPos = transform.position;

		checkPos.y += mGroundCheckStartHeight;

		float angle = transform.localEulerAngles.y;
		angle %= 360;
		if (angle > 180)
		{
			angle = (180 - (angle - 180)) * -1;
		}
		else if (angle < -180)
		{
			angle = 180 + (angle + 180);
		}
		angle *= Mathf.Deg2Rad;
		checkPos.x += Mathf.Sin(angle) * runSpeed;
		checkPos.z += Mathf.Cos(angle) * runSpeed;

		// A castle is a Ground-layer hit tagged "Castle" whose Castle component, two parents up,
		// is not yet broken.
		if (Physics.Raycast(checkPos, -Vector3.up, out hit, float.PositiveInfinity, 1 << LayerMask.NameToLayer("Ground")) &&
			hit.collider.gameObject.tag == "Castle" && hit.collider.transform.parent.parent.GetComponent<Castle>().BreakFlg == false)
		{
			// The first castle seen is remembered; mFindCastle is set while it is within 3 units
			// horizontally.
			if (mContactObjPos == Vector3.zero)
			{
				mContactObjPos = hit.collider.gameObject.transform.position;
			}

			Vector3 mLast = mContactObjPos - transform.position;
			float mLength = Mathf.Sqrt(mLast.x * mLast.x + mLast.z * mLast.z);

			if (mLength <= 3.0f)
			{
				mFindCastle = true;
			}
			else
			{
				mFindCastle = false;
			}

			Vector3 v = mContactObjPos - transform.position;

			//基準点との角度の取得
			float newSin = Mathf.Sin(angle);
			float newCos = Mathf.Cos(angle);
			float newRad = (v.x * newSin + v.z * newCos) / (Mathf.Sqrt(v.x * v.x + v.z * v.z) * Mathf.Sqrt(newSin * newSin + newCos * newCos));

			float radResult = Mathf.Acos(newRad) * 180 / Mathf.PI;

			// Only a castle less than 90 degrees off the heading counts. The NPC jumps once within
			// 2 * runSpeed units, e.g. 1.6 units at speed 0.8.
			if (radResult >= 90 || radResult <= -90)
			{
				return;
			}

			if (mLength <= (2.0f * runSpeed))
			{
				JumpStart();
			}
		}
		else
		{
			bool fCheckFlg = Physics.Raycast(checkPos, -Vector3.up, out hit, float.PositiveInfinity, 1 << LayerMask.NameToLayer("Object"));

			if (fCheckFlg == true || mFindObject == true)
			{
				// A newly seen obstacle replaces the tracked one and loads its CheckLength. With
				// no new hit, the previous obstacle stays tracked while mFindObject is set.
				if (mContactObjPos == Vector3.zero || (fCheckFlg == true && mContactObjPos != hit.collider.gameObject.transform.position))
				{
					mContactObjPos = hit.collider.gameObject.transform.position;

					mContactCheckLength = hit.collider.gameObject.GetComponent<StageObjectCollision>().CheckLength;
				}

				Vector3 tmp = mContactObjPos - transform.position;
				float objLength = Mathf.Sqrt(tmp.x * tmp.x + tmp.z * tmp.z);

				// Avoidance is active, with faster turning in UpdateAngle and LookToTarget
				// disabled, while within the obstacle's CheckLength.
				if (objLength <= mContactCheckLength)
				{
					mFindObject = true;
				}
				else
				{
					mFindObject = false;
				}

				Vector3 v = mContactObjPos - transform.position;

				float newSin = Mathf.Sin(angle);
				float newCos = Mathf.Cos(angle);
				float newRad = (v.x * newSin + v.z * newCos) / (Mathf.Sqrt(v.x * v.x + v.z * v.z) * Mathf.Sqrt(newSin * newSin + newCos * newCos));

				float radResult = Mathf.Acos(newRad) * 180 / Mathf.PI;

				float radResult2 = (v.x * newCos - v.z * newSin) * 180 / Mathf.PI;

				if (radResult > 90 || radResult < -90)
				{
					return;
				}

				// An obstacle on the right (sign >= 0) turns the heading left by 90 minus its
				// angle, so one 30 degrees to the right changes mNewAngle by -60. Each call adds
				// another turn while the obstacle stays ahead.
				if (radResult2 >= 0)
				{
					mNewAngle -= 90 - radResult;
				}
				else
				{
					mNewAngle += 90 - radResult;
				}
			}
			else
			{
				mContactObjPos = Vector3.zero;
				mContactCheckLength = 0;
			}
		}
	}

	/// <summary>
	/// Handles castle contact (stumble) and the first frame of racer contact (push apart).
	/// </summary>
	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Castle")
		{
			Debug.Log("OnTriggerEnter Castle");
			// A stumble happens only when not jumping and CastleBreak returns true for that
			// castle.
			if (mNowState != PlayerState.Jump && other.transform.parent.parent.GetComponent<Castle>().CastleBreak())
			{
				mStumbleFlag = true;
				// Faster run states stumble longer: 1, 1.5, 2 or 3 seconds for states 0 to 3, and
				// 1 s otherwise.
				if (mAnimator.GetInteger("animDushState") == 0)
				{
					mStumbleTime = 1;
				}
				else if (mAnimator.GetInteger("animDushState") == 1)
				{
					mStumbleTime = 1.5f;
				}
				else if (mAnimator.GetInteger("animDushState") == 2)
				{
					mStumbleTime = 2.0f;
				}
				else if (mAnimator.GetInteger("animDushState") == 3)
				{
					mStumbleTime = 3;
				}
				else
				{
					mStumbleTime = 1;
				}
				// The speed at impact is stored, and any pending jump request is cleared so the
				// stagger animation plays.
				mStumbleSpeed = MaxSpeed * runSpeed;
				ChangeHandType(HandType.Hand00);
				mAnimator.SetBool("animStaggersFlg", true);

				if (mAnimator.GetBool("animJumpStart") == true)
				{
					mAnimator.SetBool("animJumpStart", false);
				}

				StartCoroutine("StumbleAnim");
			}
		}
		else if (other.gameObject.tag == "Player")
		{
			if (mNowState < PlayerState.JumpCatchEnd)
			{
				// Colliders parented directly to this racer are its own and are ignored.
				if (transform == other.transform.parent)
				{
					return;
				}

				Vector3 test2 = other.transform.parent.transform.localPosition - transform.localPosition;

				float tmpAngle = transform.localEulerAngles.y;
				tmpAngle %= 360;
				if (tmpAngle > 180)
				{
					tmpAngle = (180 - (tmpAngle - 180)) * -1;
				}
				else if (tmpAngle < -180)
				{
					tmpAngle = 180 + (tmpAngle + 180);
				}
				tmpAngle *= Mathf.Deg2Rad;

				//基準点との角度の取得
				float newSin = Mathf.Sin(tmpAngle);
				float newCos = Mathf.Cos(tmpAngle);
				float newRad = (test2.x * newSin + test2.z * newCos) / (Mathf.Sqrt(test2.x * test2.x + test2.z * test2.z) * Mathf.Sqrt(newSin * newSin + newCos * newCos));

				float radResult = Mathf.Acos(newRad) * 180 / Mathf.PI;

				// The sign of this cross term makes the angle to the other racer signed: negative
				// on the left, positive on the right.
				float d = test2.x * newCos - test2.z * newSin;
				if (d < 0)
				{
					radResult *= -1;
				}

				Vector3 pos = transform.localPosition;
				tmpAngle += radResult * Mathf.Deg2Rad;

				// The push moves away from the other racer along its direction at 3.5 times its
				// distance per second. One unit straight ahead at yaw 0 moves this racer 3.5 *
				// deltaTime toward -z.
				float tmpLength = Mathf.Sqrt(test2.x * test2.x + test2.z * test2.z) * 3.5f;

				pos.x -= Mathf.Sin(tmpAngle) * tmpLength * Time.deltaTime;
				pos.z -= Mathf.Cos(tmpAngle) * tmpLength * Time.deltaTime;

				transform.localPosition = pos;
			}
		}
	}

	/// <summary>
	/// Keeps separating overlapping racers each physics step, at 1 times the distance per second, a
	/// third of the entry push.
	/// </summary>
	private void OnTriggerStay(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			if (mNowState < PlayerState.JumpCatchEnd)
			{
				if (transform == other.transform.parent)
				{
					return;
				}

				Vector3 test2 = other.transform.parent.transform.localPosition - transform.localPosition;

				float tmpAngle = transform.localEulerAngles.y;
				tmpAngle %= 360;
				if (tmpAngle > 180)
				{
					tmpAngle = (180 - (tmpAngle - 180)) * -1;
				}
				else if (tmpAngle < -180)
				{
					tmpAngle = 180 + (tmpAngle + 180);
				}
				tmpAngle *= Mathf.Deg2Rad;

				//基準点との角度の取得
				float newSin = Mathf.Sin(tmpAngle);
				float newCos = Mathf.Cos(tmpAngle);
				float newRad = (test2.x * newSin + test2.z * newCos) / (Mathf.Sqrt(test2.x * test2.x + test2.z * test2.z) * Mathf.Sqrt(newSin * newSin + newCos * newCos));

				float radResult = Mathf.Acos(newRad) * 180 / Mathf.PI;

				float d = test2.x * newCos - test2.z * newSin;
				if (d < 0)
				{
					radResult *= -1;
				}

				Vector3 pos = transform.localPosition;
				// Recomputes the direction from the yaw in degrees plus the signed angle, the same
				// direction OnTriggerEnter derives in radians.
				tmpAngle = (transform.localEulerAngles.y + radResult) % 360;
				if (tmpAngle > 180)
				{
					tmpAngle = (180 - (tmpAngle - 180)) * -1;
				}
				else if (tmpAngle < -180)
				{
					tmpAngle = 180 + (tmpAngle + 180);
				}
				tmpAngle *= Mathf.Deg2Rad;

				float tmpLength = Mathf.Sqrt(test2.x * test2.x + test2.z * test2.z);

				pos.x -= Mathf.Sin(tmpAngle) * tmpLength * Time.deltaTime;
				pos.z -= Mathf.Cos(tmpAngle) * tmpLength * Time.deltaTime;

				transform.localPosition = pos;
			}
		}
	}

	/// <summary>
	/// Ends the stumble after the duration chosen on impact, restoring the running hand and
	/// animation.
	/// </summary>
	private IEnumerator StumbleAnim()
	{
		yield return new WaitForSeconds(mStumbleTime);

		ChangeHandType(HandType.Hand01);
		mAnimator.SetBool("animStaggersFlg", false);
		mStumbleFlag = false;
	}

	/// <summary>
	/// Ignored when the state is unchanged or the object is inactive. StartDush, JumpCatch and
	/// RunningCatch also start their coroutines, and other states are just assigned.
	/// </summary>
	public void ChangeState(PlayerState state)
	{
		if (mNowState == state)
		{
			return;
		}

		if (this.gameObject.activeSelf == false)
		{
			return;
		}

		// Coroutines started by name run to their first yield right away, before mNowState is
		// updated at the end.
		switch (state)
		{
			case PlayerState.StartDush:
				mAnimator.speed = 0.5f;
				mAnimatorSpeed = 0.5f;
				mAnimator.SetBool("animStartDush", true);
				StartCoroutine("StartDushWait");
			break;

			case PlayerState.JumpCatch:
				mAnimator.SetBool("animJumpCatch", true);
				JumpCatchStart();
				StartCoroutine("JumpCatchEndWait");
			break;

			case PlayerState.RunningCatch:
				mAnimator.SetBool("animRunningCatch", true);
				RunningCatchStart();
				StartCoroutine("RunningCatchEndWait");
			break;
		}

		mNowState = state;
	}

	/// <summary>
	/// Clamps the speed to 0 to 1 before applying it to the animator.
	/// </summary>
	public void SetAnimatorSpeed(float speed)
	{
		mAnimatorSpeed = speed;
		if (mAnimatorSpeed >= 1.0f)
		{
			mAnimatorSpeed = 1.0f;
		}
		else if (mAnimatorSpeed <= 0.0f)
		{
			mAnimatorSpeed = 0.0f;
		}
		mAnimator.speed = mAnimatorSpeed;
	}

	/// <summary>
	/// Adds to the current speed with the same clamp, e.g. 0.5 + 0.7 gives 1.
	/// </summary>
	public void AddAnimtorSpeed(float add)
	{
		mAnimatorSpeed += add;
		if (mAnimatorSpeed >= 1.0f)
		{
			mAnimatorSpeed = 1.0f;
		}
		if (mAnimatorSpeed <= 0.0f)
		{
			mAnimatorSpeed = 0.0f;
		}
		mAnimator.speed = mAnimatorSpeed;
	}

	public PlayerState NowState
	{
		get
		{
			return mNowState;
		}
	}

	public void SetMotion(string play)
	{
		mAnimator.Play(play);
	}

	/// <summary>
	/// Default restores the texture cached in Awake; Happy, Happier and Bad load _face01, _face02
	/// and _face03 from the character's folder on every call.
	/// </summary>
	public void ChangeFace(FaceType face)
	{
		Material faceMaterial = faceRenderer.materials[mFaceMaterialIndex];
		//顔のテクスチャーはAwakeと同じく使用キャラの番号のフォルダから読む
		string tmpString = "pc" + ((int)useCharaType).ToString("D2");

		switch (face)
		{
			case FaceType.Default:
				faceMaterial.mainTexture = mDefaultFaceTexture;
			break;

			case FaceType.Happy:
				faceMaterial.mainTexture = Resources.Load("Texture/Character/" + tmpString + "/" + tmpString + "_face01", typeof(Texture)) as Texture;
			break;

			case FaceType.Happier:
				faceMaterial.mainTexture = Resources.Load("Texture/Character/" + tmpString + "/" + tmpString + "_face02", typeof(Texture)) as Texture;
			break;

			case FaceType.Bad:
				faceMaterial.mainTexture = Resources.Load("Texture/Character/" + tmpString + "/" + tmpString + "_face03", typeof(Texture)) as Texture;
			break;

			default:
				faceMaterial.mainTexture = mDefaultFaceTexture;
			break;
		}
	}

	/// <summary>
	/// Hides both hand models, then shows the one named "hand_0" plus the enum value, e.g. Hand01
	/// shows "hand_01".
	/// </summary>
	public void ChangeHandType(HandType type)
	{
		modelObj.transform.Find("hand_00").gameObject.SetActive(false);
		modelObj.transform.Find("hand_01").gameObject.SetActive(false);
		string tmpString = "hand_0" + (int)type;
		modelObj.transform.Find(tmpString).gameObject.SetActive(true);
	}

	public NPCTargetAIType NPCTargetAI
	{
		get
		{
			return mNPCTargetAIType;
		}
	}

	public float StartWaitMin
	{
		get
		{
			return mStartWaitMin;
		}
	}
	
	public float StartWaitMax
	{
		get
		{
			return mStartWaitMax;
		}
	}

	public bool LookFlag
	{
		get
		{
			return mLookFlag;
		}
		set
		{
			mLookFlag = value;
		}
	}

	public int TargetFlagNum
	{
		get
		{
			return mTargetFlagNum;
		}
		set
		{
			mTargetFlagNum = value;
		}
	}

	public int TargetPointNum
	{
		get
		{
			return mTargetPointNum;
		}
		set
		{
			mTargetPointNum = value;
		}
	}

	public Vector3 NPCTargetPos
	{
		get
		{
			return mNPCTargetPos;
		}
		set
		{
			mNPCTargetPos = value;
		}
	}

	public CharaType UseCharaType
	{
		get
		{
			return useCharaType;
		}
	}

	public Vector3 DushStartPos
	{
		get
		{
			return mDushStartPos;
		}
		set
		{
			mDushStartPos = value;
		}
	}

	public bool FlagCatchSuccess
	{
		get
		{
			return mFlagCatchSuccess;
		}
		set
		{
			mFlagCatchSuccess = value;
		}
	}

	public bool StumbleFlag
	{
		get
		{
			return mStumbleFlag;
		}
	}

	public bool RunningCatchFailedWait
	{
		get
		{
			return mRunningCatchFailedWait;
		}
	}

	/// <summary>
	/// 旗キャッチの判定距離
	/// </summary>
	[System.Serializable]
	public class FlagCatchRang
	{
		/// <summary>
		/// Distances, given as multiples of MaxSpeed * runSpeed, below which no catch is attempted.
		/// With MaxSpeed 18 and runSpeed 1, the three bounds are 8.1, 12.6 and 18 units.
		/// </summary>
		[SerializeField]
		public float mNotCatchRang = 0.45f;

		/// <summary>
		/// Upper distance factor for running catches.
		/// </summary>
		[SerializeField]
		public float mRunnimgCatchRang = 0.7f;

		/// <summary>
		/// Upper distance factor for jump catches; also the reach FindCheckPoint uses.
		/// </summary>
		[SerializeField]
		public float mJumpCatchRang = 1.0f;
	}

	/// <summary>
	/// デモ用カメラの位置と角度
	/// </summary>
	[System.Serializable]
	public class DemoAnimCamera
	{
		/// <summary>
		/// Offset from koshi1 (scaled by charaScale) and an angle added to the body's rotation for
		/// the demo camera.
		/// </summary>
		[SerializeField]
		public Vector3 mDemoCameraPos;

		[SerializeField]
		public Vector3 mDemoCameraAngle;
	}

	/// <summary>
	/// カメラの移動データ
	/// </summary>
	[System.Serializable]
	public class MoveCamera
	{
		/// <summary>
		/// One result-camera segment; CameraUpdate moves position and angles from Start toward End
		/// over MoveTime seconds.
		/// </summary>
		[SerializeField]
		public Vector3 StartPos;

		[SerializeField]
		public Vector3 StartAngle;

		[SerializeField]
		public Vector3 EndPos;

		[SerializeField]
		public Vector3 EndAngle;

		/// <summary>
		/// Must be above zero, because CameraUpdate divides by it.
		/// </summary>
		[SerializeField]
		public float MoveTime;
	}

	/// <summary>
	/// リザルトカメラの移動データの一覧
	/// </summary>
	[System.Serializable]
	public class ResultCameraMove
	{
		/// <summary>
		/// Segments played in order by CameraUpdate; StartResult begins at element 0.
		/// </summary>
		public MoveCamera[] move;
	}

	/// <summary>
	/// Values 0 to 15 give the texture folder "pc" plus two digits and, modulo 8, the face material
	/// slot.
	/// </summary>
	public enum CharaType
	{
		Chara00 = 0,
		Chara01 = 1,
		Chara02 = 2,
		Chara03 = 3,
		Chara04 = 4,
		Chara05 = 5,
		Chara06 = 6,
		Chara07 = 7,
		Chara08 = 8,
		Chara09 = 9,
		Chara10 = 10,
		Chara11 = 11,
		Chara12 = 12,
		Chara13 = 13,
		Chara14 = 14,
		Chara15 = 15,
		CharaNum = 16,
		NULL = -1,
	}

	public enum ConditionType
	{
		VeryGood = 0,
		Good = 1,
		Def = 2,
		Bad = 3,
		VeryBad = 4,
		ConditionNum = 5,
	}

	/// <summary>
	/// Non-default values choose the _face01, _face02 and _face03 textures in ChangeFace.
	/// </summary>
	public enum FaceType
	{
		Default = 0,
		Happy = 1,
		Happier = 2,
		Bad = 3,
	}

	/// <summary>
	/// The value is appended to "hand_0" to find the hand model to show.
	/// </summary>
	public enum HandType
	{
		Hand00 = 0,
		Hand01 = 1,
	}

	public enum ModelNum
	{
		Model00 = 0,
		Model01 = 1,
		Model02 = 2,
		Model03 = 3,
		Model04 = 4,
		Model05 = 5,
		Model06 = 6,
		Model07 = 7,
		ModelNum = 8,
		NULL = -1,
		Lisa = Model00,
		Judy = Model01,
		Cathy = Model02,
		Natasha = Model03,
		HongFa = Model04,
		Alice = Model05,
		Olga = Model06,
		Salina = Model07,
		Max = ModelNum,
	}

	/// <summary>
	/// Selects the free stamina phase and the per-phase multipliers in NPCAccele; only the Standard
	/// cup uses them.
	/// </summary>
	public enum NPCAIType
	{
		Default = 0,
		FsatDush = 1,
		FinalDush = 2,
		MarkDush = 3,
		AINum = 4,
	}

	public enum NPCTargetAIType
	{
		Standard = 0,
		Efficiency = 1,
		OpenPoint = 2,
		MarkPoint = 3,
		AINum = 4,
	}

	/// <summary>
	/// The numeric order is relied on: UpdateRun acts from Dush through RunningCatchEnd,
	/// UpdateAngle up to RunningCatch, VibrationUpdate between Standby and Result, Accele below
	/// JumpCatch, and player pushing below JumpCatchEnd.
	/// </summary>
	public enum PlayerState
	{
		NONE = -1,
		Wait = 0,
		Standby = 1,
		StartDush = 2,
		Dush = 3,
		Jump = 4,
		JumpCatch = 5,
		RunningCatch = 6,
		JumpCatchEnd = 7,
		RunningCatchEnd = 8,
		Result = 9,
	}

	public enum TexNum
	{
		Tex00 = 0,
		Tex01 = 1,
		Tex02 = 2,
	}
}
