/*
 * Plays the ant's job-offer cutscene in the penthouse, and afterwards a short reminder that points
 * to the Megacircus. Two scene objects stand for the ant: "Ant" walks during the cutscene and "Ant
 * Sitting" is shown the rest of the time, and the shown code always swaps their sprites in pairs.
 * Update starts JobOffer when the player comes close while Flags.DropsyHasTakenJob is still false.
 * JobOffer sets that flag at once, so later approaches take the reminder path through Talk. All
 * cutscene steps go through Director queues, so they play out after the methods return.
 */
using System;
using UnityEngine;

public class BehaviourAntPenthouse : MonoBehaviour
{
    private void Awake()
    {
    }

    private void Start()
    {
        this.manager = base.GetComponentInChildren<AnimationManager>();
        this.walker = base.GetComponent<Walker>();
        this.ant = GameObject.Find("Ant").transform;
        this.antSit = GameObject.Find("Ant Sitting").transform;
        // Start's state is walking ant hidden and seated ant visible; the end of JobOffer restores
        // this same pairing.
        this.ant.GetComponentInChildren<SpriteRenderer>().enabled = false;
        this.antSit.GetComponentInChildren<SpriteRenderer>().enabled = true;
    }

    private void Update()
    {
        // Triggers when the player's x is below this object's x plus 100 and Director.BlockControl
        // is false. Example: with this object at x 0, a player at x 80 starts the offer and one at
        // x 120 does not.
        if (!Director.BlockControl && Player.Current.transform.position.x < base.transform.position.x + 100f && !Flags.DropsyHasTakenJob)
        {
            this.JobOffer();
            return;
        }
        // After the job is taken, the trigger zone shrinks to 50 units. The reminder plays only on
        // entering it, so a script that leaves the player inside does not queue it again.
        bool inZone = Player.Current.transform.position.x < base.transform.position.x + 50f;
        if (!Director.BlockControl && inZone && !this.wasInZone)
        {
            this.Talk();
        }
        // Stored every frame so the next frame can tell a fresh entry from a stay inside the zone.
        this.wasInZone = inZone;
    }

    private void Talk()
    {
        // A call made before the job is taken plays the full offer instead of the reminder.
        if (!Flags.DropsyHasTakenJob)
        {
            this.JobOffer();
            return;
        }
        // Player.Dropsy and Player.Current are both walked to the same spot beside the seated ant
        // before it speaks, and the map marker is queued last, after the dialogue.
        Director.Enqueue(new object[]
        {
            Player.Dropsy.walker.ScriptWalkTo(-85f, -57f, Directions.Left, null),
            Player.Current.walker.ScriptWalkTo(-85f, -57f, Directions.Left, null),
            Dialogue2.ScriptPlay("Go To Megacircus", GameObject.Find("Ant Sitting")),
            ScriptEvent.Do(delegate
            {
                WorldMap.EnqueueShowPoint("Megacircus Marker");
            })
        });
    }

    private void JobOffer()
    {
        // Held in a local so that the delegates below all refer to the Dropsy of this moment.
        Dropsy dropsy = Player.Dropsy;
        // Set before any queued step runs, so the next Update already fails the job check and the
        // offer cannot be queued twice.
        Flags.DropsyHasTakenJob = true;
        // The camera points at the seated ant now; later steps hand it to the walking ant and
        // finally back to Dropsy.
        CameraSystem.Follow(this.antSit.transform, false);
        Director.Enqueue(new object[]
        {
            Player.Dropsy.walker.ScriptWalkTo(-89f, -57f, Directions.Left, null),
            Player.Current.walker.ScriptWalkTo(-89f, -57f, Directions.Left, null),
            Dialogue2.ScriptPlay("Welcome", GameObject.Find("Ant Sitting")),
            1f,
            ScriptEvent.Do(delegate
            {
                // Dresses the walking ant in its suit animations and places it at (-180, -40)
                // facing right. It then hides the seated sprite and shows the walking one, so only
                // one ant is visible.
                this.ant.GetComponent<AnimationManager>().IdleAnimation = "Idle Suit";
                this.ant.GetComponent<AnimationManager>().WalkingAnimation = "Walk Suit";
                this.ant.GetComponent<AnimationManager>().TalkingAnimation = "Talk Suit";
                this.ant.GetComponent<Walker>().SetDirection(Directions.Right);
                this.ant.transform.position = new Vector3(-180f, -40f, 0f);
                this.ant.GetComponentInChildren<SpriteRenderer>().enabled = true;
                this.antSit.GetComponentInChildren<SpriteRenderer>().enabled = false;
                CameraSystem.Follow(this.ant.transform, false);
            }),
            this.ant.GetComponent<Walker>().ScriptWalkTo(-25f, -50f, Directions.None, null),
            ScriptEvent.Do(delegate
            {
                this.ant.GetComponent<Walker>().SetDirection(Directions.Left);
                dropsy.walker.SetDirection(Directions.Right);
            }),
            1f,
            this.ant.GetComponent<AnimationManager>().ScriptedPlayCustom("Ponder", null, -1, null),
            2f,
            Dialogue2.ScriptPlay("Need Help", base.gameObject),
            1f,
            this.ant.GetComponent<Walker>().ScriptWalkTo(-90f, -35f, Directions.None, null),
            ScriptEvent.Do(delegate
            {
                dropsy.walker.SetDirection(Directions.Up);
                this.ant.GetComponent<Walker>().SetDirection(Directions.Left);
                // The Vista animations stay active only through the "New Circus" line and are
                // reset to the suit set before "Work For Me".
                this.ant.GetComponent<AnimationManager>().TalkingAnimation = "Vista";
                this.ant.GetComponent<AnimationManager>().IdleAnimation = "Vista Idle";
            }),
            1f,
            Dialogue2.ScriptPlay("New Circus", base.gameObject),
            1f,
            dropsy.walker.ScriptWalkTo(-20f, -35f, Directions.UpLeft, null),
            ScriptEvent.Do(delegate
            {
                this.ant.GetComponent<AnimationManager>().TalkingAnimation = "Talk Suit";
                this.ant.GetComponent<AnimationManager>().IdleAnimation = "Idle Suit";
                this.ant.GetComponent<Walker>().SetDirection(Directions.Right);
            }),
            Dialogue2.ScriptPlay("Work For Me", base.gameObject),
            1f,
            ScriptEvent.Do(delegate
            {
                dropsy.walker.SetDirection(Directions.Left);
                Player.Dropsy.manager.PlayCustom("Worried");
                Dropsy.SoundSad();
            }),
            3f,
            Dialogue2.ScriptPlay("Pay For Dad", base.gameObject),
            1f,
            Dialogue2.ScriptPlay("Give Dad Medicine", base.gameObject),
            1f,
            Dialogue2.ScriptPlay("Kids Like Dropsy", base.gameObject),
            1f,
            ScriptEvent.Do(delegate
            {
                dropsy.walker.SetDirection(Directions.Left);
                Player.Dropsy.manager.PlayCustom("Dance");
                Dropsy.SoundDelighted();
            }),
            3f,
            Dialogue2.ScriptPlay("Make Deal", base.gameObject),
            1f,
            dropsy.walker.ScriptWalkTo(-60f, -40f, Directions.Left, null),
            ScriptEvent.Do(delegate
            {
                Player.Dropsy.manager.PlayCustom("Hug Success Side");
            }),
            0.5,
            this.ant.GetComponent<AnimationManager>().ScriptedPlayCustom("Hugged", null, -1, null),
            0.5,
            ScriptEvent.Do(delegate
            {
                // Recorded as its own step, after both hug animations have been queued.
                Flags.HuggedAnt = true;
            }),
            3f,
            Dialogue2.ScriptPlay("Happy", base.gameObject),
            1f,
            this.ant.GetComponent<Walker>().ScriptWalkTo(-175f, -50f, Directions.None, null),
            ScriptEvent.Do(delegate
            {
                // Reverse swap: the walking ant vanishes and the seated ant reappears, matching
                // what Start set up, so later dialogue on "Ant Sitting" has a visible speaker.
                this.ant.GetComponentInChildren<SpriteRenderer>().enabled = false;
                this.antSit.GetComponentInChildren<SpriteRenderer>().enabled = true;
            }),
            dropsy.walker.ScriptWalkTo(-89f, -55f, Directions.Left, null),
            Dialogue2.ScriptPlay("Go To Megacircus", GameObject.Find("Ant Sitting"))
        });
        // Called directly while JobOffer runs, not as a queued step, unlike the marker call inside
        // Talk.
        WorldMap.EnqueueShowPoint("Megacircus Marker");
        // A second queue entry. Once the cutscene steps above have been handed over, it returns
        // the camera to Dropsy and checks the employment achievement.
        Director.Enqueue(new object[]
        {
            ScriptEvent.Do(delegate
            {
                CameraSystem.Follow(dropsy.transform, false);
                Achievements.CheckGainfullyEmployed();
            })
        });
    }

    private void Hug()
    {
        // Same rule as Talk: before the job is taken a hug starts the full offer; afterwards only
        // the seated ant's line plays, with no walking.
        if (!Flags.DropsyHasTakenJob)
        {
            this.JobOffer();
            return;
        }
        Director.Enqueue(new object[]
        {
            Dialogue2.ScriptPlay("Go To Megacircus", GameObject.Find("Ant Sitting"))
        });
    }

    private AnimationManager manager;

    private Walker walker;

    private Transform ant;

    private Transform antSit;

    /// <summary>
    /// Zone state from the previous frame; Update compares it with the current state so the
    /// reminder fires on entry only.
    /// </summary>
    private bool wasInZone;
}
