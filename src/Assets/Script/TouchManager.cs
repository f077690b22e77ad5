/*
 * Reads the left mouse button each frame and turns a press into a drag offset, a flick direction
 * or a long touch, using thresholds scaled from a 960x540 reference. A press records the start
 * point and opens a 0.25-second flick window. Holding updates the horizontal drag offset and
 * cancels any click state once the pointer moves. Release stores 8, 2, 4 or 6 (up, down, left,
 * right), or 5 when the window has closed. Other code polls Direction, IsFlick, IsPressed, IsClick
 * and CurrentDiffX.
 */
using UnityEngine;


public class TouchManager : Singleton<TouchManager>
{
	//----------
	// 定数
	//----------
	// フリック判定
	private	const	float	PlayMax		=  25f;
	private const	float	PlayMin		= -25f;

	//----------
	// メンバー変数
	//----------
	// フリック中である事を判定する
	private	bool	mIsFlick	= false;
	// クリック中である事を判定する
	private	bool	mIsClick	= false;
	// プレス中である事を判定する
	private bool	mIsPressed	= false;
	// タッチ開始、終了位置を記録する
	private	Vector3	mTouchStartPos;
	private	Vector3	mTouchEndPos;
	// 方向キー制御を行う
	private	int		mDirection;

	// ドラッグ中のXスクロール量を記録する
	private	float	mCurrentDiffX;

	//画面差分で拡大縮小に対応したものを.必要なら.
	private float scaleResolutionRateWidth;
	private float scaleResolutionRateHeight;

	//長押しとスワイプが判定出来なかったのでスワイプ判定時間を設けます.
	private float mSwipeTimer;

	//-----
	// 更新
	//-----
	private void Update()
	{
		//計算.
		scaleResolutionRateWidth = Screen.width / 960f;
		scaleResolutionRateHeight = Screen.height / 540f;

		//----------
		// キーを押したのでフリック可能状態になる
		//----------
		if( Input.GetKeyDown( KeyCode.Mouse0 ) ){
			mIsFlick		= true;
			mIsPressed		= true;
			mTouchStartPos	= Input.mousePosition;
			// 前のタッチで予約した解除は取り消す
			CancelInvoke("FlickOff");
			// If the button is still held after 0.25 s, FlickOff sets 5, so the release is
			// reported as a long touch.
			Invoke("FlickOff",0.25f);
		}

		//----------
		// キーを押している最中なのでドラッグ中のスクロール位置を計算する
		//----------
		if( Input.GetKey( KeyCode.Mouse0 ) ){

			mSwipeTimer += Time.deltaTime;

			mTouchEndPos	= Input.mousePosition;
			mCurrentDiffX	= mTouchEndPos.x - mTouchStartPos.x;
			
			//ドラッグの限界点定め.
			if( -280f * scaleResolutionRateWidth >= mCurrentDiffX && mSwipeTimer <= 0.18f ){
				mCurrentDiffX = -280f * scaleResolutionRateWidth;
			}else if( 280f * scaleResolutionRateWidth <= mCurrentDiffX && mSwipeTimer <= 0.18f ){
				mCurrentDiffX = 280f * scaleResolutionRateWidth;
			}
		
			// 動き始めればクリックを無効
			if( mTouchStartPos != mTouchEndPos ) {
				ClickOff();
			}
		}

		//----------
		// キーを離したのでフリック可能状態じゃなくなり、フリック距離も計算する
		//----------
		if( Input.GetKeyUp( KeyCode.Mouse0 ) ){

			mSwipeTimer = 0f;

			mIsPressed		= false;
			mTouchEndPos	= Input.mousePosition;
			if( mIsFlick ){
				float diffX = mTouchEndPos.x - mTouchStartPos.x;
				float diffY = mTouchEndPos.y - mTouchStartPos.y;
				
				//左右
				if( Mathf.Abs( diffY ) < Mathf.Abs( diffX ) ){
					if( PlayMax * scaleResolutionRateWidth < diffX ){
						Debug.Log("Flick : Right");
						mDirection = 6;
					}else if( diffX < PlayMin  * scaleResolutionRateWidth){
						Debug.Log("Flick : Left");
						mDirection = 4;
					}
				}
				//上下
				else if( Mathf.Abs( diffX ) < Mathf.Abs( diffY ) ){
					if( PlayMax * scaleResolutionRateHeight < diffY ){
						Debug.Log("Flick : Up");
						mDirection = 8;
					}else if( diffY < PlayMin * scaleResolutionRateHeight ){
						Debug.Log("Flick : Down");
						mDirection = 2;
					}
				}else{
					// Equal movement on both axes, including no movement at all, counts as no
					// flick.
					FlickOff();
				}
			}
			else{
				Debug.Log("Long Touch");
				mDirection = 5;
			}
		}
	}

	//-----
	// 方向取得用
	//-----
	public int Direction()
	{
		return mDirection;
	}

	//-----
	// フリック無効にする
	//-----
	public void FlickOff()
	{
		mDirection	= 5;
		mIsFlick	= false;
	}

	//-----
	// フリック中判定取得用
	//-----
	public bool IsFlick(){
		return mIsFlick;
	}

	//-----
	// コンテンツパーツクリック中にする
	//-----
	public void ClickOn()
	{
		mIsClick	= true;
		CancelInvoke("ClickOff");
		// Click state clears itself after 0.2 s, or earlier once the pointer moves during a hold.
		Invoke("ClickOff",0.2f);
	}

	//-----
	// コンテンツパーツクリック中判定
	//-----
	public bool IsClick(){
		return mIsClick;
	}

	//-----
	// コンテンツパーツクリック中を解除する
	//-----
	public void ClickOff()
	{
		mIsClick = false;
	}

	//-----
	// 移動量の取得・設定
	//-----
	public float CurrentDiffX
	{
		set {
			// Re-bases the drag at the current pointer; while the button is held, the next Update
			// overwrites this value.
			mTouchStartPos	= Input.mousePosition;
			mCurrentDiffX	= value;
		}
		get{ return mCurrentDiffX; }
	}

	//-----
	// プレス判定
	//-----
	public bool IsPressed(){
		return mIsPressed;
	}
}
