using UnityEngine;

// Bridge class to communicate with the java plugin. 
public class OSHookBridge
{
	
	static AndroidJavaObject playerActivityContext = null;
	
	static AndroidJavaObject testobj = null;
	
	// communicates with the java plugin to get a instance and call its "getEmails" function
	public static string getEmails()
	{
		// always fetch a fresh instance
		if (testobj != null) {
			testobj = null;
		}
		if (testobj == null) {
			//gets the unity player holder object 
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				// gets the current activity instance ..places where you get the actvity instance from
				playerActivityContext = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			}
			using (AndroidJavaClass osBridge = new AndroidJavaClass ("com.ralnovan.utils.unity.getEmail.Bridge")) {
				if (osBridge != null) {
					//calls the static function to get the java instance 
					testobj = osBridge.CallStatic<AndroidJavaObject> ("instance");
					//calls the public function getEmails in java class  , with player context
					return testobj.Call<string> ("getEmails", playerActivityContext);
				}
			}
		}
		return null;
	}
}
