/*
 * Runs the record-store signature quest for one character with three flags. Talking or hugging
 * first gives Dropsy a blank signature tape and sets StoopGirlAskedForSignature. Later requests
 * repeat the request line until the signed tape is given. Giving it queues a hug at the hug point
 * and then sets StoopGirlHasSignature, after which talking and hugging are friendly. Hug matches
 * Talk in every state but the signed one.
 */
using UnityEngine;

public class BehaviourStoopGirlRecordStore : MonoBehaviour, IHandleEvents
{
    private Walker walker;
    private AnimationManager manager;
    public Sprite GiveSignature;
    private Transform hugpoint;

    private void Start()
    {
        walker = gameObject.GetComponent<Walker>();
        manager = gameObject.GetComponent<AnimationManager>();
        // This needs an active scene object named "StoopGirl2HugPoint"; without it, .transform on
        // the null result throws.
        hugpoint = GameObject.Find("StoopGirl2HugPoint").transform;
    }

    private void Update()
    {
    }

    public EventResponse HandleEvent(string type, string action)
    {
        if (type == "Arrive")
        {
            if (action == "Signature Tape Signed") GiveSignedTape();
            else if (action == "Click") Talk();
            else if (action == "Hug") Hug();
            else return EventResponse.Unhandled;
            return EventResponse.Handled;
        }
        else return EventResponse.Unhandled;
    }
    
    private void GiveSignedTape()
    {
        Director.Enqueue(
            ScriptEvent.Do(Player.Dropsy.GiveItem, "Signature Tape Signed").Until(Player.Dropsy.manager.NotPlayingCustom),
            0.1f,
            Dialogue2.ScriptPlay("Bassist Signature?", gameObject),
            Dialogue2.ScriptPlay("Thank You!", gameObject),
            ScriptEvent.Do(() =>
            {
                // This step only starts the walk. The hug runs in the arrival callback, and the
                // next step is held back only by the 3d entry, not by Dropsy arriving.
                Player.Dropsy.walker.WalkTo(hugpoint.position.x, hugpoint.position.y, Directions.None, () =>
                {
                    Player.Dropsy.manager.PlayCustom("Hug Success Side");
                    manager.PlayCustom("Hug");
                });
            }),
            3d,
            ScriptEvent.Do(() =>
            {
                // The signed tape is removed and both flags are set only after the hug wait, so
                // the reward state appears at the end of the script.
                Inventory.Remove("Signature Tape Signed");
                SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzlesolve");
                Flags.HuggedStoopGirl2 = true;
                Flags.StoopGirlHasSignature = true;
            })
        );
    }
    
    private void Talk()
    {
        if (Flags.StoopGirlHasSignature)
        {
            Director.Enqueue(Dialogue2.ScriptPlay("Dropsy Is Awesome", gameObject));
        }
        else if (!Flags.StoopGirlAskedForSignature)
        {
            // Enqueue returns before the script runs, and the asked flag is set right after it, so
            // a second click before the line plays already takes the "Get Bassist Signature"
            // branch.
            Director.Enqueue(
                Dialogue2.ScriptPlay("OMG Bassist", gameObject),
                ScriptEvent.Do(() =>
                {
                    Inventory.Add("Signature Tape");
                    SoundPlayer.Play("Audio/Sounds/UISounds/incidental-inventory");
                }),
                0.5f
            );
            Flags.StoopGirlAskedForSignature = true;
        }
        else
        {
            Director.Enqueue(Dialogue2.ScriptPlay("Get Bassist Signature", gameObject));
        }
    }

    private void Hug()
    {
        // Once the signature is given, every hug walks to the hug point and plays again, but sets
        // no flags.
        if (Flags.StoopGirlHasSignature)
        {
            Director.Enqueue(
                ScriptEvent.Do(() =>
                {
                    Player.Dropsy.walker.WalkTo(hugpoint.position.x, hugpoint.position.y, Directions.None, () =>
                    {
                        Player.Dropsy.manager.PlayCustom("Hug Success Side");
                        manager.PlayCustom("Hug");
                    });
                })
            );
        }
        else if (!Flags.StoopGirlAskedForSignature)
        {
            Director.Enqueue(
                Dialogue2.ScriptPlay("OMG Bassist", gameObject),
                ScriptEvent.Do(() =>
                {
                    Inventory.Add("Signature Tape");
                    SoundPlayer.Play("Audio/Sounds/UISounds/incidental-inventory");
                }),
                0.5f
            );
            Flags.StoopGirlAskedForSignature = true;
        }
        else
        {
            Director.Enqueue(Dialogue2.ScriptPlay("Get Bassist Signature", gameObject));
        }
    }
}
