/*
 * Drives a set of roulette GUIs. Open and Close show or hide one roulette together with the back
 * and enter buttons. StageOpen finds the active roulette and reads its mission number. If that
 * stage is locked for the current cup, it holds the roulette in confirmStackGUI and shows a
 * confirm dialog. Otherwise it sends the number to a transition object and hides the roulette.
 * confirmYes and confirmNo close that dialog and unlock the held roulette, so they rely on
 * StageOpen's locked branch having run first.
 */
using UnityEngine;

public class RotationSelector : MonoBehaviour {

	/// <summary>
	/// Every public method aborts with a log if this array is empty or holds a null entry.
	/// </summary>
	[SerializeField]
	private RotationGUI[]			rotationGUI;//ルーレットGUI配列
	/// <summary>
	/// Parallel to callMessage: callMessage[n] is the method name sent to transitionObject[n].
	/// </summary>
	[SerializeField]
	private GameObject[]			transitionObject;//遷移するオブジェクト.
	[SerializeField]
	private GameObject				backButton;
	[SerializeField]
	private GameObject				enterButton;
	[SerializeField]
	private string[]				callMessage;//遷移するオブジェクトに送るメッセージ.
	[SerializeField]
	private GameObject				confirmGUI;//解除するか聞くGUI
	/// <summary>
	/// Set only by StageOpen's locked branch and read by confirmYes and confirmNo; null until that
	/// branch has run.
	/// </summary>
	private RotationGUI				confirmStackGUI;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	//-----
	// アクティブなrotationGuiを探す
	//-----
	private void DecisionRotationGui( out int selectNum,out RotationGUI selectGui ){
		// The out parameters must be assigned before the early returns; -1 and null mean no
		// roulette was chosen.
		selectGui = null;
		selectNum = -1;

		//エラーチェック.
		if( rotationGUI.Length == 0 ){
			if( Application.systemLanguage == SystemLanguage.Japanese ){
				Debug.LogError("RotationSelector.DecisionRotationGui(out int selectNum, out RotationGUI selectGui),対象:rotationGUI,配列が0です");
			}else{
				Debug.LogError("RotationSelector.DecisionRotationGui(out int selectNum, out RotationGUI selectGui),Target:rotationGUI,Array is 0");
			}
			return;
		}
		foreach( RotationGUI rouletteGUI in rotationGUI ){
			if( rouletteGUI == null ){
				if( Application.systemLanguage == SystemLanguage.Japanese ){
					Debug.LogError("RotationSelector.DecisionRotationGui(out int selectNum, out RotationGUI selectGui),対象:rotationGUI,中身がありません");
				}else{
					Debug.LogError("RotationSelector.DecisionRotationGui(out int selectNum, out RotationGUI selectGui),Target:rotationGUI,of something, the state of containing nothing inside");
				}
				return;
			}

			//アクティブな場所を探す.
			if( rouletteGUI.gameObject.activeInHierarchy ){
				selectGui = rouletteGUI;
				selectNum = rouletteGUI.GetMissionNum();
			}
		}
		return;
	}

	//表示.
	public void Open(){
		//エラーチェック.
		if( rotationGUI.Length == 0 ){
			if( Application.systemLanguage == SystemLanguage.Japanese ){
				Debug.LogError("RotationSelector.Open(),対象:rotationGUI,配列が0です");
			}else{
				Debug.LogError("RotationSelector.Open(),Target:rotationGUI,Array is 0");
			}
			return;
		}
		foreach( RotationGUI rouletteGUI in rotationGUI ){
			if( rouletteGUI == null ){
				if( Application.systemLanguage == SystemLanguage.Japanese ){
					Debug.LogError("RotationSelector.Open(),対象:rotationGUI,中身がありません");
				}else{
					Debug.LogError("RotationSelector.Open(),Target:rotationGUI,of something, the state of containing nothing inside");
				}
				return;
			}
		}

		// Always opens the first roulette, whichever one was shown before.
		rotationGUI[0].openFlag = true;
		rotationGUI[0].gameObject.SetActive(true);
		backButton.SetActive(true);
		enterButton.SetActive(true);
		return;
	}

	//-----
	// 良い方で指定する場合
	//-----
	public void Open( int num ){
		//エラーチェック.
		if( rotationGUI.Length == 0 ){
			if( Application.systemLanguage == SystemLanguage.Japanese ){
				Debug.LogError("RotationSelector.Open(int num),対象:rotationGUI,配列が0です");
			}else{
				Debug.LogError("RotationSelector.Open(int num),Target:rotationGUI,Array is 0");
			}
			return;
		}
		foreach( RotationGUI rouletteGUI in rotationGUI ){
			if( rouletteGUI == null ){
				if( Application.systemLanguage == SystemLanguage.Japanese ){
					Debug.LogError("RotationSelector.Open(int num),対象:rotationGUI,中身がありません");
				}else{
					Debug.LogError("RotationSelector.Open(int num),Target:rotationGUI,of something, the state of containing nothing inside");
				}
				return;
			}
		}

		// num is not range-checked, so a value outside the array throws after the null checks have
		// passed.
		rotationGUI[num].openFlag = true;
		rotationGUI[num].gameObject.SetActive(true);
		backButton.SetActive(true);
		enterButton.SetActive(true);
		return;
	}

	//隠す.
	public void Close(){
		//エラーチェック.
		if( rotationGUI.Length == 0 ){
			if( Application.systemLanguage == SystemLanguage.Japanese ){
				Debug.LogError("RotationSelector.Close(),対象:rotationGUI,配列が0です");
			}else{
				Debug.LogError("RotationSelector.Close(),Target:rotationGUI,Array is 0");
			}
			return;
		}
		foreach( RotationGUI rouletteGUI in rotationGUI ){
			if( rouletteGUI == null ){
				if( Application.systemLanguage == SystemLanguage.Japanese ){
					Debug.LogError("RotationSelector.Close(),対象:rotationGUI,中身がありません");
				}else{
					Debug.LogError("RotationSelector.Close(),Target:rotationGUI,of something, the state of containing nothing inside");
				}
				return;
			}
		}

		// Only entry 0 is hidden; a roulette shown with Open(num) needs Close(num).
		rotationGUI[0].gameObject.SetActive(false);
		backButton.SetActive(false);
		enterButton.SetActive(false);
		return;
	}

	//-----
	// 良い方で指定する場合
	//-----
	public void Close( int num ){
		//エラーチェック.
		if( rotationGUI.Length == 0 ){
			if( Application.systemLanguage == SystemLanguage.Japanese ){
				Debug.LogError("RotationSelector.Close(int num),対象:rotationGUI,配列が0です");
			}else{
				Debug.LogError("RotationSelector.Close(int num),Target:rotationGUI,Array is 0");
			}
			return;
		}
		foreach( RotationGUI rouletteGUI in rotationGUI ){
			if( rouletteGUI == null ){
				if( Application.systemLanguage == SystemLanguage.Japanese ){
					Debug.LogError("RotationSelector.Close(int num),対象:rotationGUI,中身がありません");
				}else{
					Debug.LogError("RotationSelector.Close(int num),Target:rotationGUI,of something, the state of containing nothing inside");
				}
				return;
			}
		}

		rotationGUI[num].gameObject.SetActive(false);
		backButton.SetActive(false);
		enterButton.SetActive(false);
		return;
	}

	//-----
	// GUI選択中からアクティブな中身によって遷移する.
	//-----
	public void StageOpen(){
		int selectNum = -1;
		RotationGUI selectGui;
		DecisionRotationGui( out selectNum , out selectGui );

		//エラーチェック.
		if( selectNum == -1 ){
			if( Application.systemLanguage == SystemLanguage.Japanese ){
				Debug.LogError("RotationSelector.StageOpen(),対象:selectNum,存在しない番号です");
			}else{
				Debug.LogError("RotationSelector.StageOpen(),Target:selectNum,of something, the state of containing nothing inside");
			}
			return;
		}
		if( selectGui == null ){
			if( Application.systemLanguage == SystemLanguage.Japanese ){
				Debug.LogError("RotationSelector.StageOpen(),対象:selectNum,中身がありません");
			}else{
				Debug.LogError("RotationSelector.StageOpen(),Target:transitionObject or callMessage,of something, the state of containing nothing inside");
			}
			return;
		}

		//未解除なら解除するか確認する.
		if( !Singleton<Game>.Instance.GetStageUnlockFlg( Singleton<Game>.Instance.SelectCupType , selectGui.GetMissionNum() ) ){
			confirmStackGUI = selectGui;
			confirmGUI.SetActive(true);
			confirmStackGUI.IsLockInput = true;
			confirmStackGUI.DisableTargetButton();
			return;
		}

		if( transitionObject.Length != 0 && callMessage.Length != 0 ){
			if( transitionObject[0] != null && callMessage[0] != null ){
				// The object is activated before SendMessage so that the message reaches its
				// components.
				transitionObject[0].SetActive(true);
				// The selected mission number travels as the message argument.
				transitionObject[0].SendMessage( callMessage[0] , selectNum );
			}else{
				
				if( Application.systemLanguage == SystemLanguage.Japanese ){
					Debug.LogError("RotationSelector.StageOpen(),対象:transitionObject及びcallMessage,中身がありません");
				}else{
					Debug.LogError("RotationSelector.StageOpen(),Target:transitionObject or callMessage,of something, the state of containing nothing inside");
				}
				return;
			}
		}else{
			if( Application.systemLanguage == SystemLanguage.Japanese ){
				Debug.LogError("RotationSelector.StageOpen(),対象:transitionObject及びcallMessage,配列が0です");
			}else{
				Debug.LogError("RotationSelector.StageOpen(),Target:transitionObject or callMessage,of something,Array is 0");
			}
			return;
		}
		// The roulette and buttons are hidden only after a successful send; every error path
		// leaves them visible.
		selectGui.gameObject.SetActive(false);
		backButton.SetActive(false);
		enterButton.SetActive(false);
	}

	//解除しリワード広告を見る.
	public void confirmYes(){
		confirmGUI.SetActive(false);
		// Assumes confirmStackGUI was set by StageOpen; input and button are restored before the
		// unlock and ad proceed.
		confirmStackGUI.IsLockInput = false;
		confirmStackGUI.EnableTargetButton();

		//解除.
		Debug.Log ("ad reward start");
		// SetMissionInfo is called before the reward ad is shown, so it runs however the ad ends.
		Singleton<Game>.Instance.SetMissionInfo( Singleton<Game>.Instance.SelectCupType , confirmStackGUI.GetMissionNum() );
		AdmobRewardManager.Instance.Show();

		//ad
		GoogleAnalyticsV3.instance.LogEvent("RewardStart", "ReleaseStage", null, 0);
	}
	//キャンセル.
	public void confirmNo(){
		// Cancelling only closes the dialog and restores input; the stage stays locked.
		confirmGUI.SetActive(false);
		confirmStackGUI.IsLockInput = false;
		confirmStackGUI.EnableTargetButton();
	}

	//-----
	// 良い方で指定する場合
	//-----
	//GUI選択中からnumによって遷移する.
	public void StageOpen( int num ){
		int selectNum = -1;
		RotationGUI selectGui;
		DecisionRotationGui( out selectNum , out selectGui );

		//エラーチェック.
		if( selectNum == -1 ){
			if( Application.systemLanguage == SystemLanguage.Japanese ){
				Debug.LogError("RotationSelector.StageOpen(int num),対象:selectNum,存在しない番号です");
			}else{
				Debug.LogError("RotationSelector.StageOpen(int num),Target:selectNum,the state of containing nothing inside");
			}
			return;
		}
		if( selectGui == null ){
			if( Application.systemLanguage == SystemLanguage.Japanese ){
				Debug.LogError("RotationSelector.StageOpen(int num),対象:selectNum,中身がありません");
			}else{
				Debug.LogError("RotationSelector.StageOpen(int num),Target:transitionObject or callMessage,of something, the state of containing nothing inside");
			}
			return;
		}

		//本体.
		if( transitionObject.Length != 0 && callMessage.Length != 0 ){
			// This variant neither checks the unlock flag nor activates the target. Its length
			// check only guards against zero, so num must be below both array lengths.
			if( transitionObject[num] != null && callMessage[num] != null ){
				transitionObject[num].transform.SendMessage( callMessage[num], selectNum );
			}else{
				if( Application.systemLanguage == SystemLanguage.Japanese ){
					Debug.LogError("RotationSelector.StageOpen(int num),対象:transitionObject及びcallMessage,中身がありません");
				}else{
					Debug.LogError("RotationSelector.StageOpen(int num),Target:transitionObject or callMessage,of something, the state of containing nothing inside");
				}
				return;
			}
		}else{
			if( Application.systemLanguage == SystemLanguage.Japanese ){
				Debug.LogError("RotationSelector.StageOpen(int num),対象:transitionObject及びcallMessage,配列が0です");
			}else{
				Debug.LogError("RotationSelector.StageOpen(int num)Target:transitionObject or callMessage,of something,Array is 0");
			}
			return;
		}
		selectGui.gameObject.SetActive(false);
		backButton.SetActive(false);
		enterButton.SetActive(false);
	}
}
