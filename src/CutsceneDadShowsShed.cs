/*
 * Hides Scarf Dad until final training is complete and whenever the police chase is on. Otherwise
 * it plays a scene once: Dropsy walks over, they hug, Dad tells a secret, and both walk off before
 * a fade into the shed interior scene.
 */
using System;
using UnityEngine;

public class CutsceneDadShowsShed : MonoBehaviour
{
	GameObject scarfDad;
	Walker scarfWalker;
	AnimationManager scarfManager;

	void Awake()
	{
		scarfDad = GameObject.Find ("Scarf Dad");
		scarfWalker = scarfDad.GetComponent<Walker> ();
		scarfManager = scarfDad.GetComponent<AnimationManager> ();
	}

	void Update()
	{
		// the police are rounding up the homeless
		if (!Flags.FinalTrainingComplete || Flags.PoliceChase)
		{
			scarfDad.SetActive (false);
			return;
		}

		// scripted event
		if (!Flags.DadHasOpenedShed && Flags.FinalTrainingComplete) {Play(); }
	}

	void Play()
	{
		// Set first so the Update check fails from the next frame on.
		Flags.DadHasOpenedShed = true;
		CameraSystem.Follow(scarfDad.transform);

		Director.Enqueue (
			Player.Dropsy.walker.ScriptWalkTo (135f, -15f, Directions.UpLeft),
			Dialogue2.ScriptPlay ("Proud Of Dropsy", scarfDad),
			1,
			ScriptEvent.Do (() => {
				Player.Dropsy.manager.PlayCustom ("Hug Success Side");
				scarfManager.PlayCustom ("Hug");
		}).Until (Player.Dropsy.manager.NotPlayingCustom).Finally (() => {
				scarfManager.StopCustom ();
			}),

			1,
			Dialogue2.ScriptPlay ("Tell Secret", scarfDad),
			1,
			ScriptEvent.Do (() => {
				// Dropsy matches Dad's walking speed so they move together, and the step waits
				// only for Dad to stop.
				Player.Dropsy.walker.MatchSpeed (scarfWalker);
				scarfWalker.WalkTo (-208f, 16f, Directions.None);
				Player.Dropsy.walker.WalkTo (-170f, -12f, Directions.None);
			}).Until (scarfWalker.IsStopped),
			ScreenFader.ScriptFadeOut (),
			3,
			ScriptEvent.Do (() => {
				SceneBridge.ChangeToScene ("BigTop Shed Interior");
			}),
			ScreenFader.ScriptFadeIn ()
		);
	}
}
