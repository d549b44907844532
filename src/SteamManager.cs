/*
 * A single-instance component whose Initialized property always returns false.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class SteamManager : MonoBehaviour
{
	public static bool Initialized {
		get {
			return false;
		}
	}
}
