/*
 * Handles a tree whose sprite reflects a stored happiness number, which hugging raises at most
 * once per 24 clock hours.
 */
using UnityEngine;

//func: happy tree

public class BehaviourTreeHugger: MonoBehaviour, IHandleEvents
{
    public Sprite[] sprites;

    private SpriteRenderer spriteRenderer;

    int Happiness
    {
        get { return GameState.GetNumber("Tree Happiness"); }
        // Clamps to the sprite range (7 with five sprites becomes 4), then stores the value and
        // swaps the sprite.
        set {
            if (value < 0) {
                value = 0;
            }

            if (value > (sprites.Length - 1)) {
                value = sprites.Length - 1;
            }
            GameState.SetNumber("Tree Happiness", value);

            spriteRenderer.sprite = sprites[value];
        }
    }
    /// <summary>
    /// Static and starting at -24, so the first hug always counts; it is shared by every tree and
    /// kept only in memory.
    /// </summary>
    static int lastHugHour = -24;

    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        // Reassigning the stored value runs the setter, which clamps it and shows the matching
        // sprite on load.
        Happiness = Happiness;
    }

 
	public EventResponse HandleEvent (string type, string action)
	{
		if (type == "Arrive" && action == "Hug") {
			Director.Enqueue(
				Player.Dropsy.manager.ScriptedPlayCustom("Hug Success Side"),
                ScriptEvent.Do( () => { 
					Dropsy.SoundHug();
					Flags.HuggedSadTree = true;
                    if (Clock.TotalHours - lastHugHour >= 24) {
                        Happiness += 1;
                        Achievements.CheckTreehugger();
                        lastHugHour = Clock.TotalHours;
                    }
				})
			);
			return EventResponse.Handled;
		} else return EventResponse.Unhandled;
	}
}
