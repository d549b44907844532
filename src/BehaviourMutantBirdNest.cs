/*
 * Controls a bird that guards a nest and flies the player in or out of it depending on the bird
 * mask. On the first visit, Start queues the bird fetching a baby to the nest; later visits place
 * the baby there directly. While the Director is not blocking control, Update compares the
 * player's position and mask and queues a flight to fix any mismatch. The Fly helpers build
 * repeating steps that move the bird at a fixed speed until it is within 2 units of its target.
 */
using System;
using UnityEngine;

public class BehaviourMutantBirdNest : MonoBehaviour, IHandleEvents
{
	AnimationController anim;
	Dropsy dropsy;
	Transform birdpoint;
	GameObject stupidbaby;
	GameObject exit;
    /// <summary>
    /// Looked up by type and possibly null, which Update checks before use.
    /// </summary>
    BlockedReaction tyreBlock;


	void Start()
	{
        tyreBlock = FindObjectOfType<BlockedReaction>();
		anim = gameObject.GetComponentInChildren<AnimationController>();

		birdpoint = GameObject.Find("BirdWalkToPoint").transform;

		dropsy = Player.Dropsy;
		stupidbaby = GameObject.Find("Stupid Baby");
		exit = GameObject.Find("Exit to Forest Path");

		// Without the flag the baby is fetched in a cutscene; otherwise it is placed straight at
		// its nest spot.
		if(!Flags.DropsyHasSeenStupidBaby) {
			GetBaby();
		} else {
			stupidbaby.transform.position = new Vector3(289,128,2);
		}
	}

	void Update()
	{
		if (!Director.BlockControl){
            // The nest area is x above 290 and y above 40; it includes (320,76), where the bird
            // sets the player down.
            bool playerInNest = dropsy.transform.position.x > 290f && dropsy.transform.position.y > 40f;

            // A masked player outside the nest is carried in, and an unmasked player inside is
            // carried out; the other two cases change nothing.
            if (!playerInNest)
            {
                if (dropsy.IsWearingBirdMask) {
                    PutPlayerInNest();
                }
            }
            else 
            {
                if (!dropsy.IsWearingBirdMask) {
                    RemovePlayerFromNest();
                }
            } 

            if (tyreBlock != null)
            {
                // The blocking reaction is active only while the player is outside the nest.
                tyreBlock.enabled = !playerInNest;
            }
        }
	}

	public EventResponse HandleEvent (string type, string action)
	{
		// Every event returns Handled, even one matching neither branch.
		if (type == "Arrive" && action == "Hug" && dropsy.IsWearingBirdMask) {
			Hug();
		} else if (type == "Arrive" && action == "Click" && !dropsy.IsWearingBirdMask) {
			ScreamAtDropsy();
		}
		return EventResponse.Handled;
	}

	void ScreamAtDropsy()
	{
		SoundPlayer.Play("Audio/Sounds/Characters/scarybird");
		anim.PlayAsInterrupt("Scream");
		dropsy.walker.Stop();
		dropsy.walker.SetDirection(Directions.Right);
		dropsy.EnqueueScared();
		Director.Enqueue(
			Dialogue2.ScriptPlay("Dropsy Is Not My Baby", gameObject),
			ScriptEvent.Do(() =>
				Player.FireEvent("Shrug")
			)
		);
	}


	void PutPlayerInNest()
	{
		if(Director.BlockControl) { return; } // hacky

		// BirdWalkToPoint moves beside the bird while the player is in the nest, and back below it
		// on removal.
		birdpoint.transform.localPosition = new Vector3(28,0,0);
		Vector3 nestPos = Player.Dropsy.transform.position + new Vector3(0,72,0);
		// While the player is in the nest, the follower stops following, the camera holds on the
		// bird and the forest exit is disabled; RemovePlayerFromNest restores all three.
		Player.Eughh.shouldFollow = false;
		CameraSystem.Follow(transform, false);
		exit.SetActive(false);

		Director.Enqueue(
			SoundPlayer.ScriptPlay("Audio/Sounds/Characters/scarybird-talk"),
			SoundPlayer.ScriptPlay("Audio/Sounds/World SFX/bird-wingsflapping"),
			anim.ScriptPlay("Fly"),
			dropsy.walker.ScriptTurnTo(Directions.Right),
			FlyToDropsy(),
			anim.PlayAnimationToEnd("Fly Turn"),
			ScriptEvent.Do(() => Dropsy.SoundDelighted()),
			FlyDropsyToNest(),
			anim.ScriptPlay("Fly"),
			FlyTo(new Vector3(296,78,0), () => anim.flipped = false),
			anim.ScriptPlay("Idle")
		);
	}

	void RemovePlayerFromNest()
	{
		if(Director.BlockControl) { return; } // hacky

		birdpoint.transform.localPosition = new Vector3(-55,-84,0);
		Vector3 nestPos = new Vector3(220,82);
		CameraSystem.Follow(transform, false);
		exit.SetActive(true);

		Director.Enqueue(
			SoundPlayer.ScriptPlay("Audio/Sounds/Characters/scarybird"),
			anim.PlayAnimationToEnd("Scream"),
			SoundPlayer.ScriptPlay("Audio/Sounds/World SFX/bird-wingsflapping"),
			anim.ScriptPlay("Fly"),
			FlyToDropsy(),
			ScriptEvent.Do(() => Dropsy.SoundDelighted()),
			FlyDropsyOutOfNest(),
			anim.ScriptPlay("Fly"),
			FlyTo(new Vector3(296,78,0), () => anim.flipped = false),
			anim.ScriptPlay("Idle"),
			ScriptEvent.Do(() => {
				CameraSystem.Follow(Player.Dropsy.transform, false);
				Player.Eughh.shouldFollow = true;
			})
		);
	}

	void Hug()
	{
		Director.Enqueue(
			Player.Dropsy.walker.ScriptTurnTo(Directions.Left),
			ScriptEvent.Do(() => {
				anim.Play("Hugged");
				Player.Dropsy.manager.PlayCustom("Mask Hug Low");
			}).Until(Player.Dropsy.manager.NotPlayingCustom).Finally(() => {
				Flags.HuggedMutantBird = true;
				anim.Play("Idle");
			})
		);
	}

	float ZTarget = 1;

	/// <summary>
	/// 64 units per second scaled by frame time, so at 60 fps each step moves about 1.07 units.
	/// </summary>
	float FlySpeed {
		get { return Time.deltaTime * 64; }
	}

	/// <summary>
	/// The target is 72 units above the player and is recomputed each frame, so the bird follows a
	/// moving player.
	/// </summary>
	ScriptEvent FlyToDropsy()
	{
		return ScriptEvent.Repeat(() => {
			transform.position = Util.Move2D(transform.position, dropsy.transform.position + new Vector3(0,72,0), FlySpeed);
		}).Until(() => Util.Dist2D(transform.position, dropsy.transform.position + new Vector3(0,72,0)) <= 2f);
	}

	ScriptEvent FlyTo(Vector3 target, Action end = null)
	{
		// Every FlyTo target is forced to depth ZTarget, whatever z the caller passed.
		target.z = ZTarget;
		return ScriptEvent.Repeat(() => {
			transform.position = Util.Move2D(transform.position, target, FlySpeed);
		}).Until(() => Util.Dist2D(transform.position, target) <= 2f).Finally(end);
	}

	ScriptEvent FlyDropsyToNest()
	{
		Vector3 target = new Vector3(320,148);
		return ScriptEvent.Do(() => {
			anim.Play("Carry Dropsy Masked");
			// The player is flagged as being moved and hidden while the carry animation plays,
			// then shown again at (320,76), inside the nest area.
			dropsy.BeingMoved = true;
			dropsy.GetComponentInChildren<SpriteRenderer>().enabled = false;
		}).ThenRepeat(() => {
			transform.position = Util.Move2D(transform.position, target, FlySpeed);
		}).Until(() => Util.Dist2D(transform.position, target) <= 2f).Finally(() => {
			anim.Play("Fly");
			dropsy.BeingMoved = false;
			dropsy.walker.SetDirection(Directions.DownRight);
			dropsy.GetComponentInChildren<SpriteRenderer>().enabled = true;
			dropsy.transform.position = new Vector3(320,76, dropsy.transform.localPosition.z);
		});
	}

	ScriptEvent FlyDropsyOutOfNest()
	{
		Vector3 target = new Vector3(220,82);
		// This is set when the step is built, not when it runs, so the bird is flipped as soon as
		// removal is queued.
		anim.flipped = true;
		return ScriptEvent.Do(() => {
			anim.Play("Carry Dropsy Unmasked");
			dropsy.BeingMoved = true;
			dropsy.GetComponentInChildren<SpriteRenderer>().enabled = false;
		}).ThenRepeat(() => {
			transform.position = Util.Move2D(transform.position, target, FlySpeed);
		}).Until(() => Util.Dist2D(transform.position, target) <= 2f).Finally(() => {
			anim.flipped = true;
			anim.Play("Fly");
			dropsy.BeingMoved = false;
			dropsy.walker.SetDirection(Directions.Left);
			dropsy.GetComponentInChildren<SpriteRenderer>().enabled = true;
			// Landing at (220,10) puts y below 40, so Update then counts the player as outside the
			// nest.
			dropsy.transform.position = new Vector3(220,10, Player.Dropsy.transform.localPosition.z);
		});
	}

	void GetBaby()
	{
		// The pick-up point is offset from the baby: a baby at (100,50,0) gives (94,38,1).
		Vector3 baby = stupidbaby.transform.position + new Vector3(-6,-12,1);
		Vector3 end = new Vector3(289,128,1);
		Director.Enqueue(
			2.2f,
			Player.Dropsy.walker.ScriptTurnTo(Directions.UpRight),
			ScriptEvent.Do(() => {
				SoundPlayer.Play("Audio/Sounds/Characters/scarybird");
				anim.Play("Scream");
			}),
			1f,
			SoundPlayer.ScriptPlay("Audio/Sounds/World SFX/bird-wingsflapping"),
			anim.ScriptPlay("Fly"),
			ScriptEvent.Repeat(() => {
				transform.position = Util.Move2D(transform.position, baby, FlySpeed);
			}).Until(() => Util.Dist2D(transform.position, baby) <= 2f),
			anim.PlayAnimationToEnd("Fly Turn"),
			ScriptEvent.Do(() => {
				anim.Play("Carry Stupid Baby");
				stupidbaby.GetComponent<SpriteRenderer>().enabled = false;
			}).ThenRepeat(() => {
				transform.position = Util.Move2D(transform.position, end, FlySpeed);
			}).Until(() => Util.Dist2D(transform.position, end) <= 2f).Finally(() => {
				anim.Play("Fly");
				stupidbaby.transform.position = new Vector3(289,128,2);
				stupidbaby.GetComponentInChildren<SpriteRenderer>().enabled = true;
			}),
			anim.ScriptPlay("Fly"),
			FlyTo(new Vector3(296,78,0), () => anim.flipped = false),
			anim.ScriptPlay("Idle")
		);
		// The flag is set when the sequence is queued, not when it finishes.
		Flags.DropsyHasSeenStupidBaby = true;
	}
}
