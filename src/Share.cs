/*
 * Static share and cross-promotion actions for the menu screens. Each one checks network
 * reachability and shows a "Not Connected" alert when offline. Otherwise it logs an analytics
 * event through FlurryHelper and then either opens a page whose address comes from GameConstants
 * or opens the device email composer.
 */
using UnityEngine;

public class Share{
	public static void FBShare()
		{
			if(Application.internetReachability!=NetworkReachability.NotReachable)
			{
				FlurryHelper.LogEvent ("FB Share");
				// The page address is read from GameConstants.FB.
				Application.OpenURL(GameConstants.FB);
			}
			else
			{
				EtceteraAndroid.showAlert("Not Connected", "Unable to connect to internet!", "OK");
			}
		}
	
	public static void TwitterShare()
		{
			if(Application.internetReachability!=NetworkReachability.NotReachable)
			{
				FlurryHelper.LogEvent ("Twitter Share");
				// The page address is read from GameConstants.TWITTER.
				Application.OpenURL(GameConstants.TWITTER);
			}
			else
			{
				EtceteraAndroid.showAlert("Not Connected", "Unable to connect to internet!", "OK");
			}
		}
	
	public static void EmailShare()
	{
		if(Application.internetReachability!=NetworkReachability.NotReachable)
		{
			FlurryHelper.LogEvent ("Email Share");
			// The body ends with GameConstants.BIT_LY after a blank line.
			string emailMessage = "Here’s this great game where you have to survive high school by using your sense of style!\n" +
				"Sounds so much like real life, nah? The dresses and accessories are just so gorgeous! And it’s really fun to attend all the crazy high school events!\n\n" +
					"I cannot get enough of it! You should totally try it out!\n\n" + GameConstants.BIT_LY;
			string emailSubject = "Time to make new BFFs!";
			// Opens the email composer with no recipient, this subject and body, and false for its
			// last argument.
			EtceteraAndroid.showEmailComposer(string.Empty, emailSubject, emailMessage, false);
		}
		else
		{
			EtceteraAndroid.showAlert("Not Connected", "Unable to connect to internet!", "OK");
		}
	}
	
	public static void MoreGames ()
	{
		if(Application.internetReachability!=NetworkReachability.NotReachable)
		{
			FlurryHelper.LogEvent ("More Games");
			// The page address is read from GameConstants.MORE_GAMES.
			Application.OpenURL(GameConstants.MORE_GAMES);
		}
		else
		{
			EtceteraAndroid.showAlert("Not Connected", "Unable to connect to internet!", "OK");
		}
	}
}
