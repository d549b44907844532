/*
 * Sprite button that picks its sprite each frame from its flash, disabled, highlight, pressed and
 * hover state, and plays hover and click sounds. On click it forwards its event and action strings
 * to every IHandleEvents component on the target object. Flash makes it blink between the hover
 * and normal sprites for a set time.
 */
using UnityEngine;

public class Button : MonoBehaviour, IClickable {

	public string targetEvent = "";
	public string targetAction = "";
	public Sprite normalSprite;
	public Sprite hoverSprite;
	public Sprite clickSprite;
	public Sprite disabledSprite;
	public GameObject targetObject;
	public CursorHovers cursorHoverAnimation;
	public AudioClip hoverSound;
	public AudioClip clickSound;
	public bool fireOnPress;
	SpriteRenderer renderer;

	bool hovered;
	float flashTimer;
	float flashCycleTimer;
	float flashSoundTimer;
	bool flash;

	public CursorHovers CursorHoverAnimation { get { return cursorHoverAnimation; } }
	public bool OverrideCursorAnimation { get { return true; } }

  public bool Disabled { get; set; }
	public bool OnMouseDown { get { return fireOnPress; } }
	public bool Highlit { get; set; }

	void Awake () {
		renderer = GetComponent<SpriteRenderer>();
		if (renderer != null && normalSprite != null) renderer.sprite = normalSprite;
	}

	void Update () {
		UpdateFlash();

		// Hover needs the button enabled, Director control unblocked and the cursor's UI hover on
		// this transform; the hover sound plays only on the frame hover begins.
		if (Disabled == false && Director.BlockControl == false && Cursor.uiHover == transform) {
			if (hovered == false && hoverSound != null) SoundPlayer.PlayClip(hoverSound);
			hovered = true;
		} else hovered = false;
		var cursorDown = Controls.ActionButton.IsHeld && hovered;

		if (renderer != null && (normalSprite != null || hoverSprite != null || clickSprite != null || disabledSprite != null)) {
			// In order of priority: an active flash, then disabled, highlit, pressed, hovered, and
			// normal.
			renderer.sprite = flashTimer > 0 ? flash ? hoverSprite : normalSprite : Disabled ? disabledSprite : Highlit ? hoverSprite : cursorDown ? clickSprite : hovered ? hoverSprite : normalSprite;
		}
	}

	void UpdateFlash () {
		if (flashTimer > 0) {
			flashTimer -= Time.deltaTime;
			flashCycleTimer -= Time.deltaTime;
			flashSoundTimer -= Time.deltaTime;
			// The sprite toggles every 0.1 seconds and the blink sound repeats every 0.8 seconds
			// while the flash lasts.
			if (flashCycleTimer <= 0) {
				flash = !flash;
				flashCycleTimer = 0.1f;
			}
			if (flashSoundTimer <= 0) {
				flashSoundTimer = 0.8f;
				SoundPlayer.Play("Audio/Sounds/new sounds/finalsounds-interface-blink");
			}
		} else {
			flash = false;
		}
	}

	public bool HandleClick (string name) {
		if (Disabled) return false;
		if (clickSound != null) SoundPlayer.PlayClip(clickSound);
		if (targetObject != null) {
			foreach (var observer in targetObject.GetComponents<IHandleEvents>()) {
				observer.HandleEvent(targetEvent, targetAction);
			}
		}
		return true;
	}

	public void Flash (float length = 3) {
		flashTimer = length;
	}
}
