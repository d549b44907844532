/*
 * Runs one global queue of script steps and reports through BlockControl whether player control
 * should be held. Enqueue appends items in order, skipping nulls. Update takes the head item: a
 * ScriptEvent stays current until its end condition holds, an Action runs once, and a number
 * pauses the queue. Cancel drops everything at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class Director
{
	private static List<object> list = new List<object>();

	private static object current;

	private static double wait;

	private static bool shouldBlock;

	private static double blockTimer;

	public static int Count => list.Count;

	/// <summary>
	/// After the queue drains, blockTimer keeps this true for 0.2 seconds, decaying from 1.0 at 5
	/// per second.
	/// </summary>
	public static bool BlockControl => blockTimer > 0.0 || list.Count > 0;

	public static void Update()
	{
		wait = ((wait <= 0.0) ? 0.0 : (wait - (double)Time.deltaTime));
		if (wait <= 0.0)
		{
			if (current == null)
			{
				current = Dequeue();
				if (current == null)
				{
					shouldBlock = false;
				}
			}
			if (current != null)
			{
				shouldBlock = true;
				if (current is ScriptEvent)
				{
					ActOnScriptEvent(current as ScriptEvent);
				}
				else
				{
					if (current is System.Action)
					{
						(current as System.Action)();
					}
					else if (current is int)
					{
						// A number is a pause in seconds: the next item is not taken until wait
						// counts down to zero, so 0.5f holds the queue half a second.
						wait = (int)current;
					}
					else if (current is float)
					{
						wait = (float)current;
					}
					else if (current is double)
					{
						wait = (double)current;
					}
					current = null;
				}
				if (current == null && wait <= 0.0)
				{
					current = Dequeue();
				}
			}
		}
		if (shouldBlock)
		{
			blockTimer = 1.0;
			return;
		}
		blockTimer -= 5f * Time.deltaTime;
		if (blockTimer < 0.0)
		{
			blockTimer = 0.0;
		}
	}

	private static void ActOnScriptEvent(ScriptEvent script)
	{
		if (!script.started && (script.StartCondition == null || script.StartCondition()))
		{
			script.started = true;
			if (script.StartAction != null)
			{
				script.StartAction();
			}
		}
		if (!script.started)
		{
			return;
		}
		// A script with no end condition ends on the frame it starts; otherwise RunAction repeats
		// each frame until EndCondition holds.
		if (script.EndCondition == null || script.EndCondition())
		{
			script.started = false;
			if (script.EndAction != null)
			{
				script.EndAction();
			}
			current = null;
		}
		else if (script.RunAction != null)
		{
			script.RunAction();
		}
	}

	public static void Enqueue(params object[] items)
	{
		foreach (object obj in items)
		{
			if (obj != null)
			{
				list.Add(obj);
			}
		}
	}

	private static object Dequeue()
	{
		if (list.Count == 0)
		{
			return null;
		}
		object result = list[0];
		list.RemoveAt(0);
		return result;
	}

	public static void Cancel()
	{
		list.Clear();
		current = null;
		shouldBlock = false;
		blockTimer = 0.0;
		wait = 0.0;
	}
}
