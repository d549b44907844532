/*
 * Shows the band performing at night once the band has a job, playing its music and ambience and
 * queuing the finished flag. Otherwise it hides the band and stage objects.
 */
using UnityEngine;

public class CutsceneRecordStore : MonoBehaviour
{
	public AudioClip[] BandMusic;
	public AudioClip[] PerformanceAmbience1;
	public AudioClip[] PerformanceAmbience2;
	GameObject band;
	GameObject stage;
	void Start () 
	{
		band = GameObject.Find ("Band");
		stage = GameObject.Find ("Background Performance");

		if (Flags.BandHasJob && Clock.CurrentTime == TimeOfDay.Night) {
			BandPerforms ();
			return;
		} else {
			NormalRecordStore ();
		}

	}

	void BandFinished()
	{
		GameObject.Find ("Band").SetActive (false);
		GameObject.Find ("Background Performance").SetActive (false);
	}

	void BandPerforms()
	{
		MusicPlayer.PlayTracks (BandMusic, PerformanceAmbience1, PerformanceAmbience2);
		Director.Enqueue (
			ScriptEvent.Do (() => 
				{
					Flags.BandFinishedPlaying = true;
				})
		);
	}

	void NormalRecordStore()
	{
		// Checks for null because GameObject.Find returns null when no active object has the name.
		if (band != null)
			band.SetActive (false);
		if (stage != null)
			stage.SetActive (false);
	}

}
