// Stand-in for the Unity engine (PlayerPrefs): kept in a file under Application.persistentDataPath,
// written on Save.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				return values;
			}
		}

		static string Get(string key, char type)
		{
			string v;
			return Values.TryGetValue(key, out v) && v[0] == type ? v.Substring(2) : null;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string v = Get(key, 'i');
			return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
		}

		public static void SetInt(string key, int value) { Values[key] = "i:" + value.ToString(CultureInfo.InvariantCulture); }

		public static string GetString(string key, string defaultValue = "")
		{
			return Get(key, 's') ?? defaultValue;
		}

		public static void SetString(string key, string value) { Values[key] = "s:" + value; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void DeleteAll() { Values.Clear(); }

		/// <summary>
		/// Only this method writes the file. Unity also writes prefs when the application quits,
		/// without a Save, but here any value set and not saved is lost on Reload.
		/// </summary>
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }

		/// <summary>Host side: forgets what was not saved and reads the file again, as on a relaunch.</summary>
		public static void Reload() { values = null; }
	}
}
