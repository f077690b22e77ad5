// Stand-in for the Google Play Games plug-in: a social platform that prints what is asked and never signs in.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public struct PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration();
			}
		}
	}
}

namespace GooglePlayGames
{
	using GooglePlayGames.BasicApi;

	public class PlayGamesPlatform : ISocialPlatform
	{
		private static PlayGamesPlatform instance;

		public static bool DebugLogEnabled { get; set; }

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (instance == null) {
					instance = new PlayGamesPlatform();
				}
				return instance;
			}
		}

		private readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

		private PlayGamesPlatform()
		{
		}

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			Log("initialized");
		}

		// Makes this the platform behind UnityEngine.Social.
		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			Log("activated");
			return Instance;
		}

		public ILocalUser localUser
		{
			get { return user; }
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Log("score " + score + " to " + board + " not sent (not signed in)");
			Answer(callback);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Log("achievement " + achievementID + " " + progress + " not sent (not signed in)");
			Answer(callback);
		}

		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
		{
			Log("achievement " + achievementID + " +" + steps + " not sent (not signed in)");
			Answer(callback);
		}

		public void ShowLeaderboardUI()
		{
			Log("leaderboard UI not shown (not signed in)");
		}

		public void ShowAchievementsUI()
		{
			Log("achievements UI not shown (not signed in)");
		}

		public void SignOut()
		{
			Log("signed out");
		}

		private static void Answer(Action<bool> callback)
		{
			if (callback != null) {
				callback(false);
			}
		}

		internal static void Log(string message)
		{
			Debug.Log("PlayGames: " + message);
		}
	}

	// The player on this device: sign-in always fails here.
	public class PlayGamesLocalUser : ILocalUser
	{
		public void Authenticate(Action<bool> callback)
		{
			PlayGamesPlatform.Log("sign-in failed");
			if (callback != null) {
				callback(false);
			}
		}
	}
}
