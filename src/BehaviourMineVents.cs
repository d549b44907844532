/*
 * Keeps two mine vents and the tramway door matched to their flags. Awake finds the scene objects
 * by name, and Start and then every Update apply any change of state. Each change runs only once,
 * because the matching clickable's Disabled value also records that the change was applied. Start
 * passes awakening as true, so a vent or door that changed on an earlier visit jumps straight to
 * its final frame.
 */
using UnityEngine;
using PolyNav;

public class BehaviourMineVents : MonoBehaviour 
{
	private Clickable          leftVentClickable;
	private AnimationController leftVentController;
	private Clickable          rightVentClickable;
	private AnimationController rightVentController;
	private CompanionObstacle LeftBirdBlocker;
	private CompanionObstacle RightBirdBlocker;

    private PolyNavObstacle    doorBlocker;
    private CompanionObstacle  doorMouseZone;
	private Clickable          doorClickable;
	private AnimationController doorController;

	void Awake()
	{
		var leftVent   = GameObject.Find("Left Vent");
		leftVentClickable   = leftVent.GetComponent<Clickable>();
		leftVentController  = leftVent.GetComponentInChildren<AnimationController>();

		var rightVent  = GameObject.Find("Right Vent");
		rightVentClickable  = rightVent.GetComponent<Clickable>();
		rightVentController = rightVent.GetComponentInChildren<AnimationController>();

		var door      = GameObject.Find("Tramway Door");
		doorController      = door.GetComponentInChildren<AnimationController>();
		doorClickable       = GameObject.Find("Door Lever").GetComponent<Clickable>();

		LeftBirdBlocker      = GameObject.Find("Left Vent Birdblocker").GetComponent<CompanionObstacle>();
		RightBirdBlocker      = GameObject.Find("Right Vent Birdblocker").GetComponent<CompanionObstacle>();

		doorBlocker         = GameObject.Find("Door Blocker").GetComponent<PolyNavObstacle>();
		doorMouseZone       = GameObject.Find("Door Mouse Zone").GetComponent<CompanionObstacle>();
	}

	void Start()
	{
		UpdateVentState(true);
		UpdateDoorState(true);
	}

	void Update()
	{
		UpdateVentState();
		UpdateDoorState();
	}

	private void UpdateVentState(bool awakening = false)
	{
		// A knocked vent stops blocking the bird companion and falls. The callback passed with 5
		// plays an impact sound, and the vent's z is set to 1.
		if (Flags.MineLeftVentKnocked && !leftVentClickable.Disabled) {
            SoundPlayer.Play("Audio/Sounds/new sounds/mine and tram sounds/mine-grate-hit");
			LeftBirdBlocker.obstacleForBirdie = false;
			leftVentClickable.Disabled = true;
            leftVentController.Play("Fall", null, 5, () =>
            {
                SoundPlayer.Play("Audio/Sounds/new sounds/mine and tram sounds/mine-grate-impact");
            });
			leftVentController.transform.position = new Vector3(leftVentController.transform.position.x, leftVentController.transform.position.y, 1);
			if (awakening) leftVentController.SkipToLastFrame();
		}
		if (Flags.MineRightVentKnocked && !rightVentClickable.Disabled) {
            SoundPlayer.Play("Audio/Sounds/new sounds/mine and tram sounds/mine-grate-hit");
			RightBirdBlocker.obstacleForBirdie = false;
			rightVentClickable.Disabled = true;
            rightVentController.Play("Fall",null,5, () =>
            {
                SoundPlayer.Play("Audio/Sounds/new sounds/mine and tram sounds/mine-grate-impact");
            }); 
			rightVentController.transform.position = new Vector3(rightVentController.transform.position.x, rightVentController.transform.position.y, 1);
			if (awakening) rightVentController.SkipToLastFrame();
		}
	}

	private void UpdateDoorState(bool awakening = false)
	{
		// Both flags are needed, because the turret script clears MineTramwayDoorOpened every
		// frame until MineTurretChewed is set.
		if (Flags.MineTramwayDoorOpened && Flags.MineTurretChewed && !doorClickable.Disabled) {
			doorBlocker.enabled = false;
			// Opening turns off the navigation blocker and clears every companion's obstacle flag
			// on the door zone, so all four can pass.
			doorMouseZone.obstacleForDropsy = doorMouseZone.obstacleForEughh = doorMouseZone.obstacleForMousy = doorMouseZone.obstacleForBirdie = false;
			doorClickable.Disabled = true;
			doorController.Play("Open");
			if (awakening) doorController.SkipToLastFrame();
		}
	}
}
