// Stand-in for the Unity engine (UnityEngine.GameObject): components, activation with the
// engine's lifecycle calls, Find by name or path, SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool keepOnLoad;
		Transform ownTransform;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool rect)
		{
			this.name = name;
			Host.Register(this);
			ownTransform = rect ? new RectTransform() : new Transform();
			Attach(ownTransform);
		}

		public Transform transform { get { return ownTransform; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy
		{
			get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
			Host.Register(c);
		}

		internal Component AddComponentRaw(Type type)
		{
			if (type == typeof(RectTransform))
			{
				var rect = new RectTransform();
				ownTransform.MoveTo(rect);
				components.Remove(ownTransform);
				ownTransform.destroyed = true;
				ownTransform = rect;
				Attach(rect);
				return rect;
			}
			var c = (Component)Activator.CreateInstance(type);
			Attach(c);
			return c;
		}

		/// <summary>
		/// On an active object the new component's Awake and OnEnable run at once (or, while a
		/// scene is being built, when the builder returns).
		/// </summary>
		public Component AddComponent(Type type)
		{
			Component c = AddComponentRaw(type);
			Host.Awaken(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T[] GetComponents<T>()
		{
			var found = new List<T>();
			foreach (Component c in components)
				if (c is T t && !c.destroyed)
					found.Add(t);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			Collect(this, found, includeInactive);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found, bool includeInactive)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			found.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.transform.children)
				Collect(child.gameObject, found, includeInactive);
		}

		public void SetActive(bool value)
		{
			if (value == activeSelfValue)
				return;
			bool wasActive = activeInHierarchy;
			activeSelfValue = value;
			if (activeInHierarchy != wasActive)
				Host.ActivationChanged(this, value);
		}

		/// <summary>
		/// Calls the named method, private ones too, on every component of this object; the value
		/// is passed when the method takes one parameter.
		/// </summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MethodInfo m = Host.FindMethod(c.GetType(), methodName);
				if (m == null || c.destroyed)
					continue;
				received = true;
				try
				{
					m.Invoke(c, m.GetParameters().Length == 1 ? new object[] { value } : null);
				}
				catch (TargetInvocationException e)
				{
					Host.Rethrow(e);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		/// <summary>
		/// An active object by name, or by a path such as "GameArea/GameUI/BtnHints".
		/// </summary>
		public static GameObject Find(string name)
		{
			string[] path = name.TrimStart('/').Split('/');
			foreach (GameObject go in Host.Objects())
			{
				if (go.name != path[0] || (name.StartsWith("/") && go.transform.parent != null))
					continue;
				Transform found = path.Length == 1 ? go.transform : go.transform.Find(string.Join("/", path, 1, path.Length - 1));
				if (found != null && found.gameObject.activeInHierarchy)
					return found.gameObject;
			}
			return null;
		}
	}
}
