/*
 * Runs the guard who bars Dropsy from RCV until he hands over the Thor Amulet. While entry is
 * allowed, Update parks the guard and RCGuardWalkToPoint at fixed spots each frame. While entry is
 * barred, it halts any player whose x drops below the guard's x plus 50. Arrive events split on
 * Flags.DropsyCanEnterRCV. Before entry, the amulet, garlic, mask and picture each get their own
 * scene, and everything else halts the player. After entry, a click or a hug gets a friendly
 * scene. TakeAmulet is the only method here that grants entry.
 */
using UnityEngine;

public class BehaviourRCVGuard : MonoBehaviour, IHandleEvents
{
    private AnimationController animController;
    private AnimationManager animManager;
    private Walker walker;

    public Sprite GiveAmulet;
    public Sprite GiveGarlic;

    private void Start()
    {
        animController = GetComponentInChildren<AnimationController>();
        animManager = GetComponent<AnimationManager>();
        walker = GetComponent<Walker>();
    }

    private void Update()
    {
        // Looked up by name each frame, and its transform is used unchecked while entry is
        // allowed, so the object must exist in the scene.
        GameObject walkPoint = GameObject.Find("RCGuardWalkToPoint");

        if(Flags.DropsyCanEnterRCV)
        {
            animManager.TalkingAnimation = "Talk Happy";

            transform.position = new Vector3(-172, -34, 0);

            //Put the walk to point near player to prevent awkward upcoming walk to player when guard walks to enter cave
            walkPoint.transform.position = new Vector3(-136, -40, 0);
        }
        else
        {
            // Example: with the guard at x = 0, a player at x = 40 is halted and one at x = 60 is
            // not. Nothing is checked while Director.BlockControl is set.
            if(!Director.BlockControl && Player.Current.transform.position.x < transform.position.x + 50)
                Halt(true);
        }
    }

    public EventResponse HandleEvent(string type, string action)
    {
        if(type == "Arrive")
        {
            bool allowed = Flags.DropsyCanEnterRCV;

            // Most actions come in pairs split by the allowed flag; Picture Half 2 works either
            // way, and the mask is answered only before entry.
            if(action == "Click" && allowed)
                TalkGuard();
            else if(action == "Hug" && allowed)
                HugGuard();
            else if(action == "Thor Amulet" && allowed)
                Player.FireEvent("Shrug");
            else if(action == "Thor Amulet" && !allowed)
                TakeAmulet();
            else if(action == "Garlic" && allowed)
                Player.FireEvent("Shrug");
            else if(action == "Garlic" && !allowed)
                TakeGarlic();
            else if(action == "Vampire Mask" && !allowed)
                GetVampired();
            else if(action == "Picture Half 2")
                TakePicture();
            else
                Halt(false);

            // Every Arrive is reported handled, including the ones that only halt the player.
            return EventResponse.Handled;
        }

        return EventResponse.Unhandled;
    }

    private void Halt(bool becauseTooClose)
    {
        Player player = Player.Current;

        // The walk is stopped at once, outside the queue, so the player stands still before the
        // warning plays.
        player.walker.Stop();

        // When the player came too close, the scene walks them 50 units back to the right, facing
        // left; for a refused item a null entry takes that slot.
        Director.Enqueue(
            ScriptEvent.Do(() =>
            {
                animController.PlayAsInterrupt("Talk");
                Dialogue2.Find("You Shall Not Pass", gameObject).Play();
            }),

            3f,

            becauseTooClose
            ? player.walker.ScriptWalkTo(player.transform.position.x + 50, player.transform.position.y, Directions.Left, null)
            : null,

            ScriptEvent.Do(Dropsy.SoundSad)
        );

        player.EnqueueShrug();
    }

    /// <summary>
    /// Garlic is handed over and refused, and entry stays barred.
    /// </summary>
    private void TakeGarlic()
    {
        Player player = Player.Current;

        Director.Enqueue(
            Player.Dropsy.ScriptGiveItem("Garlic"),

            ScriptEvent.Do(() =>
            {
                animController.PlayAsInterrupt("Talk");
                Dialogue2.Find("Garlic Is Not Enough", gameObject).Play();
            })
        );
    }

    private void TakePicture()
    {
        Player player = Player.Current;

        Director.Enqueue(
            Player.Dropsy.ScriptGiveItem("Picture Half 2"),

            ScriptEvent.Do(() =>
            {
                animController.PlayAsInterrupt("Talk");
                Dialogue2.Play("Shaman Is Wacko", gameObject);
            })
        );
    }

    private void TakeAmulet()
    {
        Player player = Player.Current;

        // Set before queuing, so the convinced line already uses the happy talking animation.
        animManager.TalkingAnimation = "Talk Happy";

        Director.Enqueue(
            Player.Dropsy.ScriptGiveItem("Thor Amulet"),

            ScriptEvent.Do(() =>
            {
                Dialogue2.Find("I Am Convinced", gameObject).Play();
            }),

            5f,

            ScriptEvent.Do(() =>
            {
                animManager.PlayCustom("Wave Through");
                // (-172, -34) is the same spot Update holds the guard at once entry is allowed.
                transform.position = new Vector3(-172, -34, 0);
            }),

            3f,

            ScriptEvent.Do(() =>
            {
                SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzlesolve");
                // Entry is allowed from here, mid-scene. From the next frame Update stops halting
                // the player and parks the guard.
                Flags.DropsyCanEnterRCV = true;
                Dropsy.SoundDelighted();
                Player.Dropsy.walker.WalkTo(-139, -40, Directions.Up, null);
            }),

            1f,

            ScriptEvent.Do(() =>
            {
                Player.Dropsy.GetComponent<AnimationManager>().PlayCustom("Hug Success Side");
                animManager.PlayCustom("Hugged");
            }),

            1.5f,

            ScriptEvent.Do(() =>
            {
                Flags.HuggedRCVGuard = true;
                // Set again at the end, together with HuggedRCVGuard, just before the Day Walker
                // achievement check.
                Flags.DropsyCanEnterRCV = true;

                Achievements.CheckDayWalker();
            })
        );
    }

    private void TalkGuard()
    {
        animManager.TalkingAnimation = "Talk Happy";

        Director.Enqueue(
            ScriptEvent.Do(() =>
            {
                Dialogue2.Find("Enjoy RCV", gameObject).Play();
            })
        );
    }

    private void HugGuard()
    {
        Director.Enqueue(
            ScriptEvent.Do(() =>
            {
                SoundPlayer.Play("Audio/Sounds/Characters/People Speech/woman-laugh");

                Player.Dropsy.GetComponent<AnimationManager>().PlayCustom("Hug Success Side");
                animManager.PlayCustom("Hugged");
            }),

            1.5f
        );
    }

    public void GetVampired()
    {
        // The guard keeps the "Vampire" talking animation until TakeAmulet or the admitted branch
        // of Update sets "Talk Happy".
        animManager.TalkingAnimation = "Vampire";

        Director.Enqueue(
          SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/dropsy-spook2"),
          Player.Dropsy.manager.ScriptedPlayCustom("Vampire"),
          ScriptEvent.Do(() =>
          {
              Dialogue2.Find("No Vampires!!", gameObject).Play();
          })
        );
    }
}
