/*
 * Keeps the audio source disabled at wake. From the fourth Update onward, it enables the source
 * only while the music or sound setting (chosen by itsMusic) is on.
 */
using UnityEngine;

public class ProximitySound : MonoBehaviour {
    public AudioSource source;
    private int ticks;
    public bool itsMusic;

    private void Awake()
    {
        if(source == null) source = GetComponent<AudioSource>();
        source.enabled = false;
    }

    void Update () {
        ticks++;
        if(ticks > 3)source.enabled = itsMusic?Settings.Music:Settings.Sound;
    }
}
