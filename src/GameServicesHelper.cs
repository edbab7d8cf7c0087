using UnityEngine;
using System;

/// <summary>
/// Sign-in and achievements through the game services (Social). A finished sign-in is handed on to
/// whoever waits for it through the two events; the success event carries the user id.
/// </summary>
public class GameServicesHelper {

	public static event Action<string> authenticationSucceededEvent;
	public static event Action<string> authenticationFailedEvent;

	public static bool isAuthenticated() {
		return Social.localUser.authenticated;
	}

	public static void authenticate() {
		Social.localUser.Authenticate((bool success) => {
			if (success) {
				if (authenticationSucceededEvent != null)
					authenticationSucceededEvent(Social.localUser.id);
			} else if (authenticationFailedEvent != null) {
				authenticationFailedEvent("Sign in failed");
			}
		});
	}

	public static void SignOut() {
		Social.SignOut();
	}

	public static void UnlockAchievement(string id) {
		Social.ReportProgress(id, 100.0, (bool success) => {
			Debug.Log("Achievement " + id + " reported: " + success);
		});
	}

	public static void ShowAchievements() {
		Social.ShowAchievementsUI();
	}
}
