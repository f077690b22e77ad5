// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms: each call goes to the platform a plug-in makes active.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ShowLeaderboardUI();
		void ShowAchievementsUI();
	}
}

namespace UnityEngine
{
	public static class Social
	{
		// Set by the plug-in (PlayGamesPlatform.Activate) before the game's first call; none before that.
		public static ISocialPlatform Active { get; set; }

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Active.ReportScore(score, board, callback);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Active.ReportProgress(achievementID, progress, callback);
		}

		public static void ShowLeaderboardUI()
		{
			Active.ShowLeaderboardUI();
		}

		public static void ShowAchievementsUI()
		{
			Active.ShowAchievementsUI();
		}

		// Engine.Reset: no platform active until one is made so again.
		internal static void Reset()
		{
			Active = null;
		}
	}
}
