/*
 * In LateUpdate, after other updates, replaces the sprite's colour with color while the flag is in
 * the wanted state and the time of day matches.
 */
using UnityEngine;

public class GameFlagTint : MonoBehaviour
{
  public string flag;
  public bool tintIfFlagIsOff = false;
  public Color color = Color.white;
  public TimeOfDay timeConstraint = TimeOfDay.None;

  SpriteRenderer spriteRenderer;

  void Awake()
  {
    spriteRenderer = GetComponent<SpriteRenderer>();
  }

  void LateUpdate()
  {
    DoTint();
  }

  void DoTint()
  {
    // Flag on with tintIfFlagIsOff false tints, and flag off with tintIfFlagIsOff true tints. An
    // empty flag never tints.
    if (!string.IsNullOrEmpty(flag) && Flags.Get(flag) != tintIfFlagIsOff && spriteRenderer != null)
    {
      if (timeConstraint == TimeOfDay.None || timeConstraint == Clock.CurrentTime)
      {
        DayNightTint dayNightTint = GetComponent<DayNightTint>();
        if (dayNightTint != null)
        {
          // DayNightTint is turned off so it does not overwrite the colour. It stays off after the
          // condition stops holding.
          dayNightTint.enabled = false;
        }

        spriteRenderer.color = color;
      }
    }
  }
}
