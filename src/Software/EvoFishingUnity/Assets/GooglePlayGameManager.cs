/*
 * Configures the Play Games platform with default settings, makes it the active Social
 * implementation, then asks the local user to sign in.
 */
using UnityEngine;

public class GooglePlayGameManager : MonoBehaviour
{
	private void Start()
	{
		var config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder().Build();
		GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
		GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
		GooglePlayGames.PlayGamesPlatform.Activate();

		Social.localUser.Authenticate((bool success) =>{Debug.Log("Success!");});
	}

	private void Update()
	{
	}
}
