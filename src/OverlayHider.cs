/*
 * By default the overlay sprite is hidden, or shown when unhide is set. While the current player
 * stands inside any collider in colliders, this is reversed and the Viewhole sprite is also shown.
 */
using System;
using UnityEngine;

/// <summary>
/// Object in game engine.
/// </summary>
public class OverlayHider : MonoBehaviour
{
  public PolygonCollider2D[] colliders;
  public bool unhide = false;
  SpriteRenderer spriteRenderer;

  void Awake()
  {
    spriteRenderer = GetComponent<SpriteRenderer>();
  }

  void Update()
  {
    // The default state is written every frame before the collider checks.
    spriteRenderer.enabled = !unhide;
    if (Viewhole.spriteRenderer != null)
    {
      Viewhole.spriteRenderer.enabled = false;
    }

    foreach (PolygonCollider2D collider in colliders)
    {
      // The first collider containing the player ends the check, so overlapping colliders give the
      // same result.
      if (collider.OverlapPoint((Vector2)Player.Current.transform.position))
      {
        spriteRenderer.enabled = unhide;
        if (Viewhole.spriteRenderer != null)
        {
          Viewhole.spriteRenderer.enabled = true;
        }
        return;
      }
    }
  }
}
