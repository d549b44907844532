/*
 * Opens the beach gate when the three lock rollers read 3, 5 and 4, and each frame shows the open
 * or closed gate from Flags.TollboothFenceGateOpen.
 */
using System;
using UnityEngine;

public class BehaviourBeachGate : MonoBehaviour
{
	public Transform GateOpen;
	public Transform GateClosed;

	public BehaviourLockRoller Roller1;
	public BehaviourLockRoller Roller2;
	public BehaviourLockRoller Roller3;

	private void Update()
	{
		bool prevGateState = Flags.TollboothFenceGateOpen;
		if (Roller1.Number == 3 && Roller2.Number == 5 && Roller3.Number == 4) {
			Flags.TollboothFenceGateOpen = true;
			// The saved previous value limits the closeup close and the sound to the frame the
			// gate first opens.
			if (!prevGateState) {
				CloseupWindow.Close();
				SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzlesolve");
			}
		}
		GateOpen.gameObject.SetActive(Flags.TollboothFenceGateOpen);
		GateClosed.gameObject.SetActive(!Flags.TollboothFenceGateOpen);

		GateClosed.transform.position = new Vector3(GateClosed.position.x, GateClosed.position.y, (Player.Current.transform.position.x > 40 ? -100 : 0));
	}
}
