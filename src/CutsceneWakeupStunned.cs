/*
 * Plays Dropsy's stunned animation when the scene starts, and in one circus ring scene also starts
 * the police chase.
 */
using UnityEngine;

public class CutsceneWakeupStunned : MonoBehaviour 
{
	void Start () 
	{
		Director.Enqueue(
			Player.Dropsy.manager.ScriptedPlayCustom("Stunned"),
			1
		);

		if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.ToLower() == "snack cake complex chaos circus ring")
		{
			Flags.PoliceChase = true;
			Achievements.CheckFinalForm();	
		}
	}
}
