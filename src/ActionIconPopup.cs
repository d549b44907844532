/*
 * Spawns an icon prefab at a point, parents it under the Stage object when one exists, and plays
 * the named animation on it. Each instance grows in from zero, holds at full size for half a
 * second, then shrinks and destroys itself.
 */
using UnityEngine;

/// <summary>
/// Animated icons that appear briefly over a player or character sprite when they're doing something.
/// </summary>
public class ActionIconPopup : MonoBehaviour {

  float scale;
  float seenTime;
  const float TimeToSee = 0.5f;

  public static void Create (Vector2 pos, string icon, string prefab) {
    if (icon == "Arrow") return;
    GameObject newObject = (GameObject)Instantiate(Resources.Load(prefab));
    newObject.transform.position = new Vector3(pos.x, pos.y, -10);
    var stage = GameObject.Find("Stage");
    if (stage != null) newObject.gameObject.transform.parent = stage.transform;
    newObject.GetComponent<AnimationController>().Play(icon);
  }

  void Awake () {
    scale = 0;
    transform.localScale = Vector3.one * scale;
  }

  void Update () {
    if (seenTime < TimeToSee) {
      scale = Mathf.Lerp(scale, 1, Time.deltaTime * 16);
      if (scale > 0.8f) scale = 1;
    } else {
      scale = Mathf.Lerp(scale, 0, Time.deltaTime * 8);
      if (scale < 0.2f) Destroy(gameObject);
    }
    // The hold time counts only once scale has snapped to 1, so the half second starts after the
    // grow-in.
    if (scale >= 1) seenTime += Time.deltaTime;

    transform.localScale = Vector3.one * scale;
  }
}
