/*
 * Guards the path with a hungry bird until it gets snack cakes. Update makes it scream and push
 * the player back when they come within 30 units of its left side; a hug or any other item also
 * gets a scream. Snack cakes set MutantBirdHasSnackCakes, fly the bird to x 500 and hide it, and
 * Start destroys it on later loads.
 */
using System;
using UnityEngine;

public class BehaviourMutantBirdBigTop : MonoBehaviour, IHandleEvents
{
	private AnimationController animController;
	
	public Sprite GiveCake;

	void Start ()
	{
		animController = GetComponentInChildren<AnimationController>();
		if (Flags.MutantBirdHasSnackCakes)
		{
			Destroy(gameObject);
		}
	}
	
	public EventResponse HandleEvent (string type, string action)
    {
        if (type == "Arrive")
        {
            if (action == "Hug")
            {
                ScreamAboutHug();
            }
            else if (action == "Snack Cakes")
            {
                TakesTheCake();
            }
			else
			{
        		Scream(false);
			}
            return EventResponse.Handled;
        }

        return EventResponse.Unhandled;
	}
	
	void Update ()
	{
		if (!Director.BlockControl && !Flags.MutantBirdHasSnackCakes)
		{
			// Triggers when the player's x passes bird x − 30; Scream(true) then walks them back
			// to bird x − 80 at their current height.
			if (Player.Current.transform.position.x > transform.position.x - 30)
			{
        		Scream(true);
			}
		}
	}
	
	void Scream (bool tooClose)
	{
        animController.PlayAsInterrupt("Scream");
		SoundPlayer.Play("Audio/Sounds/Characters/scarybird");
		Player.Current.walker.Stop();

		Director.Enqueue(Player.Current.walker.ScriptTurnTo(Directions.Right));

		Player.Current.EnqueueScared();

		Director.Enqueue(
			Dialogue2.ScriptPlay("Hungry", gameObject),
			tooClose ? 
				Player.Current.walker.ScriptWalkTo(transform.position.x - 80, Player.Current.transform.position.y, Directions.Right) :
				null
		);
	}
	
	void ScreamAboutHug ()
	{
        animController.PlayAsInterrupt("Scream Long");
		SoundPlayer.Play("Audio/Sounds/Characters/scarybird");
		Player.Current.walker.Stop();

		Director.Enqueue(Player.Current.walker.ScriptTurnTo(Directions.Right));

		Player.Current.EnqueueScared();
	}
	
	void TakesTheCake ()
	{
        Player player = Player.Current;
	    Director.Enqueue(
			Player.Dropsy.walker.ScriptTurnTo(Directions.Right),
            ScriptEvent.Do(Player.Dropsy.GiveItem, "Snack Cakes")
				.Until(player.manager.NotPlayingCustom),
            ScriptEvent.Do(() =>
            {
				SoundPlayer.Play("Audio/Sounds/Characters/scarybird-talk");
				SoundPlayer.Play("Audio/Sounds/World SFX/bird-wingsflapping");
				animController.Play("Fly Cakes");
			}),
			0.8f,
			ScriptEvent.Do(() =>
				{
					SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzlesolve");
					Inventory.Remove("Snack Cakes");
					Flags.MutantBirdHasSnackCakes = true;
					GetComponent<Clickable>().Disabled = true;
				}),
			ScriptEvent.WaitFor(FlyAway),
			0.1,
			ScriptEvent.Do(() =>
				{
					Player.Dropsy.manager.PlayCustom("Dance");
					Dropsy.SoundDelighted();
				}),
			2.0,
			ScriptEvent.Do(() => gameObject.SetActive(false))
	    );
	}
	
	/// <summary>
	/// Moves right at 64 units per second and clamps at 500. The step that crosses 500 overshoots,
	/// so true comes a frame later: from x 495 with a 0.1 s frame it goes to 501.4, then clamps to
	/// 500.
	/// </summary>
	private bool FlyAway ()
	{
		Vector3 pos = transform.position;
		pos.x = pos.x < 500 ? pos.x + Time.deltaTime * 64 : 500; 
		transform.position = pos;
		return pos.x == 500;
	}
}
