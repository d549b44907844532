using UnityEngine;

/// <summary>
/// Extension methods for walking a transform's hierarchy.
/// </summary>
public static class TransformExtensions
{
    /// <summary>
    /// True when other lies somewhere below self: a child, a child's child and so on. A null other,
    /// or self itself, gives false; callers that also want self check that apart.
    /// </summary>
    public static bool IsAncestorOf(this Transform self, Transform other)
    {
        if (self == null || other == null)
        {
            return false;
        }
        for (Transform parent = other.parent; parent != null; parent = parent.parent)
        {
            if (parent == self)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Puts self's object and every object below it on the named layer.
    /// </summary>
    public static void SetLayerRecursively(this Transform self, string layerName)
    {
        SetLayer(self, LayerMask.NameToLayer(layerName));
    }

    static void SetLayer(Transform transform, int layer)
    {
        transform.gameObject.layer = layer;
        foreach (Transform child in transform)
        {
            SetLayer(child, layer);
        }
    }
}
