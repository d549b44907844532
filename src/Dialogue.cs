/*
 * Shows floating icon "speech" above an object. SpriteLoop cycles one icon's cels at a fixed rate
 * scaled by speed. Dialogue builds one child icon object per loop under a DialoguePoint marker in
 * Awake. Each Update then advances every loop, lays the icons out in a centred row and grows or
 * shrinks them. IsPlaying is switched on by a matching event, Play or a script event, and is
 * switched off by a time limit, the action button or Stop; the first Update after it turns off
 * fires a "Dialogue Finished" event.
 */
using System;
using UnityEngine;

[Serializable]
public class SpriteLoop
{
    /// <summary>
    /// The default framerate to play animations at
    /// </summary>
    public static float Framerate = 85f / 1000f;

    public Sprite[] cels;
    public float speed = 1;

    private int index = 0;
    private float timer = 0;

    /// <summary>
    /// These are created at runtime in Dialogue.Awake, so they are not saved with the component.
    /// </summary>
    [NonSerialized]
    public Transform transform;

    [NonSerialized]
    public SpriteRenderer renderer;

    /// <summary>
    /// This is null when there are no cels or the index is out of range.
    /// </summary>
    public Sprite Cel { get { return cels.Length > 0 && index < cels.Length ? cels[index] : null; } }

    public void Update()
    {
        timer += Time.deltaTime * speed;
        // A loop catches up on long frames; for example, speed 1 and a 0.2 s frame give two steps
        // past 0.085, leaving about 0.03.
        while(timer >= Framerate)
        {
            timer -= Framerate;
            index++;

            // This wraps back to the first cel. With no cels, the index resets to 0 on each step
            // and Cel stays null.
            if(index >= cels.Length)
            {
                index = 0;
            }
        }

        renderer.sprite = Cel;
    }
}

/// <summary>
/// Handles creating 'dialogue' in the form of floating icons of people/things speaking to eachother
/// </summary>
public class Dialogue : MonoBehaviour, IHandleEvents
{
    public string name = "";
    public SpriteLoop[] iconSprites;
    public string onEvent = "Arrive";
    public string withAction = "Click";
    public bool IsPlaying { get; set; }
    
    private Transform dialoguePoint;
    private float scaleStep;
    private float activeTimer;

    private Action finished;

    private void Awake()
    {
        // Find a dialogue point
        dialoguePoint = transform.Find("DialoguePoint");
        if(dialoguePoint == null)
        {
            // A missing marker is created at the object's origin, so the icons always have a
            // parent.
            dialoguePoint = new GameObject("DialoguePoint").transform;
            dialoguePoint.parent = transform;
            dialoguePoint.localPosition = Vector3.zero;
        }

        // Turn off its rendering, since it's just a marker
        var pointRenderer = dialoguePoint.GetComponent<Renderer>();
        if (pointRenderer != null)
            pointRenderer.enabled = false;

        // Round its position
        dialoguePoint.localPosition = new Vector3((int)dialoguePoint.localPosition.x, (int)dialoguePoint.localPosition.y, dialoguePoint.localPosition.z);
        
        for (var i = 0; i < iconSprites.Length; i++)
        {
            var icon = iconSprites[i];

            // Each icon gets its own child so that layout and scaling act relative to the marker.
            icon.transform = new GameObject("DialogueIcon").transform;
            icon.transform.parent = dialoguePoint;

            icon.renderer = icon.transform.gameObject.AddComponent<SpriteRenderer>();
            if (icon.cels.Length > 0)
                icon.renderer.sprite = icon.cels[0];
        }

        // Position sprites
        PositionCels();
    }

    void Update()
    {
        foreach (var icon in iconSprites)
        {
            icon.Update();
        }

        if (IsPlaying)
        {
            // Pressing the action button ends the dialogue only after 2 seconds, and only while
            // Director blocks control; it ends on its own after 3 seconds.
            if (activeTimer > 2f && Controls.ActionButton.WasJustReleased && Director.BlockControl)
            {
                IsPlaying = false;
            }

            activeTimer += Time.deltaTime;

            if (activeTimer > 3)
            {
                IsPlaying = false;
            }
        }
        else
        {
            // A nonzero timer means a showing has just ended. Resetting the timer makes the finish
            // event fire only once per showing.
            if (activeTimer > 0)
            {
                activeTimer = 0;
                Clickable.FireEventOn(gameObject, "Dialogue Finished", name);

                if(finished != null)
                {
                    finished();
                }
            }
        }

        PositionCels();
        ScaleCels();
    }

    public EventResponse HandleEvent(string type, string action)
    {
        // "Any" matches every event type, and an empty withAction matches every action.
        if(onEvent == "Any" || onEvent == type)
        {
            if (string.IsNullOrEmpty(withAction) || withAction == action)
            {
                IsPlaying = true;

                Director.Enqueue(new object[] { 3 });

                return EventResponse.Handled;
            }
        }
        return EventResponse.Unhandled;
    }

    /// <summary>
    /// Plays the dialogue regardless of event state
    /// </summary>
    public void Play()
    {
        IsPlaying = true;
    }

    /// <summary>
    /// Stops the dialogue immediately
    /// </summary>
    public void Stop()
    {
        IsPlaying = false;
    }

    /// <summary>
    /// Returns whether the dialogue is done playing
    /// </summary>
    /// <returns></returns>
    public bool IsFinished()
    {
        return !IsPlaying;
    }

    private void PositionCels()
    {
        // Determine horizontal size of all into consideration
        float size = 0;
        foreach (var icon in iconSprites)
        {
            // Treats 64-wide cels as 48 wide, so they pack closer together; an icon without cels
            // has no Cel and takes no room.
            if (icon.Cel == null) continue;
            size += icon.Cel.rect.width == 64 ? 48 : icon.Cel.rect.width;
        }

        // Position icons so they're all even in the parent transform
        var cursor = Vector3.zero;
        // The cursor starts at half the total width so the row is centred. For example, widths 64
        // and 32 count as 80, so the first centre is at -16 and the second at 24.
        cursor.x -= size / 2;

        foreach (var icon in iconSprites)
        {
            if (icon.Cel == null) continue;
            var rect = icon.Cel.rect;
            var iconwidth = rect.width == 64 ? 48 : rect.width;
            cursor.x += iconwidth / 2;

            // The y value is raised by half the height so the icon's bottom sits on the point.
            // Casting to int truncates toward zero, and then 0.5 is added.
            icon.transform.localPosition = new Vector3(0.5f + (int)cursor.x, 0.5f + (int)(cursor.y + rect.height / 2), cursor.z);

            cursor.x += iconwidth / 2;
        }
    }

    private void ScaleCels()
    {
        var inc = Time.deltaTime * 1.5f;
        // The step moves 1.5 per second toward 1 while playing and toward 0 otherwise, so a full
        // grow takes about 0.67 s.
        scaleStep = Util.Clamp(scaleStep + (IsPlaying ? inc : -inc), 0, 1);

        foreach (var icon in iconSprites)
        {
            icon.transform.localScale = Vector3.one * Util.EaseEnds(scaleStep, 1f);
        }
    }

    public static Dialogue Find(string dialogueName, GameObject searchObject)
    {
        // This compares the component's own name field and searches only components on that
        // object, not its children.
        foreach(var dialogue in searchObject.GetComponents<Dialogue>())
        {
            if (dialogue.name == dialogueName)
            {
                return dialogue;
            }
        }

        return null;
    }

    public static ScriptEvent FindAndPlayUntilEnd(string dialogueName, GameObject searchObject)
    {
        var d = Dialogue.Find(dialogueName, searchObject);

        // Null is returned when no dialogue matches.
        if (d == null)
        {
            return null;
        }

        // The event starts the dialogue and ends once Update turns IsPlaying off.
        return new ScriptEvent
        {
            StartAction = () =>
            {
                d.IsPlaying = true;
            },
            EndCondition = () => !d.IsPlaying
        };
    }
}
