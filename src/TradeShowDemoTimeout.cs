/*
 * Static helpers for a demo idle timeout: show or hide a warning sprite found by name, and reset
 * state, destroy all loaded game objects and reload the Intro scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TradeShowDemoTimeout {

  static float idletime = 0f;

  public static void Update () {
  }

  static void SetWarningVisibility (bool visible) {
    var render = GameObject.Find("Timeout Warning")?.GetComponent<SpriteRenderer>();
    if (render != null) render.enabled = visible;
  }

  static void RestartGame () {
    GameState.Clear();
    Inventory.Clear();
    foreach (var obj in Resources.FindObjectsOfTypeAll(typeof(GameObject))) {
      if (obj != null) GameObject.Destroy(obj);
    }
    idletime = 0f;
    SceneManager.LoadScene("Intro");
  }
}
