/*
 * Forwards analytics calls to the Android analytics plugin. The overloads accept an event name
 * alone, with key/value strings, or with a dictionary of parameters.
 */
using System.Collections.Generic;
public class FlurryHelper {

	public static void StartSession(string appId)
	{
		FlurryAndroid.onStartSession(appId,false,false);
		FlurryAndroid.setLogEnabled(false);
	}

    public static void LogEvent(string eventName)
    {
		FlurryAndroid.logEvent(eventName);
    }

    /// <summary>
    /// Reads the strings in pairs, key then value, so it expects an even count. An odd count throws
    /// on the last index, and a repeated key makes Dictionary.Add throw.
    /// </summary>
    public static void LogEvent(string eventName, params string[] properties)
    {
        Dictionary<string, string> param = new Dictionary<string, string>();
        for (int i = 0; i < properties.Length; i += 2)
        {
            param.Add(properties[i], properties[i + 1]);
        }

		FlurryAndroid.logEvent(eventName, param);

        foreach (KeyValuePair<string, string> keyValue in param)
        {
        }
    }

	public static void LogEvent(string eventName, Dictionary<string, string> pars)
	{
		FlurryAndroid.logEvent(eventName, pars);

		foreach (KeyValuePair<string, string> keyValue in pars)
		{
		}
	}
}
