/*
 * Shows the UFO bridge. Start sets the extended or retracted pose without animation. Update plays
 * the extend animation once if UFO_BridgeExtended turns true during the scene, and shows the UFO
 * once UFO_Appeared is set.
 */
using UnityEngine;

public class BehaviourUFOBridge : MonoBehaviour 
{
	public GameObject UFO;
	AnimationController animationController;
	private bool wasExtended = false;

	// Use this for initialization
	void Start () 
	{
		animationController = GetComponentInChildren<AnimationController>();

		if (Flags.UFO_BridgeExtended)
		{
			SetExtended();
		}
		else
		{
			SetRetracted();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// wasExtended stops Extend from starting again every frame.
		if (Flags.UFO_BridgeExtended && !wasExtended)
		{
			Extend();
		}

		if (Flags.UFO_Appeared)
		{
			UFO.SetActive(true);
		}
	}

	void Extend()
	{
		animationController.Play("Extend", () =>
			{
				animationController.Play("Extended");
			});
        SoundPlayer.Play("Audio/Sounds/new sounds/junkyard sounds/junkyard-tram-send");
		wasExtended = true;
	}

	void SetExtended()
	{
		animationController.Play("Extended");
		wasExtended = true;
	}

	void SetRetracted()
	{
		animationController.Play("Retracted");
		wasExtended = false;
	}
}
