// Stand-in for the PolyNav 2D navigation asset: an obstacle cut out of the navigation map.
// Scripts enable and disable it; with straight-line agents it blocks nothing.
using UnityEngine;

namespace PolyNav
{
    public class PolyNavObstacle : MonoBehaviour
    {
    }
}
