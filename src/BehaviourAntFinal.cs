/*
 * Drives the ending where the player meets the ant: a click gets a refusal, while a hug starts a
 * long queued cutscene. Start caches the ant, starship and camera point transforms. Hug then uses
 * them in queued steps that shoot the player, place the starship, fade out twice and load the
 * Starship scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

//func: final

public class BehaviourAntFinal : MonoBehaviour, IHandleEvents
{
	AnimationManager anim;
	Walker walker;
	Transform ant;
	Transform starship;
	Transform camerapoint;
	void Start()
	{
		anim = GetComponent<AnimationManager>();
 		walker = GetComponent<Walker>();
		ant = GameObject.Find("Ant").transform;
		starship = GameObject.Find("Starship").transform;
		camerapoint = GameObject.Find("Camera Point").transform;
	}

 
	void Update ()
	{

	}

	/// <summary>
	/// Only 'Arrive' events are considered, and only Click and Hug among them count as handled;
	/// anything else falls back to Unhandled.
	/// </summary>
	public EventResponse HandleEvent (string type, string action)
	{
		if (type == "Arrive") {
			if (action == "Click") {
				Player.Dropsy.EnqueueNo();
			} else if (action == "Hug") {
				Hug();
			} else return EventResponse.Unhandled;
			return EventResponse.Handled;
		} else return EventResponse.Unhandled;
	}

	void Hug()
	{
		// The camera leaves the player and holds on the fixed camera point for the whole cutscene.
		CameraSystem.Follow(camerapoint,false);
		Director.Enqueue(
			ScriptEvent.Do( () =>
			{
				ant.GetComponent<AnimationManager>().PlayCustom("Raise Gun");
			}),
			6f,
			ScriptEvent.Do( () =>
			{
				SoundPlayer.Play("Audio/Sounds/new sounds/gunshot");
				ant.GetComponent<AnimationManager>().PlayCustom("Shoot");
				Player.Dropsy.GetComponent<AnimationManager>().
				PlayCustom("Shot",null,21,()=> {
					SoundPlayer.Play("Audio/Sounds/new sounds/misc new sounds/dad-fall");
				});
			})
            , 7.5f, ScriptEvent.Do(
              () => {
                  // The starship is set straight to a fixed spot in this step rather than moved
                  // over time.
                  starship.position = new Vector3(380,200);
                  SoundPlayer.Play("Audio/Ambience/homeworld-strongwind-ambience");
                  ant.GetComponent<AnimationManager>().PlayCustom("Wind");
              }

            ),
             7, ScriptEvent.Do(
              () =>
              {
                  SoundPlayer.Play("Audio/Sounds/new sounds/endgame opening night sounds/endgame-spaceship");
                  // Set one step before the first ScriptFadeOut, so the flag is already on when
                  // that fade runs.
                  ScreenFader.FadesToWhite = true;
              }

            ),
            4.5,
            ScreenFader.ScriptFadeOut(),
            1.0, 
            ScriptEvent.Do( () => {
                // Behind the first fade, the starship object is destroyed and the player sprite
                // hidden, and the fader is reset before the second fade-out.
                Destroy(GameObject.Find("Starship"));
                Player.Dropsy.GetComponentInChildren<SpriteRenderer>().enabled = false;
                ScreenFader.SetOff();
            }),
            4, ScreenFader.ScriptFadeOut(),
            5, ScriptEvent.Do( () => {
                SceneBridge.ChangeToScene("Starship");
            }),
            5, ScreenFader.ScriptFadeIn()
            
		);
	}
}
