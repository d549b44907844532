/*
 * Each frame, places the object at its parent's position plus the camera position scaled per axis
 * by multiplicator and shifted by offset. The result is cut to whole units, and z is left
 * unchanged.
 */
using UnityEngine;

public class Parallax : MonoBehaviour
{
  Camera cam;

  public Vector2 multiplicator = Vector2.one;
  public Vector2 offset = Vector2.one;

  void Start()
  {

  }

  void Update()
  {
    // The int cast truncates toward zero, for example -3.7 becomes -3.
    transform.position = new Vector3((int)(transform.parent.position.x + CameraSystem.pos.x * multiplicator.x + offset.x), (int)(transform.parent.position.y + CameraSystem.pos.y * multiplicator.y + offset.y), transform.position.z);
  }
}
