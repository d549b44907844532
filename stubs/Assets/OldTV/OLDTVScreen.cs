// Stand-in for the old-TV screen filter asset (a camera image effect): it holds the strengths
// that RenderSettings drives and draws nothing.
using UnityEngine;

public class OLDTVScreen : MonoBehaviour
{
    public float chromaticAberrationMagnetude;
    public float noiseMagnetude;
    public float staticMagnetude;
}
