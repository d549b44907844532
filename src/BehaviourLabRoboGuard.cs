/*
 * Drives a lab guard robot that patrols, aims at the current player and fires laser bolts, or
 * serves martinis while Flags.LabRobotsMartiniMode is set. Update first reconciles that flag with
 * isMartini: it stops the robot and plays a transition animation whose completion callback swaps
 * the idle, walk and talk animations. Only when flag and mode agree does it patrol and run the
 * fire cooldown. TryShoot places a reticule on the player and turns the robot, and Fire plays the
 * shot and spawns a BehaviourLabLazerblast aimed at the reticule. The static mainMartini picks one
 * guard to play the transition sounds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BehaviourLabRoboGuard : MonoBehaviour
{
    private void Awake()
    {
        // Each Awake overwrites the static, so the last guard to wake runs MartiniSoundHooks; with
        // several guards the transition sounds play once rather than once per robot.
        BehaviourLabRoboGuard.mainMartini = this;
        this.controller = base.gameObject.GetComponentInChildren<AnimationController>();
        this.manager = base.gameObject.GetComponent<AnimationManager>();
        this.walker = base.gameObject.GetComponent<Walker>();
        // A guard that starts in martini mode gets its animations set directly, with no
        // transition.
        if (Flags.LabRobotsMartiniMode)
        {
            this.isMartini = true;
            this.manager.IdleAnimation = "Jolt Martini";
            this.manager.WalkingAnimation = "Idle Martini";
            this.manager.TalkingAnimation = "Idle Martini";
        }
    }

    private void Start()
    {
        this.safeAreas = GameObject.Find("Safe Areas").GetComponents<PolygonCollider2D>();
    }

    private void Update()
    {
        // isMartini changes only in the completion callback, so patrol and shooting stay off until
        // the transition animation ends.
        if (this.isMartini && !Flags.LabRobotsMartiniMode)
        {
            this.walker.Stop();
            this.manager.PlayCustom("Start Gun", delegate
            {
                this.isMartini = false;
                this.manager.IdleAnimation = "Jolt";
                this.manager.WalkingAnimation = "Idle";
                this.manager.TalkingAnimation = "Idle";
            }, -1, null);
        }
        else if (!this.isMartini && Flags.LabRobotsMartiniMode)
        {
            this.walker.Stop();
            this.manager.PlayCustom("Start Martini", delegate
            {
                this.isMartini = true;
                this.manager.IdleAnimation = "Jolt Martini";
                this.manager.WalkingAnimation = "Idle Martini";
                this.manager.TalkingAnimation = "Idle Martini";
            }, -1, null);
        }
        else
        {
            if (this.state == BehaviourLabRoboGuard.States.Patrolling)
            {
                this.Patrol();
            }
            // fireCooler counts down in seconds. Once it reaches zero, TryShoot is called every
            // frame until a shot resets it to 4.
            if (this.fireCooler > 0f)
            {
                this.fireCooler -= Time.deltaTime;
            }
            else
            {
                this.TryShoot();
            }
        }
        // Runs whichever branch ran above, so frames of either transition are seen.
        if (BehaviourLabRoboGuard.mainMartini == this)
        {
            this.MartiniSoundHooks();
        }
    }

    private void MartiniSoundHooks()
    {
        // martiniFrame holds the highest frame index already handled, which keeps each sound to
        // one play while Update polls repeatedly on the same frame. A sound fires only if its
        // exact index is observed.
        if (this.controller.Playing == "Start Martini")
        {
            if (this.martiniFrame >= this.controller.stripIndex)
            {
                return;
            }
            this.martiniFrame = this.controller.stripIndex;
            if (this.controller.stripIndex == 11)
            {
                SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-1-draweropen");
                return;
            }
            if (this.controller.stripIndex == 18)
            {
                SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-2-roboticarm");
                return;
            }
            if (this.controller.stripIndex == 23)
            {
                SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-3-grabgun");
                return;
            }
            if (this.controller.stripIndex == 24)
            {
                SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-2-roboticarm");
                return;
            }
            if (this.controller.stripIndex == 30)
            {
                SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-2-roboticarm");
                return;
            }
            if (this.controller.stripIndex == 34)
            {
                SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-4-grabmartini");
                return;
            }
            if (this.controller.stripIndex == 35)
            {
                SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-2-roboticarm");
                return;
            }
            if (this.controller.stripIndex == 40)
            {
                SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-2-roboticarm");
                return;
            }
            if (this.controller.stripIndex == 45)
            {
                SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-2-roboticarm");
                return;
            }
            if (this.controller.stripIndex == 48)
            {
                SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-5-bottlespin");
                return;
            }
            if (this.controller.stripIndex == 55)
            {
                SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-7-pour");
                return;
            }
            if (this.controller.stripIndex == 57)
            {
                SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-2-roboticarm");
                return;
            }
            if (this.controller.stripIndex == 62)
            {
                SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-6-shake");
                return;
            }
            if (this.controller.stripIndex == 69)
            {
                SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-7-pour");
                return;
            }
            if (this.controller.stripIndex == 73)
            {
                SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-2-roboticarm");
                return;
            }
            if (this.controller.stripIndex == 84)
            {
                SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-8-olive");
                return;
            }
            if (this.controller.stripIndex == 85)
            {
                SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-1-draweropen");
                return;
            }
        }
        else if (this.controller.Playing == "Start Gun")
        {
            if (this.martiniFrame >= this.controller.stripIndex)
            {
                return;
            }
            this.martiniFrame = this.controller.stripIndex;
            if (this.controller.stripIndex == 1)
            {
                SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-1-draweropen");
                return;
            }
            if (this.controller.stripIndex == 6)
            {
                SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-2-roboticarm");
                return;
            }
            if (this.controller.stripIndex == 11)
            {
                SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-4-grabmartini");
                return;
            }
            if (this.controller.stripIndex == 12)
            {
                SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-2-roboticarm");
                return;
            }
            if (this.controller.stripIndex == 17)
            {
                SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-2-roboticarm");
                return;
            }
            if (this.controller.stripIndex == 23)
            {
                SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-3-grabgun");
                return;
            }
            if (this.controller.stripIndex == 24)
            {
                SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-2-roboticarm");
                return;
            }
            if (this.controller.stripIndex == 29)
            {
                SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-1-draweropen");
                return;
            }
        }
        else
        {
            // Reset when neither transition is playing, so the next transition starts checking
            // from index 0.
            this.martiniFrame = 0;
        }
    }

    private void TryShoot()
    {
        // No shots are fired in martini mode.
        if (this.isMartini)
        {
            return;
        }
        // The range test ignores z. Example: a guard at (0, 0) and a player at (100, 90) are about
        // 134.5 apart, beyond 128, so no shot.
        if (Vector3.Distance(new Vector3(base.transform.position.x, base.transform.position.y, 0f), new Vector3(Player.Current.transform.position.x, Player.Current.transform.position.y, 0f)) > 128f)
        {
            return;
        }
        // A player inside any safe area cannot be targeted.
        foreach (PolygonCollider2D polygonCollider2D in this.safeAreas)
        {
            if (polygonCollider2D.OverlapPoint(Player.Current.transform.position))
            {
                return;
            }
        }
        // A reticule is created, with warning sounds, only when none is pending. Fire destroys it
        // and nulls the field, so the next shot cycle makes a new one.
        if (this.reticule == null)
        {
            this.reticule = UnityEngine.Object.Instantiate<GameObject>(Resources.Load("Prefabs/Effects/Robot Reticule") as GameObject);
            SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/robot-warning");
            SoundPlayer.Play("Audio/Sounds/Characters/Robo Speech/robovoice (15)");
        }
        Directions facing = Util.DirectionFromAngle(Util.AngleFromVector(base.transform.position - Player.Current.transform.position), true);
        // Until Fire sets Shooting, the reticule tracks the player and TurnTo is asked again each
        // frame, with Fire as its completion callback.
        if (this.state != BehaviourLabRoboGuard.States.Shooting)
        {
            this.reticule.transform.position = Player.Current.transform.position;
            this.walker.TurnTo(facing, this.Fire);
        }
        // Runs in every state, so for Dropsy the reticule keeps tracking 32 units above the feet
        // even while the shot animation plays. For other characters the reticule stays where it
        // was last set.
        if (Player.Current == Player.Dropsy)
        {
            this.reticule.transform.position = Player.Current.transform.position + new Vector3(0f, 32f, 0f);
        }
    }

    private void Fire()
    {
        // Shooting stops Patrol and freezes the reticule for targets other than Dropsy.
        this.state = BehaviourLabRoboGuard.States.Shooting;
        // The animation name comes from the facing, e.g. "Shoot Left". The delegate passed with 10
        // spawns the bolt and the completion delegate returns the guard to patrolling; both set
        // fireCooler to 4.
        this.manager.PlayCustom("Shoot " + this.walker.direction.ToString(), delegate
        {
            this.state = BehaviourLabRoboGuard.States.Patrolling;
            this.fireCooler = 4f;
        }, 10, delegate
        {
            // The null check lets only one bolt come from each reticule.
            if (this.reticule != null)
            {
                SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/robot--shoot-fire");
                GameObject bolt = UnityEngine.Object.Instantiate<GameObject>(Resources.Load("Prefabs/Effects/Lazer Blast") as GameObject);
                // The bolt's target is the reticule position at this moment, not the player's
                // current position.
                bolt.GetComponent<BehaviourLabLazerblast>().target = this.reticule.transform.position;
                // The offset is looked up by the current facing. The dictionary holds the eight
                // compass directions, and its indexer throws for any other key.
                bolt.transform.position = base.transform.position + this.muzzleOffsets[this.walker.direction];
                UnityEngine.Object.Destroy(this.reticule);
                this.reticule = null;
                this.fireCooler = 4f;
            }
        });
    }

    private void Patrol()
    {
        // The route is chosen by side: x of 0 or more uses rightPatrol, otherwise leftPatrol.
        // patrolIndex is shared by both routes.
        Vector2[] route = (base.transform.position.x >= 0f) ? this.rightPatrol : this.leftPatrol;
        if (this.walker.IsStopped())
        {
            // The robot waits one second of stopped time at each point before moving on.
            if (this.stoppedTimer < 1f)
            {
                this.stoppedTimer += Time.deltaTime;
                return;
            }
            this.stoppedTimer = 0f;
            // Incremented before use, so from index 0 the first walk goes to element 1. After the
            // sixth point the index reaches 6, equal to the length, and wraps to 0.
            this.patrolIndex++;
            if (this.patrolIndex >= route.Length)
            {
                this.patrolIndex = 0;
            }
            this.walker.WalkTo(route[this.patrolIndex], Directions.None, null);
        }
    }

    /// <summary>
    /// Defaults to Patrolling, the first enum member.
    /// </summary>
    private BehaviourLabRoboGuard.States state;

    private AnimationController controller;

    private AnimationManager manager;

    private Walker walker;

    private bool shuddered;

    private bool isMartini;

    private static BehaviourLabRoboGuard mainMartini;

    private float stoppedTimer;

    private int patrolIndex;

    private Vector2[] leftPatrol = new Vector2[]
    {
        new Vector2(-360f, -80f),
        new Vector2(-350f, -60f),
        new Vector2(-300f, -40f),
        new Vector2(-180f, -40f),
        new Vector2(-160f, -45f),
        new Vector2(-160f, -80f)
    };

    private Vector2[] rightPatrol = new Vector2[]
    {
        new Vector2(360f, -80f),
        new Vector2(350f, -70f),
        new Vector2(230f, -70f),
        new Vector2(220f, -40f),
        new Vector2(150f, -40f),
        new Vector2(150f, -80f)
    };

    /// <summary>
    /// Starts at 0, so a guard may shoot as soon as a player is in range.
    /// </summary>
    private float fireCooler;

    /// <summary>
    /// Bolt spawn points relative to the guard for each facing. z is +0.01 for upward facings,
    /// -0.01 for downward ones and 0 for left and right.
    /// </summary>
    private Dictionary<Directions, Vector3> muzzleOffsets = new Dictionary<Directions, Vector3>
    {
        {
            Directions.UpLeft,
            new Vector3(-14f, 52f, 0.01f)
        },
        {
            Directions.Left,
            new Vector3(-39f, 50f, 0f)
        },
        {
            Directions.DownLeft,
            new Vector3(-42f, 38f, -0.01f)
        },
        {
            Directions.UpRight,
            new Vector3(41f, 53f, 0.01f)
        },
        {
            Directions.Right,
            new Vector3(39f, 49f, 0f)
        },
        {
            Directions.DownRight,
            new Vector3(20f, 40f, -0.01f)
        },
        {
            Directions.Up,
            new Vector3(22f, 34f, 0.01f)
        },
        {
            Directions.Down,
            new Vector3(-21f, 29f, -0.01f)
        }
    };

    private PolygonCollider2D[] safeAreas;

    private int martiniFrame;

    /// <summary>
    /// Non-null only while a shot is pending, between TryShoot creating it and the bolt spawning.
    /// </summary>
    private GameObject reticule;

    private enum States
    {
        Patrolling,
        Alerted,
        Shooting
    }
}
