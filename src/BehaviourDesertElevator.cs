/*
 * Each frame sits at y 0 when Dropsy is enabled, else -103.
 */
using UnityEngine;

public class BehaviourDesertElevator : MonoBehaviour {

	void Update ()
	{
		transform.position = new Vector3(0, Player.Dropsy.Enabled ? 0 : -103, 5.85f);
	}
}
