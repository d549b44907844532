/*
 * Runs the guitar delivery once the radio show has been called. Before that the guitar stays
 * hidden, and the delivery plays only while the delivered flag is unset. Per-frame Repeat steps
 * move the courier in three legs while the camera follows him, then the camera returns to the
 * player. The flag is set at the end, so later loads skip the cutscene.
 */
using UnityEngine;

public class CutsceneGuitarDelivery : MonoBehaviour
{
	public GameObject deliveryDude;
	public GameObject guitar;

	void Start()
	{
		if (!Flags.CalledRadioShow) 
			guitar.SetActive(false);

		if (Flags.CalledRadioShow && !Flags.GuitarHasBeenDelivered) 
		{
			Play ();
		}

	}
		
	void Play()
	{
		var walker = deliveryDude.GetComponent<Walker> ();
		var anim = deliveryDude.GetComponentInChildren<AnimationController> ();

		guitar.SetActive (true);

		Director.Enqueue(
			0.1,
			ScriptEvent.Do(()=>
			{
				SoundPlayer.Play("Audio/Sounds/World SFX/scooter-engine");
			}),
			1,
			ScriptEvent.Do(()=>
			{
				CameraSystem.Follow(deliveryDude.transform, false);
			}),
			1,
			ScriptEvent.Repeat(()=>
			{
				// Speeds are in units per second through Time.deltaTime. Each leg is faster and
				// steeper (25/15, then 36/30, then 48/64) and ends once y falls below -27, -60 and
				// -133 in turn.
				deliveryDude.transform.position = new Vector3(deliveryDude.transform.position.x - Time.deltaTime*25 , deliveryDude.transform.position.y - Time.deltaTime*15, deliveryDude.transform.position.z);
			}).Until(()=>deliveryDude.transform.position.y < -27),
			ScriptEvent.Repeat(()=>
			{
				deliveryDude.transform.position = new Vector3(deliveryDude.transform.position.x - Time.deltaTime*36 , deliveryDude.transform.position.y - Time.deltaTime*30, deliveryDude.transform.position.z);
			}).Until(()=>deliveryDude.transform.position.y < -60),
			ScriptEvent.Repeat(()=>
			{
				deliveryDude.transform.position = new Vector3(deliveryDude.transform.position.x - Time.deltaTime*48, deliveryDude.transform.position.y - Time.deltaTime*64, deliveryDude.transform.position.z);
			}).Until(()=>deliveryDude.transform.position.y < -133),
			1,
			ScriptEvent.Do(()=>
			{
				CameraSystem.Follow(Player.Current.transform, false);
			}),
			1,
			ScriptEvent.Do(()=>
			{
				Flags.GuitarHasBeenDelivered = true;
				Player.Dropsy.manager.PlayCustom("Dance");
				Dropsy.SoundDelighted();
			}),
			0.5
		);
	}

}
