/*
 * Keeps game time as a static hour counter and maps it to Night, Dawn, Day or Dusk unless an
 * override is set. Each instance shows the sprite for the current hour and eases between open,
 * closed and hidden heights. IncrementHour adds an hour only when time is not paused and three
 * story flags allow it. It also keeps the clock open for five seconds through the shared openTime
 * countdown, which takes the toolbar's open time when that is longer.
 */
using UnityEngine;

public class Clock : MonoBehaviour {

  static float openTime;
  static TimeOfDay TimeOverride = TimeOfDay.None;

  const float OPEN_Y = 74;
  const float CLOSED_Y = 88;
  const float HIDDEN_Y = 104;
  public static float X;

  public static bool PauseTime = false;

  public static TimeOfDay CurrentTime {
    get {
      if (TimeOverride != TimeOfDay.None) return TimeOverride;

      // Hours 0-3 and 21-23 are Night, 4-6 Dawn, 7-17 Day, 18-20 Dusk; a negative TotalHours gives
      // a negative hour and falls through to None.
      switch (HourOfDay) {
        case 0:
          return TimeOfDay.Night;
        case 1:
          return TimeOfDay.Night;
        case 2:
          return TimeOfDay.Night;
        case 3:
          return TimeOfDay.Night;
        case 4:
          return TimeOfDay.Dawn;
        case 5:
          return TimeOfDay.Dawn;
        case 6:
          return TimeOfDay.Dawn;
        case 7:
          return TimeOfDay.Day;
        case 8:
          return TimeOfDay.Day;
        case 9:
          return TimeOfDay.Day;
        case 10:
          return TimeOfDay.Day;
        case 11:
          return TimeOfDay.Day;
        case 12:
          return TimeOfDay.Day;
        case 13:
          return TimeOfDay.Day;
        case 14:
          return TimeOfDay.Day;
        case 15:
          return TimeOfDay.Day;
        case 16:
          return TimeOfDay.Day;
        case 17:
          return TimeOfDay.Day;
        case 18:
          return TimeOfDay.Dusk;
        case 19:
          return TimeOfDay.Dusk;
        case 20:
          return TimeOfDay.Dusk;
        case 21:
          return TimeOfDay.Night;
        case 22:
          return TimeOfDay.Night;
        case 23:
          return TimeOfDay.Night;
        case 24:
          return TimeOfDay.Night;
      }
      return TimeOfDay.None;
    }
  }

  public static int HourOfDay { get { return TotalHours % 24; } }
  public static int TotalHours { get; set; }
  public static int TotalDays { get { return TotalHours / 24; } }

  SpriteRenderer spriteRenderer;
  Sprite[] hourSprites;

  void Awake () {
    spriteRenderer = GetComponent<SpriteRenderer>();
    hourSprites = new Sprite[24];
    for (int i = 0; i < 24; i++) hourSprites[i] = Resources.Load<Sprite>("Graphics/Interface/Clock/clock" + i);
  }

  void Update () {
    spriteRenderer.sprite = hourSprites[HourOfDay];
    UpdatePosition();
  }

  void UpdatePosition () {
    if (Toolbar.openTime > openTime) openTime = Toolbar.openTime;
    if (openTime > 0f) openTime -= Time.deltaTime;
    var open = openTime > 0f || Toolbar.ShouldBeOpen;

    var aperture = (int)CameraSystem.Aperture.x;
    // The aperture width picks the x position; widths not listed fall back to 132, the same as the
    // 160 layout.
    var x = aperture == 160 ? 132 : aperture == 144 ? 120 : aperture == 135 ? 108 : aperture == 120 ? 96 : aperture == 112 ? 91 : 132;
    X = x;

    // Open inventory or options windows hide the clock first; the touch-mode rule and then the
    // blocked, forced-hide and credits rule below overwrite this choice.
    var y = InventoryWindow.IsOpen || OptionsWindow.IsOpen ? HIDDEN_Y
              : open ? OPEN_Y
              : Director.BlockControl ? HIDDEN_Y
              : !open ? CLOSED_Y
              : OPEN_Y;
    if (Cursor.TouchMode) y = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Dream 1" ? HIDDEN_Y : OPEN_Y;
    if (Director.BlockControl || Toolbar.ForceHide || UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.ToLower() == "credits") y = HIDDEN_Y;

    // Eases toward the target height at the toolbar's move speed instead of jumping.
    transform.localPosition = new Vector3(x, Mathf.Lerp(transform.localPosition.y, y, Toolbar.MoveSpeed * Time.deltaTime), transform.localPosition.z);
  }

  public static void IncrementHour () {
    if (!PauseTime && Flags.DadGoneToWork && Flags.DropsyHasDirtySock && !Flags.PoliceChase) {
      TotalHours += 1;
      openTime = 5;
    }
  }

  public static void SkipForwardTo (TimeOfDay time) {
    if (time == TimeOfDay.None) return;
    while (CurrentTime != time) TotalHours += 1;
  }

  public static void SkipBackwardTo (TimeOfDay time) {
    if (time == TimeOfDay.None) return;
    // Stops at hour zero, as hours before the first day have no time of day.
    while (CurrentTime != time && TotalHours > 0) TotalHours -= 1;
  }

  public static void AddHours (int amount) { TotalHours += amount; }
}
