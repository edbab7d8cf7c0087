// Stand-in for the Unity engine (Component, Behaviour, MonoBehaviour): coroutines, Invoke, print.
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken, started, enabledCalled;

		public GameObject gameObject { get { return owner; } }

		public Transform transform { get { return owner.transform; } }

		public override string name { get { return owner.name; } set { owner.name = value; } }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }

		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			owner.SendMessage(methodName, value, options);
		}
	}

	public class Behaviour : Component
	{
		bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (value == enabledValue)
					return;
				enabledValue = value;
				Host.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Runs the routine at once up to its first yield; the engine resumes it on later frames.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

		/// <summary>
		/// An Invoke whose method does not exist does nothing here and logs nothing, while Unity
		/// logs an error that the method couldn't be called.
		/// </summary>
		public void Invoke(string methodName, float time) { Host.Invoke(this, methodName, time); }

		public static void print(object message) { Debug.Log(message); }
	}
}
