/*
 * One line of dialogue, shown as a centred row of animated icons under a speech or thought tag.
 * Play resets the timers, marks the phrase as playing, stops the sibling phrases under the same
 * parent and plays a random sound. Update advances activeTimer unless ManualPlay is set, and ends
 * the phrase on a skip or after DisplayTime plus PaddingTime. It then lays out the icons and grows
 * or shrinks them through scaleStep. Dialogue2 reads IsPlaying to move to the next phrase.
 */
using UnityEngine;

/*
 * Playback logic
 */
public class Phrase : MonoBehaviour
{
  public bool AdvanceAutomatically = true;

  public bool IsPlaying { get; set; }
  public bool Unskippable = false;
  /// <summary>
  /// Icons count as shown only from just after the start until DisplayTime, so they shrink during
  /// the padding time.
  /// </summary>
  bool IsDisplayed { get { return IsPlaying && activeTimer > 0 && activeTimer < DisplayTime; } }

  float scaleStep;

  public bool ManualPlay = false;

  float activeTimer;
  public double DisplayTime = 3;
  public double PaddingTime = .5;

  public bool IsThought = false;

  public AudioClip[] sounds;

  Transform iconTag;
  Transform iconBubble;
  SpriteRenderer tagRenderer;
  SpriteRenderer bubbleRenderer;

  static Sprite bubbleSpeak;
  static Sprite bubbleThink;
  static Sprite tagSpeak;
  static Sprite tagThink;

  AnimatedSprite[] icons;

  void Awake()
  {
    icons = gameObject.GetComponentsInChildren<AnimatedSprite>();

    // The four sprites are static, so the first phrase to wake loads them for every phrase.
    if (bubbleSpeak == null)
    {
      bubbleSpeak = Resources.Load<Sprite>("Graphics/Dialogue/talking1");
    }
    if (bubbleThink == null)
    {
      bubbleThink = Resources.Load<Sprite>("Graphics/Dialogue/thinking1");
    }
    if (tagSpeak == null)
    {
      tagSpeak = Resources.Load<Sprite>("Graphics/Dialogue/bubble-connector-talk");
    }
    if (tagThink == null)
    {
      tagThink = Resources.Load<Sprite>("Graphics/Dialogue/bubble-connector-thought");
    }

    iconTag = new GameObject("Icon Tag").transform;
    tagRenderer = iconTag.gameObject.AddComponent<SpriteRenderer>();
    iconTag.parent = transform;

    // The "Dialogue Icon" sibling is shared. The first phrase under a parent creates it at its own
    // local position, and later phrases find it.
    iconBubble = gameObject.transform.parent.Find("Dialogue Icon");

    if (iconBubble == null)
    {
      iconBubble = new GameObject("Dialogue Icon").transform;
      iconBubble.parent = transform.parent;
      iconBubble.localPosition = transform.localPosition;
    }

    bubbleRenderer = iconBubble.GetComponent<SpriteRenderer>();
    if (bubbleRenderer == null)
    {
      bubbleRenderer = iconBubble.gameObject.AddComponent<SpriteRenderer>();
    }
  }

  void Update()
  {
    if (!ManualPlay)
    {
      activeTimer += Time.deltaTime;
      // A skip needs more than 0.2 s elapsed, DisplayTime not yet reached, the phrase not
      // Unskippable and Director.BlockControl on. With DisplayTime 3, a release at 1.0 s ends the
      // phrase, while one at 3.2 s is ignored.
      if (activeTimer > 0.2 && activeTimer < DisplayTime && Controls.ActionButton.WasJustReleased && !Unskippable && Director.BlockControl)
      {
        IsPlaying = false;
      }
      // With AdvanceAutomatically false, the phrase keeps playing past the padding until it is
      // skipped or stopped.
      if (activeTimer > DisplayTime + PaddingTime && AdvanceAutomatically)
      {
        IsPlaying = false;
      }
    }
    tagRenderer.sprite = IsThought ? tagThink : tagSpeak;

    PositionIcons();
    ScaleIcons();
  }

  void PositionIcons()
  {
    float totalWidth = 0;
    foreach (AnimatedSprite icon in icons)
    {
      // A 64-wide cel counts as 48, and other cels count at their own width. For example, cels 64
      // and 32 wide total 80.
      totalWidth += (icon.CurrentCel.rect.width == 64) ? 48 : icon.CurrentCel.rect.width;
    }

    Vector3 anchor = Vector3.zero;
    anchor.x = anchor.x - totalWidth / 2;
    for (int i = 0; i < icons.Length; i++)
    {
      AnimatedSprite icon = icons[i];
      Rect displacement = icon.CurrentCel.rect;

      // devcomp hack
      float width = (displacement.width == 64) ? 48 : displacement.width;
      anchor.x += width * 0.5f;
      // Each icon is centred in its slot. With widths 48 and 32, the anchor starts at -40, the
      // icons land at -16 and 24, and the row spans -40 to 40.
      icon.transform.localPosition = new Vector3((int)anchor.x, (int)(anchor.y + displacement.height * 0.5f), 0);
      if (!IsThought && i == 0)
      {
        // The speech tag sits under the first icon, 8 in from its left edge. The thought tag goes
        // under the last icon.
        iconTag.transform.localPosition = anchor + new Vector3(8 + (-(width / 2)), -3, -1);
      }
      else if (IsThought && i == icons.Length - 1)
      {
        iconTag.transform.localPosition = anchor + new Vector3((displacement.width == 64) ? width / 4 : 0, -3, -1);
      }

      anchor.x += (width) * 0.5f;
    }
  }

  void ScaleIcons()
  {
    float iconScaleStep = Time.deltaTime * 1.5f;
    // At 1.5 per second, growing from 0 to 1 takes about 0.67 s.
    scaleStep = Util.Clamp(scaleStep + (IsDisplayed ? iconScaleStep : -iconScaleStep), 0, 1);
    foreach (AnimatedSprite icon in icons)
    {
      icon.transform.localScale = Vector3.one * Util.EaseEnds(scaleStep, 1);
    }
    // The tag appears only once the icons are at least 90% grown.
    tagRenderer.enabled = scaleStep >= 0.9;
  }

  public void Play()
  {
    scaleStep = 0;
    activeTimer = 0;

    IsPlaying = true;

    // Stop the other phrases of this dialogue
    foreach (Phrase phrase in transform.parent.GetComponentsInChildren<Phrase>())
    {
      if (phrase != this) phrase.Stop();
    }

    if (sounds != null && sounds.Length > 0)
    {
      SoundPlayer.PlayClip(sounds[Util.random.Next(sounds.Length)]);
    }
  }

  public void Stop()
  {
    IsPlaying = false;
  }
}
