/*
 * Handles the clown car that the player arrives at: a hug plays an animation, and otherwise the
 * car either opens the world map or refuses with a hint. Awake reads the walk-to point and hides
 * the car unless the stored clown-car scene is the active scene. Start then removes the car
 * entirely during a police chase or on opening night.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Represents Dropsy's clown car, which opens the world map
/// </summary>
public class ClownCar : MonoBehaviour, IHandleEvents
{
    public Vector3 walkToPoint;

    public static bool IsAvailable
    {
        get
        {
            // The car flag is required, and Birdy must not have rejoined unless Dropsy also has
            // Birdy's mom.
            return Flags.DropsyHasClownCar && (!Flags.BirdyHasRejoined || Flags.DropsyHasBirdysMom);
        }
    }

    public void Awake()
    {
        // This needs a child named "WalkToPoint"; without one, Find returns null and reading
        // position throws.
        walkToPoint = transform.Find("WalkToPoint").position;

        if(Strings.ClownCarScene != SceneManager.GetActiveScene().name)
        {
            gameObject.SetActive(false);
        }
    }

    public void Start()
    {
        if(Flags.PoliceChase || Flags.OpeningNight)
        {
            Destroy(gameObject);
        }
    }

    public EventResponse HandleEvent(string type, string action)
    {
        if (type == "Arrive")
        {
            // Test a hug on the clown car
            if(action == "Hug")
            {
                // Hug is checked before availability, so hugging works even when the map is
                // locked.
                HugCar();
            }
            else if (!IsAvailable)
            {
                Player.Dropsy.EnqueueNo();
                Director.Enqueue(new object[] { Dialogue2.ScriptPlay("Find Birdys Mom", GameObject.Find("Eughh")) });
            }
            else
            {
                WorldMap.Show("");
            }

            return EventResponse.Handled;
        }

        return EventResponse.Unhandled;
    }

    private void HugCar()
    {
        Director.Enqueue(new object[]
        {
            Player.Dropsy.GetComponent<AnimationManager>().ScriptedPlayCustom("Hug Success Side", () =>
            {
                // The flag is set in the finished callback, so it is only set once the hug
                // animation completes.
                Flags.HuggedClownCar = true;
            })
        });
    }
}
