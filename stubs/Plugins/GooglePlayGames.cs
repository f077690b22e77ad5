// Stand-in for the Google Play Games plug-in: a social platform that signs in the local player and prints what is sent or shown.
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
			Send("score " + score + " to " + board, "sent", callback);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Send("achievement " + achievementID + " " + progress, "sent", callback);
		}

		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
		{
			Send("achievement " + achievementID + " +" + steps, "sent", callback);
		}

		public void ShowLeaderboardUI()
		{
			Send("leaderboard UI", "shown", null);
		}

		public void ShowAchievementsUI()
		{
			Send("achievements UI", "shown", null);
		}

		public void SignOut()
		{
			user.authenticated = false;
			Log("signed out");
		}

		// Done only for a signed-in player; the callback hears whether it was.
		private void Send(string request, string done, Action<bool> callback)
		{
			Log(request + (user.authenticated ? " " + done : " not " + done + " (not signed in)"));
			if (callback != null) {
				callback(user.authenticated);
			}
		}

		internal static void Log(string message)
		{
			Debug.Log("PlayGames: " + message);
		}
	}

	// The player on this device: the sign-in succeeds (it is no licence or purchase).
	public class PlayGamesLocalUser : ILocalUser
	{
		internal bool authenticated { get; set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			PlayGamesPlatform.Log("signed in as the local player");
			if (callback != null) {
				callback(true);
			}
		}
	}
}
