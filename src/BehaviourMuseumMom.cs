/*
 * A MonoBehaviour whose Start and Update methods contain no code.
 */
using UnityEngine;

public class BehaviourMuseumMom : MonoBehaviour
{
    private void Start()
    {

    }

    void Update()
    {

    }
}
