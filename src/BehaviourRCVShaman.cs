/*
 * Controls the shaman, whose mood depends on the generator flag and the time of day. In Start, a
 * following foreman triggers the reunion and daytime clears ShamanIsScared. A night visit with the
 * generator off moves him to ScaredPoint, a scared shaman is removed, and a dark generator swaps
 * in scared animations. While the generator is off, Update keeps the music stopped and only a
 * click or the vampire mask gets a response. With it on, HandleEvent routes clicks, hugs, the
 * picture and the mask to cutscenes queued on Director. BehaviourRareAlbum calls
 * TellDropsyToGoAway from outside.
 */
using UnityEngine;

public class BehaviourRCVShaman : MonoBehaviour, IHandleEvents
{
    private Walker walker;
    private AnimationManager manager;
    public Sprite ShamanPicture;

    private void Awake()
    {
        walker = gameObject.GetComponent<Walker>();
        manager = gameObject.GetComponent<AnimationManager>();
    }

    private void Start()
    {
        walker.TurnTo(Directions.Right, null);

        // Checked before the flags below can destroy this object; the reunion also sets
        // Flags.BrothersReunited right away.
        if(Flags.ForemanIsFollowingDropsy)
            ReunitedAndItFeelsSoGood();

        // Only nights keep the scared state across visits; any other time of day clears it, so the
        // shaman is not destroyed below.
        if(Clock.CurrentTime != TimeOfDay.Night)
            Flags.ShamanIsScared = false;
        else
        {
            // Find is relative to this transform, so ScaredPoint must be a child of the shaman.
            if(!Flags.GeneratorIsOn)
                transform.position = transform.Find("ScaredPoint").position;
        }

        // Unity's Destroy takes effect at the end of the frame, so the animation setup below still
        // runs on this object.
        if(Flags.ShamanIsScared)
            Destroy(gameObject);

        if(!Flags.GeneratorIsOn)
        {
            manager.IdleAnimation = "Idle Scared";
            manager.TalkingAnimation = "Idle Scared";
            manager.WalkingAnimation = "Walk Scared";
        }
    }

    private void Update()
    {
        // Stops the music on every frame while the generator is off, so any track that starts is
        // cut again straight away.
        if(!Flags.GeneratorIsOn)
            MusicPlayer.StopMusic();
    }

    public EventResponse HandleEvent(string type, string action)
    {
        if(type == "Arrive")
        {
            // With the generator off only a click and the vampire mask get a response; a hug and
            // the picture are left unhandled.
            if(!Flags.GeneratorIsOn)
            {
                if(action == "Click")
                    Dialogue2.Play("Are You A Vampire?", gameObject);
                else if(action == "Vampire Mask")
                    GetScared();
                else
                    return EventResponse.Unhandled;

                return EventResponse.Handled;
            }

            if(action == "Click")
                Click();
            else if(action == "Hug")
                Hug();
            else if(action == "Picture Half 2")
                GiveBrotherPicture();
            else if(action == "Vampire Mask")
                DropsyIsNoVampire();
            else
                return EventResponse.Unhandled;

            return EventResponse.Handled;
        }

        return EventResponse.Unhandled;
    }

    private void Click()
    {
        // The first match wins. The crank is given only after the reunion, with crank 1 held and
        // crank 2 not yet held. Otherwise a reunited shaman just thanks Dropsy, a shown picture
        // gets the dead-brother lines, and anything else gets the vampire talk.
        if(Flags.BrothersReunited && Flags.DropsyHasCrank1 && !Flags.DropsyHasCrank2)
            GiveCrank2();
        else if(Flags.BrothersReunited)
            Dialogue2.Find("Thank You", gameObject).Play();
        else if(Flags.DropsyHasShownShamanPicture)
        {
            Director.Enqueue(
                Dialogue2.ScriptPlay("Brother is Dead", gameObject),
                Dialogue2.ScriptPlay("Get Out", gameObject)
            );
        }
        else
            Dialogue2.Find("Crazy About Vampires", gameObject).Play();
    }

    private void Hug()
    {
        if(Flags.BrothersReunited)
        {
            Director.Enqueue(
                ScriptEvent.Do(() =>
                {
                    Player.Dropsy.manager.PlayCustom("Hug Success Side");
                    manager.PlayCustom("Hug");
                })
            );
        }
        else
        {
            // The refusal line starts at once, not through the queue; the sad sound and the shrug
            // are queued with Until on Dropsy's custom-animation check.
            Dialogue2.Find("Get Out", gameObject).Play();

            Director.Enqueue(
                ScriptEvent.Do(() =>
                {
                    SoundPlayer.Play("Audio/Sounds/Dropsy/sad-4");
                    Player.FireEvent("Shrug");
                }).Until(Player.Dropsy.manager.NotPlayingCustom)
            );
        }
    }

    private void GiveCrank2()
    {
        Dialogue2 talk = Dialogue2.Find("Need The Key?", gameObject);
        Dialogue2 give = Dialogue2.Find("Here's Crank 2", gameObject);

        // The shaman walks to (32, -60) and turns left to speak. Dropsy then walks to (0, -64),
        // facing right, before the crank is added.
        Director.Enqueue(
            talk.ScriptPlay(),

            walker.ScriptWalkTo(new Vector3(32, -60, 0), Directions.None, null),
            0.2f,
            walker.ScriptTurnTo(Directions.Left),

            give.ScriptPlay(),

            Player.Dropsy.walker.ScriptWalkTo(0, -64, Directions.Right, null),
            0.5f,

            ScriptEvent.Do(() =>
            {
                Inventory.Add("Mine Crank 2");

                SoundPlayer.Play("Audio/Sounds/UISounds/incidental-inventory");

                // DropsyHasCrank2 turns true here, so a later click no longer meets the GiveCrank2
                // condition and gets the thank-you line.
                Flags.DropsyHasCrank2 = true;
            }),

            1f
        );
    }

    private void GiveBrotherPicture()
    {
        // Dropsy's position is read while the queue is built, so the final walk-off goes 15 left
        // and 20 down from where he stands now, e.g. from (100, -60) to (85, -80).
        Dropsy dropsy = Player.Dropsy;

        // PicturePoint is a child of the shaman, read once here before he has moved.
        Vector3 pictureSpot = transform.Find("PicturePoint").position;

        Director.Enqueue(
            ScriptEvent.Do(Player.Dropsy.GiveItem, "Picture Half 2").Until(Player.Dropsy.manager.NotPlayingCustom),

            0.5f,

            Dialogue2.ScriptPlay("What", gameObject),

            1f,

            Dialogue2.ScriptPlay("Thinking", gameObject),

            walker.ScriptWalkTo(pictureSpot.x, pictureSpot.y, Directions.Right, null),
            Player.Dropsy.walker.ScriptTurnTo(Directions.Right),
            2f,

            Dialogue2.ScriptPlay("Thinking", gameObject),
            1f,

            walker.ScriptTurnTo(Directions.Left),

            Dialogue2.ScriptPlay("Brother is Dead", gameObject),
            1f,

            Dialogue2.ScriptPlay("Get Out", gameObject),
            1f,

            dropsy.walker.ScriptWalkTo(dropsy.transform.position.x - 15, dropsy.transform.position.y - 20, Directions.DownRight),
            ScriptEvent.Do(Dropsy.SoundSad)
        );

        dropsy.EnqueueShrug();

        // Set straight away, before the queued scene plays; from then on a click gives the
        // dead-brother lines instead of the vampire talk.
        Flags.DropsyHasShownShamanPicture = true;
    }

    public void DropsyIsNoVampire()
    {
        Player player = Player.Current;

        // Dropsy first walks to 80 units right of the shaman, facing left, and plays the mask
        // animation. After the lines the camera returns to him before he walks to (-44, -80).
        Director.Enqueue(
          Player.Dropsy.walker.ScriptWalkTo(transform.position.x + 80, transform.position.y, Directions.Left),

          SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/dropsy-spook2"),
          Player.Dropsy.manager.ScriptedPlayCustom("Vampire"),
          Dialogue2.ScriptPlay("Are You A Vampire?", gameObject),
          Dialogue2.ScriptPlay("Thinking", gameObject),
          1f,
          Dialogue2.ScriptPlay("You're Not A Vampire", gameObject),
          Dialogue2.ScriptPlay("Get Out", gameObject),
          ScriptEvent.Do(() => CameraSystem.Follow(Player.Dropsy.transform)),

          player.walker.ScriptWalkTo(-44, -80, Directions.DownRight, () =>
          {
              Dropsy.SoundSad();
              Player.Dropsy.manager.PlayCustom("Sad Sigh");
          })
        );
    }

    public void TellDropsyToGoAway()
    {
        Player player = Player.Current;

        Director.Enqueue(
          ScriptEvent.Do(() =>
          {
              // The camera moves to the shaman only for the "Get Out" line, then back to Dropsy
              // before his walk to (-44, -80).
              CameraSystem.Follow(transform);
          }),

          0.5,

          Dialogue2.ScriptPlay("Get Out", gameObject),

          ScriptEvent.Do(()=>
          {
              CameraSystem.Follow(Player.Dropsy.transform);
          }),

          player.walker.ScriptWalkTo(-44, -80, Directions.DownRight, () =>
          {
              Dropsy.SoundSad();
              Player.Dropsy.manager.PlayCustom("Sad Sigh");
          })
        );
    }

    public void GetScared()
    {
        // The exit target is found by object names, so the exit and its WalkOffPoint child must
        // exist in the room.
        Vector3 point = GameObject.Find("Exit to Red Clay Island West").transform.Find("WalkOffPoint").transform.position;

        // Unlike the other scenes, the camera switches to the shaman immediately, not from inside
        // the queue.
        CameraSystem.Follow(transform);

        Director.Enqueue(
          Player.Dropsy.walker.ScriptWalkTo(transform.position.x + 80, transform.position.y, Directions.Left),

          SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/dropsy-spook2"),
          Player.Dropsy.manager.ScriptedPlayCustom("Vampire"),
          ScriptEvent.Do(() =>
          {
              SoundPlayer.Play("Audio/Sounds/Characters/People Speech/man-scream-2");
              manager.PlayCustom("Scream");
              manager.IdleAnimation = "Scream";
              manager.WalkingAnimation = "Walk Scared";
              // ShamanIsScared makes Start destroy him on later night visits until a non-night
              // Start clears it, and it lets the Birdy action in BehaviourRareAlbum drop the
              // album.
              Flags.ShamanIsScared = true;
          }),
          2f,
          walker.ScriptWalkTo(point.x, point.y, Directions.None, () =>
          {
              // The object is destroyed only after it reaches the exit, and then the camera goes
              // back to Dropsy.
              Destroy(gameObject);
              CameraSystem.Follow(Player.Dropsy.transform);
          })
        );
    }

    private void ReunitedAndItFeelsSoGood()
    {
        Transform foreman = GameObject.Find("Red Clay Foreman").transform;

        Director.Enqueue(
          ScriptEvent.Do(() =>
          {
              Player.Dropsy.walker.WalkTo(-95, -75, Directions.UpLeft, null);
              // The foreman is placed at (-42, -175) first, then walks in to (0, -59) facing left
              // before the two Happy lines.
              foreman.transform.position = new Vector3(-42, -175, 0);
          }), 1f,

          foreman.GetComponent<Walker>().ScriptWalkTo(0, -59, Directions.Left),
          Dialogue2.ScriptPlay("Happy", GameObject.Find("Red Clay Foreman")), 1f,
          Dialogue2.ScriptPlay("Happy", gameObject), 2f,

          SoundPlayer.ScriptPlay("Audio/Sounds/UISounds/incidental-inventory"),
          ScriptEvent.Do(() => Inventory.Add("Mine Crank 2"))
        );

        // Flags.BrothersReunited is set when this method runs, before the queued reunion plays
        // out.
        Flags.BrothersReunited = true;
    }
}
