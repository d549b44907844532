/*
 * Drives the television. The channel name lives in Strings.TVChannel and the knob picture in
 * static knobChannelIndex, so both outlast scene changes, while power comes from Flags.TVIsOn.
 * Update sets the screens and knobs each frame, and LateUpdate mirrors the small screen onto the
 * full one.
 */
using System;
using UnityEngine;

public class BehaviourTV : MonoBehaviour, IHandleEvents
{
	public AnimationController controller;
	public SpriteRenderer smallScreenRenderer, fullScreenRenderer;
	public SpriteRenderer powerKnob, channelKnob;
	public SpriteRenderer smallNewsForce, fullNewsForce;
	
	public Sprite knobOn, knobOff;
	public Sprite[] knobChannels;

	public static int knobChannelIndex;
	
	private string channelName;
	
	void Awake ()
	{
		channelKnob = GameObject.Find("Channel Knob").GetComponent<SpriteRenderer>();
		powerKnob = GameObject.Find("Power Knob").GetComponent<SpriteRenderer>();
		channelName = Strings.TVChannel;
		// With no stored channel, ChangeChannel starts from index −1 and lands on the first
		// library entry.
		if (string.IsNullOrEmpty(channelName))
		{
			ChangeChannel();
		}
		else
		{
			controller.Play(channelName);
		}
	}
	
	void Start ()
	{
		if (Flags.OpeningNight)
		{
			Flags.TVIsOn = true;
		}
	}
	
	void Update ()
	{
		if (smallNewsForce != null && fullNewsForce != null)
		{
			smallNewsForce.enabled = fullNewsForce.enabled = Flags.TVIsOn && Flags.OpeningNight && channelName == "News";
		}
		
		// The screens are hidden while the news overlay shows, which needs the TV on, opening
		// night and the News channel.
		fullScreenRenderer.enabled = smallScreenRenderer.enabled = Flags.TVIsOn && !(smallNewsForce != null && smallNewsForce.enabled);
		powerKnob.sprite = Flags.TVIsOn ? knobOn : knobOff;
		channelKnob.sprite = knobChannels[knobChannelIndex];
	}
	
	void LateUpdate ()
	{
		// LateUpdate runs after every Update, so the full screen copies the small screen's sprite
		// as it stands this frame.
		fullScreenRenderer.sprite = smallScreenRenderer.sprite;
	}
	
	public EventResponse HandleEvent (string type, string action)
	{
		if (type == "Change Channel")
		{
			ChangeChannel();
		}
		else if (type == "Power")
		{
			TogglePower();
		}
		else
        {
            return EventResponse.Unhandled;
		}
        return EventResponse.Handled;
	}
	
	void ChangeChannel ()
	{
		int channelIndex = -1;
		for (int i = 0; i < controller.Library.Length; i++)
		{
			if (controller.Library[i].Name == Strings.TVChannel) channelIndex = i;
		}
		
		channelIndex++;
		// Advances past the stored channel and wraps: with three entries and the current one at 2,
		// it becomes 0. The knob index steps on its own and wraps at its own length.
		if (channelIndex >= controller.Library.Length) channelIndex = 0;
		
		channelName = controller.Library[channelIndex].Name;
		controller.Play(channelName);
		Strings.TVChannel = channelName;
		
		knobChannelIndex++;
		if (knobChannelIndex >= knobChannels.Length) knobChannelIndex = 0;
	}
	
	void TogglePower ()
	{
		Flags.TVIsOn = !Flags.TVIsOn;
	}
}
