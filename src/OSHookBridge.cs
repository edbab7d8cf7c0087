/*
 * Reads email addresses from the Android device through a Java plugin and returns them as one
 * string, or null.
 */
using UnityEngine;

// Bridge class to communicate with the java plugin. 
public class OSHookBridge
{
	
	/// <summary>
	/// The current Unity activity, passed to the Java call as its context.
	/// </summary>
	static AndroidJavaObject playerActivityContext = null;
	
	static AndroidJavaObject bridgeInstance = null;
	
	// communicates with the java plugin to get a instance and call its "getEmails" function
	public static string getEmails()
	{
		// always fetch a fresh instance
		if (bridgeInstance != null) {
			// The cached instance is always dropped, so every call looks up the activity and the
			// plugin singleton again.
			bridgeInstance = null;
		}
		if (bridgeInstance == null) {
			//gets the unity player holder object 
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				// gets the current activity instance ..places where you get the actvity instance from
				playerActivityContext = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			}
			// The using block disposes the Java class handle once the call returns.
			using (AndroidJavaClass osBridge = new AndroidJavaClass ("com.ralnovan.utils.unity.getEmail.Bridge")) {
				if (osBridge != null) {
					//calls the static function to get the java instance 
					bridgeInstance = osBridge.CallStatic<AndroidJavaObject> ("instance");
					//calls the public function getEmails in java class  , with player context
					return bridgeInstance.Call<string> ("getEmails", playerActivityContext);
				}
			}
		}
		return null;
	}
}
