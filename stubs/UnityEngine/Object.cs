// Stand-in for the Unity engine (UnityEngine.Object): a destroyed object compares equal to null,
// Destroy takes effect at the end of the frame, Instantiate clones a whole GameObject hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = string.Empty;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Gives the bare name, while Unity's Object.ToString adds the type in parentheses after
		/// the name.
		/// </summary>
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Host.QueueDestroy(obj); }

		public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// Given a child, this keeps its whole root alive across loads. Unity applies
			// DontDestroyOnLoad only to root objects and warns for a child.
			if (go != null)
				go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// The rotation argument is ignored and the clone keeps the source's orientation. Unity
			// applies the given rotation.
			Object clone = Instantiate(original);
			GameObject go = clone as GameObject ?? ((Component)clone).gameObject;
			go.transform.position = position;
			return clone;
		}

		/// <summary>
		/// Clones the GameObject (or the GameObject of the given component) with its children and
		/// components. Field values are copied; references into the original hierarchy point at the
		/// clone. Given a component, the clone's matching component is returned.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			if (original is GameObject || original is Component)
			{
				GameObject source = original as GameObject ?? ((Component)original).gameObject;
				var map = new Dictionary<Object, Object>();
				bool outer = Host.BeginCreate();
				GameObject copy = CloneTree(source, null, map);
				copy.name = source.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component && !(pair.Key is Transform))
						CopyFields((Component)pair.Key, (Component)pair.Value, map);
				foreach (Object copied in map.Values)
					if (copied is Component)
						Host.Awaken((Component)copied);
				Host.EndCreate(outer);
				return map[original];
			}
			// Unity can also clone other assets, such as materials or ScriptableObjects, where
			// this throws.
			throw new ArgumentException("Instantiate: only GameObjects and components are cloned here");
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name, source.transform is RectTransform);
			copy.activeSelfValue = source.activeSelfValue;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.SetParentRaw(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			if (source.transform is RectTransform)
				((RectTransform)copy.transform).anchoredPosition = ((RectTransform)source.transform).anchoredPosition;
			foreach (Component c in source.components)
				if (!(c is Transform))
					map[c] = copy.AddComponentRaw(c.GetType());
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			// As Unity serialises them: every field of the engine's own types, the public fields of
			// the scripts' (private script fields keep their initial values).
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;
				if (t.Assembly == typeof(Object).Assembly)
					flags |= BindingFlags.NonPublic;
				// Unity also copies private fields marked SerializeField and skips NonSerialized
				// fields and unserialisable types such as dictionaries. Here every public field is
				// copied, and a collection other than an array, such as a List, ends up shared by
				// original and clone.
				foreach (FieldInfo f in t.GetFields(flags))
					f.SetValue(to, Remap(f.GetValue(from), map));
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object mapped;
			if (value is Object o && map.TryGetValue(o, out mapped))
				return mapped;
			if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitFor;
		internal float resumeAt;
		internal int yieldFrame;
		internal bool done;
	}
}
