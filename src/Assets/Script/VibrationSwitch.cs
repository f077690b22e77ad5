/*
 * Shows and toggles the vibration setting. The button sprite reflects Game.IsVibration, and it is
 * hidden when vibration is unsupported or disabled.
 */
using UnityEngine;

// ボタンタッチで振動のオン・オフを切り替える

public class VibrationSwitch : MonoBehaviour {
	
	//----------
	// メンバー変数
	//----------
	
	// スプライト
	private				tk2dSprite			mButton;
	private	readonly	string[]			ButtonName	= { "button_vibration_on", "button_vibration_off" };
	
	//-----
	// イベント処理可能になった時に呼ばれる
	//-----
	private void OnEnable()
	{
		//振動出来なければ自分を非表示にして終わる
		if(	!SystemInfo.supportsVibration  ||  Singleton<Game>.Instance.IsNotVibration) {
			gameObject.SetActive( false );
			return;
		}
		
		mButton			= GetComponent< tk2dSprite >();
		if( mButton ) {
			// Index 0 is the on sprite and 1 the off sprite.
			mButton.SetSprite( ButtonName[ Singleton<Game>.Instance.IsVibration ? 0 : 1 ] );
		}
	}
	
	//-----
	// ボタンタッチ時の処理
	//-----
	private void SwitchVibration()
	{
		Singleton<Game>.Instance.IsVibration = !Singleton<Game>.Instance.IsVibration;
		// If OnEnable hid the object before mButton was fetched, this would see a null mButton.
		mButton.SetSprite( ButtonName[ Singleton<Game>.Instance.IsVibration ? 0 : 1 ] );
		
		if( Singleton<Game>.Instance.IsVibration ) {
			// A 500 ms vibration confirms that the setting was switched on.
			HandheldUtil.Instance.Vibrate(500);
		}
	}

	void Update() {
	
		//デモカメラの状態によって不可視
		if( Singleton<BeachGameGUIManager>.Instance.DemoCamera.NowDemoType == -1 ) {
			// Once hidden here, Update stops, so only other code can reactivate it.
			gameObject.SetActive( false );
		}
	}
	
}
