/*
 * Drops an object in its parent's space by fallDistance times a scale, with a bounce ease over
 * fallTime, then sends messageName to targetObject after endWaitTime. mFallPos is the position
 * this script last set. The object is moved only while it still sits there, so a move from
 * elsewhere stops the fall. OnDisable puts an interrupted fall at its end.
 */
using UnityEngine;

//上から落ちてきて跳ねる演出（終わったら通知先に知らせる）
public class FallBouncingAnimation : MonoBehaviour {
	//落ちる距離（基準解像度のドット数、StartAnimationのscaleを掛ける）
	[SerializeField]
	private Vector2 fallDistance = new Vector2( 0.0f, -300.0f );
	//落ちて跳ね終わるまでの時間
	[SerializeField]
	private float fallTime = 0.8f;
	//止まってから終了を知らせるまでの時間
	[SerializeField]
	private float endWaitTime = 0.5f;
	//終了の通知先
	[SerializeField]
	private GameObject targetObject;
	//終了時に通知先で呼ぶ関数名
	[SerializeField]
	private string messageName;

	private Vector3 mStartPos;
	private Vector3 mEndPos;
	private float mTime;
	private bool mIsPlaying = false;
	//落ちている間にこの演出が置いた位置（落ち終わったらnull）
	private Vector3? mFallPos;

	//今の位置から落ちる演出を始める
	public void StartAnimation( Vector2 scale ) {
		Vector3 fall = new Vector3( fallDistance.x * scale.x, fallDistance.y * scale.y, 0.0f );
		//落ちている途中で止まった位置へ戻る落ち方なら、前の落ちきる位置へ落ちるようにずらす
		if( transform.localPosition == mFallPos - fall ) {
			transform.localPosition = mEndPos - fall;
		}
		mStartPos = transform.localPosition;
		mEndPos = mStartPos + fall;
		mTime = 0.0f;
		mIsPlaying = true;
		mFallPos = mStartPos;
	}

	void Update() {
		if( mIsPlaying == false ) {
			return;
		}

		mTime += Time.deltaTime;
		float rate = ( fallTime > 0.0f ) ? Mathf.Clamp( mTime / fallTime, 0.0f, 1.0f ) : 1.0f;
		//落ち終わった後や、ほかから動かされた後は動かさない
		if( mFallPos == transform.localPosition ) {
			transform.localPosition = mStartPos + ( mEndPos - mStartPos ) * Bounce( rate );
			mFallPos = ( rate < 1.0f ) ? transform.localPosition : (Vector3?)null;
		}

		if( mTime >= fallTime + endWaitTime ) {
			mIsPlaying = false;
			if( targetObject != null && messageName != null && messageName.Length > 0 ) {
				targetObject.SendMessage( messageName );
			}
		}
	}

	//落ちている途中で隠されたら落ちきった位置に置く
	void OnDisable() {
		if( mFallPos == transform.localPosition ) {
			transform.localPosition = mEndPos;
			mFallPos = null;
		}
	}

	//地面で跳ねながら止まる動き（0～1）
	private float Bounce( float t ) {
		// Piecewise parabolas: the curve first reaches 1 at t = 1/2.75, then dips to 0.75, 0.9375
		// and 0.984375 between rebounds, and Bounce(1) is exactly 1.
		if( t < 1.0f / 2.75f ) {
			return 7.5625f * t * t;
		}else if( t < 2.0f / 2.75f ) {
			t -= 1.5f / 2.75f;
			return 7.5625f * t * t + 0.75f;
		}else if( t < 2.5f / 2.75f ) {
			t -= 2.25f / 2.75f;
			return 7.5625f * t * t + 0.9375f;
		}
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
