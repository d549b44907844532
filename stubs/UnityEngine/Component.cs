// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour and coroutines.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;
		// Creation order, and the message state kept by Runtime.
		internal long id;
		internal bool awoken;
		internal bool started;

		public GameObject gameObject => owner;
		public Transform transform => owner?.transform;

		internal override string GetName() => owner != null ? owner.name : base.GetName();
		internal override void SetName(string value)
		{
			if (owner != null) owner.name = value;
			else base.SetName(value);
		}

		// Called on a fresh clone after its fields were copied.
		internal virtual void AfterClone()
		{
		}

		public T GetComponent<T>() => owner.GetComponent<T>();
		public Component GetComponent(Type type) => owner.GetComponent(type);
		public T[] GetComponents<T>() => owner.GetComponents<T>();
		public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Runs the routine at once up to its first yield, then one step a frame after Update.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) => Runtime.StartCoroutine(this, routine);
	}

	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		internal readonly System.Collections.Generic.Stack<IEnumerator> stack = new System.Collections.Generic.Stack<IEnumerator>();
		internal long startFrame;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}
	}

	public sealed class WaitForEndOfFrame
	{
	}
}
