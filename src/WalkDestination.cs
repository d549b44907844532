/*
 * Keeps a marker at the current player's walk destination while Enabled is set and that player is
 * walking; otherwise it parks the marker at -9999 on each axis. It reparents itself under "Stage"
 * when one exists.
 */
using UnityEngine;

public class WalkDestination : MonoBehaviour
{
    public static bool Enabled;

    void Start()
    {
        var stage = GameObject.Find("Stage");
        if (stage != null)
            gameObject.transform.parent = stage.transform;
        transform.position = Vector3.one * -9999;
        name = "Walk Destination";
    }

    void Update()
    {
        // Only x and y follow the destination; the marker keeps its own z.
        if (Enabled && Player.Current.walker.State == Walker.States.Walking)
            transform.position = new Vector3(Player.Current.walker.ActualDestination.x, Player.Current.walker.ActualDestination.y, transform.position.z);
        else transform.position = Vector3.one * -9999;
    }
}
