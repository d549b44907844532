/*
 * Drives the mutant rat once it has chased Mousy and before Mousy is rescued. When idle it walks
 * to a caked plate, left first, and eats the cake, clearing that plate's flag. With no cake out,
 * Dropsy stepping into its collider is stopped, scared and walked 20 units below it. HandleEvent
 * lets it eat a held cake, answers a hug with a snap and hisses at anything else.
 */
using UnityEngine;

public class BehaviourJunkyardRat : MonoBehaviour, IHandleEvents
{
	private AnimationManager manager;

	public Walker walker
	{
		get;
		set;
	}

	private void Awake ()
	{
		manager = GetComponent<AnimationManager>();
		walker = GetComponent<Walker> ();
	}

	private void Update ()
	{
		// Walks are queued only when no cutscene blocks control and the rat is standing still.
		if (!Director.BlockControl && Flags.JunkyardRatChasedMousy && !Flags.MousyRescued && walker.IsStopped()) {
			// The left plate is checked first, so with both plates caked the left cake goes first.
			if (Flags.JunkyardLeftPlateCaked) {
				Director.Enqueue (walker.ScriptWalkTo (new Vector2 (-110f, -13f), Directions.Left, delegate {
					Flags.JunkyardLeftPlateCaked = false;
					SoundPlayer.Play ("Audio/Sounds/new sounds/junkyard sounds/mutantrat-snap1");
					manager.PlayCustom ("Eat");
				}));
			} else if (Flags.JunkyardRightPlateCaked) {
				Director.Enqueue (walker.ScriptWalkTo (new Vector2 (116f, -24f), Directions.Right, delegate {
					Flags.JunkyardRightPlateCaked = false;
					SoundPlayer.Play ("Audio/Sounds/new sounds/junkyard sounds/mutantrat-snap1");
					manager.PlayCustom ("Eat");
				}));
			} else if (gameObject.GetComponent<Collider2D> ().OverlapPoint (Player.Dropsy.transform.position)) {
				// The scare lasts until the current player's custom animation ends. Dropsy then
				// walks to 20 units below where the rat stood when this was queued.
				Director.Enqueue (
					ScriptEvent.Do (delegate {
						Player.Current.walker.Stop ();
						SoundPlayer.Play ("Audio/Sounds/Dropsy/scared-1");
						Player.Dropsy.manager.PlayCustom ("Scared");
						SoundPlayer.Play ("Audio/Sounds/Characters/scarybird");
						manager.PlayCustom ("Hiss");
					}).Until (Player.Current.manager.NotPlayingCustom),
					Player.Dropsy.walker.ScriptWalkTo (transform.position + new Vector3 (0f, -20f, 0f))
				);
			}
		}
	}

	public EventResponse HandleEvent(string type, string action)
	{
		if (type == "Arrive") 
		{
			if (action == "Rotten Snack Cake") {
				Flags.JunkyardDropsyHasRottenSnackCake = false;
				Inventory.Remove ("Rotten Snack Cake");
				Director.Enqueue(
					manager.ScriptedPlayCustom("Eat"),
					Dialogue2.ScriptPlay("Hungry",gameObject)
				);
			} else if (action == "Hug") {
				SoundPlayer.Play ("Audio/Sounds/Characters/scarybird");
				manager.PlayCustom ("Snap");
				Player.Dropsy.EnqueueScared ();
			} else {
				Director.Enqueue(
					SoundPlayer.ScriptPlay ("Audio/Sounds/Characters/scarybird"),
					manager.ScriptedPlayCustom("Hiss"),
					Dialogue2.ScriptPlay("Hungry",gameObject)
				);
			}
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}
}
