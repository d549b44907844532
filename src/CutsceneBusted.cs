/*
 * Runs the door-banging beat and the arrest scene that follows it. While BangingAtDoor is set,
 * Update knocks on a timer and plays the door's Bang animation every frame. Once Dropsy passes x =
 * 700, it calls Busted, which clears the flag, jumps the clock to dawn and queues a long Director
 * sequence. In that sequence the cop bursts in and tackles Dropsy, Ant talks, a chest closeup
 * plays, the guards leave and Ant's invitation flags are set. The blocker and overlay objects swap
 * visibility with Director.BlockControl every frame.
 */
using UnityEngine;

public class CutsceneBusted : MonoBehaviour
{
    GameObject ant;
    Transform cop, robot, robotchest;
	AnimationController doorController;
	public AudioClip doorknock;
	float knockTimer; 
    GameObject doorBlocker, doorOverlay;

	/// <summary>
	/// Objects are looked up by name once, here. GameObject.Find skips inactive objects, so caching
	/// the blocker and overlay before Update deactivates either one keeps both reachable.
	/// </summary>
	void Awake()
	{
		doorController = GameObject.Find("Door to Main Ring").GetComponent<AnimationController>();
        doorBlocker = GameObject.Find("Door Blocker");
        doorOverlay = GameObject.Find("Door Overlay");
        ant = GameObject.Find("Ant");
        cop = GameObject.Find("Cop").transform;
        robot = GameObject.Find("Robot Guard").transform;
        robotchest = GameObject.Find("Robot Chest").transform;
	}
	
	void Start()
	{
	}

	void Update()
    {
        // The blocker is on only while the player has control and the overlay only during scripted
        // control, so exactly one of them is active each frame.
        doorBlocker.SetActive(!Director.BlockControl);
        doorOverlay.SetActive(Director.BlockControl);

		if (Flags.BangingAtDoor)
		{
			// knockTimer starts at 0, so the first knock sounds on the first banging frame and
			// then again about every 3 seconds as deltaTime is subtracted.
			if (knockTimer <= 0)
			{
				knockTimer = 3f;
				SoundPlayer.PlayClip(doorknock);
			}
			knockTimer -= Time.deltaTime;
            doorController.Play("Bang");

			// Busted clears BangingAtDoor, so this branch, and Busted with it, runs at most once
			// each time the flag is set.
			if (Player.Dropsy.transform.position.x > 700)
            {
                Busted();
            }
        }
    }

	void Busted()
	{
		Flags.SkyscraperDoorsUnlocked = false;
        Flags.BangingAtDoor = false;
        Clock.SkipForwardTo(TimeOfDay.Dawn);

        Dropsy dropsy = Player.Dropsy;
        AnimationManager copManager = cop.GetComponent<AnimationManager>();
        Walker copWalker = cop.GetComponent<Walker>(), robotWalker = robot.GetComponent<Walker>();
        SpriteRenderer copRenderer = cop.GetComponentInChildren<SpriteRenderer>();
        GameObject robochest = GameObject.Find("Robot Chest");
        AnimationController chestController = robochest.GetComponent<AnimationController>();

        AnimationManager antManager = ant.GetComponent<AnimationManager>();
        Walker antWalker = ant.GetComponent<Walker>();
        // Ant's suit animations are swapped in before the queue starts, so they apply for the
        // whole sequence.
        antManager.IdleAnimation = "Idle Suit";
        antManager.WalkingAnimation = "Walk Suit";
        antManager.TalkingAnimation = "Talk Suit";

        Director.Enqueue(
            dropsy.walker.ScriptWalkTo(710f, 15f, Directions.None),
            ScriptEvent.Do (() => {
                doorController.Play("Open");
                // The cop starts at x = 777 facing left, and his idle and walk animations become
                // Bust In and Sprint for the charge.
                cop.transform.position = new Vector3(777f, 26f, 0);
                copWalker.SetDirection(Directions.Left);
                copManager.IdleAnimation = "Bust In";
                copManager.WalkingAnimation = "Sprint";
                SoundPlayer.Play("Audio/Sounds/Characters/People Speech/man-yell-loop");
                dropsy.walker.Stop ();
                dropsy.manager.StopCustom ();
                dropsy.manager.FaceRight ();
                
                SoundPlayer.Play("Audio/Sounds/Dropsy/scared-1");
                Player.Dropsy.manager.PlayCustom("Scared");
                // Eughh and Mousy stop following and move to fixed spots at x = 600 and x = 580
                // for the rest of the scene.
                Player.Eughh.shouldFollow = false;
                Player.Eughh.walker.WalkTo (600, 5, Directions.Right);
                Player.Mousy.shouldFollow = false;
                Player.Mousy.walker.WalkTo (580, 0, Directions.Right);
            }),
            1f,
            copWalker.ScriptWalkTo(710, 15, Directions.None, () => {
                // When the cop reaches Dropsy, his sprite is hidden and Dropsy is moved to x = 670
                // playing Tackled, so the tackle is shown through Dropsy's animation alone.
                copRenderer.enabled = false;
                dropsy.transform.position = new Vector3(670, 15f, 0);
                dropsy.walker.Stop ();
                dropsy.controller.FaceLeft();
                dropsy.manager.PlayCustom("Tackled");
            }),
            3f,
            ScriptEvent.Do (() => {
                antWalker.WalkTo(730, 20, Directions.None);
                robotWalker.WalkTo(770, 10, Directions.DownLeft);
            }),
            5f,
            ScriptEvent.Do(() => {
                SoundPlayer.Play("Audio/Sounds/Characters/People Speech/ant-3");
                CameraSystem.Follow(ant.transform);
            }),
			Dialogue2.ScriptPlay ("Caught Dropsy", ant),
			1f,
			ScriptEvent.Do(() => {
				SoundPlayer.Play ("Audio/Sounds/Characters/People Speech/ant-4");
			}),
            Dialogue2.ScriptPlay("Cake", ant),
            ScriptEvent.Do(() => {
                // The chest closeup stays open until the chest's Idle animation reports finished,
                // and then the Finally action closes the window.
                chestController.Play("Idle");
                CloseupWindow.Show(robochest.transform);
            })
            .Until(chestController.HasFinished)
            .Finally(CloseupWindow.Close),
            3f,
            antManager.ScriptedPlayCustom("Ponder"),
            antWalker.ScriptWalkTo(490f, 20f, Directions.None),
            antManager.ScriptedPlayCustom("Ponder"),
            2f,
            ScriptEvent.Do(() => {
                SoundPlayer.Play("Audio/Sounds/Characters/People Speech/ant-1");
                ant.GetComponent<Walker>().SetDirection(Directions.Right);
            }),
            Dialogue2.ScriptPlay("Dad Sick", ant),
            1f,
            ant.GetComponent<AnimationManager>().ScriptedPlayCustom("Ponder"),
            2f,
            ScriptEvent.Do(() => {
                SoundPlayer.Play("Audio/Sounds/Characters/People Speech/ant-2");
            }),
            Dialogue2.ScriptPlay("Idea", ant),
            1f,
            ant.GetComponent<Walker>().ScriptWalkTo(730f, 20f, Directions.None),
            0.1f,
            ScriptEvent.Do(() => {
                SoundPlayer.Play("Audio/Sounds/Characters/People Speech/ant-2");
            }),
            Dialogue2.ScriptPlay("Send Away Goons", ant),
            2f,
            ScriptEvent.Do(() => {
                dropsy.walker.SetDirection(Directions.Right);
                dropsy.controller.FaceRight();
                dropsy.manager.PlayCustom("Stunned");
                // Restores the cop sprite hidden during the tackle and sends the cop and the robot
                // off to x = 900, with the cop back on his normal walk animation.
                copRenderer.enabled = true;
                copManager.WalkingAnimation = "Walk";
                copWalker.WalkTo(900, 10, Directions.None);
                robotWalker.WalkTo(900, 10, Directions.None);
                antWalker.SetDirection(Directions.Left);
                SoundPlayer.Play("Audio/Sounds/Characters/People Speech/ant-1");
            }),
            1f,
            Dialogue2.ScriptPlay("Come To Skyscraper", ant),
            1f,
            ScriptEvent.Do(() => {
                WorldMap.EnqueueShowPoint("Snack Cake Co Marker");
            }),
            1f,
            ScriptEvent.Do(() => { 
                SoundPlayer.Play("Audio/Sounds/Characters/People Speech/ant-2");
            }),
            Dialogue2.ScriptPlay("Talk To Receptionist", ant),
            1f,
            antWalker.ScriptWalkTo(900, 1, Directions.None),
            ScriptEvent.Do(() => {
                // Ends the scene: the camera returns to Dropsy, the four Ant flags are set
                // together, and Eughh and Mousy, parked at the start, follow again.
                dropsy.manager.StopCustom();
                CameraSystem.Follow(dropsy.transform);
                Flags.AntInvitedDropsy = true;
                Flags.AntSeenAtObelisks = true;
                Flags.AntWalkedToObelisks = true;
                Flags.AntWalkedToPlains = true;
                Player.Eughh.shouldFollow = true;
                Player.Mousy.shouldFollow = true;
            })
        );
	}
}
