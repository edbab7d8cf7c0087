/*
 * Static helpers that act only inside the Unity editor; LogWarning forwards to Debug.LogWarning
 * there.
 */
using UnityEngine;

public class EDebug : MonoBehaviour {

	public static void Log(string msg) {
		if(Application.isEditor) {
		}
	}
	
	public static void LogWarning(string msg) {
		if(Application.isEditor) {
			Debug.LogWarning(msg);
		}
	}
}
