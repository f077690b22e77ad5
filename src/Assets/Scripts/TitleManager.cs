/*
 * On start, plays the menu music, spawns the Japanese or English title GUI according to the system
 * language, hands that GUI the privacy-policy object, hides the login window, and shows the policy
 * to players who have not yet played the tutorial.
 */
using UnityEngine;

public class TitleManager : MonoBehaviour
{
	[SerializeField] private GameObject TitleGUI_Jp;
	[SerializeField] private GameObject TitleGUI_En;
	[SerializeField] private GameObject LoginWindow;

	[SerializeField,Header("プライバシーポリシーのGUI")] private GameObject PrivacyPolicyGUI;

	void Start ()
	{
		Singleton<SoundManager>.Instance.PlayBGM ("BGM_Menu", SoundManager.BGMType.Primary);

		GameObject titleGUI = null;
		TitleGUIManager titleGUIManager = null;

		// Any language other than Japanese falls back to the English GUI.
		switch (Application.systemLanguage) {
		case SystemLanguage.Japanese:
			titleGUI = Instantiate (TitleGUI_Jp);
			titleGUIManager = titleGUI.GetComponent<TitleGUIManager>();
			break;
		default:
			titleGUI = Instantiate (TitleGUI_En);
			titleGUIManager = titleGUI.GetComponent<TitleGUIManager>();
			break;
		}

		titleGUIManager.PrivacyPolicyGUI = PrivacyPolicyGUI;

		LoginWindow.SetActive (false);
		if (!Singleton<Game>.Instance.PlayerData.IsTutorialPlayed)
		{
			PrivacyPolicyGUI.SetActive(true);
		}
	}

	//OKボタン
	private void TouchOK()
	{
		LoginWindow.SetActive (false);
	}

	//タイトルへ戻るボタン
	private void TouchCancel()
	{
		LoginWindow.SetActive (false);
	}

}
