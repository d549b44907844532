// Stand-in for the old-TV tube filter asset (a camera image effect): it holds the distortion that
// RenderSettings drives and draws nothing.
using UnityEngine;

public class OLDTVTube : MonoBehaviour
{
    public float radialDistortion;
}
