/*
 * Each LateUpdate, shows or hides the item from the AppearCondition flag. It toggles the item's
 * Clickable, its collider and the renderer on its child named Sprite, and destroys the item once
 * DestroyCondition is set.
 */
using System;

using UnityEngine;

public class ConditionalItem : MonoBehaviour {

    public string AppearCondition;
    public string DestroyCondition;

    void LateUpdate()
    {
        Collider2D collider = this.transform.GetComponent<Collider2D>();
        Clickable clickable = this.transform.GetComponent<Clickable>();
        SpriteRenderer renderer = this.transform.Find("Sprite").GetComponent<SpriteRenderer>();

        bool enabled = Flags.Get(this.AppearCondition);

        if (clickable != null)
        {
            clickable.Disabled = !enabled;
        }

        if (collider != null)
        {
            collider.enabled = enabled;
        }

        if (renderer != null)
        {
            renderer.enabled = enabled;
        }

        // Appearance is still applied on the frame the item is destroyed, since destruction comes
        // last.
        if (Flags.Get(this.DestroyCondition))
        {
            GameObject.Destroy(this.gameObject);
        }
    }
}
