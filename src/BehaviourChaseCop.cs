using UnityEngine;
/// <summary>
/// No behaviour yet; the manager field is never assigned.
/// </summary>
public class BehaviourChaseCop : MonoBehaviour {
    AnimationManager manager;

    // Start is called before the first frame update
    private void Start() {

    }

    // Update is called once per frame
    private void Update() {

    }
}
