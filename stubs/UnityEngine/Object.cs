// Stand-in for the Unity engine: the base of every engine object, with Destroy, Instantiate and the finders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";

		// Set once the object has really been removed; from then on it compares equal to null.
		internal bool removed;

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() => objectName;
		internal virtual void SetName(string value) => objectName = value ?? "";

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.removed;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a), bNull = IsNull(b);
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);

		public override int GetHashCode() => base.GetHashCode();

		public override string ToString() => name + " (" + GetType().FullName + ")";

		/// <summary>
		/// Marks the object now; it is removed at the end of the frame. A GameObject goes with its
		/// children and components; a component goes alone.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (IsNull(obj) || obj is Transform) return;
			if (!Runtime.PendingDestroy.Contains(obj)) Runtime.PendingDestroy.Add(obj);
		}

		/// <summary>
		/// Keeps the root of the object's hierarchy through Single scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (IsNull(go)) return;
			go.transform.root.gameObject.dontDestroy = true;
		}

		public static Object Instantiate(Object original) => Instantiate<Object>(original);

		public static T Instantiate<T>(T original) where T : Object => Clone(original, null);

		public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent);

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

		/// <summary>
		/// Components of type T on objects active in the hierarchy (enabled or not), in creation
		/// order; prefab templates are left out.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var found = new List<T>();
			foreach (Component c in Runtime.Components)
			{
				if (c is T t && !c.removed && c.gameObject.Live) found.Add(t);
			}
			return found.ToArray();
		}

		static T Clone<T>(T original, Transform parent) where T : Object
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return (T)original.MemberwiseClone();

			var map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(source, map);
			if (source.template) root.activeSelf = true;
			foreach (var pair in map)
			{
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			}
			if (parent != null) root.transform.SetParentQuiet(parent, true);
			Runtime.Wake(root);
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name);
			go.activeSelf = source.activeSelf;
			go.layer = source.layer;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.CopyLocal(source.transform);
			foreach (Component c in source.components)
			{
				if (c is Transform || c.removed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CloneTree(child.gameObject, map);
				childCopy.transform.SetParentQuiet(go.transform, false);
			}
			return go;
		}

		/// <summary>
		/// Copies the instance fields declared below MonoBehaviour/Behaviour/Component, re-pointing
		/// references into the source hierarchy at their clones.
		/// </summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					f.SetValue(to, MapValue(f.GetValue(from), map));
				}
			}
			to.AfterClone();
		}

		static object MapValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array array)
			{
				if (!typeof(Object).IsAssignableFrom(array.GetType().GetElementType())) return array.Clone();
				var copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(MapValue(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(MapValue(item, map));
				return copy;
			}
			return value;
		}
	}
}
