// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms: no game service here; each request prints and fails.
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

	// The platform in use when no other is made active: it signs nobody in.
	public class Local : ISocialPlatform
	{
		readonly LocalUser user = new LocalUser();

		public ILocalUser localUser { get { return user; } }

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Debug.Log("Social: ReportScore " + score + " to " + board);
			if (callback != null)
				callback(false);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log("Social: ReportProgress " + achievementID + " " + progress);
			if (callback != null)
				callback(false);
		}

		public void ShowLeaderboardUI()
		{
			Debug.Log("Social: ShowLeaderboardUI");
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("Social: ShowAchievementsUI");
		}
	}

	public class LocalUser : ILocalUser
	{
		public void Authenticate(Action<bool> callback)
		{
			Debug.Log("Social: Authenticate");
			if (callback != null)
				callback(false);
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		static ISocialPlatform active;

		// A plug-in platform may make itself active; the local one answers otherwise.
		public static ISocialPlatform Active
		{
			get
			{
				if (active == null)
					active = new Local();
				return active;
			}
			set { active = value; }
		}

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

		// Engine.Reset: back to the local platform.
		internal static void Reset()
		{
			active = null;
		}
	}
}
