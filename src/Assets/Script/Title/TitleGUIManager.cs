/*
 * Handles title-screen input. Update disables the touch area whenever the privacy policy GUI is
 * active, and a start tap is also ignored then. The start tap hides the start button. It then
 * opens the tutorial on first play; otherwise it queues an interstitial for non-upgraded users and
 * loads BeachMenu. The tutorial handlers close it and load the same scene. PrivacyPolicyGUI is not
 * serialized, so it must be assigned from code before the first Update.
 */
using UnityEngine;
using System;

public class TitleGUIManager : MonoBehaviour {

	[SerializeField]
	private GameObject			tutorialWindow;//チュートリアルのウィンドウ
	[SerializeField]
	private GameObject			gameStartButton;//スタートボタン
	[SerializeField]
	private GameObject			TouchScreen;//タッチボタン.
	[NonSerialized]
	public GameObject			PrivacyPolicyGUI;//プライバシーポリシー確認GUIの親オブジェクト(管理はTitleMainCameraControllerで行う)

	/// <summary>
	/// 初期化
	/// </summary>
	void Awake () {

		if( !Singleton<Game>.Instance.IsUpgrade ){
		}
	}
	
	//アプリ起動時１度
	void Start () {
	}

	void TouchGameStart(){
		if( PrivacyPolicyGUI.activeInHierarchy ){
			return;
		}
		// The child is looked up by name, so it must be named exactly "GameStartButton".
		transform.Find("GameStartButton").gameObject.SetActive(false);

		//ここにあるのが本来の形.
		if(!Singleton<Game>.Instance.IsTutorialPlayed){
			transform.Find("Tutorial").gameObject.SetActive(true);
		}else{
			//ゲームスタートなので最初のセットアップ.
			if( !Singleton<Game>.Instance.IsUpgrade ){
				Singleton<AdmobAllManager>.Instance.NextFadeDispAdmobInterstitia();
			}
			Singleton<Game>.Instance.LoadNextScene( "BeachMenu" );
		}
	}

	/// <summary>
	/// チュートリアル
	/// </summary>
	void TouchTutorial(){
		// Finishing the tutorial goes straight to BeachMenu without the interstitial.
		transform.Find("Tutorial").gameObject.SetActive(false);

		//本体.
		Singleton<AdmobAllManager>.Instance.ReferenceInstall();
		
		//ゲームスタート.
		Singleton<Game>.Instance.LoadNextScene( "BeachMenu" );
	}

	/// <summary>
	/// チュートリアル開く
	/// </summary>
	 void OpenTutorial(){
		tutorialWindow.SetActive(true);
	}
	
	/// <summary>
	/// チュートリアル閉じる
	/// </summary>
	 void CloseTutorial(){
		tutorialWindow.SetActive(false);
		gameStartButton.SetActive(false);
		Singleton<Game>.Instance.LoadNextScene( "BeachMenu" );
	}

	

	void Update () {
		// Runs every frame, so the touch area follows the policy GUI's visibility with no explicit
		// notification.
		if( PrivacyPolicyGUI.activeInHierarchy ){
			TouchScreen.SetActive(false);
		}else{
			TouchScreen.SetActive(true);
		}
	}
}
