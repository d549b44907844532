/*
 * Makes a gate creature swallow the player who walks near it. Start shrinks the tongue and front
 * layer out of sight, and Update watches the player's x position. EatPlayer then queues the
 * walk-in, the mouth and tongue animations, the swallow, a fade, a scene change to a sleep room
 * and a wake-up from its bed.
 */
using UnityEngine;

public class BehaviourGateKeeper : MonoBehaviour
{
	AnimationController mouth;
	AnimationController tongue;
	Transform front;
	bool eating = false;

	void Start()
	{
		mouth = transform.Find("Gate Keeper Mouth").GetComponent<AnimationController>();
		tongue = transform.Find("Gate Keeper Tongue").GetComponent<AnimationController>();

		tongue.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		tongue.Play("Idle");

		front = transform.Find("FrontLayer").transform;
		front.localScale = new Vector3(0, 0, 0);
	}

	void Update()
	{
		Vector3 playerPos = Player.Dropsy.transform.position;

		// The range is 70 units either side on x only: a gate at x=200 triggers for a player
		// between 130 and 270, and the eating flag stops a second queue.
		if (playerPos.x >  transform.position.x - 70 &&
			playerPos.x <  transform.position.x + 70 && !eating) {
			EatPlayer();
		}

	}

	void EatPlayer ()
	{
			eating = true;
		Walker pWalker = Player.Dropsy.walker;
        AnimationController pController = Player.Dropsy.GetComponentInChildren<AnimationController>();
        Director.Enqueue(
			pWalker.ScriptWalkTo(transform.position.x - 10,transform.position.y - 48,Directions.Right),
			SoundPlayer.ScriptPlay("Audio/Sounds/Characters/gcsnd"),
			mouth.PlayAnimationToEnd("Awaken"),
			mouth.PlayAnimationToEnd("Open"),
			mouth.ScriptPlay("Idle Open"),
			ScriptEvent.Do (() => {
				front.localScale = new Vector3(1, 1, 1);
				tongue.transform.localScale =  new Vector3(1, 1, 1);
			}),
			tongue.PlayAnimationToEnd("Tongue"),
			ScriptEvent.Do (() => { 
				SoundPlayer.Play("Audio/Sounds/new sounds/finalsounds-gatekeeper-whipcrack");
				front.localScale = new Vector3(0, 0, 0);
				// Alpha 0 hides the player's sprite as the tongue snatches them.
				pController.Tint.a = 0;
				tongue.transform.localScale = new Vector3(0, 0, 0); 
			}),
			ScriptEvent.Do( () => {
				mouth.Play("Swallow", null, 7, ()=>{
					SoundPlayer.Play("Audio/Sounds/new sounds/finalsounds-gatekeeper-gulp");
				});
			}),
			1.5f,
			ScreenFader.ScriptFadeOut(),
			2,
			ScriptEvent.Do( () => {
				// Falls back to the BigTop living area when no sleep scene name is stored.
				SceneBridge.ChangeToScene (string.IsNullOrEmpty(Strings.SleepScene) ? "BigTop Living Area" : Strings.SleepScene);
			}),
            ScriptEvent.Do( () => {
            GameObject.Find("Bed").GetComponent<Bed>().EnqueueWakeUp();
            }));

	}

}
