/*
 * Runs the junkyard scene where the mutant rat chases Mousy to the pipe, and restores that state
 * on later loads. The first Update triggers the chase. It opens both navigation blockers, walks
 * Mousy and the rat to their spots, and closes the junk blocker when Mousy arrives. Until Mousy is
 * rescued, she is kept at (5, 29) and marked unavailable.
 */
using UnityEngine;

public class CutsceneMouseTrap : MonoBehaviour 
{
	GameObject rat;
	Walker ratWalker;
	AnimationManager ratManager;
	PolyNav.PolyNavObstacle tubBlocker, junkBlocker;
	Collider2D pipeCollider;

	void Start()
	{
		rat = GameObject.Find ("Mutant Rat");
		ratWalker = rat.GetComponent<Walker> ();
		ratManager = rat.GetComponent<AnimationManager> ();

		tubBlocker = GameObject.Find("Tub Blocker").GetComponent<PolyNav.PolyNavObstacle>();
		junkBlocker = GameObject.Find("Junk Blocker").GetComponent<PolyNav.PolyNavObstacle>();
		pipeCollider = GameObject.Find ("Pipe Collider").GetComponent<Collider2D> ();

		if(!Flags.JunkyardRatChasedMousy) return;

		if(!Flags.MousyRescued)
		{
			rat.transform.position = new Vector3(100, -10, 0);
			ratWalker.SetDirection(Directions.Left);
			Player.Mousy.Enabled = true;
			Mousy.IsAvailable = false;
			Player.Mousy.transform.position = new Vector3(5, 29, 0);

		}

		else
		{
			// After the rescue the plate clickables are switched off; the tub blocker is enabled
			// only in that case.
			GameObject.Find("Plate Left").GetComponent<Clickable>().Disabled = true;
			GameObject.Find("Plate Right").GetComponent<Clickable>().Disabled = true;
		}
	
		tubBlocker.enabled = Flags.MousyRescued;


	}

	void Update()
	{
		if(!Flags.JunkyardRatChasedMousy)
		{
			ChaseMousy ();
			return;
		}

		if(!Flags.MousyRescued && !Director.BlockControl)
		{
			Player.Mousy.Enabled = true;
			Mousy.IsAvailable = false;
			Player.Mousy.transform.position = new Vector3(5, 29, 0);
		}
	}

	void ChaseMousy()
	{
		Flags.JunkyardRatChasedMousy = true;

		Player.Mousy.transform.position = new Vector3(160, -30, 0f);
		Player.Mousy.Enabled = true;
		Mousy.IsAvailable = false;
		tubBlocker.enabled = false;
		junkBlocker.enabled = false;

		Director.Enqueue(
			ScriptEvent.Do(()=>
				{
					Player.Mousy.transform.position = new Vector3(160, -30, 0f);
					Player.Mousy.walker.WalkTo(5, 29, Directions.None, ()=>
						{
							junkBlocker.enabled = true;
							Player.Mousy.walker.SetDirection(Directions.Right);
						});

					ratWalker.WalkTo(new Vector2(100, -10), Directions.Left, ()=> ratManager.PlayCustom("Hiss"));
				}).ThenRepeat(
					()=>
					{
						// Hides Mousy's sprite while her position lies inside the pipe collider.
						// The loop ends once her arrival callback re-enables the junk blocker, or
						// once the blocker is destroyed.
						Player.Mousy.spriteRenderer.enabled = !pipeCollider.OverlapPoint(new Vector2(Player.Mousy.transform.position.x, Player.Mousy.transform.position.y));
					}).Until(()=>junkBlocker == null || junkBlocker.enabled).Finally(()=>junkBlocker.enabled = true));
	}


}
