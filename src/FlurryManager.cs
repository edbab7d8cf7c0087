/*
 * Keeps one persistent object that opens a Flurry analytics session when enabled and marks it
 * closed when disabled. The static LogEvent overloads pass events, with optional string
 * parameters, to the Flurry Android plugin.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlurryManager : MonoBehaviour {

	private static FlurryManager _instance = null;
	/// <summary>
	/// Static flag so OnEnable starts a session only when none is running; OnDisable clears it so
	/// the next enable starts a new one.
	/// </summary>
	public static bool sessionRunning = false;
	
	void Awake() {
		if(!_instance)
		{
			DontDestroyOnLoad(gameObject);
			_instance = this;
		}
		else
		{
			DestroyImmediate(gameObject);
		}

	}

	void OnEnable() {
		if(!sessionRunning) {
			Init();
		}
	}

	void OnDisable() {

		sessionRunning = false;
	}

	public static void Init() {
		FlurryAndroid.onStartSession(GameConstants.FLURRY_ID,false,false);
		FlurryAndroid.setLogEnabled(false);
		sessionRunning = true;
		if(Application.isEditor) {
			EDebug.Log("Flurry Init");
		}
	}

	public static void LogEvent(string eventId) {
		FlurryAndroid.logEvent (eventId);
		if(Application.isEditor) {
			EDebug.Log("Flurry LogEvent : " + eventId);
		}
	}

	public static void LogEvent(string eventId, Dictionary<string, string> parameters) {
		FlurryAndroid.logEvent (eventId,parameters);
		if(Application.isEditor) {
			string msg = "Flurry LogEvent : " + eventId;
			// In the editor each parameter adds one "key : value" line; parameters must not be
			// null, or the foreach throws.
			foreach (KeyValuePair<string, string> pair in parameters)
				msg += "\n" + pair.Key + " : " + pair.Value;
			EDebug.Log(msg);
		}
	}
}
