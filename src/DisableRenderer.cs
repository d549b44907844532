using UnityEngine;

/// <summary>
/// Meant to disable fancy visualizations in the editor, during testing mode.
/// </summary>
public class DisableRenderer : MonoBehaviour 
{
  void Start()
  {
    // This needs a Renderer on the same object.
    GetComponent<Renderer>().enabled = false;
  }
}
