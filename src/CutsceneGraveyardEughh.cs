using UnityEngine;

public class CutsceneGraveyardEughh : MonoBehaviour
{
	private AnimationController controller;


	// Start is called before the first frame update
	void Start()
	{
		controller = gameObject.GetComponentInChildren<AnimationController>();
	}


	// Update is called once per frame
	void Update()
	{
		// scripted event : eughh tells dropsy to go home
		if (!CloseupWindow.IsOpen && !Director.BlockControl && Flags.DropsyHasPlacedDrawing && Flags.DropsyHasPlacedSock) {
			if (!Flags.EughhSaidGoHome) {TellGoHome(); }
		}
	}

	void TellGoHome()
	{
		// The flag is set before anything is queued, so the scene cannot start twice.
		Flags.EughhSaidGoHome = true;
		AnimationManager eughhanim = Player.Eughh.GetComponent<AnimationManager> ();

		CloseupWindow.Close ();
		Director.Enqueue (
			ScriptEvent.Do (() => {
				Player.Dropsy.manager.PlayCustom ("Dance");
                Dropsy.SoundDelighted();

			}),
			2f,
			ScriptEvent.Do (() => {
				Player.Dropsy.manager.StopCustom ();
				Player.Dropsy.walker.TurnTo (Directions.DownRight);

				// disable eughh's follow
				Player.Eughh.shouldFollow = false;
			}),

			ScriptEvent.Do (() => {
                //eughh walks over to the houses to bark
                Player.Eughh.walker.WalkTo (-225f, -60f, Directions.Left, () => { 
                    // The bark starts when Eughh arrives; the direction set after the call applies
                    // immediately, before the walk ends.
                    eughhanim.PlayCustom ("Bark");
                }); ;
                Player.Eughh.walker.SetDirection (Directions.Left);
			}),

			1f,
            Dialogue2.ScriptPlay ("Go Home", GameObject.Find ("Eughh")),
            0.5f,
            ScriptEvent.Do (() => {
                eughhanim.PlayCustom("Bark");
            }),

            Dialogue2.ScriptPlay ("Use Toilet", GameObject.Find ("Eughh")),
			0.1f,
			ScriptEvent.Do (() => {
				// Eughh follows again and the bark loop stops only after both dialogue lines.
				Player.Eughh.shouldFollow = true;
				eughhanim.StopCustom ();
			}), 
			0.1f
		);
	}
}
