/*
 * Shows where the tram is, based on TramAtJunkyard, and slides the waste cars away along x once
 * the tram is at the junkyard.
 */
using UnityEngine;

public class BehaviourTramControls : MonoBehaviour 
{
	private GameObject button;
	private GameObject wasteCars;
	private float  tramVelocity;

	private AnimationController controller;

	private void Awake()
	{
		wasteCars     = GameObject.Find("Waste Cars");
		button        = GameObject.Find ("Send Car Button");
		controller    = transform.Find("Closeup").GetComponent<AnimationController>();
	}

	private void Start()
	{
		// The cars are parked far below unless Eughh is lost and the tram is still at the mine.
		if (Flags.TramAtJunkyard || !Flags.EughhGotLost)
			wasteCars.transform.position = new Vector3(0, -9000, 0);
	}

	private void Update()
	{
		controller.Play(Flags.TramAtJunkyard ? "Tram At Junkyard" : "Tram At Mine");
		button.SetActive(!Flags.TramAtJunkyard);

		// The velocity falls by 2 per second and stops at -20 per frame. After 10 seconds, the
		// cars move 20 units left each frame until x reaches -9000.
		if (Flags.TramAtJunkyard) tramVelocity -= Time.deltaTime * 2;
		if (tramVelocity < -20f) tramVelocity = -20f;
		float posX = wasteCars.transform.position.x;
		posX += tramVelocity;
		if (posX > 9000) posX = 9000;
		else if (posX < -9000) posX = -9000;
		wasteCars.transform.position = new Vector3(posX, wasteCars.transform.position.y, wasteCars.transform.position.z);

}
}
