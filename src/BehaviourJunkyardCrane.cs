/*
 * Runs the crane puzzle: the flags CraneControlsLeft and CraneControlsDown steer a crane that
 * slides between x -110 and 110 and lowers to grab or drop junk. Each Update shows only the switch
 * for the opposite direction, moves the crane, then starts a grab or drop once it is still. A trip
 * past x 64 either way arms canKnockTub. Coming from the right with junk, the hit at 48 only makes
 * the tub teeter and turns the crane back. Coming from the left, the stop at 24 makes it fall, and
 * the fall frees Mousy through MousyReturns.
 */
using UnityEngine;

public class BehaviourJunkyardCrane : MonoBehaviour {
	AnimationController controller;
	AnimationController tub;

	private bool moving = false;
	private bool descending = false;
	private bool tubKnocked = false;
	private GameObject controls;
	private GameObject switchLeft;
	private GameObject switchRight;
	private GameObject switchDown;
	private GameObject switchUp;
	private GameObject controlsContainer;
	private const float movespeed = 80f;
	private bool canKnockTub = false;

	void Awake ()
	{
		//Setup
		if (!Flags.CraneFirstTime) {
			// First visit only: the crane starts holding junk with the down switch set.
			Flags.CraneFirstTime = true;
			Flags.CraneIsCarryingJunk = true;
			Flags.CraneControlsDown = true;
		}
		controller = gameObject.GetComponentInChildren<AnimationController>();
		tub = GameObject.Find("Tub").GetComponent<AnimationController>();
		controls = GameObject.Find ("Control Overlay");
		switchLeft = controls.transform.Find ("Left").gameObject;
		switchRight = controls.transform.Find ("Right").gameObject;
		switchDown = controls.transform.Find ("Down").gameObject;
		switchUp = controls.transform.Find ("Up").gameObject;
		controlsContainer = GameObject.Find ("Control Container");
		controlsContainer.SetActive(false);
		// The crane sits at whichever end the left switch last chose.
		transform.position = new Vector3 (Flags.CraneControlsLeft ? -110 : 110, transform.position.y, transform.position.z);
	}

	void Start()
	{
		if (Flags.CraneControlsLeft) transform.position = new Vector3 (-110, transform.position.y, transform.position.z);
		if (Flags.CraneIsCarryingJunk)
		{
			// Skipping to the last Grab frame shows the junk already held without replaying the
			// lift.
			controller.Play ("Grab");
			controller.SkipToLastFrame();
		}

		if (Flags.CraneTubHasFallen)
		{
			tub.Play("Fallen");
			// Uses the same z of -0.03 that the tub is given during the fall.
			tub.transform.position = new Vector3(tub.transform.position.x,tub.transform.position.y,-0.03f);
		}
	}

	void Update ()
	{
		switchLeft.SetActive (!Flags.CraneControlsLeft);
		switchRight.SetActive (Flags.CraneControlsLeft);
		switchDown.SetActive (!Flags.CraneControlsDown);
		switchUp.SetActive (Flags.CraneControlsDown);
		DoMoving ();
		DoGrabbing ();
		// The camera follows the control overlay while it is shown, else the current player.
		if (controls.activeInHierarchy)
		{
			CameraSystem.Follow (controls.transform);
		} else
		{
			CameraSystem.Follow (Player.Current.transform);
		}

		// Once the tub has fallen, every frame keeps it fallen, hides the rat if it is active,
		// disables both plates and enables the tub blocker.
		if (Flags.CraneTubHasFallen)
		{
			tub.Play("Fallen");
			GameObject mutantRat = GameObject.Find ("Mutant Rat");
			if (mutantRat != null) mutantRat.SetActive (false);
			GameObject.Find ("Plate Left").GetComponent<Clickable> ().Disabled = true;
			GameObject.Find ("Plate Right").GetComponent<Clickable> ().Disabled = true;
			GameObject.Find ("Tub Blocker").GetComponent<PolyNav.PolyNavObstacle> ().enabled = true;
		}
	}

	private void DoMoving ()
	{
		if (!descending)
		{
			// Arming happens only while not descending, and only until the tub has fallen.
			if ((transform.position.x > 64||transform.position.x < -64))
			{
				if (!Flags.CraneTubHasFallen) canKnockTub = true;
			}

			// Held against the tub at x 48 with junk, the crane stays put, so the bump sounds once.
			if (transform.position.x > -110 && Flags.CraneControlsLeft && !(transform.position.x == 48 && Flags.CraneIsCarryingJunk && !Flags.CraneTubHasFallen))
			{
				moving = true;
				transform.position = new Vector3 (transform.position.x-Time.deltaTime*movespeed, transform.position.y, transform.position.z);
				// Moving left with junk, any step that lands in (24, 48] counts as contact, so the
				// crane snaps back to 48.
				if (transform.position.x <= 48 && transform.position.x > 24 && Flags.CraneIsCarryingJunk && !Flags.CraneTubHasFallen)
				{
					Director.Enqueue (SoundPlayer.ScriptPlay ("Audio/Sounds/new sounds/junkyard sounds/junkyard-tub-hit-bump-knock"));
					transform.position = new Vector3(48,transform.position.y,transform.position.z);
					if (canKnockTub&&!Flags.CraneTubHasFallen)
					{
						tub.Play ("Teeter");
						canKnockTub = false;
						Flags.CraneControlsLeft = false;
						controller.Play ("Stop Right Junk");
					}
				}

				// Past -110 the crane plays the matching stop animation, and the position check
				// above then keeps it still.
				if (transform.position.x < -110)
				{
					if (!Flags.CraneIsCarryingJunk) {
						controller.Play ("Stop Left");
					} else {
						controller.Play ("Stop Left Junk");
					}
					moving = false;
				}
			} else if (transform.position.x < 110 && !Flags.CraneControlsLeft)
			{
				moving = true;
				transform.position = new Vector3 (transform.position.x+Time.deltaTime*movespeed, transform.position.y, transform.position.z);
				// Moving right with junk, a step that lands in (24, 40) snaps the crane back to
				// 24.
				if (transform.position.x > 24 && transform.position.x < 40 && Flags.CraneIsCarryingJunk && !Flags.CraneTubHasFallen)
				{
					transform.position = new Vector3(24,transform.position.y,transform.position.z);
					if (canKnockTub&&!Flags.CraneTubHasFallen)
					{
						tubKnocked = true;
						Director.Enqueue (SoundPlayer.ScriptPlay ("Audio/Sounds/new sounds/junkyard sounds/junkyard-tub-fall"));
						controller.Play ("Stop Right Junk");
						// The Fall animation carries the delegates that play the impact, close the
						// controls, set the fallen flag, start MousyReturns and move the tub to z
						// -0.03.
						tub.Play ("Fall",delegate()
							{
								SoundPlayer.Play("Audio/Sounds/new sounds/junkyard sounds/junkyard-tub-impact");
								Player.Dropsy.walker.TurnTo(Directions.Right);
								controlsContainer.SetActive(false);
								Flags.CraneTubHasFallen = true;
								MousyReturns();
							},2,delegate() {tub.transform.position = new Vector3(tub.transform.position.x,tub.transform.position.y,-0.03f);});
						canKnockTub = false;
						// After the fall, the crane is sent back to the left.
						Flags.CraneControlsLeft = true;
					}
				}

				if (transform.position.x > 110)
				{
					if (!Flags.CraneIsCarryingJunk)
					{
						controller.Play("Stop Right");
					} else {
						controller.Play ("Stop Right Junk");
					}
					moving = false;
				}
			}
		}
	}

	private void DoGrabbing ()
	{
		// Grab and drop start only when the crane is still. descending blocks both movement and a
		// second start until the animation's delegate flips the carrying flag.
		if (!moving && !descending)
		{
			if (Flags.CraneControlsDown && !Flags.CraneIsCarryingJunk)
			{
				descending = true;
				controller.Play("Grab", delegate()
					{
						Flags.CraneIsCarryingJunk = true;
						descending = false;
					},
					8,
					delegate {
						SoundPlayer.Play ("Audio/Sounds/new sounds/junkyard sounds/machine-verticalmove");
					}
				);
			} else if (!Flags.CraneControlsDown && Flags.CraneIsCarryingJunk)
			{
				descending = true;
				controller.Play("Drop", delegate()
					{
						Flags.CraneIsCarryingJunk = false;
						descending = false;
					},
					8,
					delegate {
						SoundPlayer.Play ("Audio/Sounds/new sounds/junkyard sounds/machine-verticalmove");
					});
			}
		}
	}

	private void MousyReturns()
	{
		PolyNav.PolyNavObstacle junkBlocker = GameObject.Find ("Junk Blocker").GetComponent<PolyNav.PolyNavObstacle> ();
		Collider2D pipeCollider = GameObject.Find ("Pipe Collider").GetComponent<Collider2D> ();
		junkBlocker.enabled = false;
		// The junk blocker is off during Mousy's walk to Dropsy. Each frame of that walk hides
		// Mousy while its position lies inside the pipe collider.
		Director.Enqueue (
			2f,
			ScriptEvent.Do(delegate {Player.Mousy.GetComponent<AnimationManager>().StopCustom();}),
			0.5f,
			Player.Mousy.walker.ScriptWalkTo(Player.Dropsy.transform.position,Directions.Right).ThenRepeat(delegate{Player.Mousy.spriteRenderer.enabled = !pipeCollider.OverlapPoint(new Vector2(Player.Mousy.transform.position.x,Player.Mousy.transform.position.y));}).Until(Player.Mousy.walker.IsStopped),
			ScriptEvent.Do(delegate {
				// On arrival the blocker returns and Mousy joins as a follower. The step lasts
				// until Dropsy's hug ends, then the achievement check runs.
				junkBlocker.enabled = true;
				Flags.MousyRescued = true;
				Mousy.IsAvailable = true;
				Player.Mousy.Enabled = true;
				Player.Mousy.shouldFollow = true;
				Player.Dropsy.manager.PlayCustom("Hug Mousy");
			}).Until (Player.Dropsy.manager.NotPlayingCustom).Finally(delegate{Achievements.CheckFurryFriend();})
		);
	}
}
