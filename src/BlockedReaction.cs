/*
 * Reacts to clicks on its object when the controlled character is the one set as BlockedPlayer. It
 * queues an optional walk and animation, then a turn to face down and a shrug. It reports the
 * click as Blocked, so FireEventOn passes it to no later handler.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BlockedReaction : MonoBehaviour, IHandleEvents {
    public Players BlockedPlayer;
    public Directions Facing = Directions.None;
    public Transform WalkTo;
    public string AnimationToPlay;
	
	void Awake() {
	
	}

	void Start()
	{
	
	}
	
	void Update()
	{
	
	}

    public EventResponse HandleEvent(string type, string action)
    {
        // FireEventOn also reaches disabled components through GetComponents, so a disabled one
        // opts out here.
        if (!this.enabled) {
            return EventResponse.Unhandled;
        }

        if (type == "Click" && Player.Current.PlayerType == this.BlockedPlayer) {
            if (WalkTo != null) {
                Director.Enqueue(Player.Current.walker.ScriptWalkTo(this.WalkTo.position, this.Facing));
            }

            if (!string.IsNullOrEmpty(this.AnimationToPlay)) {
                Director.Enqueue(Player.Current.manager.ScriptedPlayCustom(this.AnimationToPlay));
            }
            Director.Enqueue(
                Player.Current.walker.ScriptTurnTo(Directions.Down),
                .2,
                Player.Current.manager.ScriptedPlayCustom("Shrug")
            );
            return EventResponse.Blocked;
        }

        return EventResponse.Unhandled;
    }
}
