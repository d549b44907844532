/*
 * Turns the yelling audio source on or off each frame once the first three frames have passed,
 * from the sound setting and Birdman's argument flags.
 */
using UnityEngine;

public class BehaviourYellProximity : MonoBehaviour
{
    public AudioSource source;
    
    private int ticks = 0;
    private void Update()
    {
        ticks++;
        if (ticks > 3)
        {
            source.enabled = Settings.Sound && Flags.BirdmanGoneToArgue && !Flags.BirdmanArgued;
        }
    }
}
