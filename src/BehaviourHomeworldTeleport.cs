/*
 * Makes a screen fuzz effect grow stronger as Dropsy nears this object, and on arrival runs the
 * teleport sequence into the Homeworld scene.
 */
using UnityEngine;

public class BehaviourHomeworldTeleport : MonoBehaviour, IHandleEvents
{
    void Update()
    {
        if (!Director.BlockControl)
        {
            // The flat distance is divided by 200 and capped at 1, so the intensity goes from 1 at
            // the object to 0 at 200 units or more. At 50 units it is 0.75.
            float dist = Vector2.Distance(new Vector2(Player.Dropsy.transform.position.x, Player.Dropsy.transform.position.y), new Vector2(transform.position.x, transform.position.y)) / 200;
            if (dist > 1) dist = 1;
            RenderSettings.FuzzerIntensity = 1 - dist;
        }
    }
    
	public EventResponse HandleEvent(string type, string action)
	{
		if (type == "Arrive") {
			Director.Enqueue(
                SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/endgame opening night sounds/endgame-teleport"),
				ScriptEvent.WaitFor(() => 
				{
					// The intensity grows by ten per second until it reaches 10. Update leaves it
					// alone whenever Director.BlockControl is set.
					return (RenderSettings.FuzzerIntensity += Time.deltaTime * 10) >= 10;
				}).Finally(() => {
					RenderSettings.FuzzerIntensity = 10;
				}),
				ScriptEvent.Do(() => {
					ScreenFader.FadesToWhite = true;
					ScreenFader.FadeOut();
				}),
				3,
				ScriptEvent.Do(() => {
					SceneBridge.ChangeToScene("Homeworld");
				}),
				6,
				ScreenFader.ScriptFadeIn()
			);
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}
}
