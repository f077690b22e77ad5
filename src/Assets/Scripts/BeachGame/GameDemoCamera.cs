/*
 * Runs the pre-race camera demos. CameraDemoStart switches from the player's camera to this one,
 * shows the skip button and starts a coroutine by name, and each coroutine calls CameraDemoEnd
 * itself when it finishes. A finished stage demo leads straight into the start demo. A skip, or a
 * finished start demo, switches back to the player camera, hides the skip button and opens the
 * tutorial window. mNowDemoType holds the running demo between these calls.
 */
using UnityEngine;
using System.Collections;

//レース前の観客カメラ視点のデモ
//ステージデモ（大会の最初のレースだけ）→スタートデモ→チュートリアルウィンドウ（閉じるとレディ）
public class GameDemoCamera : MonoBehaviour {
	//デモの種類
	public enum DemoType{
		StageDemo,	//コース全体を見せる
		GameStart,	//スタート地点の選手を見せる
	}

	//ステージデモでカメラが通る場所（位置と向き）
	[SerializeField]
	private Transform[] mStageDemoPoint;
	//ステージデモの時間
	[SerializeField]
	private float mStageDemoTime = 5.0f;

	//スタートデモの開始時のカメラ位置（プレイヤーから見た位置）
	[SerializeField]
	private Vector3 mGameStartFarPos = new Vector3(6.0f, 3.0f, 10.0f);
	//スタートデモの終了時のカメラ位置（プレイヤーから見た位置）
	[SerializeField]
	private Vector3 mGameStartNearPos = new Vector3(1.5f, 1.5f, 4.0f);
	//スタートデモのカメラが寄る時間
	[SerializeField]
	private float mGameStartTime = 2.5f;
	//スタートデモでカメラが止まってから終わるまでの時間
	[SerializeField]
	private float mGameStartWaitTime = 1.0f;

	private Camera mCamera;

	//再生中のデモ（-1はデモなし）
	private int mNowDemoType = -1;
	public int NowDemoType {
		get{ return mNowDemoType; }
	}

	void Awake (){
		mCamera = GetComponent<Camera>();
		Singleton<BeachGameBase>.Instance.RegisterGameDemoCamera(this);
	}

	//デモのカメラとプレイヤーのカメラを切り替える
	public void SetActive(bool active){
		if(mCamera != null){
			mCamera.enabled = active;
		}
		//プレイヤーがまだ生成されていなければ生成時の設定のまま
		if(Singleton<CharacterModelManager>.Instance.CharaNowNum > 0){
			// Character 0's player camera gets the opposite state, so it is off while the demo
			// camera is on and back on when the demo ends.
			Singleton<CharacterModelManager>.Instance.SetCameraActive(0, "PlayerGameCamera", !active);
		}
	}

	//デモ開始
	public void CameraDemoStart(DemoType type){
		mNowDemoType = (int)type;
		SetActive(true);
		Singleton<BeachGameGUIManager>.Instance.SetSkipButtonActive(true);

		switch(type){
		case DemoType.StageDemo:
			// The coroutine is started by name so that StopCoroutine with the same string in
			// CameraDemoEnd can stop it, because Unity stops a coroutine by string only if it was
			// started by string.
			StartCoroutine("StageDemo");
			break;
		case DemoType.GameStart:
			//コース情報とラウンド数の表示
			Singleton<GameProductionManager>.Instance.BeginGameStartAnimation();
			Singleton<GameProductionManager>.Instance.BeginTitleStageNumAnimation();
			StartCoroutine("GameStartDemo");
			break;
		}
	}

	//デモ終了（skippedはスキップボタンで終わった時）
	public void CameraDemoEnd(DemoType type, bool skipped){
		// The value -1 means no demo is running, so an end call after the demo has already ended
		// (for example a late skip) does nothing.
		if(mNowDemoType == -1){
			return;
		}
		if(skipped){
			//スキップはデモ全体を終わらせる
			StopCoroutine("StageDemo");
			StopCoroutine("GameStartDemo");
		}else if(type == DemoType.StageDemo){
			//ステージデモが最後まで流れたらスタートデモへ
			CameraDemoStart(DemoType.GameStart);
			return;
		}

		mNowDemoType = -1;
		SetActive(false);
		Singleton<BeachGameGUIManager>.Instance.SetSkipButtonActive(false);
		//チュートリアルを閉じるとレディが始まる
		Singleton<BeachGameGUIManager>.Instance.OpenTutorialWindow();
	}

	//コースの上をカメラが通る
	IEnumerator StageDemo(){
		int pointNum = mStageDemoPoint.Length;
		if(pointNum == 1){
			transform.position = mStageDemoPoint[0].position;
			transform.rotation = mStageDemoPoint[0].rotation;
		}
		if(pointNum < 2){
			yield return new WaitForSeconds(mStageDemoTime);
		}else{
			// Each leg gets an equal share of the time, so 5 s over 3 points is 2.5 s per leg. A
			// leg breaks at rate 1 without yielding, which starts the next leg in the same frame.
			float sectionTime = mStageDemoTime / (pointNum - 1);
			for(int i = 0; i < pointNum - 1; i++){
				Transform from = mStageDemoPoint[i];
				Transform to = mStageDemoPoint[i + 1];
				float time = 0.0f;
				while(true){
					time += Time.deltaTime;
					float rate = (sectionTime > 0.0f) ? Mathf.Clamp(time / sectionTime, 0.0f, 1.0f) : 1.0f;
					transform.position = Vector3.Lerp(from.position, to.position, rate);
					transform.rotation = Quaternion.Slerp(from.rotation, to.rotation, rate);
					if(rate >= 1.0f){
						break;
					}
					yield return 0;
				}
			}
		}
		CameraDemoEnd(DemoType.StageDemo, false);
	}

	//スタート地点のプレイヤーにカメラが寄る
	IEnumerator GameStartDemo(){
		// With no player the approach is skipped, and only the wait runs before the demo ends.
		Player2 player = Singleton<CharacterModelManager>.Instance.GetCharaData(0);
		if(player != null){
			float time = 0.0f;
			while(true){
				time += Time.deltaTime;
				float rate = (mGameStartTime > 0.0f) ? Mathf.Clamp(time / mGameStartTime, 0.0f, 1.0f) : 1.0f;
				Vector3 target = player.transform.position + Vector3.up;
				// The offsets are in the player's own frame: the far position (6, 3, 10) puts the
				// camera 6 right, 3 up and 10 forward of the player. The position is recomputed
				// every frame, so the camera follows a player that moves or turns.
				transform.position = player.transform.position + player.transform.rotation * Vector3.Lerp(mGameStartFarPos, mGameStartNearPos, rate);
				transform.LookAt(target, Vector3.up);
				if(rate >= 1.0f){
					break;
				}
				yield return 0;
			}
		}
		yield return new WaitForSeconds(mGameStartWaitTime);
		CameraDemoEnd(DemoType.GameStart, false);
	}
}
