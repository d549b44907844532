using UnityEngine;

/// <summary>
/// Tints a sprite renderer to one color during the day, another in the evening, another at night, and another in the morning
/// </summary>
public class DayNightTint : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;
    
    public Color dayColor = Color.white;
    public Color eveningColor = Color.white;
    public Color nightColor = Color.white;
    public Color morningColor = Color.white;
    private Color currentColor = Color.white;
    
    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    void LateUpdate()
    {
        DoTint();
    }

    private void DoTint()
    {
        // Set current color
        if (Clock.CurrentTime == TimeOfDay.Day)
        {
            currentColor = dayColor;
        }
        if (Clock.CurrentTime == TimeOfDay.Dusk)
        {
            currentColor = eveningColor;
        }
        if (Clock.CurrentTime == TimeOfDay.Night)
        {
            currentColor = nightColor;
        }
        if (Clock.CurrentTime == TimeOfDay.Dawn)
        {
            currentColor = morningColor;
        }

        // Tint is uniform. Angle ignored.
        if (spriteRenderer != null)
        {
            spriteRenderer.color = currentColor;
        }
    }
}
