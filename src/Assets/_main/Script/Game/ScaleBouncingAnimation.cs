/*
 * Grows an object from zero past its size and back with a small undershoot over scaleTime, then
 * sends messageName to targetObject after endWaitTime. The base size is read only on the first
 * StartAnimation, so a restart in the middle of the animation does not take a partial scale as the
 * size.
 */
using UnityEngine;

//大きくなって弾むように元の大きさに戻る演出（終わったら通知先に知らせる）
public class ScaleBouncingAnimation : MonoBehaviour {
	//大きくなって弾み終わるまでの時間
	[SerializeField]
	private float scaleTime = 0.6f;
	//一番大きくなった時の倍率
	[SerializeField]
	private float overScale = 1.3f;
	//止まってから終了を知らせるまでの時間
	[SerializeField]
	private float endWaitTime = 0.5f;
	//終了の通知先
	[SerializeField]
	private GameObject targetObject;
	//終了時に通知先で呼ぶ関数名
	[SerializeField]
	private string messageName;

	private Vector3 mBaseScale;
	private bool mHasBaseScale = false;
	private float mTime;
	private bool mIsPlaying = false;

	//大きさ0から演出を始める
	public void StartAnimation() {
		//元の大きさは最初の一回だけ覚える
		if( mHasBaseScale == false ) {
			mBaseScale = transform.localScale;
			mHasBaseScale = true;
		}
		mTime = 0.0f;
		mIsPlaying = true;
		transform.localScale = Vector3.zero;
	}

	void Update() {
		if( mIsPlaying == false ) {
			return;
		}

		mTime += Time.deltaTime;
		float rate = ( scaleTime > 0.0f ) ? Mathf.Clamp( mTime / scaleTime, 0.0f, 1.0f ) : 1.0f;
		transform.localScale = mBaseScale * ScaleRate( rate );

		if( mTime >= scaleTime + endWaitTime ) {
			mIsPlaying = false;
			if( targetObject != null && messageName != null && messageName.Length > 0 ) {
				targetObject.SendMessage( messageName );
			}
		}
	}

	//0→大きく→少し小さく→1
	private float ScaleRate( float t ) {
		// With overScale 1.3 this is 0.85: the scale goes 0 to 1.3 by t = 0.5, then 1.3 to 0.85 by
		// t = 0.75, then 0.85 to 1.
		float underScale = 1.0f - ( overScale - 1.0f ) * 0.5f;
		if( t < 0.5f ) {
			return Mathf.Lerp( 0.0f, overScale, t / 0.5f );
		}else if( t < 0.75f ) {
			return Mathf.Lerp( overScale, underScale, ( t - 0.5f ) / 0.25f );
		}
		return Mathf.Lerp( underScale, 1.0f, ( t - 0.75f ) / 0.25f );
	}
}
