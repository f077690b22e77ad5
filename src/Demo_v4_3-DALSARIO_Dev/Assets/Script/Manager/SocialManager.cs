/*
 * Wraps Unity's Social API on the Google Play Games platform for sign-in, leaderboard scores and
 * achievements. LogIn activates Play Games and starts authentication, and OnAuthentication sets
 * the shared mAuthenticated flag. Every report and UI method returns early until that flag is
 * true. Achievement calls look up inspector-set AchievementInfo entries by name, then either
 * unlock them outright or increment them, depending on each entry's Num.
 */
using UnityEngine;

[System.Serializable]
public class AchievementInfo{
	[SerializeField]
	private string name;
	
	[SerializeField]
	private string id;

	[SerializeField]
	private string id_Android;
	
	[SerializeField]
	private float num;

	public AchievementInfo(){
	}

	
	public string Name{
		get{ return name; }
	}
	
	/// <summary>
	/// Returns id_Android on Android and id elsewhere, so one entry carries the ID for both
	/// platforms.
	/// </summary>
	public string ID{
		get{
			if (Application.platform == RuntimePlatform.Android)
			{
				return id_Android;
			}
			return id;
		}
	}
	
	public float Num{
		get{ return num; }
	}
}

public class SocialManager : Singleton<SocialManager> {
	[SerializeField]
	private AchievementInfo[] achievements;
	
	private bool mAuthenticated;
	
	public SocialManager(){
	}
	
	/// <summary>
	/// Only the object that Singleton reports as Instance survives scene loads; any duplicate
	/// destroys its own GameObject.
	/// </summary>
	private void Awake(){
		if( this == SocialManager.Instance ){
			DontDestroyOnLoad( this.gameObject );
		}else{
			Destroy( this.gameObject );
			return;
		}
	}
	
	private void Start(){
	}

	// ログイン
	public void LogIn(){
		// Cleared first, so calls made while authentication is pending are ignored until the
		// callback sets it on success.
		mAuthenticated = false;
		GooglePlayGames.PlayGamesPlatform.Activate();
		Social.localUser.Authenticate(OnAuthentication);
	}


	// ログアウト
	public void LogOut(){
		((GooglePlayGames.PlayGamesPlatform)(Social.Active)).SignOut();	
		mAuthenticated = false;
		Debug.Log("ログアウトボタンがタッチされました。");
	}
	
	public void ReportScore( string leaderboardID, long score ){
		if( !this.Authenticated ){
			return;
		}
		
		// Editorからは送信不可
		if( Application.isEditor ){
			return;
		}
		
		Social.ReportScore( score, leaderboardID, OnReportedScore );
	}
	
	public void ReportAchievement( string name ){
		if( !this.Authenticated ){
			return;
		}

		if( Application.isEditor ){
			return;
		}

		// There is no break, so every entry with a matching name and a non-empty ID for this
		// platform is reported.
		foreach( AchievementInfo info in achievements ){
			if( info.Name != name ){
				continue;
			}
			if( info.ID == null || info.ID.Length == 0 ){
				continue;
			}
			// One-step entries are reported as 100 progress; all others are incremented by one
			// step.
			if( info.Num == 1 ){
				Social.ReportProgress( info.ID, 100, OnReportedProgress );
			}else{
				((GooglePlayGames.PlayGamesPlatform)(Social.Active)).IncrementAchievement(info.ID, 1, OnReportedProgress );
			}
		}
	}
	
	public void ReportAchievement( string name, float num ){
		if( !this.Authenticated ){
			return;
		}
		
		if( Application.isEditor ){
			return;
		}

		if( num == 0.0f ){
			return;
		}
		
		foreach( AchievementInfo info in achievements ){
			if( info.Name != name ){
				continue;
			}
			if( info.ID == null || info.ID.Length == 0 ){
				continue;
			}
			// With num 2.7 on an entry whose Num is 5, the count goes up by (int)2.7 = 2. On an
			// entry whose Num is 1, any num of 1 or more unlocks it at 100, while num 0.5 falls to
			// the increment branch with (int)0.5 = 0.
			if( info.Num == 1 && num >= info.Num ){
				Social.ReportProgress( info.ID, 100, OnReportedProgress );
			}else{
				((GooglePlayGames.PlayGamesPlatform)(Social.Active)).IncrementAchievement(info.ID, (int)num, OnReportedProgress );
			}
		}
	}
	
	//ランキングのUIを表示する
	public void ShowLeaderboardUI(){
		if( !this.Authenticated ){
			return;
		}
		
		Social.ShowLeaderboardUI();
	}
	
	//アチーブメントのUIを表示する
	public void ShowAchievementsUI(){
		if( !this.Authenticated ){
			return;
		}
		
		Social.ShowAchievementsUI();
	}
	
	//認証処理完了時に呼ばれる
	void OnAuthentication(bool success)
	{
		if( success ) {
			mAuthenticated = true;
			Debug.Log("complete login to social.");
		}
		else {
			Debug.Log("failed login.");
		}
	}
	
	//スコアの送信処理完了時に呼ばれる
	void OnReportedScore(bool success)
	{
		if( success )
		{
			Debug.Log("success report score.");   
		}
		else
		{
			Debug.Log("failed report score.");   
		}
	}
	
	//達成率の送信処理完了時に呼ばれる
	void OnReportedProgress(bool success)
	{
		if( success )
		{
			Debug.Log("success report progress.");   
		}
		else
		{
			Debug.Log("failed report progress.");   
		}
	}
	
	//認証済みかどうかのプロパティ
	public bool Authenticated
	{
		get{ return mAuthenticated; }
	}
}
