/*
 * Swaps a sprite between normal, hovered and pressed images from the cursor state each frame, and
 * plays a sound when hover or press begins. Clicks go to the object's IHandleEvents components
 * through FireEventOn.
 */
using UnityEngine;

public class ClickSprite : MonoBehaviour {

    public bool ForceHover { get; set; }
    public bool ForcePress { get; set; }

    public SpriteRenderer renderer;
    public Sprite normal;
    public Sprite pressed;
    public Sprite hovered;
    public AudioClip hoverSound;
    public AudioClip pressSound;

    bool wasHovered;
    bool wasPressed;

    void Awake()
    {
        // Replaces any renderer set in the inspector; the result may be null, which the check in
        // Update allows for.
        this.renderer = this.GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        bool isHovered = this.ForceHover || (Cursor.worldHover == this.gameObject || Cursor.uiHover == this.gameObject);
        bool isPressed = isHovered && (this.ForcePress || Controls.ActionButton.IsHeld);

        // Sounds play only on the frame a state turns on, because wasHovered and wasPressed hold
        // the previous frame's values; a press also requires hover.
        if (isHovered == true && this.wasHovered == false && this.hoverSound != null)
        {
            SoundPlayer.PlayClip(this.hoverSound);
        }
        if (isPressed == true && this.wasPressed == false && this.pressSound != null)
        {
            SoundPlayer.PlayClip(this.pressSound);
        }

        this.wasHovered = isHovered;
        this.wasPressed = isPressed;

        if (this.renderer != null)
        {
            this.renderer.sprite = isPressed ? this.pressed : (isHovered ? this.hovered : this.normal);
        }
    }

    public bool HandleClick(string action)
    {
        FireEventOn(this.gameObject, "Click", action);

        return false;
    }

    public static EventResponse FireEventOn(GameObject gameObject, string type, string action = "")
    {
        EventResponse result = EventResponse.Unhandled;
        foreach (IHandleEvents handler in gameObject.GetComponents(typeof(IHandleEvents)))
        {
            EventResponse response = handler.HandleEvent(type, action);
            // Handlers run in component order. Blocked or Completed ends the loop at once and
            // skips later handlers, while Handled is only remembered. For Unhandled, Handled,
            // Unhandled the result is Handled.
            if (response == EventResponse.Blocked || response == EventResponse.Completed)
            {
                return response;
            }
            if (response == EventResponse.Handled)
            {
                result = EventResponse.Handled;
            }
        }

        return result;
    }
}
