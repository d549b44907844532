/*
 * Each frame after Update, picks a colour from the Clock's time of day and, only while every
 * FlagsMustBeOn flag is set and every FlagsMustBeOff flag is clear, writes it to each enabled
 * player character's sprite. The same colour also goes to three named objects in scenes whose name
 * contains Dream. Each tinted player's child DayNightTint is disabled before its colour is
 * written.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class PlayerTint : MonoBehaviour
{
  public string[] FlagsMustBeOn;
  public string[] FlagsMustBeOff;

  public Color dayColor = Color.white;
  public Color eveningColor = Color.white;
  public Color nightColor = Color.white;
  public Color morningColor = Color.white;
  Color tint = Color.white;

  protected void LateUpdate()
  {
    DoTint();
  }

  protected void DoTint()
  {
    // tint is picked before the flag checks, so it is already current when the conditions start to
    // hold; a time outside these four keeps the previous tint.
    if (Clock.CurrentTime == TimeOfDay.Day) tint = dayColor;
    if (Clock.CurrentTime == TimeOfDay.Dusk) tint = eveningColor;
    if (Clock.CurrentTime == TimeOfDay.Night) tint = nightColor;
    if (Clock.CurrentTime == TimeOfDay.Dawn) tint = morningColor;

    // An early return here leaves every sprite colour as it already was.
    foreach (string flag in FlagsMustBeOn)
    {
      if (!Flags.Get(flag))
      {
        return;
      }
    }

    foreach (string flag in FlagsMustBeOff)
    {
      if (Flags.Get(flag))
      {
        return;
      }
    }

    if (Player.Dropsy.Enabled)
    {
      Player.Dropsy.GetComponentInChildren<DayNightTint>().enabled = false;
      Player.Dropsy.spriteRenderer.color = tint;
    }

    if (Player.Eughh.Enabled)
    {
      Player.Eughh.GetComponentInChildren<DayNightTint>().enabled = false;
      Player.Eughh.spriteRenderer.color = tint;
    }

    if (Player.Birdy.Enabled)
    {
      Player.Birdy.GetComponentInChildren<DayNightTint>().enabled = false;
      Player.Birdy.spriteRenderer.color = tint;
    }

    if (Player.Mousy.Enabled)
    {
      Player.Mousy.GetComponentInChildren<DayNightTint>().enabled = false;
      Player.Mousy.spriteRenderer.color = tint;
    }

    if (SceneManager.GetActiveScene().name.Contains("Dream"))
    {
      var keeperMouth = GameObject.Find("Gate Keeper Mouth").GetComponent<SpriteRenderer>();
      var keeperTongue = GameObject.Find("Gate Keeper Tongue").GetComponent<SpriteRenderer>();
      var frontLayer = GameObject.Find("FrontLayer").GetComponent<SpriteRenderer>();

      keeperMouth.color = keeperTongue.color = frontLayer.color = tint;
    }
  }
}
