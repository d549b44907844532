/*
 * Shows a junkyard plate as caked or uncaked and lets Dropsy put a rotten snack cake on it. The
 * flag it uses depends on x: left of 0 means the left plate's flag, otherwise the right one.
 */
using UnityEngine;

public class BehaviourJunkyardPlate : MonoBehaviour, IHandleEvents {

    private SpriteRenderer spriteRenderer;

    public Sprite uncaked;
    public Sprite caked;

    private string cakeFlagString;

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    private void Update()
    {
        // Recomputed each frame, so HandleEvent sets the flag for the plate's current side.
        cakeFlagString = (transform.position.x < 0f ? "Junkyard Left Plate Caked" : "Junkyard Right Plate Caked");

        spriteRenderer.sprite = Flags.Get(cakeFlagString) ? caked : uncaked;
    }

	public EventResponse HandleEvent(string type, string action)
	{
		if (type == "Arrive" && action == "Rotten Snack Cake") {
			// Inventory and flags are updated by the delegate passed to the Put Down animation,
			// not at once.
			Player.Dropsy.manager.PlayCustom ("Put Down", null, 3, () => {
				Flags.JunkyardDropsyHasRottenSnackCake = false;
				Inventory.Remove ("Rotten Snack Cake");
				Flags.Set (cakeFlagString, true);
			});
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}
}
