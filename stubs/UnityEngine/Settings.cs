// Stand-in for the Unity engine: the device this run pretends to be, read from environment
// variables (see README): language, network, data folder, screen, account, sign-in, and the address
// that the game's web requests are sent to instead of the hosts written in the code.
using System;
using System.IO;

namespace UnityEngine
{
	public static class HostSettings
	{
		public static SystemLanguage language;
		public static NetworkReachability network;
		public static string persistentDataPath;
		public static int screenWidth, screenHeight;
		public static float dpi;
		/// <summary>Base address ("http://127.0.0.1:8080") that replaces the host of every WWW url.</summary>
		public static string wwwAddress;
		/// <summary>What the device's account bridge (getEmails) answers.</summary>
		public static string deviceEmails;
		public static bool signInSucceeds;
		public static string userName, userId;
		/// <summary>The picture the album picker hands back.</summary>
		public static string AlbumPicture;

		static HostSettings() { Load(); }

		/// <summary>Reads the settings from the environment again.</summary>
		public static void Load()
		{
			language = Language(Env("UNITY_LANGUAGE", null), Env("LANG", string.Empty));
			string net = Env("UNITY_NETWORK", "wifi");
			network = net == "none" ? NetworkReachability.NotReachable
				: net == "carrier" ? NetworkReachability.ReachableViaCarrierDataNetwork
				: NetworkReachability.ReachableViaLocalAreaNetwork;
			persistentDataPath = Env("UNITY_DATA_PATH", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "DressUpGame"));
			string[] screen = Env("UNITY_SCREEN", "1280x720").Split('x');
			screenWidth = int.Parse(screen[0]);
			screenHeight = int.Parse(screen[1]);
			dpi = float.Parse(Env("UNITY_DPI", "320"), System.Globalization.CultureInfo.InvariantCulture);
			wwwAddress = Env("UNITY_WWW_ADDRESS", null);
			deviceEmails = Env("UNITY_DEVICE_EMAILS", "player@mail.example");
			signInSucceeds = Env("UNITY_SIGNIN", "ok") == "ok";
			userName = Env("UNITY_USER_NAME", "Player");
			userId = Env("UNITY_USER_ID", "g01234567890");
			AlbumPicture = Env("UNITY_ALBUM_PICTURE", null);
		}

		static string Env(string name, string fallback)
		{
			string value = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(value) ? fallback : value;
		}

		/// <summary>A SystemLanguage name, or else the language of a locale such as "fr_FR.UTF-8".</summary>
		static SystemLanguage Language(string name, string locale)
		{
			SystemLanguage parsed;
			if (name != null && Enum.TryParse(name, true, out parsed))
				return parsed;
			switch (locale.Length >= 2 ? locale.Substring(0, 2) : locale)
			{
				case "fr": return SystemLanguage.French;
				case "it": return SystemLanguage.Italian;
				case "de": return SystemLanguage.German;
				case "es": return SystemLanguage.Spanish;
				case "pt": return SystemLanguage.Portuguese;
				case "ru": return SystemLanguage.Russian;
				case "ja": return SystemLanguage.Japanese;
				case "en": case "C": case "C.": case "PO": case "": return SystemLanguage.English;
				default: return SystemLanguage.Unknown;
			}
		}
	}

	public enum SystemLanguage { English, French, Italian, German, Spanish, Portuguese, Russian, Japanese, Unknown }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum RuntimePlatform { Android, IPhonePlayer, OSXEditor, WindowsEditor }

	public enum KeyCode { None, Escape }

	public static class Application
	{
		/// <summary>Every URL the game opened, in order (the stand-in prints and keeps them).</summary>
		public static readonly System.Collections.Generic.List<string> openedUrls = new System.Collections.Generic.List<string>();

		/// <summary>
		/// Fixed at false and Android whatever machine runs this, where Unity reports the editor
		/// and platform it actually runs on.
		/// </summary>
		public static bool isEditor { get { return false; } }

		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static NetworkReachability internetReachability { get { return HostSettings.network; } }

		public static SystemLanguage systemLanguage { get { return HostSettings.language; } }

		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(HostSettings.persistentDataPath);
				return HostSettings.persistentDataPath;
			}
		}

		public static int loadedLevel { get { return Host.loadedLevel; } }

		public static string loadedLevelName { get { return Host.loadedLevelName; } }

		/// <summary>The load takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) { Host.RequestLoad(Host.SceneIndex(name)); }

		public static void LoadLevel(int index) { Host.RequestLoad(index); }

		public static void OpenURL(string url)
		{
			// Nothing is opened: the URL is only recorded and printed, where Unity hands it to the
			// device's browser or handler.
			openedUrls.Add(url);
			Console.WriteLine("[OpenURL] " + url);
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return Host.deltaTime; } }

		public static float time { get { return Host.time; } }

		public static float timeSinceLevelLoad { get { return Host.time - Host.levelStart; } }
	}

	public static class Screen
	{
		public static int width { get { return HostSettings.screenWidth; } }

		public static int height { get { return HostSettings.screenHeight; } }

		public static float dpi { get { return HostSettings.dpi; } }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get { return ((uint)Environment.MachineName.GetHashCode()).ToString("x8") + "-device"; }
		}
	}

	public static class Input
	{
		internal static readonly System.Collections.Generic.HashSet<KeyCode> pendingKeys = new System.Collections.Generic.HashSet<KeyCode>();
		static readonly System.Collections.Generic.HashSet<KeyCode> keys = new System.Collections.Generic.HashSet<KeyCode>();
		static bool pendingDown, pendingUp, down, up;
		static Vector3 pendingPosition, position;

		internal static void Press(bool isDown, Vector3 at)
		{
			if (isDown)
				pendingDown = true;
			else
				pendingUp = true;
			pendingPosition = at;
		}

		internal static void NextFrame()
		{
			keys.UnionWith(pendingKeys);
			pendingKeys.Clear();
			// The pointer position only changes on a press or release, where Unity's mousePosition
			// follows the pointer every frame.
			if (pendingDown || pendingUp)
				position = pendingPosition;
			down = pendingDown;
			up = pendingUp;
			pendingDown = pendingUp = false;
		}

		internal static void EndFrame()
		{
			keys.Clear();
			down = up = false;
		}

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		/// <summary>
		/// Any button other than 0 always reads false here, where Unity also reports the right and
		/// middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }

		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

		public static Vector3 mousePosition { get { return position; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

		public static void LogError(object message)
		{
			Host.errors.Add(Convert.ToString(message));
			Console.WriteLine("Error: " + message);
		}

		public static void LogException(Exception exception)
		{
			Host.errors.Add(exception.ToString());
			Console.WriteLine("Exception: " + exception);
		}
	}
}
