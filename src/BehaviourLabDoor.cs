/*
 * Every frame, shows the door open or closed to follow Flags.LabDoorUnlocked.
 */
using System;
using UnityEngine;

public class BehaviourLabDoor : MonoBehaviour
{
    private void Update()
    {
        base.GetComponent<AnimationController>().Play((!Flags.LabDoorUnlocked) ? "Door Close" : "Door Open", null, -1, null);
    }
}
