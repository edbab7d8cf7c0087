/*
 * Passes message and quit-confirmation requests to whatever handlers subscribe to its static
 * events, and does nothing when none are subscribed.
 */
using UnityEngine;




public class WP8Bridge {

	

	public static event System.Action<string> OnShowMessage;

	public static event System.Action OnShowQuitConfirm;

	


	public static void ShowQuitConfirmation()
	{
		if (OnShowQuitConfirm != null)
		{
			OnShowQuitConfirm();
		}
	}

	public static void ShowMessage(string msg)
	{
		EDebug.Log ("MessageBox : " + msg);
		if (OnShowMessage != null)
		{
			OnShowMessage(msg);
		}
	}

	/*
	*reports if there is no internet connectivity
	*/
	public static void NoInternetConnectivity()
	{
		// Goes through ShowMessage, so the message is also logged.
		ShowMessage("Network not available!");
	}
	
}
