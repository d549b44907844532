// Stand-in for the Unity engine: the internal world (live objects, messages, coroutines, destroys, scene loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	internal static class Runtime
	{
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<Component> Components = new List<Component>();
		internal static readonly List<Object> PendingDestroy = new List<Object>();
		internal static readonly List<(string name, LoadSceneMode mode)> PendingLoads = new List<(string, LoadSceneMode)>();
		internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
		internal static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, object> Assets = new Dictionary<string, object>();
		internal static readonly Dictionary<(string, Type), Object> Placeholders = new Dictionary<(string, Type), Object>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		internal static long NextId;
		internal static long FrameIndex;
		// Unscaled seconds run by frames; audio uses it.
		internal static double Clock;
		// Above zero while a scene builder runs: Awake waits until it returns.
		internal static int BuildDepth;
		internal static string ActiveScene = "";

		internal static void Log(string line) => EngineHost.Log?.WriteLine(line);

		// Messages

		static MethodInfo FindMessage(Type type, string name)
		{
			if (messages.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (found != null) break;
			}
			messages[(type, name)] = found;
			return found;
		}

		/// <summary>
		/// Calls a message on a MonoBehaviour; an IEnumerator result is started as a coroutine and an
		/// exception is logged, as Unity logs it and goes on.
		/// </summary>
		static void Send(Component c, string name)
		{
			if (!(c is MonoBehaviour mb)) return;
			MethodInfo m = FindMessage(c.GetType(), name);
			if (m == null) return;
			try
			{
				if (m.Invoke(mb, null) is IEnumerator routine) StartCoroutine(mb, routine);
			}
			catch (TargetInvocationException e)
			{
				LogError(c.GetType().Name + "." + name, e.InnerException ?? e);
			}
		}

		internal static void LogError(string where, Exception e)
		{
			Log("error: " + where + ": " + e.Message);
			string first = (e.StackTrace ?? "").Split('\n').FirstOrDefault()?.Trim();
			if (!string.IsNullOrEmpty(first)) Log("  " + first);
		}

		internal static void Awake(Component c)
		{
			if (c.awoken || c.removed) return;
			c.awoken = true;
			Send(c, "Awake");
		}

		/// <summary>
		/// Awake for the components of an object that has become active in the hierarchy, in
		/// creation order; nothing while a scene builder runs.
		/// </summary>
		internal static void Wake(GameObject go)
		{
			if (BuildDepth > 0 || !go.Live) return;
			var list = new List<Component>();
			Collect(go, list);
			foreach (Component c in list.OrderBy(c => c.id))
			{
				if (!c.awoken && !c.removed && c.gameObject.Live) Awake(c);
			}
		}

		static void Collect(GameObject go, List<Component> list)
		{
			list.AddRange(go.components);
			foreach (Transform child in go.transform.children) Collect(child.gameObject, list);
		}

		static void WakeAll()
		{
			foreach (Component c in Components.ToList())
			{
				if (!c.awoken && !c.removed && c.gameObject.Live) Awake(c);
			}
		}

		// Coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine(owner, routine) { startFrame = FrameIndex };
			Coroutines.Add(co);
			Step(co);
			return co;
		}

		/// <summary>
		/// Runs the coroutine to its next yield. A yielded IEnumerator runs as a sub-coroutine;
		/// any other value waits one step.
		/// </summary>
		static void Step(Coroutine co)
		{
			try
			{
				while (co.stack.Count > 0)
				{
					IEnumerator top = co.stack.Peek();
					if (!top.MoveNext())
					{
						co.stack.Pop();
						continue;
					}
					if (top.Current is IEnumerator nested)
					{
						co.stack.Push(nested);
						continue;
					}
					return;
				}
			}
			catch (Exception e)
			{
				// An iterator class is named like "<ChangeResolution>d__5" inside the class that declares it.
				Type iterator = co.stack.Peek().GetType();
				string method = iterator.Name.StartsWith("<") ? iterator.Name.Substring(1, iterator.Name.IndexOf('>') - 1) : iterator.Name;
				LogError((iterator.DeclaringType ?? co.owner.GetType()).Name + "." + method, e);
			}
			co.done = true;
		}

		// The frame

		internal static void Frame(float seconds)
		{
			FrameIndex++;
			Clock += seconds;
			Time.deltaTime = seconds * Time.timeScale;

			bool any = true;
			while (any)
			{
				any = false;
				foreach (Component c in Components.ToList())
				{
					if (c is MonoBehaviour mb && !mb.removed && mb.awoken && !mb.started && mb.enabled && mb.gameObject.Live)
					{
						mb.started = true;
						any = true;
						Send(mb, "Start");
					}
				}
			}

			Broadcast("Update");

			foreach (Coroutine co in Coroutines.ToList())
			{
				if (co.done || co.startFrame == FrameIndex) continue;
				if (co.owner.removed) co.done = true;
				else Step(co);
			}
			Coroutines.RemoveAll(co => co.done);

			Broadcast("LateUpdate");
			EndOfFrame();
		}

		static void Broadcast(string message)
		{
			foreach (Component c in Components.ToList())
			{
				if (c is MonoBehaviour mb && !mb.removed && mb.started && mb.enabled && mb.gameObject.Live) Send(mb, message);
			}
		}

		/// <summary>
		/// Pending destroys, then pending scene loads one at a time in the order requested (loads a
		/// builder or an Awake asks for run here too, each after the destroys before it).
		/// </summary>
		static void EndOfFrame()
		{
			for (int guard = 0; guard < 1000; guard++)
			{
				FlushDestroys();
				if (PendingLoads.Count == 0) return;
				var (name, mode) = PendingLoads[0];
				PendingLoads.RemoveAt(0);
				Load(name, mode);
			}
		}

		static void FlushDestroys()
		{
			while (PendingDestroy.Count > 0)
			{
				Object o = PendingDestroy[0];
				PendingDestroy.RemoveAt(0);
				Remove(o);
			}
		}

		/// <summary>
		/// Really removes an object: a GameObject with its children and components, or one component.
		/// </summary>
		internal static void Remove(Object o)
		{
			if (o == null) return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList()) Remove(child.gameObject);
				go.transform.parentTransform?.children.Remove(go.transform);
				go.transform.parentTransform = null;
				foreach (Component c in go.components.ToList()) RemoveComponent(c);
				Objects.Remove(go);
			}
			else if (o is Component c)
			{
				c.owner.components.Remove(c);
				RemoveComponent(c);
			}
			o.removed = true;
		}

		static void RemoveComponent(Component c)
		{
			Components.Remove(c);
			c.removed = true;
		}

		// Scenes

		static void Load(string name, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
			{
				foreach (GameObject go in Objects.ToList())
				{
					if (!go.removed && go.transform.parentTransform == null && !go.dontDestroy && !go.template) Remove(go);
				}
				ActiveScene = name;
			}
			Log("scene: " + name);
			Action build = null;
			if (Scenes.TryGetValue(name, out Action registered)) build = registered;
			else if (EngineHost.SceneFallback != null) build = () => EngineHost.SceneFallback(name);
			if (build == null) return;
			BuildDepth++;
			try
			{
				build();
			}
			finally
			{
				BuildDepth--;
			}
			if (BuildDepth == 0) WakeAll();
		}

		internal static void Reset()
		{
			foreach (GameObject go in Objects.ToList()) go.removed = true;
			foreach (Component c in Components) c.removed = true;
			Objects.Clear();
			Components.Clear();
			PendingDestroy.Clear();
			PendingLoads.Clear();
			Coroutines.Clear();
			Scenes.Clear();
			Assets.Clear();
			Placeholders.Clear();
			BuildDepth = 0;
			Clock = 0;
			ActiveScene = "";
		}
	}
}
