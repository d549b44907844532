/*
 * Lets Dropsy hug a reunion character in place and records the hug under a flag name chosen per
 * instance. Only a "Hug" action on "Arrive" is handled.
 */
using UnityEngine;

[RequireComponent(typeof(AnimationManager))]
public class BehaviourReunionPerson : MonoBehaviour, IHandleEvents
{
    private AnimationManager aniManager;
    public Transform walkTo;
    public Vector2 hugSpot;
    public Directions hugFacing;
    /// <summary>
    /// This name is passed to Flags.Set. An instance whose inspector value is not changed writes
    /// this default name.
    /// </summary>
    public string HugString = "Hugged ????";

    private void Awake()
    {
        aniManager = GetComponent<AnimationManager>();
    }

    public EventResponse HandleEvent(string type, string action)
    {
        if (type == "Arrive")
        {
            if (action == "Hug") Hug();
            else return EventResponse.Unhandled;
            return EventResponse.Handled;
        }
        else return EventResponse.Unhandled;
    }

    /// <summary>
    /// There is no walk or condition; the hug plays wherever Dropsy is standing, and it can be
    /// repeated.
    /// </summary>
    private void Hug()
    {
        Director.Enqueue(
            ScriptEvent.Do(() =>
            {
                Player.Dropsy.manager.PlayCustom("Hug Success Side");
                aniManager.PlayCustom("Hugged");
                Flags.Set(HugString, true);
            })
        );
    }
}
