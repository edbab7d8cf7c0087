// Stand-in for the Unity engine: the host's side. It keeps the objects, runs the lifecycle
// (Awake, OnEnable, Start, Update, coroutines, Invoke, OnDisable, OnDestroy), loads the scenes of
// the build list and takes the input the example or a test gives for the next frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Engine time per frame (Time.deltaTime).</summary>
		public static float deltaTime = 1f / 30f;
		/// <summary>Errors and exceptions the engine logged (as Unity does, the game goes on).</summary>
		public static readonly List<string> errors = new List<string>();

		internal static float time, levelStart;
		internal static int frameCount;
		internal static int loadedLevel = -1;
		internal static string loadedLevelName = string.Empty;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Component> components = new List<Component>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<float, Action>> invokes = new List<KeyValuePair<float, Action>>();
		static readonly List<Action> deferred = new List<Action>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly List<Component> waitingAwake = new List<Component>();
		static int pendingLoad = -1;
		static int createDepth;
		static bool building;

		static Host()
		{
			// Numbers in the game's data are written with '.', whatever the system language.
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		}

		#region host side: scenes, frames, input

		/// <summary>
		/// Adds a scene to the build list; its builder creates the scene's objects (null: empty).
		/// </summary>
		public static void AddScene(string name, Action builder)
		{
			scenes.Add(new KeyValuePair<string, Action>(name, builder));
		}

		/// <summary>Loads the first scene of the build list, as the player does on launch.</summary>
		public static void Boot()
		{
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			PerformLoad(0, false);
		}

		/// <summary>Loads a scene at once, as a LoadLevel at the end of a frame does.</summary>
		public static void Load(string name) { PerformLoad(SceneIndex(name), true); }

		public static void Frame()
		{
			frameCount++;
			Input.NextFrame();
			// Engine time moves by the fixed deltaTime every frame, so a run is repeatable; in
			// Unity, Time.time grows by the measured frame time.
			time += deltaTime;
			foreach (Action a in Take(deferred))
				a();
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && !c.started && c.awoken && Live(mb))
				{
					c.started = true;
					if (Call(c, "Start") is IEnumerator routine)
						StartCoroutine(mb, routine);
				}
			// Of the per-frame messages, only Start and Update are sent. FixedUpdate, LateUpdate
			// and OnGUI, which Unity also calls every frame, never run here.
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && c.started && Live(mb))
					Call(c, "Update");
			foreach (Coroutine co in coroutines.ToArray())
				if (Ready(co))
					Step(co);
			foreach (KeyValuePair<float, Action> invoke in invokes.ToArray())
				if (time >= invoke.Key)
				{
					invokes.Remove(invoke);
					invoke.Value();
				}
			foreach (Coroutine co in coroutines.ToArray())
				if (co.waitFor is WaitForEndOfFrame && co.yieldFrame <= frameCount && !co.done)
					Step(co);
			foreach (Object o in Take(destroyQueue))
				DestroyNow(o);
			if (pendingLoad >= 0)
			{
				int index = pendingLoad;
				pendingLoad = -1;
				PerformLoad(index, true);
			}
			Input.EndFrame();
		}

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count; i++)
				Frame();
		}

		public static void RunSeconds(float seconds)
		{
			float end = time + seconds;
			while (time < end - deltaTime / 2)
				Frame();
		}

		/// <summary>Runs frames until the condition holds; false if it did not within maxFrames.</summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames = 3000)
		{
			for (int i = 0; i < maxFrames && !condition(); i++)
				Frame();
			return condition();
		}

		/// <summary>A key pressed down in the next frame.</summary>
		public static void PressKey(KeyCode key) { Input.pendingKeys.Add(key); }

		public static void MouseDown(float x, float y = 0) { Input.Press(true, new Vector3(x, y, 0)); }

		public static void MouseUp(float x, float y = 0) { Input.Press(false, new Vector3(x, y, 0)); }

		/// <summary>Mouse down at fromX, a frame, mouse up at toX, a frame.</summary>
		public static void Swipe(float fromX, float toX)
		{
			MouseDown(fromX);
			Frame();
			MouseUp(toX);
			Frame();
		}

		/// <summary>A tap on a sprite button: OnMouseDown then OnMouseUp on its object.</summary>
		public static void Tap(GameObject target)
		{
			if (!target.activeInHierarchy)
			{
				Debug.LogError("Tap on " + target.name + ", which is not shown");
				return;
			}
			foreach (Component c in target.components.ToArray())
				if (c is MonoBehaviour)
					Call(c, "OnMouseDown");
			foreach (Component c in target.components.ToArray())
				if (c is MonoBehaviour)
					Call(c, "OnMouseUp");
		}

		/// <summary>The first live component of that type (Object.FindObjectOfType).</summary>
		public static T Find<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T found && !c.destroyed)
					return found;
			return null;
		}

		/// <summary>Runs the action at the start of the next frame (a plug-in's late answer).</summary>
		public static void Defer(Action action) { deferred.Add(action); }

		/// <summary>
		/// Destroys every object and forgets coroutines, pending calls, engine time, unsaved prefs,
		/// opened URLs and the sign-in, as a new launch of the player (the build list stays).
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null)
					DestroyNow(go);
			objects.Clear();
			components.Clear();
			coroutines.Clear();
			invokes.Clear();
			deferred.Clear();
			destroyQueue.Clear();
			waitingAwake.Clear();
			errors.Clear();
			pendingLoad = -1;
			loadedLevel = -1;
			loadedLevelName = string.Empty;
			time = levelStart = 0;
			frameCount = 0;
			Input.EndFrame();
			Application.openedUrls.Clear();
			Social.SignOut();
			Social.unlocked.Clear();
			Social.achievementsShown = 0;
			PlayerPrefs.Reload();
		}

		#endregion

		#region engine side

		internal static IEnumerable<GameObject> Objects() { return objects.ToArray(); }

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void Register(Component c) { components.Add(c); }

		internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

		internal static string SceneName(int index) { return scenes[index].Key; }

		internal static void RequestLoad(int index)
		{
			if (index < 0 || index >= scenes.Count)
				Debug.LogError("Level " + index + " couldn't be loaded because it is not in the build list");
			else
				pendingLoad = index;
		}

		static void PerformLoad(int index, bool notify)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keepOnLoad && !go.destroyed)
					DestroyNow(go);
			loadedLevel = index;
			loadedLevelName = scenes[index].Key;
			levelStart = time;
			building = true;
			try
			{
				if (scenes[index].Value != null)
					scenes[index].Value();
			}
			finally
			{
				building = false;
			}
			FlushAwake();
			if (notify)
				foreach (Component c in components.ToArray())
					if (c is MonoBehaviour mb && c.awoken && Live(mb) && Call(c, "OnLevelWasLoaded", index) is IEnumerator routine)
						StartCoroutine(mb, routine);
		}

		internal static bool BeginCreate() { return createDepth++ == 0; }

		internal static void EndCreate(bool outer)
		{
			createDepth--;
			if (outer && !building)
				FlushAwake();
		}

		internal static void Awaken(Component c)
		{
			if (!(c is MonoBehaviour))
				c.awoken = true;
			else if (building || createDepth > 0)
				waitingAwake.Add(c);
			else
				DoAwaken(c);
		}

		static void FlushAwake()
		{
			foreach (Component c in Take(waitingAwake))
				DoAwaken(c);
		}

		static void DoAwaken(Component c)
		{
			if (c.destroyed || c.awoken || !c.gameObject.activeInHierarchy)
				return;
			c.awoken = true;
			Call(c, "Awake");
			if (Live((Behaviour)c) && !c.destroyed && !c.enabledCalled)
			{
				c.enabledCalled = true;
				Call(c, "OnEnable");
			}
		}

		internal static void ActivationChanged(GameObject go, bool active)
		{
			if (go.activeInHierarchy != active)
				return;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb))
					continue;
				if (active && !c.awoken)
					Awaken(c);
				else if (active && mb.enabled && !c.enabledCalled)
				{
					c.enabledCalled = true;
					Call(c, "OnEnable");
				}
				else if (!active && c.enabledCalled)
				{
					c.enabledCalled = false;
					StopCoroutines(mb);
					Call(c, "OnDisable");
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf)
					ActivationChanged(child.gameObject, active);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!b.awoken || !b.gameObject.activeInHierarchy || !(b is MonoBehaviour))
				return;
			if (b.enabled && !b.enabledCalled)
			{
				b.enabledCalled = true;
				Call(b, "OnEnable");
			}
			else if (!b.enabled && b.enabledCalled)
			{
				b.enabledCalled = false;
				Call(b, "OnDisable");
			}
		}

		internal static void QueueDestroy(Object o)
		{
			if (o && !destroyQueue.Contains(o))
				destroyQueue.Add(o);
		}

		internal static void DestroyNow(Object o)
		{
			if (!o)
				return;
			// A Transform given on its own falls to the last branch and is only flagged destroyed,
			// with no message. Unity refuses to destroy a Transform and logs an error.
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray())
					DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray())
					DestroyComponent(c);
				go.destroyed = true;
				go.transform.SetParentRaw(null);
				objects.Remove(go);
			}
			else if (o is Component c && !(o is Transform))
			{
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
			}
			else
				o.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.enabledCalled)
			{
				c.enabledCalled = false;
				Call(c, "OnDisable");
			}
			if (c.awoken && c is MonoBehaviour)
				Call(c, "OnDestroy");
			c.destroyed = true;
			components.Remove(c);
			if (c is MonoBehaviour mb)
				StopCoroutines(mb);
		}

		static bool Live(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, routine = routine };
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				co.done = true;
				return co;
			}
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner == (object)owner)
				{
					co.done = true;
					coroutines.Remove(co);
				}
		}

		static bool Ready(Coroutine co)
		{
			if (co.done)
				return false;
			if (co.owner.destroyed)
			{
				co.done = true;
				coroutines.Remove(co);
				return false;
			}
			object wait = co.waitFor;
			if (wait is WaitForSeconds)
				return time >= co.resumeAt;
			if (wait is WaitForEndOfFrame)
				return false;
			if (wait is WWW www)
				return www.WaitDone();
			if (wait is Coroutine inner)
				return inner.done;
			return co.yieldFrame < frameCount;
		}

		static void Step(Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext())
				{
					co.done = true;
					coroutines.Remove(co);
					return;
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				co.done = true;
				coroutines.Remove(co);
				return;
			}
			co.yieldFrame = frameCount;
			co.waitFor = co.routine.Current;
			if (co.waitFor is WaitForSeconds wait)
				co.resumeAt = time + wait.seconds;
			if (co.waitFor is IEnumerator nested)
				co.waitFor = StartCoroutine(co.owner, nested);
		}

		internal static void Invoke(MonoBehaviour owner, string methodName, float delay)
		{
			invokes.Add(new KeyValuePair<float, Action>(time + delay, () =>
			{
				if (owner)
					Call(owner, methodName);
			}));
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (!methods.TryGetValue(key, out found))
			{
				for (Type t = type; t != null && found == null; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1)
							found = m;
				methods[key] = found;
			}
			return found;
		}

		/// <summary>
		/// Calls an engine message on a component; an exception is logged and the game goes on.
		/// </summary>
		internal static object Call(Component c, string name, object arg = null)
		{
			MethodInfo m = FindMethod(c.GetType(), name);
			if (m == null)
				return null;
			try
			{
				return m.Invoke(c, m.GetParameters().Length == 1 ? new object[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		internal static void Rethrow(TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }

		static List<T> Take<T>(List<T> list)
		{
			var taken = new List<T>(list);
			list.Clear();
			return taken;
		}

		#endregion
	}
}
