// Stand-in for the Unity engine: GameObject, a named holder of components placed in a transform hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf_ = true;
		// A registered prefab root kept as a template (see EngineHost.RegisterAsset).
		internal bool template;
		// Set on a root given to DontDestroyOnLoad.
		internal bool dontDestroy;
		readonly Transform transform_;

		public GameObject(string name)
		{
			this.name = name;
			Runtime.Objects.Add(this);
			transform_ = new Transform();
			Attach(transform_);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform => transform_;
		public GameObject gameObject => this;
		public int layer { get; set; }

		public bool activeSelf
		{
			get { return activeSelf_; }
			internal set { activeSelf_ = value; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform_; t != null; t = t.parentTransform)
				{
					if (!t.gameObject.activeSelf_) return false;
				}
				return true;
			}
		}

		// Active in the hierarchy and not part of a prefab template: what frames, finders and physics see.
		internal bool Live => !removed && activeInHierarchy && !transform_.root.gameObject.template;

		public void SetActive(bool value)
		{
			if (activeSelf_ == value) return;
			bool was = activeInHierarchy;
			activeSelf_ = value;
			if (!was && activeInHierarchy) Runtime.Wake(this);
		}

		internal void Attach(Component c)
		{
			c.owner = this;
			c.id = ++Runtime.NextId;
			components.Add(c);
			Runtime.Components.Add(c);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (Runtime.BuildDepth == 0 && Live) Runtime.Awake(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T t && !c.removed) return t;
			}
			return default;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c) && !c.removed) return c;
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			var found = new List<T>();
			foreach (Component c in components)
			{
				if (c is T t && !c.removed) found.Add(t);
			}
			return found.ToArray();
		}

		public Component[] GetComponents(Type type)
		{
			var found = new List<Component>();
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c) && !c.removed) found.Add(c);
			}
			return found.ToArray();
		}

		/// <summary>
		/// This object first (even if inactive), then its active children depth first.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			T own = GetComponent<T>();
			if (own != null) return own;
			foreach (Transform child in transform_.children)
			{
				if (!child.gameObject.activeSelf_) continue;
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default;
		}

		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			CollectInChildren(found);
			return found.ToArray();
		}

		void CollectInChildren<T>(List<T> found)
		{
			found.AddRange(GetComponents<T>());
			foreach (Transform child in transform_.children)
			{
				if (child.gameObject.activeSelf_) child.gameObject.CollectInChildren(found);
			}
		}

		/// <summary>
		/// This object first, then its ancestors.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform_; t != null; t = t.parentTransform)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default;
		}

		/// <summary>
		/// The first live object (creation order) with this name, or at the end of this path
		/// ("a/b/c"; a leading "/" means "a" is a root).
		/// </summary>
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			bool rooted = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in Runtime.Objects)
			{
				if (go.removed || !go.Live) continue;
				Transform t = go.transform_;
				int i = parts.Length - 1;
				while (i >= 0 && t != null && t.gameObject.name == parts[i])
				{
					t = t.parentTransform;
					i--;
				}
				if (i < 0 && (!rooted || t == null)) return go;
			}
			return null;
		}
	}
}
