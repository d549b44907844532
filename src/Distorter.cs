/*
 * Each frame jitters the object up to 2 units in x and y around its Start position, resetting it
 * first so the offsets never accumulate.
 */
using UnityEngine;

public class Distorter : MonoBehaviour {
	private Vector3 opos;
	void Start () {
		opos = transform.position;
	}
	
	void Update () {
		transform.position = opos;
		transform.position += new Vector3(Random.Range(-2f,2f), Random.Range(-2f,2f), 0);
	}
}
