/*
 * Sets z to y/1000 after each frame's movement; for example, y 200 gives z 0.2.
 */
using UnityEngine;

public class ZSort : MonoBehaviour {

  void LateUpdate () {
    transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y / 1000);
  }
}
