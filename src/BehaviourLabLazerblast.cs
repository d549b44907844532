/*
 * Moves a laser bolt toward a target point and explodes it once it is within 12 units. Outside
 * "mine interior" the spawning guard sets the target once and the bolt flies at 400 units per
 * second; in the mine it re-aims at the current player every frame at 800. Explode tries
 * KillPlayer first. Only if that misses, and only outside the mine, does it check the computer
 * door and incubator colliders at the target, unlocking the door or raising the tube. It then
 * spawns the hit effect and destroys itself.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BehaviourLabLazerblast : MonoBehaviour
{
    private void Start()
    {
        this.zsort = base.GetComponent<ZSort>();
        GameObject safeAreaObject = GameObject.Find("Safe Areas");
        if (safeAreaObject == null)
        {
            // With no "Safe Areas" object, an empty array keeps KillPlayer's loop working; it
            // simply finds no refuge.
            this.safeAreas = new PolygonCollider2D[0];
            return;
        }
        this.safeAreas = safeAreaObject.GetComponents<PolygonCollider2D>();
    }

    private void Update()
    {
        this.inMine = (SceneManager.GetActiveScene().name.ToLower() == "mine interior");
        if (this.inMine)
        {
            this.target = new Vector3(Player.Current.transform.position.x, Player.Current.transform.position.y, -10f);
        }
        Vector3 toTarget = this.target - base.transform.position;
        // Example at 400 units per second and 60 frames per second: each step is about 6.7 units,
        // so the bolt approaches a fixed target in steps smaller than the 12-unit trigger.
        if (toTarget.magnitude < 12f)
        {
            this.Explode();
        }
        else
        {
            base.transform.position += toTarget.normalized * (float)(this.inMine ? 800 : 400) * Time.deltaTime;
        }
        // Both bolt and target are pinned to z -10 so the distance test compares only x and y.
        base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, -10f);
        this.target.z = -10f;
        // Depth sorting runs outside x -120 to 128, or in any scene not named exactly "Skyscraper
        // Lab". This name test is case-sensitive, unlike the mine check.
        this.zsort.enabled = (base.transform.position.x < -120f || base.transform.position.x > 128f || SceneManager.GetActiveScene().name != "Skyscraper Lab");
    }

    private void Explode()
    {
        // KillPlayer runs first; a hit on the player skips the door and incubator checks.
        if (!this.KillPlayer() && !this.inMine)
        {
            foreach (PolygonCollider2D doorCollider in GameObject.Find("Computer Door").GetComponents<PolygonCollider2D>())
            {
                // The target's z is dropped when tested against the 2D collider. Door and
                // incubator are checked independently, so one blast can affect both.
                if (doorCollider.OverlapPoint(this.target))
                {
                    SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/skyscraper-computer-blow");
                    this.DestroyDoorLock();
                    break;
                }
            }
            foreach (PolygonCollider2D incubatorCollider in GameObject.Find("Computer Incubator").GetComponents<PolygonCollider2D>())
            {
                if (incubatorCollider.OverlapPoint(this.target))
                {
                    SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/skyscraper-computer-blow");
                    this.DestroyIncubator();
                    break;
                }
            }
        }
        UnityEngine.Object.Instantiate<GameObject>(Resources.Load("Prefabs/Effects/Lazer Hit") as GameObject).transform.position = this.target;
        SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/robot-laser-hit");
        UnityEngine.Object.Destroy(base.gameObject);
    }

    private bool KillPlayer()
    {
        // Latch so that a second call neither re-queues the death script nor lets Explode hit
        // objects.
        if (this.killed)
        {
            return true;
        }
        Vector3 position = Player.Current.transform.position;
        if (Player.Current == Player.Dropsy)
        {
            // Dropsy's hit point is raised 32 units, matching the reticule offset the guard uses
            // for Dropsy.
            position.y += 32f;
        }
        position.z = 0f;
        foreach (PolygonCollider2D polygonCollider2D in this.safeAreas)
        {
            if (polygonCollider2D.OverlapPoint(Player.Current.transform.position))
            {
                return false;
            }
        }
        float distance = Vector3.Distance(new Vector3(base.transform.position.x, base.transform.position.y, 0f), position);
        // The hit radius is 12, widened to 24 for Dropsy, and in the mine every explosion counts
        // as a hit. Example: at distance 20, Dropsy is hit and any other character is not.
        if (distance < 12f || (Player.Current == Player.Dropsy && distance < 24f) || this.inMine)
        {
            Player.Current.walker.Stop();
            SoundPlayer.Play("Audio/Sounds/new sounds/finalsounds-electrocute");
            Player.Current.manager.PlayCustom("Zap");
            this.killed = true;
            bool dropsyWasShot = Player.Current == Player.Dropsy;
            Director.Enqueue(new object[]
            {
                1,
                ScreenFader.ScriptFadeOut(),
                1,
                ScriptEvent.Do(delegate
                {
                    // Outside the mine the whole reception scene is reloaded. In the mine the
                    // current character is moved onto Dropsy and the camera snaps there instead.
                    if (!this.inMine)
                    {
                        SceneBridge.ChangeToScene("Skyscraper Reception", SceneBridge.BridgePointToUse);
                        return;
                    }
                    Player.Current.transform.position = Player.Dropsy.transform.position;
                    Player.Current.manager.StopCustom();
                    CameraSystem.SnapTo(Player.Current.transform.position);
                }),
                1,
                ScriptEvent.Do(delegate
                {
                    // Captured when the bolt hit, so the stun applies to Dropsy only if Dropsy was
                    // the one shot.
                    if (dropsyWasShot)
                    {
                        Player.Dropsy.walker.Stop();
                        Player.Dropsy.manager.PlayCustom("Stunned");
                    }
                }),
                ScreenFader.ScriptFadeIn()
            });
        }
        return this.killed;
    }

    private void DestroyDoorLock()
    {
        GameObject.Find("Computer Door").GetComponent<AnimationController>().Play("Blasted", null, -1, null);
        Flags.LabDoorUnlocked = true;
    }

    private void DestroyIncubator()
    {
        GameObject incubator = GameObject.Find("Computer Incubator");
        GameObject tube = GameObject.Find("Tube");
        incubator.GetComponent<AnimationController>().Play("Blasted", null, -1, null);
        SoundPlayer.Play("Audio/Sounds/new sounds/finalsounds-skyscraper-lab-tube-rising");
        tube.GetComponent<AnimationController>().Play("Ascend", null, -1, null);
        Flags.TubeAscended = true;
    }

    public Vector3 target;

    private PolygonCollider2D[] safeAreas;

    private ZSort zsort;

    private bool inMine;

    private bool killed;
}
