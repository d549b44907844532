/*
 * Drives a junkyard helper who takes tomato, then garlic, then a bone or skeleton arm, cooks soup
 * for the king, and opens the gate once the soup is finished. Update picks the single banter line
 * from the ingredient flags and moves the walk-to point to whichever gate side is enabled.
 * HandleEvent sends arrival clicks and items to Talk, Hug or a Give method. Each Give method sets
 * its flags before calling Cook, so Cook's branches read the newest ingredient. Cook enqueues the
 * walk, cook, serve and return steps on the Director. When the soup is finished it also enqueues
 * OpenGate, which the Director waits on until it returns true.
 */
using System;
using UnityEngine;

public class BehaviourJunkServant : MonoBehaviour, IHandleEvents
{
	public Sprite TomatoSprite;
	public Sprite GarlicSprite;
	public Sprite BoneSprite;
	public Sprite ArmSprite;
	private Walker walker;
	private AnimationManager manager;
	private Transform gateSprite;
	private Dialogue2 needsTomato;
	private Dialogue2 needsGarlic;
	private Dialogue2 needsBone;
	private Dialogue2 happy;
	private DialogueRandomBanter banter;
	private ObstacleGate gate;
	/// <summary>
	/// Both gate positions are local positions for the gate sprite; Start snaps to one of them and
	/// OpenGate slides toward the open one.
	/// </summary>
	private Vector3 gateClosedPosition = new Vector3 (0f, 40f, 0f);
	private Vector3 gateOpenPosition = new Vector3 (-5f, 110f, 0f);
	/// <summary>
	/// Cook walks these spots in order: cook, king, cook, then stand.
	/// </summary>
	private Vector3 standSpot = new Vector3 (93f, -43f, 0f);
	private Vector3 cookSpot = new Vector3 (7f, 16f, 0f);
	private Vector3 kingSpot = new Vector3(-148f,-32f,0f);
	private GameObject junkking;
	private Transform walkpoint;

	private void Awake ()
	{
		walker = gameObject.GetComponent<Walker> ();
		manager = gameObject.GetComponent<AnimationManager> ();
		banter = gameObject.GetComponent<DialogueRandomBanter> ();
		needsTomato = Dialogue2.Find ("Needs Tomato", gameObject);
		needsGarlic = Dialogue2.Find ("Needs Garlic", gameObject);
		needsBone = Dialogue2.Find ("Needs Bone", gameObject);
		happy = Dialogue2.Find ("Happy", gameObject);
		junkking = GameObject.Find ("Junk King");
		walkpoint = transform.Find ("WalkToPoint");
	}

	private void Start ()
	{
		gate = FindObjectOfType<ObstacleGate>();
		gateSprite = GameObject.Find ("Gate Sprite").transform;
		// Seeds the nav agent's goal with the servant's starting spot, using x and y only.
		GetComponent<PolyNav.PolyNavAgent> ().primeGoal = new Vector2 (transform.position.x,transform.position.y);
		// Once Dad has left but the soup is not done, the gate flag is forced shut on each load,
		// so it stays closed until the soup is accepted.
		if (Flags.DadLeftJunkyard && !Flags.JunkSoupFinished) {
			Flags.JunkyardGateOpen = false;
		}

		// The sprite is snapped to match the flag here; only OpenGate animates it.
		gateSprite.localPosition = Flags.JunkyardGateOpen ? gateOpenPosition : gateClosedPosition;
	}

	private void Update ()
	{
		// While control is blocked, ForceDisable is left alone, so the true set by Cook holds
		// until Cook's closing step clears it. Otherwise the gate is disabled only while Mousy is
		// the current player.
		if (!Director.BlockControl) {
			gate.ForceDisable = (Player.Current == Player.Mousy);
		}

		// Banter is kept to exactly one option, reallocated when missing or sized otherwise, and
		// that slot is overwritten every frame.
		if (banter.options == null || banter.options.Length != 1)
		{
			banter.options = new Dialogue2[1];
		} 

		// Picks the first missing ingredient: no tomato gives needsTomato, then no garlic gives
		// needsGarlic. Holding either the bone or the skeleton arm gives happy.
		banter.options[0] = !Flags.JunkHelperHasTomato ? needsTomato : (!Flags.JunkHelperHasGarlic ? needsGarlic : (!Flags.JunkHelperHasBone&&!Flags.JunkHelperHasSkeleton ? needsBone : happy));

		// Side B uses point (-16, 24) and faces left on arrival; otherwise the point is (40, -16)
		// and it faces down.
		if (gate.SideB.enabled)
		{
			walkpoint.localPosition = new Vector3(-16f,24f,0f);
		} else
		{
			walkpoint.localPosition = new Vector3(40f,-16f,0f);
		}

		GetComponent<UseWalkToPoint>().arrivalFacing = gate.SideB.enabled ? Directions.Left : Directions.Down;
	}

	public EventResponse HandleEvent (string type, string action)
	{
		switch (type) {
		case "Arrive":
			switch (action) 
			{
			case "Click":
				Talk ();
				break;

			// The tomato is taken only after Dad has left and only once; otherwise the item is
			// reported Unhandled.
			case "Tomato":
				if (!Flags.JunkHelperHasTomato && Flags.DadLeftJunkyard) GiveTomato ();
				else return EventResponse.Unhandled;
				break;

			case "Garlic":
				if (Flags.JunkHelperHasTomato) GiveGarlic ();
				else return EventResponse.Unhandled;
				break;

			// Bone and arm both need garlic and an unfinished soup, and each sets
			// JunkSoupFinished, so only one of the two can ever be accepted.
			case "Animal Bone":
				if (Flags.JunkHelperHasGarlic&&!Flags.JunkSoupFinished) GiveBone();
				else return EventResponse.Unhandled;
				break;
			case "Skeleton Arm":
				if (Flags.JunkHelperHasGarlic&&!Flags.JunkSoupFinished) GiveSkeleton();
				else return EventResponse.Unhandled;
				break;

			case "Hug":
				Hug ();
				break;

			default:
				return EventResponse.Unhandled;
			}
			// Every accepted Arrive action returns Handled here; refused items and unknown actions
			// already returned Unhandled.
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
			Director.Enqueue (Dialogue2.ScriptPlay ("Troll",gameObject));
		}
	}

	private void Hug ()
	{
		// The hug is offered only after the soup is finished, and the step lasts until Dropsy's
		// custom animation ends.
		if (Flags.JunkSoupFinished)
		{
			Director.Enqueue (
				Dialogue2.ScriptPlay ("Like Dropsy",gameObject),
				ScriptEvent.Do (delegate
					{
						manager.PlayCustom ("Hug");
						Player.Dropsy.manager.PlayCustom ("Hug Servant");
						Flags.HuggedJunkHelper = true;
					}).Until (Player.Dropsy.manager.NotPlayingCustom)
			);
		} else
		{
			Director.Enqueue (Dialogue2.ScriptPlay ("Troll",gameObject));
		}
	}

	private void GiveTomato ()
	{
		Flags.JunkHelperHasTomato = true;
		Inventory.Remove ("Tomato");
		Director.Enqueue (
			ScriptEvent.Do (Player.Dropsy.GiveItem, "Tomato").Until (Player.Dropsy.manager.NotPlayingCustom),
			0.1f,
			Dialogue2.ScriptPlay ("Tomato?",gameObject)
		);
		// JunkSoupFinished is still false here, so Cook plays Awful Soup, then Soup Rejected, and
		// leaves the gate shut.
		Cook ();
	}

	private void GiveGarlic ()
	{
		Flags.JunkHelperHasGarlic = true;
		Inventory.Remove ("Garlic");
		Director.Enqueue (
			ScriptEvent.Do (Player.Dropsy.GiveItem, "Garlic").Until (Player.Dropsy.manager.NotPlayingCustom),
			0.1f,
			Dialogue2.ScriptPlay ("Garlic?",gameObject)
		);
		Cook ();
	}

	private void GiveBone ()
	{
		Flags.JunkHelperHasBone = true;
		// Finishing the soup here makes Cook play Good Soup and Soup Accepted, then open the gate.
		Flags.JunkSoupFinished = true;
		Inventory.Remove ("Animal Bone");
		Director.Enqueue (
			ScriptEvent.Do (Player.Dropsy.GiveItem, "Animal Bone").Until (Player.Dropsy.manager.NotPlayingCustom),
			0.1f,
			Dialogue2.ScriptPlay ("Bone?",gameObject)
		);
		Cook ();
	}

	private void GiveSkeleton ()
	{
		// The arm path matches the bone path but adds an achievement check after the dialogue, and
		// the skeleton flag makes Cook choose Delicious Soup.
		Flags.JunkHelperHasSkeleton = true;
		Flags.JunkSoupFinished = true;
		Inventory.Remove ("Skeleton Arm");
		Director.Enqueue (
			ScriptEvent.Do (Player.Dropsy.GiveItem, "Skeleton Arm").Until (Player.Dropsy.manager.NotPlayingCustom),
			0.1f,
			Dialogue2.ScriptPlay ("Bone?",gameObject),
			ScriptEvent.Do (delegate {
				Achievements.CheckSecretIngredient ();
			})
		);
		Cook ();
	}

	private void Cook ()
	{
		// The gate stays disabled through the whole sequence and is released only by the step
		// after the return walk.
		gate.ForceDisable = true;
		CameraSystem.Follow (transform, false);
		// Everything is enqueued at once and runs in order. Flag reads in Cook pick the soup line,
		// accepted or rejected, and the gate step at enqueue time, right after the Give method set
		// them.
		Director.Enqueue (
			0.5,
			ScriptEvent.Do (delegate {
				manager.WalkingAnimation = "Walk Up";
			}),
			walker.ScriptWalkTo (cookSpot, Directions.Left),
			manager.ScriptedPlayCustom ("Cook").Until(manager.NotPlayingCustom),
			ScriptEvent.Do (delegate {
				manager.WalkingAnimation = "Walk Down Soup";
			}),
			walker.ScriptWalkTo (kingSpot, Directions.None)
		);

		// Branches run from best ingredient down. Skeleton gives Delicious Soup and bone gives
		// Good Soup; only these two set JunkKingHappy, after the 2.8 wait. Garlic or tomato alone
		// gives Awful Soup.
		if (Flags.JunkHelperHasSkeleton)
		{
			Director.Enqueue (
				junkking.GetComponent<AnimationManager>().ScriptedPlayCustom("Drink Soup"),
				2.8,
				ScriptEvent.Do(()=>{Flags.JunkKingHappy = true;}),
				(Dialogue2.ScriptPlay ("Delicious Soup!",junkking)),
				0.5
			);
		} else if (Flags.JunkHelperHasBone)
		{
			Director.Enqueue (
				junkking.GetComponent<AnimationManager>().ScriptedPlayCustom("Drink Soup"),
				2.8,
				ScriptEvent.Do(()=>{Flags.JunkKingHappy = true;}),
				(Dialogue2.ScriptPlay ("Good Soup",junkking)),
				0.5
			);
		} else if (Flags.JunkHelperHasGarlic)
		{
			Director.Enqueue (
				junkking.GetComponent<AnimationManager>().ScriptedPlayCustom("Drink Soup"),
				2.8,
				(Dialogue2.ScriptPlay ("Awful Soup",junkking)),
				0.5
			);
		} else if (Flags.JunkHelperHasTomato)
		{
			Director.Enqueue (
				junkking.GetComponent<AnimationManager>().ScriptedPlayCustom("Drink Soup"),
				2.8,
				(Dialogue2.ScriptPlay ("Awful Soup",junkking)),
				0.5
			);
		}


		Director.Enqueue (
			ScriptEvent.Do (delegate {
				manager.WalkingAnimation = "Walk Up";
			}),
			walker.ScriptWalkTo (cookSpot, Directions.None),
			ScriptEvent.Do (delegate
				{
					manager.WalkingAnimation = "Walk Down";
				}),
			walker.ScriptWalkTo (standSpot, Directions.None),
			(Dialogue2.ScriptPlay (Flags.JunkSoupFinished ? "Soup Accepted" : "Soup Rejected",gameObject)),
			ScriptEvent.Do (delegate
				{
					gate.ForceDisable = false;
					CameraSystem.Follow (Player.Dropsy.transform, false);
				})
		);

		// Only a finished soup plays the door sound, waits for the gate to slide open, and ends in
		// the hug.
		if (Flags.JunkSoupFinished)
		{
			Director.Enqueue (
				SoundPlayer.ScriptPlay ("Audio/Sounds/new sounds/mine and tram sounds/mine-dooropen"),
				ScriptEvent.WaitFor (OpenGate),
				ScriptEvent.Do (delegate {
					manager.PlayCustom ("Hug");
					Player.Dropsy.manager.PlayCustom ("Hug Servant");
					Flags.HuggedJunkHelper = true;
					Achievements.CheckRamsayTheClown();
				})
			);
		}
	}

	private bool OpenGate()
	{
		// Moves 20 units per second; from (0, 40) to (-5, 110) the distance is about 70.2, so the
		// slide takes about 3.5 seconds.
		gateSprite.localPosition = Vector3.MoveTowards (gateSprite.localPosition, gateOpenPosition, 20f * Time.deltaTime);
		// Within 1 unit it snaps exactly, records the gate as open and returns true to end the
		// wait.
		if (Vector3.Distance (gateSprite.localPosition, gateOpenPosition) < 1f) {
			gateSprite.localPosition = gateOpenPosition;
			Flags.JunkyardGateOpen = true;
			return true;
		}

		return false;
	}
}
