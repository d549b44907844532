using UnityEngine;

/// <summary>
/// Can only reach small golf via flying.
/// </summary>
public class FlyZone : MonoBehaviour
{
}
