// Stand-in for the PolyNav 2D navigation asset: the navigation map of a room. The real asset
// builds a walkable mesh from polygon colliders; here agents walk straight to their goal, so the
// map only marks which room an agent belongs to.
using UnityEngine;

namespace PolyNav
{
    public class PolyNav2D : MonoBehaviour
    {
    }
}
