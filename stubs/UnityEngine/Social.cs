// Stand-in for the Unity engine's Social API over the game services sign-in and achievements: the
// sign-in answers as the UNITY_SIGNIN setting says; unlocked achievements are kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class LocalUser
	{
		public bool authenticated { get; internal set; }
		public string userName { get; internal set; }
		public string id { get; internal set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = HostSettings.signInSucceeds;
			userName = authenticated ? HostSettings.userName : string.Empty;
			id = authenticated ? HostSettings.userId : string.Empty;
			Debug.Log("[Social] sign-in " + (authenticated ? "succeeded: " + userName : "failed"));
			callback(authenticated);
		}
	}

	public static class Social
	{
		public static readonly LocalUser localUser = new LocalUser();
		/// <summary>The achievements reported, in order.</summary>
		public static readonly List<string> unlocked = new List<string>();
		public static int achievementsShown;

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (localUser.authenticated && progress >= 100 && !unlocked.Contains(achievementID))
				unlocked.Add(achievementID);
			callback(localUser.authenticated);
		}

		public static void ShowAchievementsUI()
		{
			achievementsShown++;
			Debug.Log("[Social] achievements shown");
		}

		/// <summary>The game services' sign-out (not part of Social in Unity; the helper calls it).</summary>
		public static void SignOut()
		{
			localUser.authenticated = false;
			localUser.userName = localUser.id = string.Empty;
		}
	}
}
