// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms: a local player signs in; each request prints what was sent or shown.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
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

	// The platform in use when no other is made active: the player on this device, once signed in.
	public class Local : ISocialPlatform
	{
		readonly LocalUser user = new LocalUser();

		public ILocalUser localUser { get { return user; } }

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Send("ReportScore " + score + " to " + board, callback);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Send("ReportProgress " + achievementID + " " + progress, callback);
		}

		public void ShowLeaderboardUI()
		{
			Send("ShowLeaderboardUI", null);
		}

		public void ShowAchievementsUI()
		{
			Send("ShowAchievementsUI", null);
		}

		// Done only for a signed-in player; the callback hears whether it was.
		void Send(string request, Action<bool> callback)
		{
			Debug.Log("Social: " + request + (user.authenticated ? "" : " refused (not signed in)"));
			if (callback != null)
				callback(user.authenticated);
		}
	}

	public class LocalUser : ILocalUser
	{
		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Debug.Log("Social: Authenticate: signed in as the local player");
			if (callback != null)
				callback(true);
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
