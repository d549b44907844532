// Stand-in for the Unity engine: Resources returns what the host registered, else a blank placeholder.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path) => Load(path, typeof(Object));

		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		/// <summary>
		/// The registered asset (or the first element of a registered array) of that type; else a
		/// blank Sprite, Texture2D or AudioClip named after the path when that type is asked for, or
		/// for an untyped path under Graphics/ (Sprite) or Audio/ (AudioClip); else null.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance ?? typeof(Object);
			if (path != null && Runtime.Assets.TryGetValue(path, out object asset))
			{
				if (type.IsInstanceOfType(asset)) return (Object)asset;
				if (asset is Array array)
				{
					foreach (object item in array)
					{
						if (type.IsInstanceOfType(item)) return (Object)item;
					}
				}
			}
			Type blank = null;
			if (type == typeof(Sprite) || type == typeof(Texture2D) || type == typeof(AudioClip)) blank = type;
			else if (type == typeof(Object) && path != null)
			{
				if (path.StartsWith("Graphics/")) blank = typeof(Sprite);
				else if (path.StartsWith("Audio/")) blank = typeof(AudioClip);
			}
			if (blank == null) return null;
			if (!Runtime.Placeholders.TryGetValue((path, blank), out Object placeholder))
			{
				placeholder = blank == typeof(Sprite) ? new Sprite(new Rect(0, 0, 16, 16))
					: blank == typeof(Texture2D) ? new Texture2D(16, 16)
					: (Object)new AudioClip(path);
				placeholder.name = path;
				Runtime.Placeholders[(path, blank)] = placeholder;
			}
			return placeholder;
		}

		/// <summary>
		/// The elements of type T of a registered array, a registered T alone, else none.
		/// </summary>
		public static T[] LoadAll<T>(string path) where T : Object
		{
			var found = new List<T>();
			if (path != null && Runtime.Assets.TryGetValue(path, out object asset))
			{
				if (asset is T single) found.Add(single);
				else if (asset is Array array)
				{
					foreach (object item in array)
					{
						if (item is T t) found.Add(t);
					}
				}
			}
			return found.ToArray();
		}

		/// <summary>
		/// Live GameObjects and components of the type, active or not; prefab templates are left out.
		/// </summary>
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in Runtime.Objects)
			{
				if (type.IsInstanceOfType(go) && !go.transform.root.gameObject.template) found.Add(go);
			}
			foreach (Component c in Runtime.Components)
			{
				if (type.IsInstanceOfType(c) && !c.transform.root.gameObject.template) found.Add(c);
			}
			return found.ToArray();
		}

		public static void UnloadUnusedAssets()
		{
		}
	}
}
