/*
 * Each frame, when the flag conditions allow, marks the assigned phrase as playing under manual
 * control, unless some Dialogue2 on this object is playing.
 */
using UnityEngine;

/// <summary>
/// Enables or disables a look-at phrase.
/// </summary>
public class DialogueDefault : MonoBehaviour
{
  void Awake()
  {
  }

  void Update()
  {
    // && binds tighter than ||. The update is skipped when EnabledByFlag is set but off, or when
    // DisabledByFlag is set and on.
    if (!string.IsNullOrEmpty(EnabledByFlag) && !Flags.Get(EnabledByFlag) || !string.IsNullOrEmpty(DisabledByFlag) && Flags.Get(DisabledByFlag))
    {
      return;
    }

    Dialogue2[] dialogues = gameObject.GetComponents<Dialogue2>();

    if (phrase != null)
    {
      phrase.IsPlaying = true;
      foreach (Dialogue2 d in dialogues)
      {
        if (d.IsPlaying) phrase.IsPlaying = false;
      }
      // ManualPlay keeps the phrase's own timer from ending it.
      phrase.ManualPlay = true;
    }
  }

  public Phrase phrase;
  public string EnabledByFlag;
  public string DisabledByFlag;
}
