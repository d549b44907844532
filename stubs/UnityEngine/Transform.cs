// Stand-in for the Unity engine: Transform, an object's place in the hierarchy (position and scale compose; rotation is only stored).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 local = Vector3.zero;
		Vector3 scale = Vector3.one;
		Vector3 euler = Vector3.zero;

		internal Transform()
		{
		}

		public Vector3 localPosition
		{
			get { return local; }
			set { local = value; }
		}

		public Vector3 localScale
		{
			get { return scale; }
			set { scale = value; }
		}

		public Vector3 lossyScale => parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale);

		/// <summary>
		/// World position: the parent's position plus the parent's world scale times localPosition.
		/// </summary>
		public Vector3 position
		{
			get { return parentTransform == null ? local : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, local); }
			set { local = parentTransform == null ? value : Vector3.Unscale(value - parentTransform.position, parentTransform.lossyScale); }
		}

		public Vector3 eulerAngles
		{
			get { return parentTransform == null ? euler : parentTransform.eulerAngles + euler; }
			set { euler = parentTransform == null ? value : value - parentTransform.eulerAngles; }
		}

		/// <summary>
		/// Setting keeps the world position; null makes this a root.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.parentTransform != null) t = t.parentTransform;
				return t;
			}
		}

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			bool was = gameObject.activeInHierarchy;
			SetParentQuiet(parent, worldPositionStays);
			if (!was && gameObject.activeInHierarchy) Runtime.Wake(gameObject);
		}

		internal void SetParentQuiet(Transform parent, bool worldPositionStays)
		{
			for (Transform t = parent; t != null; t = t.parentTransform)
			{
				if (t == this) return;
			}
			Vector3 world = position;
			parentTransform?.children.Remove(this);
			parentTransform = parent;
			parent?.children.Add(this);
			if (worldPositionStays) position = world;
		}

		internal void CopyLocal(Transform other)
		{
			local = other.local;
			scale = other.scale;
			euler = other.euler;
		}

		/// <summary>
		/// A direct child by name, or a path "a/b/c" below this one; inactive children count.
		/// </summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in t.children)
				{
					if (child.gameObject.name == part && !child.removed)
					{
						next = child;
						break;
					}
				}
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public IEnumerator GetEnumerator() => new List<Transform>(children).GetEnumerator();
	}
}
