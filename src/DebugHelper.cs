/*
 * Inspector fields for a time of day, three toggles, flag and item names; Awake and Update do
 * nothing.
 */
using UnityEngine;

public class DebugHelper : MonoBehaviour
{
	public static bool started;

	public TimeOfDay CurrentTimeOfDay = TimeOfDay.Dawn;

	public bool eeughOn;

	public bool mousyOn;

	public bool birdyOn;

	public string[] FlagsOn;

	public string[] AddItems;

	private void Awake()
	{
	}

	private void Update()
	{
	}
}
