// Stand-in for the Unity engine (Transform, RectTransform): hierarchy and positions, without
// rotation or scale in the world position (position = parent's position + localPosition).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		/// <summary>
		/// Setting the parent keeps the world position, as in the engine.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				bool wasActive = gameObject.activeInHierarchy;
				SetParentRaw(value);
				position = world;
				if (gameObject.activeInHierarchy != wasActive)
					Host.ActivationChanged(gameObject, gameObject.activeInHierarchy);
			}
		}

		internal void SetParentRaw(Transform value)
		{
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null)
				value.children.Add(this);
		}

		internal void MoveTo(Transform other)
		{
			other.localPosition = localPosition;
			other.localScale = localScale;
			other.SetParentRaw(parentTransform);
			if (parentTransform != null)
			{
				parentTransform.children.Remove(other);
				parentTransform.children[parentTransform.children.IndexOf(this)] = other;
			}
			foreach (Transform child in children)
			{
				child.parentTransform = other;
				other.children.Add(child);
			}
			children.Clear();
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public int childCount { get { return children.Count; } }

		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException in this stub,
		/// whereas Unity's GetChild throws a UnityException.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>
		/// A child by name or by path ("Accessories/Hand"), inactive ones too.
		/// </summary>
		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.children)
					if (child.name == part && !child.destroyed)
					{
						next = child;
						break;
					}
				if (next == null)
					return null;
				current = next;
			}
			return current;
		}

		public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}
}
