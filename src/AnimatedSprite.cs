/*
 * Steps through Cels at framesPerSecond and shows the current cel on the sprite renderer. It loops
 * back to loopToFrame until maxLoops is used up, then holds the last cel, calls Finished and
 * destroys the object if destryOnFinish is set. A "restart animation" event replays it with a
 * Finished callback that clears itself after it runs.
 */
using UnityEngine;
using System;

public class AnimatedSprite : MonoBehaviour, IHandleEvents
{
	public int framesPerSecond = 6;
	public SpriteRenderer spriteRenderer;
	public bool destryOnFinish = false;
	/// <summary>
	/// A negative value loops forever; otherwise it is the number of jumps back to loopToFrame
	/// before the animation ends.
	/// </summary>
	public int maxLoops = -1;
	public int loopToFrame = 0;

	public Sprite[] Cels;
	int index = 0;
	int loops = 0;
	float timer = 0;

    public Action Finished
    {
        get;
        set;
    }

    public bool AnimationHasEnded
    {
        get;
        set;
    }

	float FrameDuration { get{return 1f/framesPerSecond;} }
	public Sprite CurrentCel { get { if(Cels.Length > 0 && index < Cels.Length) return Cels [index];  else return null; } }

	void Awake()
	{
		if (spriteRenderer == null)
			spriteRenderer = gameObject.GetComponent<SpriteRenderer> ();
	}

	void Update () 
	{
		timer += Time.deltaTime;

		// Consumes whole frame durations, so a long frame skips cels: at 6 fps each cel lasts
		// about 0.167 s, and a 0.4 s frame advances two cels and leaves about 0.067 s in timer.
		while(timer >= FrameDuration)
		{
			timer -= FrameDuration;
			index ++;

			if (index >= Cels.Length)
			{
				AnimationHasEnded = false;

				if (loops < maxLoops || maxLoops < 0)
				{
					index = loopToFrame;
					loops++;
				} 

				else
				{
					AnimationHasEnded = true;
					index = Cels.Length-1;

                    if (Finished != null) Finished();

                    if (destryOnFinish)
                        Destroy(gameObject);
                }

			}

			if (index < 0)
				index = 0;
		}

		spriteRenderer.sprite = Cels [index];
	}        

    public void RestartAnimation()
    {
        AnimationHasEnded = false;
        timer = 0;
        index = 0;
        loops = 0;
    }

	public EventResponse HandleEvent (string type, string action)
	{
		if (action == "restart animation")
        {
            Finished = () =>
            {
                CloseupWindow.Show(GameObject.Find("Closeup Computer UI").transform);
                Finished = null;
            };

            RestartAnimation();

            return EventResponse.Handled;
        }

		return EventResponse.Unhandled;
	}

}
