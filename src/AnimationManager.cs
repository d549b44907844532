using System;
using System.Linq;
using UnityEngine;

public class AnimationManager : MonoBehaviour
{
    public enum DirectionalAnimationType
    {
        Single,
        Bidirectional,
        Axial,
        Octodirectional,
    }
    public AnimationController controller;
    public Walker walker;
    public string IdleAnimation      = "Idle";
    public string WalkingAnimation   = "Walk";
    public string TalkingAnimation   = "Talk";
    public DirectionalAnimationType animationDirections = DirectionalAnimationType.Single;
    public bool useJerkyWalking      = true;
    public bool distinctSides;

    // This flag can be used to stop the animation manager from flipping the sprite
    // when it doesn't need to.
    public bool dontFlip;

    public string customAnimationName = "";

    public bool NotPlayingCustom()
    {
        return string.IsNullOrEmpty(customAnimationName);
    }

    public bool PlayingCustom()
    {
        return !string.IsNullOrEmpty(customAnimationName);
    }

    void Awake()
    {
        // GetComponentInChildren looks at this object first, then its children.
        if (controller == null) controller = gameObject.GetComponentInChildren<AnimationController>();
        walker = walker ?? gameObject.GetComponent<Walker>();
    }

    void Start()
    {
        if (controller != null)
        {
            // Refreshing the held position only when the frame changes is what makes walking move
            // in frame-sized steps.
            controller.FrameChanged += (index) =>
            {
                if (useJerkyWalking)
                {
                    controller.HoldPosition = transform.position;
                }
            };
        }
    }

    public void Update()
    {
        if (controller != null)
            controller.JerkWalk = useJerkyWalking && walker != null && walker.State == Walker.States.Walking;

        // Without jerky walking the held position follows the transform every frame.
        if(!useJerkyWalking)
            controller.HoldPosition = transform.position;

        if (walker != null && walker.State == Walker.States.Walking)
        {
            StopCustom();
        }

        var dialogue =
            gameObject.GetComponents<Dialogue>().Any(d => d.IsPlaying) ||
            gameObject.GetComponentsInChildren<Phrase>().Any(p => p.IsPlaying && !p.IsThought);

        // State machine here
        // STATE 1: Animation chosen by game
        // If this object has a custom animation, wait until it's done, then switch
        if(string.IsNullOrEmpty(customAnimationName) || controller.state == AnimationController.States.Finished)
        {
            customAnimationName = "";
            var playingAnimationName =
                walker != null && walker.State == Walker.States.Walking && !string.IsNullOrEmpty(WalkingAnimation) ? WalkingAnimation :
                dialogue && !string.IsNullOrEmpty(TalkingAnimation) ? TalkingAnimation :
                IdleAnimation;

            var dname = DirectionalName(playingAnimationName);
            
            // The directional variant, such as "Walk Left", is preferred; if neither name exists
            // in the library, the current animation keeps playing.
            if(controller.Library.Any(a => a.Name == dname))
            {
                controller.Play(dname);
                return;
            }
            if(controller.Library.Any(a => a.Name == playingAnimationName))
            {
                controller.Play(playingAnimationName);
            }
        }

        // Check if this object has any animations that line up with the Walker's current state
        // If so, switch out for that animation
        // Otherwise, use the IdleAnimation instead.
    }

    private void LateUpdate()
    {
    }

    /// <summary>
    /// Tells the animation controller to face left
    /// </summary>
    public void FaceLeft()
    {
        controller.FaceLeft();
    }

    /// <summary>
    /// Tells the animation controller to face right
    /// </summary>
    public void FaceRight()
    {
        controller.FaceRight();
    }

    /// <summary>
    /// Forces a custom animation to play on this character.
    /// </summary>
    /// <param name="name"></param>
    public void PlayCustom(string name)
    {
        PlayCustom(name, null);
    }

    /// <summary>
    /// Forces a custom animation to play on this character.
    /// </summary>
    /// <param name="name"></param>
    public void PlayCustom(string name, Action finished, int keyframe = -1, Action keyaction = null)
    {
        customAnimationName = name;
        controller.Play(name, finished, keyframe, keyaction);
    }

    /// <summary>
    /// Plays an animation for a script.
    /// </summary>
    /// <param name="name"></param>
    public ScriptEvent ScriptedPlayCustom(string name, Action finished = null, int keyframe = -1, Action keyaction = null)
    {
        return ScriptEvent.Do(() =>
        {
            customAnimationName = name;
            controller.Play(name, finished, keyframe, keyaction);
        })
        .Until(() => customAnimationName != name || controller.repeatCount > 0);
    }

    /// <summary>
    /// Stops the current animation
    /// </summary>
    public void StopCustom()
    {
        if (string.IsNullOrEmpty(customAnimationName))
            return;

        // Setting the name to null rather than empty still counts as not playing custom, because
        // of the IsNullOrEmpty checks.
        customAnimationName = null;
        controller.Play(DirectionalName(IdleAnimation));

    }

    private string DirectionalName(string animName)
    {
        if (walker == null)
            return animName;

        // Check for a facing animation
        walker.eightDir = animationDirections == DirectionalAnimationType.Octodirectional;
        // Left-facing sprites reuse the right-side art mirrored, unless separate left and right
        // strips exist or flipping is disabled.
        controller.flipped = walker.IsFacingLeft && !distinctSides && !dontFlip;

        // With Axial, diagonals collapse to the nearest axis art; for example, UpRight uses the
        // side art and DownLeft uses "Down".
        var dirname =
            animationDirections == DirectionalAnimationType.Octodirectional ||
            animationDirections == DirectionalAnimationType.Axial ?
              //     0              45         90     135       180       225        270       315
                  (walker.direction == Directions.Up ? "Up" :
                   walker.direction == Directions.UpRight ? (!walker.eightDir ? (distinctSides ? "Right" : "Side") : distinctSides ? "UpRight" : "UpSide") :
                   walker.direction == Directions.Right ? (distinctSides ? "Right" : "Side") :
                   walker.direction == Directions.DownRight ? (!walker.eightDir ? "Down" : distinctSides ? "DownRight" : "DownSide") :
                   walker.direction == Directions.Down ? "Down" :
                   walker.direction == Directions.UpLeft ? (!walker.eightDir ? (distinctSides ? "Left" : "Side") : distinctSides ? "UpLeft" : "UpSide") :
                   walker.direction == Directions.Left ? (distinctSides ? "Left" : "Side") :
                   walker.direction == Directions.DownLeft ? (!walker.eightDir ? "Down" : distinctSides ? "DownLeft" : "DownSide") :
                   "")
                   : "";
        // Trim drops the trailing space when there is no direction, so "Idle" stays "Idle" instead
        // of "Idle ".
        return (animName + " " + dirname).Trim();
    }
    
}
