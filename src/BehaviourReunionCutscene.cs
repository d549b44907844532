/*
 * Plays the museum reunion scene once, after the mother has the Dreamcatcher. Awake caches the
 * cast's components and then either disables this object or darkens the screen and hides the
 * actors not in the scene. Start queues the whole scene on Director. LateUpdate hides a child's
 * sprite while the mother plays the matching hug animation. Flags.MuseumMomHasReunited is set in
 * the first queued step, so later loads skip the scene.
 */
using UnityEngine;

public class BehaviourReunionCutscene : MonoBehaviour
{
    public GameObject mom, hippieBF, hippieGF;
    public GameObject[] NonCutsceneActors;
    public Transform dropsySpot;

    private AnimationManager momAnims, bfAnims, gfAnims;
    private SpriteRenderer bfRenderer, gfRenderer;
    private Walker momWalker;
    
    private void Awake()
    {
        // The components are cached before the flag check, so they are filled in even when the
        // object is then disabled.
        momAnims = mom.GetComponent<AnimationManager>();
        momWalker = mom.GetComponent<Walker>();
        bfAnims = hippieBF.GetComponent<AnimationManager>();
        bfRenderer = hippieBF.GetComponentInChildren<SpriteRenderer>();
        gfAnims = hippieGF.GetComponent<AnimationManager>();
        gfRenderer = hippieGF.GetComponentInChildren<SpriteRenderer>();
        
        if (!Flags.MuseumMomHasDreamcatcher || Flags.MuseumMomHasReunited)
        {
            // Unity calls neither Start nor LateUpdate on an inactive object, so disabling it here
            // stops the cutscene from being queued.
            gameObject.SetActive(false);
            return;
        }
        
        // The screen starts faded, and the first queued step moves Dropsy before the fade-in, so
        // the teleport is not seen.
        ScreenFader.SetOn();
        foreach (GameObject obj in NonCutsceneActors) obj.SetActive(false);
    }
    
    private void LateUpdate()
    {
        // The check runs in LateUpdate, after animations have been updated for the frame, so each
        // child is hidden for exactly as long as "Hug BF" or "Hug GF" is the mother's custom
        // animation.
        bfRenderer.enabled = momAnims.customAnimationName != "Hug BF";
        gfRenderer.enabled = momAnims.customAnimationName != "Hug GF";
    }

    private void Start()
    {
        Director.Enqueue(
            ScriptEvent.Do(() =>
            {
                Flags.MuseumMomHasReunited = true;
                Player.Dropsy.transform.position = new Vector3(172, 8, 0);
                Player.Dropsy.walker.Stop();
                Player.Dropsy.walker.WalkTo(dropsySpot.position, Directions.UpLeft);
                
                // Each enabled companion is placed on Dropsy's target spot and stopped, so none is
                // left where it was before the scene.
                if (Player.Eughh.Enabled)
                {
                    Player.Eughh.transform.position = dropsySpot.position;
                    Player.Eughh.walker.Stop();
                }
                if (Player.Birdy.Enabled)
                {
                    Player.Birdy.transform.position = dropsySpot.position;
                    Player.Birdy.walker.Stop();
                }
                if (Player.Mousy.Enabled)
                {
                    Player.Mousy.transform.position = dropsySpot.position;
                    Player.Mousy.walker.Stop();
                }
            }),
            ScreenFader.ScriptFadeIn(),
            ScriptEvent.Do(() => { bfAnims.PlayCustom("Talk"); }),
            momWalker.ScriptWalkTo(137, -30, Directions.None),
            momWalker.ScriptWalkTo(12, -45, Directions.None),
            ScriptEvent.Do(() =>
            {
                gfAnims.PlayCustom("Surprised");
                bfAnims.PlayCustom("Surprised");
            }),
            Dialogue2.ScriptPlay("Found Kids", gameObject),
            ScriptEvent.Do(() =>
            {
                gfAnims.PlayCustom("Idle");
                bfAnims.PlayCustom("Idle");
                gfAnims.FaceLeft();
            }),
            momWalker.ScriptWalkTo(-27, -46, Directions.None),
            ScriptEvent.Do(() =>
            {
                // After each walk the mother is snapped to the exact waypoint, keeping her z, so
                // that the hug animation lines up with the child being hugged.
                momWalker.transform.position = new Vector3(-27, -46, momWalker.transform.position.z);
                momAnims.FaceLeft();
                momAnims.PlayCustom("Hug GF");
            }),
            2,
            momWalker.ScriptWalkTo(-93, -42, Directions.None),
            ScriptEvent.Do(() =>
            {
                momWalker.transform.position = new Vector3(-93, -42, momWalker.transform.position.z);
                momAnims.FaceLeft();
                gfAnims.FaceRight();
                momAnims.PlayCustom("Hug BF");
                bfAnims.PlayCustom("Idle");
            }),
            2,
            ScriptEvent.Do(gfAnims.FaceLeft),
            momWalker.ScriptWalkTo(-4, -56, Directions.Right),
            Dialogue2.ScriptPlay("Dropsy Helped Me", gameObject),
            Dialogue2.ScriptPlay("Dropsy Is Cool", gameObject)
        );
    }
}
