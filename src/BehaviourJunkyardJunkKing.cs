/*
 * Runs the Junk King: while JunkKingIsYelling it shouts a random Yell line on a timer, and its
 * idle and talking animations switch to happy ones once JunkKingHappy is set. Before the soup is
 * finished, clicks and hugs both replay Yell1; afterwards it talks kindly and accepts a hug.
 */
using UnityEngine;

public class BehaviourJunkyardJunkKing : MonoBehaviour, IHandleEvents
{
	private Walker walker;
	private AnimationManager manager;
	private Transform hugpoint;
	private float timer = 100f;

	void Awake ()
	{
		walker = gameObject.GetComponent<Walker> ();
		manager = gameObject.GetComponent<AnimationManager> ();
		hugpoint = GameObject.Find ("JunkKingHugPoint").transform;
	}

	void Update ()
	{
		// The timer drops 50 per second, so from 100 the first yell comes after 2 seconds and then
		// every 3.6 seconds. Integer Random.Range excludes 4, giving Yell1 to Yell3.
		timer -= 50f*Time.deltaTime;
		if (timer < 0 && Flags.JunkKingIsYelling)
		{
			timer = 180f;
			Dialogue2.Play ("Yell"+Random.Range(1,4).ToString(),gameObject);
		}
		manager.IdleAnimation = Flags.JunkKingHappy ? "Idle Happy" : "Idle"; 
		manager.TalkingAnimation = Flags.JunkKingHappy ? "Talk Happy" : "Yell"; 
	}

	public EventResponse HandleEvent(string type, string action)
	{
		switch (type) 
		{
		case "Arrive":
			switch (action) 
			{
			case "Click":
				Talk ();
				break;

			case "Hug":
				Hug ();
				break;

			default:
				return EventResponse.Unhandled;
			}
			return EventResponse.Handled;

		default:
			return EventResponse.Unhandled;
		}
	}

	private void Talk ()
	{
		if (Flags.JunkSoupFinished)
		{
			Director.Enqueue (Dialogue2.ScriptPlay ("Like Dropsy",gameObject));
		} else
		{
			Director.Enqueue (Dialogue2.ScriptPlay ("Yell1",gameObject));
		}
	}

	private void Hug ()
	{
		if (Flags.JunkSoupFinished)
		{
			// Dropsy walks to the hug point facing up-left, and both hug animations start on
			// arrival.
			Director.Enqueue (
				Player.Dropsy.walker.ScriptWalkTo (hugpoint.position.x, hugpoint.position.y, Directions.UpLeft, () => {
					Player.Dropsy.manager.PlayCustom ("Hug Success Side");
					manager.PlayCustom ("Hug");
					Flags.HuggedJunkKing = true;
				})
			);
		} else
		{
			Director.Enqueue (Dialogue2.ScriptPlay ("Yell1",gameObject));
		}
	}
}
