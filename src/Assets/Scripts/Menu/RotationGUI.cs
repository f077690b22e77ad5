/*
 * Lays out the entries of m_RotationInfo on a horizontal circle around this object and turns that
 * circle in 30-degree steps, driven either by a finger drag reported through TouchManager or by
 * RightButtonPressed and LeftButtonPressed. Each entry has a slot number, CurrentIndex, that fixes
 * its base angle, while mAddRotation is one shared offset that is animated during a move and
 * folded back into the slots when the step completes. Update places every entry each frame, then
 * runs the active button move or, when none is running, the drag handling in
 * TouchInputDetermination and SwipMoveUpdate. A quick release counts as a flick and chains into a
 * button move of one or two further steps. The entry whose DummyCurrentIndex is 2 is the front
 * one: it alone can get the enlarged press scale, and GetMissionNum reports it. The same Update
 * also drives a banner timer shared through the Game singleton.
 */
using System;
using UnityEngine;

/// <summary>
/// マップ画面回転処理
/// </summary>
public class RotationGUI : MonoBehaviour
{
    /// <summary>
    /// Steps of a button move in RigthMoveUpdate and LeftMoveUpdate. The field starts at Init, the
    /// enum's default value, but both End branches set it back to Update, so Init only runs for the
    /// first move. End zeroes mRotationDamping itself, so later moves still start from zero
    /// progress.
    /// </summary>
    public enum RotationPhase
    {
        Init,
        Update,
        End
    }
    /// <summary>
    /// Per-entry state, set in the Inspector. Because this is a struct, this class writes through
    /// m_RotationInfo[i] in place. GetSelectObject hands out a copy, while getRotationInfo hands
    /// out the array itself.
    /// </summary>
    [System.Serializable]
    public struct RotationInfo
    {
        [SerializeField]
        public GameObject RotationGUI;
        [SerializeField]
        public int CurrentIndex;
        [SerializeField]
        public int DummyCurrentIndex;
        [SerializeField]
        public float Rotation;
        [SerializeField]
        public bool locks;
        /// <summary>
        /// Child named "Ad" under RotationGUI, found in SettingCurrentIndex; it stays null until
        /// that method runs.
        /// </summary>
        public Transform AdIcon;
        /// <summary>
        /// True only while that child exists and is active in the hierarchy; a missing child gives
        /// false.
        /// </summary>
        public bool IsRewardFlag
        {
            get
            {
                return AdIcon == null ? false : AdIcon.gameObject.activeInHierarchy;
            }
        }
    }

	/// <summary>
	/// Must be set true by other code before Start runs, or Start deactivates the object. OnDisable
	/// clears it again.
	/// </summary>
	[NonSerialized]
	public bool	openFlag = false;
    /// <summary>
    /// Speed multiplier for flick-chained button moves. It is lowered toward 0.15 near the end of
    /// the turn to ease it out, and set back to 1 when the move ends.
    /// </summary>
    private float mDampingRate = 1.0f;
    [SerializeField]
    private RotationInfo[] m_RotationInfo;
    [SerializeField]
    private float m_ScreenYMax;
    [SerializeField]
    private float m_ScreenYMin;
    [SerializeField]
    private BoxCollider m_GoFishingButton;
    [SerializeField]
    private Camera GuiCamera;
    /// <summary>
    /// Base angles for slots 0 to 6, 30 degrees apart; slot 2, the front slot, is -180. Slots past
    /// this table use the constants below.
    /// </summary>
    private float[] StartRotation = { -120f, -150f, -180f, -210f, -240f, -270f, -300f };
    /// <summary>
    /// Worked example: with nine entries mMaxIndex is 8, so slot 8 gets -90 and slot 7 gets -60.
    /// That keeps the steps from slot 7 to slot 8 to slot 0 (-120) at 30 degrees each. With more
    /// than nine entries, the slots in between fall to HideIndexRotation.
    /// </summary>
    private const float LastIndexRotation = -90f;
    private const float LastOneIndexRotation = -60f;
    private const float HideIndexRotation = 0f;
    /// <summary>
    /// Progress per second of a button move, divided by the page count. Without easing, one page
    /// takes about 1/6 s and two pages about 1/3 s.
    /// </summary>
    private const float AddDamping = 6.0f;
    /// <summary>
    /// Progress per second of a released swipe that goes on to finish its step. Starting from 0.4,
    /// it reaches 1 in about 0.1 s.
    /// </summary>
    private const float FlickAddDamping = 6.0f;
    /// <summary>
    /// Progress value at which a drag or button move counts as complete: one 30-degree step per
    /// page.
    /// </summary>
    private const float MAX_SWIPE_DAMPING = 1.0f;
    /// <summary>
    /// Drag distance in pixels, on a 540-pixel-wide screen, that makes one full step. The first
    /// step of a drag uses FlickMoveResolution (375). After a step completes while the finger is
    /// still down, the rest of that drag uses BasicMoveResolution (175).
    /// </summary>
    private const float BasicMoveResolution = 175.0f;
    private const float FlickMoveResolution = 375.0f;
    /// <summary>
    /// Release-speed bounds in pixels per second at 540 pixels width, scaled by Screen.width / 540.
    /// On a 1080-wide screen, 1200 to 2800 px/s is a one-page flick, anything above 2800 is a
    /// two-page flick, and anything below 1200 is no flick.
    /// </summary>
    private const float FlickSpeedTypeA = 600f;
    private const float FlickSpeedTypeB = 1400f;
    /// <summary>
    /// Radius of the circle in world units. With a Y angle of 0, the front slot at -180 degrees
    /// lands m_Range units along -Z from this object.
    /// </summary>
    [SerializeField]
    private float m_Range = 250f;
    /// <summary>
    /// Current drag divisor, switched between the two resolutions above.
    /// </summary>
    private float mTargetResolution;
    /// <summary>
    /// Number of 30-degree steps the running button move covers; the calls inside this class pass 1
    /// or 2.
    /// </summary>
    private int mTargetPage = 1;

    private RotationPhase mRotationPhase;
    /// <summary>
    /// At most one of the two move flags is true, because both button methods refuse to start while
    /// either is set. While one is set, Update runs that move instead of reading drags.
    /// </summary>
    private bool mIsRightMoveUpdate;
    private bool mIsLeftMoveUpdate;
    /// <summary>
    /// Set from the first frame with a nonzero drag until SwipEnd runs or the ring springs back;
    /// exposed through IsSwiping.
    /// </summary>
    private bool mIsSwiping;
    /// <summary>
    /// Set while a released swipe is committed to finishing a step; GetMissionNum answers -1 while
    /// it is true.
    /// </summary>
    private bool mMoveFlg;
    /// <summary>
    /// Marks that a drag was seen while the finger was down, so the release pass in
    /// TouchInputDetermination runs after lift-off. It is cleared when a step completes or the drag
    /// is zero.
    /// </summary>
    private bool mIsSwipReset;
    /// <summary>
    /// Limits the switch to FlickMoveResolution to the first frame of each drag; it is reset on
    /// release.
    /// </summary>
    private bool mIsSiwpStartInit;
    private bool mIsFlickMove;
    /// <summary>
    /// Set once a release is judged a flick. It blocks new drags and eases the chained button move
    /// until FalseFlickMove clears it 0.6 or 0.8 s later.
    /// </summary>
    private bool mIsFlickCheck;
    /// <summary>
    /// Flick result waiting for the swipe's own step to finish. It is consumed, then cleared, when
    /// the matching button method is called.
    /// </summary>
    private bool mIsRightOnePage;
    private bool mIsRightTwoPage;
    private bool mIsLeftOnePage;
    private bool mIsLeftTwoPage;
    /// <summary>
    /// Makes the midway DummyCurrentIndex shift of a two-page flick happen only once per move.
    /// </summary>
    private bool mIsDummyIndex;
    /// <summary>
    /// Decided once at the start of each press by the Y bounds check, then held for that whole
    /// press.
    /// </summary>
    private bool mIsPermit;
    /// <summary>
    /// True on every frame of a press after the first, so the press-start work runs once per press.
    /// </summary>
    private bool mIsInitPressed;

    private const int OnePageNum = 1;
    private const int TwoPageNum = 2;
    // 参照
    [SerializeField] GameObject[] banner;

    /// <summary>
    /// Shared offset in degrees added to every entry's angle during a drag or move. It is folded
    /// into slot changes and reset to 0 when a step completes. It is negative when slots are about
    /// to rise and positive when they are about to fall.
    /// </summary>
    private float mAddRotation;
    /// <summary>
    /// Button-move progress from 0 to 1, fed to Mathf.Lerp for the offset.
    /// </summary>
    private float mRotationDamping;
    /// <summary>
    /// Drag progress: the absolute drag distance over the scaled resolution. Mathf.Lerp clamps it
    /// to 0..1 for the angle, and reaching 1 commits a step.
    /// </summary>
    private float mSwipeDamping;
    private float mSwipeTimer;
    /// <summary>
    /// Time the finger has been down during drag handling, used to compute flick speed. It is reset
    /// at each press start and after each committed step.
    /// </summary>
    private float mPressedTimer;
    /// <summary>
    /// Last valid slot, Length - 1, used for wrap-around and for the two special base angles.
    /// </summary>
    private int mMaxIndex;
    /// <summary>
    /// When true, Update still places entries and runs the banner timer but skips press tracking
    /// and any move, so a move already in progress pauses.
    /// </summary>
    private bool    mIsLockInput;

    /// <summary>
    /// Assigns the slots first, then derives each entry's base angle and places it on the circle,
    /// so the layout is correct before the first Update.
    /// </summary>
    private void Awake()
    {      
        // タイプにあった現在クォータのインデックスを決める
       SettingCurrentIndex();

        // Set after SettingCurrentIndex, which does not read it; the slot-to-angle rule below does
        // read it.
        mMaxIndex = m_RotationInfo.Length - 1;
        Vector3 vec = Vector3.zero;

        // The same slot-to-angle rule is applied after every step. Slots inside StartRotation use
        // the table, then the last slot, then the one before it, and every other slot gets 0
        // degrees.
        for (int i = 0; i < m_RotationInfo.Length; ++i)
        {
            // 初期設定は開幕時に現在インデックスと適応した値で回転する
            if (0 <= m_RotationInfo[i].CurrentIndex && StartRotation.Length - 1 >= m_RotationInfo[i].CurrentIndex)
            {
                m_RotationInfo[i].Rotation = StartRotation[m_RotationInfo[i].CurrentIndex];
            }
            else if (m_RotationInfo[i].CurrentIndex == mMaxIndex)
            {
                m_RotationInfo[i].Rotation = LastIndexRotation;
            }
            else if (m_RotationInfo[i].CurrentIndex == mMaxIndex - 1)
            {
                m_RotationInfo[i].Rotation = LastOneIndexRotation;
            }
            else
            {
                m_RotationInfo[i].Rotation = HideIndexRotation;
            }

            // Polar placement: sin gives the X offset and cos gives the Z offset. Example with
            // this object at the origin, Y angle 0, no offset and m_Range 250: slot 2 at -180
            // gives (0, 0, -250), and slot 3 at -210 gives (125, 0, -216.5). vec.y stays 0, so
            // every entry sits at world Y 0.
            vec.x = transform.position.x + Mathf.Sin((transform.eulerAngles.y + m_RotationInfo[i].Rotation + mAddRotation) * Mathf.Deg2Rad) * m_Range;
            vec.z = transform.position.z + Mathf.Cos((transform.eulerAngles.y + m_RotationInfo[i].Rotation + mAddRotation) * Mathf.Deg2Rad) * m_Range;
            m_RotationInfo[i].RotationGUI.transform.position = vec;
            m_RotationInfo[i].RotationGUI.SetActive(true);
        }
    }

    void Start()
    {
		// Start runs after the Awake of the scene's other objects; unless openFlag has been set by
		// then, the menu hides itself at once.
		if(!openFlag){
			this.gameObject.SetActive(false);
		}
    }

    /// <summary>
    /// 現在クォータの設定
    /// </summary>
    public void SettingCurrentIndex()
    {
        // Uses the stage number only when this ring's type matches the selected cup type,
        // otherwise 0. The entry at baseIndex is placed in slot 2, the front.
        int baseIndex = (type == Singleton<Game>.Instance.SelectCupType) ? Singleton<Game>.Instance.StageNo : 0;

        for (int i = 0; i < m_RotationInfo.Length; ++i)
        {
            // The Ad child is looked up here, so IsRewardFlag only works after this method has
            // run.
            m_RotationInfo[i].AdIcon = m_RotationInfo[i].RotationGUI.transform.Find("Ad");
            int currentNum = 2;
            // Worked example with nine entries and baseIndex 4: entry 4 gets slot 2, entries 5 to
            // 8 get slots 3 to 6, entries 3 and 2 get slots 1 and 0, and entries 1 and 0 wrap
            // around to slots 8 and 7.
            if (i < baseIndex)
            {
                int diff = baseIndex - i;

                if (diff > 2)
                {
                    diff -= 2;
                    currentNum = m_RotationInfo.Length - diff;
                }
                else
                {
                    currentNum -= diff;
                }

                m_RotationInfo[i].CurrentIndex = currentNum;
                m_RotationInfo[i].DummyCurrentIndex = currentNum;
            }
            else
            {
                currentNum += (i - baseIndex);
                if ((currentNum - (m_RotationInfo.Length - 1)) > 0)
                {
                    currentNum -= (m_RotationInfo.Length);
                }
                m_RotationInfo[i].CurrentIndex = currentNum;
                m_RotationInfo[i].DummyCurrentIndex = currentNum;
            }

            // Only a front entry that is unlocked or shows its Ad child gets the press animation:
            // scale 1.1 over 0.05 s with a 0.3 s wait. Every other entry gets none. This block is
            // repeated after every slot change.
            if (m_RotationInfo[i].DummyCurrentIndex == 2)
            {
                if (!m_RotationInfo[i].locks || m_RotationInfo[i].IsRewardFlag)
                {
                    m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().targetScale = 1.1f;
                    m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().scaleTime = 0.05f;
                    m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().pressedWaitTime = 0.3f;
                }
                else
                {
                    m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().targetScale = 1f;
                    m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().scaleTime = 0f;
                    m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().pressedWaitTime = 0f;
                }
            }
            else
            {
                m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().targetScale = 1f;
                m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().scaleTime = 0f;
                m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().pressedWaitTime = 0f;
            }

            // Clears any scale a button left behind, so the ring starts at scale 1.
            m_RotationInfo[i].RotationGUI.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    /// <summary>
    /// Turns off multi-touch while the ring is shown, clears any leftover flick state and shared
    /// drag distance, resets scales, and shows the banners.
    /// </summary>
    void OnEnable()
    {
        Input.multiTouchEnabled = false;

        FalseFlickMove();
        // ターゲットサイズ初期化
        for (int i = 0; i < m_RotationInfo.Length; ++i)
        {
            m_RotationInfo[i].RotationGUI.transform.localScale = new Vector3(1f, 1f, 1f);
        }

        // メニュー画面が表示された時
        for (int i = 0; i < banner.Length; ++i)
        {
            if (banner[i])
            {
                banner[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Clears openFlag and hides the banners.
    /// </summary>
    void OnDisable()
    {
        openFlag = false;
        // メニュー画面非表示時
        for (int i = 0; i < banner.Length; ++i)
        {
            if (banner[i])
            {
                banner[i].SetActive(false);
            }
        }
    }

    void Update()
    {


        // Reactivates the banners if the first one was switched off elsewhere while the ring is
        // shown. banner[0] is read without a null check, so the array needs a non-null first
        // entry.
        if (this.gameObject.activeInHierarchy == true && banner[0].activeInHierarchy == false)
        {
            // メニュー画面が表示された時
            for (int i = 0; i < banner.Length; ++i)
            {
                if (banner[i])
                {
                    banner[i].SetActive(true);
                }
            }
        }



        // bannerChange ends true only when every non-null banner has bannerChangeflag set. The
        // first banner still false stops the scan, and an array with no non-null entries leaves it
        // false. Each banner needs a MoreGameView component.
        bool bannerChange = false;
        for (int i = 0; i < banner.Length; ++i)
        {
            if (banner[i])
            {
                if (banner[i].GetComponent<MoreGameView>().bannerChangeflag == false)
                {
                    bannerChange = false;
                    break;
                }
                bannerChange = banner[i].GetComponent<MoreGameView>().bannerChangeflag;

            }

        }

        // Once all banners are flagged and half of BannerChangeTime has passed on the shared
        // counter, the counter restarts and the flags are cleared. For example, with
        // BannerChangeTime 10 the reset happens at 5 seconds or later.
        if (Singleton<Game>.Instance.BannerTimeCounter >= Singleton<Game>.Instance.BannerChangeTime / 2 && bannerChange)
        {
            Singleton<Game>.Instance.BannerTimeCounter = 0.0f;

            for (int i = 0; i < banner.Length; ++i)
            {
                if (banner[i])
                {
                    banner[i].GetComponent<MoreGameView>().bannerChangeflag = false;
                }
            }
        }

        // The counter advances every frame whether or not the check fired, and also while input is
        // locked.
        Singleton<Game>.Instance.BannerTimeCounter += Time.deltaTime;

        Vector3 vec = Vector3.zero;

        // Positions are rebuilt every frame from Rotation plus mAddRotation; this is how drags and
        // moves become visible.
        for (int i = 0; i < m_RotationInfo.Length; ++i)
        {
            vec.x = transform.position.x + Mathf.Sin((transform.eulerAngles.y + m_RotationInfo[i].Rotation + mAddRotation) * Mathf.Deg2Rad) * m_Range;
            vec.z = transform.position.z + Mathf.Cos((transform.eulerAngles.y + m_RotationInfo[i].Rotation + mAddRotation) * Mathf.Deg2Rad) * m_Range;
            m_RotationInfo[i].RotationGUI.transform.position = vec;
            m_RotationInfo[i].RotationGUI.SetActive(true);

            if (m_RotationInfo[i].DummyCurrentIndex == 2)
            {
            }
        }

        // The press position is taken into viewport space, so the Y bounds are fractions of the
        // screen rather than pixels.
        Vector3 worldPosition = GuiCamera.ScreenToWorldPoint(Input.mousePosition);
        Vector3 vSize = GuiCamera.WorldToViewportPoint(worldPosition);

        if (!mIsLockInput)
        {
            // 出来るだけ押された時の座標でYの最大値、最小値を決める
            if (Singleton<TouchManager>.Instance.IsPressed())
            {
                // Runs on the first pressed frame only. It decides permission for the whole press
                // and restarts the flick timer.
                if (mIsInitPressed == false)
                {
                    if (m_ScreenYMin <= vSize.y && m_ScreenYMax >= vSize.y)
                    {
                        mIsPermit = true;
                    }
                    else
                    {
                        mIsPermit = false;
                    }
                    // フリック判定の押下時間は押すたびに数えなおす
                    mPressedTimer = 0f;
                    mIsInitPressed = true;
                }
            }
            else
            {
                mIsInitPressed = false;
            }

            // A running button move takes priority. Drags are read only when no move runs, no
            // flick lockout is active, and the press started inside the bounds.
            if (mIsRightMoveUpdate)
            {
                RigthMoveUpdate();
            }
            else if (mIsLeftMoveUpdate)
            {
                LeftMoveUpdate();
            }
            else
            {
                if (mIsFlickMove == false && mIsPermit)
                {
                    // 上記どれにも当てはまらない場合タッチ入力を感知する
                    TouchInputDetermination();
                }
            }
        }
    }

    /// <summary>
    /// Ends the flick lockout by clearing both flick flags. It also zeroes TouchManager's
    /// accumulated horizontal drag, so the next drag starts from 0. Called from OnEnable, and by
    /// Invoke 0.6 or 0.8 s after a flick chains a button move.
    /// </summary>
    void FalseFlickMove()
    {
        mIsFlickMove = false;
        mIsFlickCheck = false;
        Singleton<TouchManager>.Instance.CurrentDiffX = 0f;
    }

    /// <summary>
    /// With isReset false (finger down), turns the drag distance into step progress. With isReset
    /// true (after release), decides whether the step finishes, springs back, or turns into a
    /// flick. A positive drag raises every slot by one when progress reaches 1; a negative drag
    /// lowers them.
    /// </summary>
    void SwipMoveUpdate(bool isReset = false)
    {
        // Scale factor against a 540-pixel-wide reference; on a 1080-pixel-wide screen every pixel
        // threshold doubles.
        float screenWidthRate = Screen.width / 540f;

        if (Singleton<TouchManager>.Instance.CurrentDiffX > 0)
        {

            mIsSwiping = true;

            if (isReset)
            {
                // A release is tested as a flick only once per gesture, and only if the finger was
                // down for 0.23 s or less. Speed is the drag distance divided by that time.
                if (mIsFlickCheck == false && mPressedTimer <= 0.23f)
                {
                    float dist = Mathf.Abs(Singleton<TouchManager>.Instance.CurrentDiffX);
                    float speed = dist / mPressedTimer;
                    Debug.Log("フリック扱い:" + Singleton<TouchManager>.Instance.CurrentDiffX);
                    Debug.Log("フリック速度:" + speed);
                    if (FlickSpeedTypeA * screenWidthRate <= speed && speed <= FlickSpeedTypeB * screenWidthRate)
                    {
                        mIsFlickCheck = true;
                        mIsLeftOnePage = true;

                        mMoveFlg = true;
                    }
                    else if (FlickSpeedTypeB * screenWidthRate < speed)
                    {
                        mIsFlickCheck = true;
                        mIsLeftTwoPage = true;

                        mMoveFlg = true;
                    }
                }
                // After release, a flick always runs on to a full step. A plain drag finishes its
                // step only if its progress exceeds moveLimit; otherwise progress is zeroed and
                // the ring springs back. Example at 540 width with moveLimit 0.3: a 150-pixel drag
                // gives 150/375 = 0.4 and completes, while 100 pixels gives about 0.27 and springs
                // back.
                if (mIsFlickCheck)
                {
                    mSwipeDamping += FlickAddDamping * Time.deltaTime;
                }
                else if (mSwipeDamping > moveLimit)
                {
                    mSwipeDamping += FlickAddDamping * Time.deltaTime;
                    mMoveFlg = true;
                }
                else
                {
                    mSwipeDamping = 0f;
                    mIsSwiping = false;
                    mMoveFlg = false;
                }
            }
            else
            {
                if (mIsSiwpStartInit == false)
                {
                    // The first frame of each drag switches to the wider FlickMoveResolution.
                    mTargetResolution = FlickMoveResolution;
                    mIsSiwpStartInit = true;
                }
                // Worked example: a 187.5-pixel drag on a 540-wide screen gives 187.5 / 375 = 0.5,
                // so the offset below becomes -15 degrees, halfway to the next slot.
                mSwipeDamping = Singleton<TouchManager>.Instance.CurrentDiffX / (mTargetResolution * screenWidthRate);
                mSwipeDamping = Mathf.Abs(mSwipeDamping);
            }
            // Mathf.Lerp clamps progress at 1, so the offset never exceeds 30 degrees even when
            // the drag overshoots.
            mAddRotation = Mathf.Lerp(0f, -30f, mSwipeDamping);
            // Commits the step. Every slot rises by one, wrapping past mMaxIndex to 0; buttons are
            // rescaled for the new front entry; and base angles are rebuilt. The -30 offset can
            // then drop to 0 without a jump, because slot 3 at -210 plus -30 equals slot 4 at
            // -240.
            if (mSwipeDamping >= MAX_SWIPE_DAMPING)
            {
                for (int i = 0; i < m_RotationInfo.Length; ++i)
                {
                    // 端まで言ったので終了
                    m_RotationInfo[i].CurrentIndex++;
                    m_RotationInfo[i].DummyCurrentIndex++;
                    if (m_RotationInfo[i].CurrentIndex > mMaxIndex)
                    {
                        m_RotationInfo[i].CurrentIndex = 0;
                    }
                    if (m_RotationInfo[i].DummyCurrentIndex > mMaxIndex)
                    {
                        m_RotationInfo[i].DummyCurrentIndex = 0;
                    }

                    if (m_RotationInfo[i].DummyCurrentIndex == 2)
                    {
                        if (!m_RotationInfo[i].locks || m_RotationInfo[i].IsRewardFlag)
                        {
                            m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().targetScale = 1.1f;
                            m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().scaleTime = 0.05f;
                            m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().pressedWaitTime = 0.3f;
                        }
                        else
                        {
                            m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().targetScale = 1f;
                            m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().scaleTime = 0f;
                            m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().pressedWaitTime = 0f;
                        }
                    }
                    else
                    {
                        m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().targetScale = 1f;
                        m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().scaleTime = 0f;
                        m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().pressedWaitTime = 0f;
                    }

                    m_RotationInfo[i].RotationGUI.transform.localScale = new Vector3(1f, 1f, 1f);
                }
                for (int i = 0; i < m_RotationInfo.Length; ++i)
                {
                    // 現インデックスによって回転値を設定しなおす
                    if (0 <= m_RotationInfo[i].CurrentIndex && StartRotation.Length - 1 >= m_RotationInfo[i].CurrentIndex)
                    {
                        m_RotationInfo[i].Rotation = StartRotation[m_RotationInfo[i].CurrentIndex];
                    }
                    else if (m_RotationInfo[i].CurrentIndex == mMaxIndex)
                    {
                        m_RotationInfo[i].Rotation = LastIndexRotation;
                    }
                    else if (m_RotationInfo[i].CurrentIndex == mMaxIndex - 1)
                    {
                        m_RotationInfo[i].Rotation = LastOneIndexRotation;
                    }
                    else
                    {
                        m_RotationInfo[i].Rotation = HideIndexRotation;
                    }
                }
                // Clears per-step state. The drag distance is zeroed so a finger still down starts
                // the next step from 0, now with BasicMoveResolution. Clearing mIsSwipReset stops
                // the release pass.
                mPressedTimer = 0.0f;
                mAddRotation = 0.0f;
                Singleton<TouchManager>.Instance.CurrentDiffX = 0f;
                mTargetResolution = BasicMoveResolution;
                mIsSwipReset = false;


                // A flick chains a button move of one or two more steps in the same direction as
                // the swipe's own step, since LeftMoveUpdate also raises slots. The flick lockout
                // is lifted after roughly that move's length.
                if (mIsLeftOnePage == true)
                {
                    LeftButtonPressed(OnePageNum);
                    Singleton<TouchManager>.Instance.CurrentDiffX = 0f;
                    Invoke("FalseFlickMove", 0.6f);
                }
                else if (mIsLeftTwoPage == true)
                {
                    LeftButtonPressed(TwoPageNum);
                    Singleton<TouchManager>.Instance.CurrentDiffX = 0f;
                    Invoke("FalseFlickMove", 0.8f);
                }
                mIsLeftOnePage = false;
                mIsLeftTwoPage = false;

                // SwipEnd runs 0.1 s later to clear mIsSwiping; mMoveFlg is also cleared right
                // away below.
                Invoke("SwipEnd", 0.1f);
                mMoveFlg = false;
            }
        }
        else if (Singleton<TouchManager>.Instance.CurrentDiffX < 0)
        {
            mIsSwiping = true;

            if (isReset)
            {
                if (mIsFlickCheck == false && mPressedTimer <= 0.23f)
                {
                    float dist = Mathf.Abs(Singleton<TouchManager>.Instance.CurrentDiffX);
                    float speed = dist / mPressedTimer;
                    Debug.Log("フリック扱い:" + Singleton<TouchManager>.Instance.CurrentDiffX);
                    Debug.Log("フリック速度:" + speed);
                    if (FlickSpeedTypeA * screenWidthRate <= speed && speed <= FlickSpeedTypeB * screenWidthRate)
                    {
                        mIsFlickCheck = true;
                        mIsRightOnePage = true;

                        mMoveFlg = true;
                    }
                    else if (FlickSpeedTypeB * screenWidthRate < speed)
                    {
                        mIsFlickCheck = true;
                        mIsRightTwoPage = true;

                        mMoveFlg = true;
                    }
                }
                if (mIsFlickCheck)
                {
                    mSwipeDamping += FlickAddDamping * Time.deltaTime;
                }
                else if (mSwipeDamping > moveLimit)
                {
                    mSwipeDamping += FlickAddDamping * Time.deltaTime;
                    mMoveFlg = true;
                }
                else
                {
                    mSwipeDamping = 0f;
                    mIsSwiping = false;
                    mMoveFlg = false;
                }
            }
            else
            {
                if (mIsSiwpStartInit == false)
                {
                    mTargetResolution = FlickMoveResolution;
                    mIsSiwpStartInit = true;
                }
                mSwipeDamping = Singleton<TouchManager>.Instance.CurrentDiffX / (mTargetResolution * screenWidthRate);
                mSwipeDamping = Mathf.Abs(mSwipeDamping);
            }
            // Positive offset: slot 3 at -210 plus 30 matches slot 2 at -180 after the decrement,
            // so committing the step causes no jump.
            mAddRotation = Mathf.Lerp(0f, 30f, mSwipeDamping);
            if (mSwipeDamping >= MAX_SWIPE_DAMPING)
            {
                for (int i = 0; i < m_RotationInfo.Length; ++i)
                {
                    // 端まで言ったので終了
                    m_RotationInfo[i].CurrentIndex--;
                    m_RotationInfo[i].DummyCurrentIndex--;
                    if (m_RotationInfo[i].CurrentIndex < 0)
                    {
                        m_RotationInfo[i].CurrentIndex = mMaxIndex;
                    }
                    if (m_RotationInfo[i].DummyCurrentIndex < 0)
                    {
                        m_RotationInfo[i].DummyCurrentIndex = mMaxIndex;
                    }

                    if (m_RotationInfo[i].DummyCurrentIndex == 2)
                    {
                        if (!m_RotationInfo[i].locks || m_RotationInfo[i].IsRewardFlag)
                        {
                            m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().targetScale = 1.1f;
                            m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().scaleTime = 0.05f;
                            m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().pressedWaitTime = 0.3f;
                        }
                        else
                        {
                            m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().targetScale = 1f;
                            m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().scaleTime = 0f;
                            m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().pressedWaitTime = 0f;
                        }
                    }
                    else
                    {
                        m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().targetScale = 1f;
                        m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().scaleTime = 0f;
                        m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().pressedWaitTime = 0f;
                    }

                    m_RotationInfo[i].RotationGUI.transform.localScale = new Vector3(1f, 1f, 1f);
                }
                for (int i = 0; i < m_RotationInfo.Length; ++i)
                {
                    // 現インデックスによって回転値を設定しなおす
                    if (0 <= m_RotationInfo[i].CurrentIndex && StartRotation.Length - 1 >= m_RotationInfo[i].CurrentIndex)
                    {
                        m_RotationInfo[i].Rotation = StartRotation[m_RotationInfo[i].CurrentIndex];
                    }
                    else if (m_RotationInfo[i].CurrentIndex == mMaxIndex)
                    {
                        m_RotationInfo[i].Rotation = LastIndexRotation;
                    }
                    else if (m_RotationInfo[i].CurrentIndex == mMaxIndex - 1)
                    {
                        m_RotationInfo[i].Rotation = LastOneIndexRotation;
                    }
                    else
                    {
                        m_RotationInfo[i].Rotation = HideIndexRotation;
                    }
                }
                mPressedTimer = 0.0f;
                mAddRotation = 0.0f;
                Singleton<TouchManager>.Instance.CurrentDiffX = 0f;
                mTargetResolution = BasicMoveResolution;
                mIsSwipReset = false;

                // Negative drags chain into RightButtonPressed, which also lowers slots, keeping
                // the direction consistent.
                if (mIsRightOnePage == true)
                {
                    RightButtonPressed(OnePageNum);
                    Singleton<TouchManager>.Instance.CurrentDiffX = 0f;
                    Invoke("FalseFlickMove", 0.6f);
                }
                else if (mIsRightTwoPage == true)
                {
                    RightButtonPressed(TwoPageNum);
                    Singleton<TouchManager>.Instance.CurrentDiffX = 0f;
                    Invoke("FalseFlickMove", 0.8f);
                }
                mIsRightOnePage = false;
                mIsRightTwoPage = false;
                Invoke("SwipEnd", 0.1f);
                mMoveFlg = false;
            }
        }
        else
        {
            // With no drag at all, the release pass ends and the swipe flags are cleared shortly
            // after.
            mIsSwipReset = false;
            Invoke("SwipEnd", 0.1f);
        }

        // mPressedTimer grows only while the finger is down, so the flick check at release
        // measures press duration, not time since release.
        mSwipeTimer += Time.deltaTime;
        if (isReset == false)
        {
            mPressedTimer += Time.deltaTime;
        }
    }

    /// <summary>
    /// While the finger is down and no flick is pending, the drag is tracked and marked for a
    /// release pass. After release, that pass repeats each frame while mIsSwipReset stays set.
    /// </summary>
    void TouchInputDetermination()
    {
        if (Singleton<TouchManager>.Instance.IsPressed() && mIsFlickCheck == false)
        {
            if (mIsLeftMoveUpdate == false && mIsRightMoveUpdate == false)
            {

                SwipMoveUpdate(false);
                mIsSwipReset = true;
            }
        }

        else if (Singleton<TouchManager>.Instance.IsPressed() == false && mIsLeftMoveUpdate == false && mIsRightMoveUpdate == false
            && mIsSwipReset == true)
        {
            SwipMoveUpdate(true);
            // Resetting this here makes the next press start with FlickMoveResolution again.
            mIsSiwpStartInit = false;
            mSwipeTimer = 0f;
        }
    }

    /// <summary>
    /// Invoked 0.1 s after a committed step or an empty release.
    /// </summary>
    void SwipEnd()
    {
        mIsSwiping = false;
        mMoveFlg = false;
    }

    /// <summary>
    /// Animates a button move that lowers every slot by mTargetPage over several frames. The Update
    /// phase raises progress and moves the offset toward +30 degrees per page; the End phase
    /// commits the slot changes.
    /// </summary>
    void RigthMoveUpdate()
    {
        switch (mRotationPhase)
        {
            case RotationPhase.Init:
                mRotationDamping = 0f;
                mRotationPhase = RotationPhase.Update;
                break;
            case RotationPhase.Update:
                // Progress is clamped to exactly 1 on the frame it passes 1, so the final offset
                // is exactly 30 × mTargetPage before End commits it on the next frame.
                if (mRotationDamping > MAX_SWIPE_DAMPING)
                {
                    mRotationDamping = MAX_SWIPE_DAMPING;
                    mAddRotation = Mathf.Lerp(0f, 30f * mTargetPage, mRotationDamping);
                    mRotationPhase = RotationPhase.End;
                }
                else
                {
                    mAddRotation = Mathf.Lerp(0f, 30f * mTargetPage, mRotationDamping);
                }

                // Flick-chained moves ease out. Past half a page for a one-page move (offset above
                // 15), or past one page for a two-page move (above 30), the multiplier falls by 10
                // or 3.5 per second, down to 0.15.
                if (mIsFlickCheck)
                {
                    if (mTargetPage == 1 && mAddRotation > 15f)
                    {
                        mDampingRate -= 10f * Time.deltaTime;
                        if (mDampingRate < 0.15f)
                        {
                            mDampingRate = 0.15f;
                        }
                    }
                    else if (mTargetPage == 2 && mAddRotation > 30f)
                    {
                        mDampingRate -= 3.5f * Time.deltaTime;
                        if (mDampingRate < 0.15f)
                        {
                            mDampingRate = 0.15f;
                        }
                    }

                    // In a two-page flick, DummyCurrentIndex moves once at half progress, one page
                    // into the turn, so the front highlight follows the entry passing the front.
                    // End moves it the second time.
                    if (mTargetPage == 2 && mRotationDamping >= 0.5f && mIsDummyIndex == false)
                    {
                        for (int i = 0; i < m_RotationInfo.Length; ++i)
                        {
                            // 端まで言ったので終了
                            m_RotationInfo[i].DummyCurrentIndex--;
                            if (m_RotationInfo[i].DummyCurrentIndex < 0)
                            {
                                m_RotationInfo[i].DummyCurrentIndex = mMaxIndex;
                            }

                            if (m_RotationInfo[i].DummyCurrentIndex == 2)
                            {
                                if (!m_RotationInfo[i].locks || m_RotationInfo[i].IsRewardFlag)
                                {
                                    m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().targetScale = 1.1f;
                                    m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().scaleTime = 0.05f;
                                    m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().pressedWaitTime = 0.3f;
                                }
                                else
                                {
                                    m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().targetScale = 1f;
                                    m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().scaleTime = 0f;
                                    m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().pressedWaitTime = 0f;
                                }
                            }
                            else
                            {
                                m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().targetScale = 1f;
                                m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().scaleTime = 0f;
                                m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().pressedWaitTime = 0f;
                            }

                            m_RotationInfo[i].RotationGUI.transform.localScale = new Vector3(1f, 1f, 1f);
                        }
                        mIsDummyIndex = true;
                    }
                    // Example without easing: one page adds 6 per second and reaches 1 in about
                    // 0.17 s; two pages add 3 per second and take about 0.33 s.
                    mRotationDamping += (AddDamping / mTargetPage) * mDampingRate * Time.deltaTime;
                }
                else
                {
                    mRotationDamping += (AddDamping / mTargetPage) * Time.deltaTime;
                }
                break;
            case RotationPhase.End:
                // DummyCurrentIndex steps once here, while CurrentIndex steps mTargetPage times
                // below, rebuilding base angles each time. The new angles equal the old ones plus
                // 30 × mTargetPage, so zeroing the offset keeps positions: slot 4 at -240 with
                // offset +60 becomes slot 2 at -180.
                for (int i = 0; i < m_RotationInfo.Length; ++i)
                {
                    // 端まで言ったので終了
                    m_RotationInfo[i].DummyCurrentIndex--;
                    if (m_RotationInfo[i].DummyCurrentIndex < 0)
                    {
                        m_RotationInfo[i].DummyCurrentIndex = mMaxIndex;
                    }

                    if (m_RotationInfo[i].DummyCurrentIndex == 2)
                    {
                        if (!m_RotationInfo[i].locks || m_RotationInfo[i].IsRewardFlag)
                        {
                            m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().targetScale = 1.1f;
                            m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().scaleTime = 0.05f;
                            m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().pressedWaitTime = 0.3f;
                        }
                        else
                        {
                            m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().targetScale = 1f;
                            m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().scaleTime = 0f;
                            m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().pressedWaitTime = 0f;
                        }
                    }
                    else
                    {
                        m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().targetScale = 1f;
                        m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().scaleTime = 0f;
                        m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().pressedWaitTime = 0f;
                    }

                    m_RotationInfo[i].RotationGUI.transform.localScale = new Vector3(1f, 1f, 1f);
                }

                for (int i = 0; i < mTargetPage; ++i)
                {
                    for (int i2 = 0; i2 < m_RotationInfo.Length; ++i2)
                    {
                        // 端まで言ったので終了
                        m_RotationInfo[i2].CurrentIndex--;
                        if (m_RotationInfo[i2].CurrentIndex < 0)
                        {
                            m_RotationInfo[i2].CurrentIndex = mMaxIndex;
                        }
                    }

                    for (int i2 = 0; i2 < m_RotationInfo.Length; ++i2)
                    {
                        // 現インデックスによって回転値を設定しなおす
                        if (0 <= m_RotationInfo[i2].CurrentIndex && StartRotation.Length - 1 >= m_RotationInfo[i2].CurrentIndex)
                        {
                            m_RotationInfo[i2].Rotation = StartRotation[m_RotationInfo[i2].CurrentIndex];
                        }
                        else if (m_RotationInfo[i2].CurrentIndex == mMaxIndex)
                        {
                            m_RotationInfo[i2].Rotation = LastIndexRotation;
                        }
                        else if (m_RotationInfo[i2].CurrentIndex == mMaxIndex - 1)
                        {
                            m_RotationInfo[i2].Rotation = LastOneIndexRotation;
                        }
                        else
                        {
                            m_RotationInfo[i2].Rotation = HideIndexRotation;
                        }
                    }
                }

                mIsDummyIndex = false;
                mDampingRate = 1f;
                mRotationDamping = 0f;
                mAddRotation = 0f;
                mIsRightMoveUpdate = false;
                // Returns to Update rather than Init; the next move starts from the progress
                // zeroed just above.
                mRotationPhase = RotationPhase.Update;
                break;
        }
    }

    /// <summary>
    /// Mirror of RigthMoveUpdate that raises every slot. The offset runs toward -30 degrees per
    /// page, and easing begins once it passes -15 or -30.
    /// </summary>
    void LeftMoveUpdate()
    {
        switch (mRotationPhase)
        {
            case RotationPhase.Init:
                mRotationDamping = 0f;
                mRotationPhase = RotationPhase.Update;
                break;
            case RotationPhase.Update:
                if (mRotationDamping > MAX_SWIPE_DAMPING)
                {
                    mRotationDamping = MAX_SWIPE_DAMPING;
                    mAddRotation = Mathf.Lerp(0f, -30f * mTargetPage, mRotationDamping);
                    mRotationPhase = RotationPhase.End;
                }
                else
                {
                    mAddRotation = Mathf.Lerp(0f, -30f * mTargetPage, mRotationDamping);
                }

                if (mIsFlickCheck)
                {
                    if (mTargetPage == 1 && mAddRotation < -15f)
                    {
                        mDampingRate -= 10f * Time.deltaTime;
                        if (mDampingRate < 0.15f)
                        {
                            mDampingRate = 0.15f;
                        }
                    }
                    else if (mTargetPage == 2 && mAddRotation < -30f)
                    {
                        mDampingRate -= 3.5f * Time.deltaTime;
                        if (mDampingRate < 0.15f)
                        {
                            mDampingRate = 0.15f;
                        }
                    }

                    if (mTargetPage == 2 && mRotationDamping >= 0.5f && mIsDummyIndex == false)
                    {
                        for (int i = 0; i < m_RotationInfo.Length; ++i)
                        {
                            // 端まで言ったので終了
                            m_RotationInfo[i].DummyCurrentIndex++;
                            if (m_RotationInfo[i].DummyCurrentIndex > mMaxIndex)
                            {
                                m_RotationInfo[i].DummyCurrentIndex = 0;
                            }

                            if (m_RotationInfo[i].DummyCurrentIndex == 2)
                            {
                                if (!m_RotationInfo[i].locks || m_RotationInfo[i].IsRewardFlag)
                                {
                                    m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().targetScale = 1.1f;
                                    m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().scaleTime = 0.05f;
                                    m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().pressedWaitTime = 0.3f;
                                }
                                else
                                {
                                    m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().targetScale = 1f;
                                    m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().scaleTime = 0f;
                                    m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().pressedWaitTime = 0f;
                                }
                            }
                            else
                            {
                                m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().targetScale = 1f;
                                m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().scaleTime = 0f;
                                m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().pressedWaitTime = 0f;
                            }

                            m_RotationInfo[i].RotationGUI.transform.localScale = new Vector3(1f, 1f, 1f);
                        }
                        mIsDummyIndex = true;
                    }
                    mRotationDamping += (AddDamping / mTargetPage) * mDampingRate * Time.deltaTime;
                }
                else
                {
                    mRotationDamping += (AddDamping / mTargetPage) * Time.deltaTime;
                }
                break;
            case RotationPhase.End:
                for (int i = 0; i < m_RotationInfo.Length; ++i)
                {
                    // 端まで言ったので終了
                    m_RotationInfo[i].DummyCurrentIndex++;
                    if (m_RotationInfo[i].DummyCurrentIndex > mMaxIndex)
                    {
                        m_RotationInfo[i].DummyCurrentIndex = 0;
                    }

                    if (m_RotationInfo[i].DummyCurrentIndex == 2)
                    {
                        if (!m_RotationInfo[i].locks || m_RotationInfo[i].IsRewardFlag)
                        {
                            m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().targetScale = 1.1f;
                            m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().scaleTime = 0.05f;
                            m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().pressedWaitTime = 0.3f;
                        }
                        else
                        {
                            m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().targetScale = 1f;
                            m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().scaleTime = 0f;
                            m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().pressedWaitTime = 0f;
                        }
                    }
                    else
                    {
                        m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().targetScale = 1f;
                        m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().scaleTime = 0f;
                        m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().pressedWaitTime = 0f;
                    }

                }

                // Each page raises all slots by one with wrap-around. For example, with nine
                // entries, slot 8 moved by two pages goes to 0 and then to 1.
                for (int i = 0; i < mTargetPage; ++i)
                {
                    for (int i2 = 0; i2 < m_RotationInfo.Length; ++i2)
                    {
                        // 端まで言ったので終了
                        m_RotationInfo[i2].CurrentIndex++;
                        if (m_RotationInfo[i2].CurrentIndex > mMaxIndex)
                        {
                            m_RotationInfo[i2].CurrentIndex = 0;
                        }
                    }

                    for (int i2 = 0; i2 < m_RotationInfo.Length; ++i2)
                    {
                        // 現インデックスによって回転値を設定しなおす
                        if (0 <= m_RotationInfo[i2].CurrentIndex && StartRotation.Length - 1 >= m_RotationInfo[i2].CurrentIndex)
                        {
                            m_RotationInfo[i2].Rotation = StartRotation[m_RotationInfo[i2].CurrentIndex];
                        }
                        else if (m_RotationInfo[i2].CurrentIndex == mMaxIndex)
                        {
                            m_RotationInfo[i2].Rotation = LastIndexRotation;
                        }
                        else if (m_RotationInfo[i2].CurrentIndex == mMaxIndex - 1)
                        {
                            m_RotationInfo[i2].Rotation = LastOneIndexRotation;
                        }
                        else
                        {
                            m_RotationInfo[i2].Rotation = HideIndexRotation;
                        }
                    }
                }

                mIsDummyIndex = false;
                mDampingRate = 1f;
                mRotationDamping = 0f;
                mAddRotation = 0f;
                mIsLeftMoveUpdate = false;
                mRotationPhase = RotationPhase.Update;
                break;
        }
    }

    /// <summary>
    /// Starts a button move only when none is running; Update then calls RigthMoveUpdate each frame
    /// until End clears the flag. Requests made during a move are dropped, not queued.
    /// </summary>
    public void RightButtonPressed(int pageNum = OnePageNum)
    {
        if (mIsRightMoveUpdate == false && mIsLeftMoveUpdate == false)
        {
            mTargetPage = pageNum;
            mIsRightMoveUpdate = true;
        }
    }

    /// <summary>
    /// Same as RightButtonPressed but for LeftMoveUpdate; pageNum sets how many 30-degree steps the
    /// move covers.
    /// </summary>
    public void LeftButtonPressed(int pageNum = OnePageNum)
    {
        if (mIsRightMoveUpdate == false && mIsLeftMoveUpdate == false)
        {
            mTargetPage = pageNum;
            mIsLeftMoveUpdate = true;
        }
    }

    public void MissionInfoUpdate()
    {
        for (int i = 0; i < m_RotationInfo.Length; ++i)
        {
            if (m_RotationInfo[i].DummyCurrentIndex == 2)
            {

            }
        }
    }

    /// <summary>
    /// Returns the array index of the entry whose DummyCurrentIndex is 2. It returns -1 while a
    /// released swipe is committed or when no entry holds that slot. Button moves do not set
    /// mMoveFlg, so during one it still reports the front entry from before the move until
    /// DummyCurrentIndex is updated.
    /// </summary>
    public int GetMissionNum()
    {
        for (int i = 0; i < m_RotationInfo.Length; ++i)
        {
            if (m_RotationInfo[i].DummyCurrentIndex == 2 && mMoveFlg == false)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Returns a copy of the entry, so changes to it do not reach the ring. Only indices above the
    /// last one are redirected to entry 0.
    /// </summary>
    public RotationInfo GetSelectObject(int num)
    {
        if (m_RotationInfo.Length - 1 < num)
        {
            return m_RotationInfo[0];
        }
        return m_RotationInfo[num];
    }

	void OnGUI()
	{
    }

    public bool IsRightMoveUpdate
    {
        get { return mIsRightMoveUpdate; }
    }

    public bool IsLeftMoveUpdate
    {
        get { return mIsLeftMoveUpdate; }
    }

    /// <summary>
    /// Settable from outside; inside this class only SwipMoveUpdate and SwipEnd change it.
    /// </summary>
    public bool	IsSwiping 
    {
        get {return mIsSwiping;} 
		set{ mIsSwiping = value;}
    }

    /// <summary>
    /// Returns the live array, so element writes by callers change the ring's state directly.
    /// </summary>
    public RotationInfo[] getRotationInfo()
    {
        return m_RotationInfo;
    }

    /// <summary>
    /// Read by Update every frame; setting it true freezes drag handling and any running move until
    /// it is set false.
    /// </summary>
    public bool IsLockInput
    {
        get
        {
            return mIsLockInput;
        }
        set
        {
            mIsLockInput = value;
        }
    }

    /// <summary>
    /// クォータ個別のポーズ用ボタンを押下不可状態にする
    /// </summary>
    public void DisableTargetButton()
    {
        int baseIndex = (type == Singleton<Game>.Instance.SelectCupType) ? Singleton<Game>.Instance.StageNo : 0;

        for (int i = 0; i < m_RotationInfo.Length; ++i)
        {
            // Only targetScale is changed here. scaleTime and pressedWaitTime keep the values set
            // when the entry became front, and only an unlocked or rewarded front entry is
            // affected.
            if (m_RotationInfo[i].DummyCurrentIndex == 2)
            {
                if (!m_RotationInfo[i].locks || m_RotationInfo[i].IsRewardFlag)
                {
                    m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().targetScale = 1f;
                }
            }
        }
    }

    /// <summary>
    /// クォータ個別のポーズ用ボタンを押下可能状態にする
    /// </summary>
    public void EnableTargetButton()
    {
        int baseIndex = (type == Singleton<Game>.Instance.SelectCupType) ? Singleton<Game>.Instance.StageNo : 0;

        for (int i = 0; i < m_RotationInfo.Length; ++i)
        {
            // Restores the 1.1 target scale on the same entry that DisableTargetButton set back to
            // 1.
            if (m_RotationInfo[i].DummyCurrentIndex == 2)
            {
                if (!m_RotationInfo[i].locks || m_RotationInfo[i].IsRewardFlag)
                {
                    m_RotationInfo[i].RotationGUI.GetComponent<tk2dButton>().targetScale = 1.1f;
                }
            }
        }
    }
    /// <summary>
    /// Progress threshold between 0 and 1, compared with mSwipeDamping on release; a plain drag
    /// must pass it to finish its step.
    /// </summary>
    [SerializeField]
    private float moveLimit;

    /// <summary>
    /// Cup type of this ring. When it equals Game's selected cup type, the stage number picks the
    /// front entry at startup.
    /// </summary>
    [SerializeField]
    private Mission.CupType type;
}
