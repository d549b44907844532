/*
 * Keeps this sprite centred on the current player at z -600 and exposes its renderer statically.
 */
using UnityEngine;

public class Viewhole : MonoBehaviour {

  public static SpriteRenderer spriteRenderer;

  void Awake () {
    spriteRenderer = GetComponent<SpriteRenderer>();
  }

  void Update () {
    transform.position = new Vector3(Player.Current.transform.position.x, Player.Current.transform.position.y, -600);
  }
}
