/*
 * Guards an area of the mine. Whenever the current player stands inside the turret's collider, it
 * plays a warning and a shoot animation that spawns a laser blast aimed at the player's position.
 * Shots are at least two seconds apart. Once MineTurretChewed is set, the turret stays cut and
 * silent.
 */
using UnityEngine;

public class BehaviourMineTurret : MonoBehaviour 
{
    private PolygonCollider2D targetArea;

    public AnimationController controller;
    public AnimationController siren;

    public AudioClip[] Barks;

    private float cool = 0;
    private bool shot = false;
    void Awake()
    {
        targetArea = GetComponent<PolygonCollider2D>();
    }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if (Flags.MineTurretChewed)
        {
            controller.Play("Cut");
            siren.Play("Off");
            return;
        }
        // While the turret is active, this flag is cleared every frame, so the tramway door flag
        // cannot stay set until the turret is chewed.
        Flags.MineTramwayDoorOpened = false;
        if (targetArea.OverlapPoint(Player.Current.transform.position))
        {
            Fire();
        }
        if (cool > 0) cool -= Time.deltaTime;
        else
        {
            controller.Play("Idle");
        }
	}

    private void Fire()
    {
        if (cool > 0 || Director.BlockControl) return;
        cool = 2;
        SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/robot-warning");
        SoundPlayer.PlayClip(Util.Random(Barks));
        controller.Play("Shoot", () =>
            {
                controller.Play("Idle");
                shot = false;
            },6,()=> {
                // The shot flag limits each Shoot animation to one blast. It is reset when the
                // animation completes.
                if (!shot)
                {
                    shot = true;
                    SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/robot--shoot-fire");
                    var go = Instantiate(Resources.Load("Prefabs/Effects/Lazer Blast") as GameObject);
                    go.GetComponent<BehaviourLabLazerblast>().target = Player.Current.transform.position;
                    go.transform.position = new Vector3(-152, -50, 0);
                }
            });
    }
}
