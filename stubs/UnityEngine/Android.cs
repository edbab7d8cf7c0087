// Stand-in for the Unity engine's Java bridge (AndroidJavaClass, AndroidJavaObject), for the two
// Java classes the game names: the player activity, and the account bridge whose getEmails returns
// the device's e-mails (the UNITY_DEVICE_EMAILS setting).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;

		public AndroidJavaObject(string className) { this.className = className; }

		public T Call<T>(string methodName, params object[] args)
		{
			if (className == "com.ralnovan.utils.unity.getEmail.Bridge" && methodName == "getEmails" && args.Length == 1 && args[0] is AndroidJavaObject)
				return (T)(object)HostSettings.deviceEmails;
			throw new Exception("java.lang.NoSuchMethodError: " + className + "." + methodName);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string fieldName)
		{
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
				return (T)(object)new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
			throw new Exception("java.lang.NoSuchFieldError: " + className + "." + fieldName);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			if (className == "com.ralnovan.utils.unity.getEmail.Bridge" && methodName == "instance")
				return (T)(object)new AndroidJavaObject(className);
			throw new Exception("java.lang.NoSuchMethodError: " + className + "." + methodName);
		}
	}
}
