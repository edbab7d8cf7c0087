// Stand-in for the Flurry Analytics Android plug-in: prints and keeps the logged events, sends nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class FlurryAndroid {
	// One logged event: its name and a copy of its parameters (empty when none).
	public class LoggedEvent {
		public readonly string name;
		public readonly Dictionary<string, string> parameters;

		public LoggedEvent(string name, Dictionary<string, string> parameters) {
			this.name = name;
			this.parameters = parameters;
		}
	}

	// Host side: what was logged.
	public static readonly List<LoggedEvent> events = new List<LoggedEvent>();
	public static int sessionsStarted { get; private set; }
	public static string apiKey { get; private set; }

	public static void onStartSession(string apiKey, bool enableCrashReporting, bool enableTestAds) {
		FlurryAndroid.apiKey = apiKey;
		sessionsStarted++;
		Debug.Log("[Flurry] session started " + apiKey);
	}

	public static void setLogEnabled(bool enable) {
	}

	public static void logEvent(string eventName) {
		logEvent(eventName, null);
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters) {
		Dictionary<string, string> copy = parameters == null ? new Dictionary<string, string>() : new Dictionary<string, string>(parameters);
		events.Add(new LoggedEvent(eventName, copy));
		string text = "[Flurry] " + eventName;
		if(copy.Count > 0) {
			List<string> pairs = new List<string>();
			foreach(KeyValuePair<string, string> pair in copy) {
				pairs.Add(pair.Key + "=" + pair.Value);
			}
			text += " {" + string.Join(", ", pairs) + "}";
		}
		Debug.Log(text);
	}

	// Host side: forget events and sessions.
	public static void Clear() {
		events.Clear();
		sessionsStarted = 0;
		apiKey = null;
	}
}
