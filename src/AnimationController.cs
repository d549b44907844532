using System;
using UnityEngine;

/// <summary>
/// Handles playing animations in a sprite renderer
/// </summary>
public class AnimationController : MonoBehaviour
{
    /// <summary>
    /// The default framerate to play animations at
    /// </summary>
    public static float Framerate = 85f / 1000;

    /// <summary>
    /// Different states the controller can be in
    /// </summary>
    public enum States
    {
        Stopped,
        Playing,
        Finished,
    }

    /// <summary>
    /// The animation strip/table to use
    /// </summary>
    public AnimationStrip[] Library;

    /// <summary>
    /// The name of the animation currently playing
    /// </summary>
    public string Playing;

    /// <summary>
    /// Whether the sprite should be facing left (flipped horizontally)
    /// </summary>
    public bool flipped;

    /// <summary>
    /// The tint of the animation
    /// </summary>
    public Color32 Tint = Color.white;

    /// <summary>
    /// The sprite renderer assigned
    /// </summary>
    public SpriteRenderer spriteRenderer;

    private AnimationStrip currentStrip;

    public int stripIndex = 0;
    private float timer;
    public int repeatCount = 0;
    private float PlaySpeedMultiplier = 1f;

    public States state = States.Stopped;

    public Vector3 HoldPosition { get; set; }

    /// <summary>
    /// Whether this animation controller is in jerky walking mode
    /// </summary>
    public bool JerkWalk     { get; set; }
    public Vector3 local;

    /// <summary>
    /// Gets the current frame of this animation
    /// </summary>
    public int CurrentIndex  { get { return stripIndex; } }

    /// <summary>
    /// Gets the name of the current animation
    /// </summary>
    public string CurrentName  { get { return currentStrip.Name ?? "NO ANIMATION"; } }

    /// <summary>
    /// Action to call when a new frame is assigned
    /// </summary>
    public Action<int> FrameChanged;

    private Action finished;
    private int keyframe = -1;
    private Action keyaction;

    void Awake()
    {
        // The null-coalescing fallback adds a SpriteRenderer when none is found, so the controller
        // can always draw.
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>() ?? gameObject.AddComponent<SpriteRenderer>();
        local = transform.localPosition;
        HoldPosition = transform.position;

        // Set the library
        if (Library == null || Library.Length == 0)
        { 
            return;
        }

        // An empty Playing name falls back to the first strip in the library.
        if (Playing.Length < 1)
        {
            Playing = Library[0].Name;
        }
        Play(Playing);
    }

    void Update()
    {
        // Ensure a sprite renderer exists
        if (spriteRenderer == null)
        {
            spriteRenderer = gameObject.GetComponent<SpriteRenderer>() ?? gameObject.AddComponent<SpriteRenderer>();
        }

        // Play the animation over time
        if (state == States.Playing)
        {
            // Scaled by PlaySpeedMultiplier, so a multiplier of 2 makes every frame last half as
            // long in real time.
            timer += Time.deltaTime * PlaySpeedMultiplier;

            // Do animation framerates
            if (timer >= currentStrip.FrameDuration)
            {
                // Subtracting rather than zeroing carries the overshoot into the next frame, but
                // at most one frame advances per Update even after a long hitch.
                timer -= currentStrip.FrameDuration;
                NextFrame();
            }
        }
    }

    void LateUpdate()
    {
        // Handle horizontal flipping
        Vector3 xscale = transform.localScale;
        float scaleAbsolute = Math.Abs(xscale.x);
        // Only the sign of the x scale changes, which keeps whatever scale magnitude was authored.
        transform.localScale = new Vector3(flipped ? -scaleAbsolute : scaleAbsolute,xscale.y,xscale.z);

        // 3D oopsie
        transform.eulerAngles = Vector3.zero;
        // Accessing material creates a per-renderer material instance, so each object carries its
        // own tint.
        transform.GetComponent<Renderer>().material.color = Tint;

        // Disable local affects, like walking bob
        if (JerkWalk)
        {
            var realpos = HoldPosition + local;
            // Snaps to whole pixels around the position held at the last frame change, so the
            // sprite moves in steps instead of sliding smoothly.
            transform.position = new Vector3(Mathf.Round(realpos.x), Mathf.Round(realpos.y), realpos.z);
            wasjerk = true;
        }
        else 
        {
            // Restores the authored local offset once after leaving jerky walking, undoing the
            // rounded position.
            if(wasjerk)
                transform.localPosition = local;
            wasjerk = false;
        }
    }

    bool wasjerk;

    /// <summary>
    /// Advances the animation to the next frame, and loops the animation or stops it
    /// </summary>
    void NextFrame()
    {
        // Past the last cel the strip either loops back to LoopToFrame or stays Finished with
        // stripIndex out of range, which AssignCurrentFrame then ignores.
        stripIndex++;

        if (stripIndex >= currentStrip.Cels.Length)
        {
            state = States.Finished;

            // A negative MaxLoops loops forever; otherwise the strip loops MaxLoops extra times,
            // so MaxLoops 2 shows the cels three times in total.
            if (currentStrip.MaxLoops < 0 || repeatCount < currentStrip.MaxLoops)
            {
                // Advance the loop, go back to the loop frame specified
                repeatCount++;
                state = States.Playing;
                stripIndex = currentStrip.LoopToFrame;
            }
            else if (finished != null)
            {
                // The key frame is cleared before the finish callback, so a keyframe set by a Play
                // call made inside that callback is kept.
                keyframe = -1;
                keyaction = null;
                // Load in the finish function
                finished();
            }
        }

        // Runs after looping, so the key action fires again each time a loop passes back through
        // that frame.
        if(keyframe == stripIndex && keyaction != null)
        {
            keyaction();
        }

        AssignCurrentFrame();
    }

    void AssignCurrentFrame()
    {
        if (spriteRenderer == null)
            return;

        // Guards against the empty fake strip and against an index left past the end once the
        // strip has finished.
        if (stripIndex >= 0 && stripIndex < currentStrip.Cels.Length)
        {
            spriteRenderer.sprite = currentStrip.Cels[stripIndex];

            // Tell anyone who cares that the frame
            // has changed
            if (FrameChanged != null)
            {
                FrameChanged(stripIndex);
            }
        }
    }

    /// <summary>
    /// Sets the animation library used
    /// </summary>
    /// <param name="library">The animation set to use</param>
    public void SetLibrary(AnimationStrip[] library)
    {
        this.Library = library;
        currentStrip = this.Get(CurrentName);
        // Keeps the sprite when stripIndex is outside the new strip's cels, for example after a
        // finished strip or on a missing strip with no cels.
        if (stripIndex >= 0 && stripIndex < currentStrip.Cels.Length)
            spriteRenderer.sprite = currentStrip.Cels[stripIndex];
    }

    /// <summary>
    /// Gets an animation by name from the assigned library
    /// </summary>
    /// <param name="name">The name of the animation in the library</param>
    /// <returns>The animation strip as indexed in the library</returns>
    public AnimationStrip Get(string name)
    {
        foreach (var strip in Library)
        {
            if (strip.Name == name)
            {
                return strip;
            }
        }

        // Return a fake strip
        AnimationStrip fakeStrip = new AnimationStrip() { Cels = new Sprite[0], Name = "missing animation '"+name+"'" };
        return fakeStrip;
    }

    /// <summary>
    /// Sets the sprite renderer to use a specific sprite
    /// </summary>
    /// <param name="cel">The sprite to show</param>
    public void SetSprite(Sprite cel)
    {
        spriteRenderer.sprite = cel;
        // Stopping keeps Update from replacing the sprite assigned here on the next frame.
        this.state = States.Stopped;
    }

    /// <summary>
    /// Plays an animation, but automatically returns to the current one after it finishes
    /// </summary>
    /// <param name="name">The animation to play</param>
    /// <param name="finished">The function to call when it finishes</param>
    public void PlayAsInterrupt(string name, Action finished = null)
    {
        // Get the name first
        string cname = this.CurrentName;

        // Start a new one
        this.Play(name, () => {
            // Restart the previous animation
            this.Play(cname);
            // Fire off a call
            if (finished != null)
                finished();
        });
    }

    /// <summary>
    /// Plays an animation from the animation library
    /// </summary>
    /// <param name="name">The name of the animation in the library</param>
    /// <param name="finished">The function to call when it finishes</param>
    public void Play(string name, Action finished = null, int keyframe = -1, Action keyaction = null)
    {
        this.keyframe = keyframe;
        // Clearing first and then adding the new delegate replaces any key action left over from
        // an earlier Play call.
        this.keyaction = null;
        this.keyaction += keyaction;

        if (currentStrip != null)
        {
            // Asking for the strip that is already playing only resets the loop count, so the
            // frame, timer and previous finish callback all carry on.
            if (currentStrip.Name == name && this.state == States.Playing)
            {
                repeatCount = 0;
                return;
            }
        }

        currentStrip = this.Get(name);
        this.finished = finished;
        this.Restart();
    }

    public void Stop()
    {
        state = States.Stopped;
    }

    public void SkipToLastFrame()
    {
        // On a strip with no cels this gives -1, which AssignCurrentFrame ignores.
        stripIndex = currentStrip.Cels.Length - 1;
        AssignCurrentFrame();
    }

    public void Restart()
    {
        stripIndex = 0;
        timer = 0;
        repeatCount = 0;
        state = States.Playing;
        Playing = currentStrip.Name;
        AssignCurrentFrame();
    }

    public ScriptEvent PlayAnimationToEnd(string name, Action finished = null)
    {
        return ScriptEvent.Do(() => Play(name, finished))
            .Until(() => state == States.Finished || repeatCount > 0);
    }

    public ScriptEvent ScriptPlay(string name, Action finished = null)
    {
        return ScriptEvent.Do(() => Play(name, finished));
    }

    public bool HasFinished()
    {
        return this.state == States.Finished;
    }

    public bool IsRepeating()
    {
        return this.repeatCount > 0;
    }

    public bool HasPlayedOnce()
    {
        return this.state == States.Finished || this.repeatCount > 0;
    }

    public void FaceLeft()
    {
        flipped = true;
    }

    public void FaceRight()
    {
        flipped = false;
    }
}
