/*
 * Drops a lab vent grate after Mousy steps onto it and back off. Awake caches the animation
 * controller and collider, and Start finds the navigation obstacle and restores the fallen look if
 * the flag is already set. Update watches Mousy and enables the obstacle only while the grate
 * still stands.
 */
using System;
using PolyNav;
using UnityEngine;

public class BehaviourLabGrate : MonoBehaviour
{
    private void Start()
    {
        this.grateBlocker = GameObject.Find("Obstacle Vent Grate Hasnt Fallen").GetComponent<PolyNavObstacle>();
        if (Flags.LabVentGrateFallen)
        {
            this.controller.Play("Fall", null, -1, null);
            // Jumps to the final frame so a grate that fell earlier shows as fallen without
            // replaying the fall.
            this.controller.SkipToLastFrame();
            this.shuddered = true;
            // Same depth as the value set when it falls in Update, so a reload matches.
            base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, 0.0085f);
        }
    }

    private void Awake()
    {
        this.controller = base.GetComponent<AnimationController>();
        this.collider = base.GetComponent<Collider2D>();
    }

    private void Update()
    {
        Vector2 mousyPosition = new Vector2(Player.Mousy.transform.position.x, Player.Mousy.transform.position.y);
        if (!Flags.LabVentGrateFallen)
        {
            if (this.collider.OverlapPoint(mousyPosition))
            {
                if (!this.shuddered)
                {
                    this.shuddered = true;
                    this.controller.Play("Shudder", null, -1, null);
                }
            }
            else if (this.shuddered)
            {
                SoundPlayer.Play("Audio/Sounds/new sounds/mine and tram sounds/mine-grate-hit");
                this.controller.Play("Fall", null, 7, delegate
                {
                    SoundPlayer.Play("Audio/Sounds/new sounds/mine and tram sounds/mine-grate-impact");
                });
                base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, 0.0085f);
                Flags.LabVentGrateFallen = true;
            }
        }
        // Updated every frame, so the path through the vent opens in the same frame the flag is
        // set.
        this.grateBlocker.enabled = !Flags.LabVentGrateFallen;
    }

    private AnimationController controller;

    private Collider2D collider;

    private bool shuddered;

    private PolyNavObstacle grateBlocker;
}
