using UnityEngine;

public class BehaviourUFOBuildingVisibility : MonoBehaviour 
{
	public PolygonCollider2D tunnelCollider;
	public GameObject        tunnelOverlay;
	public PolygonCollider2D buildingCollider;
	public GameObject        buildingInterior;
	public GameObject        buildingExterior;
	public AnimationController garageDoorAnimation;

    public static bool ShowBuildingExteriorForCutscene;

    // Use this for initialization
	void Start()
	{
		if (Flags.UFO_WireMousy_Cut)
		{
			garageDoorAnimation.Play("Open");
		}
	}

	// Update is called once per frame
	void Update () 
	{
		// They start inactive, so we enable them to get the OverlapPoint
		tunnelCollider.gameObject.SetActive(true);  
		buildingCollider.gameObject.SetActive(true);

		var inTunnel   = tunnelCollider.OverlapPoint(Player.Mousy.transform.position);
		var inBuilding = buildingCollider.OverlapPoint(Player.Current.transform.position);
		tunnelOverlay.SetActive(!inTunnel);
		// During the bridge cutscene the exterior is forced on even when the player is inside.
		buildingInterior.SetActive(inBuilding && !ShowBuildingExteriorForCutscene);
		buildingExterior.SetActive(!inBuilding || ShowBuildingExteriorForCutscene);
	}
}
