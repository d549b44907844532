/*
 * Keeps its game object alive across scene loads.
 */
using UnityEngine;

public class Perpetuate : MonoBehaviour {
	void Awake () {
		DontDestroyOnLoad(gameObject);
	}
}
