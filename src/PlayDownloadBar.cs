/*
 * Scales a bar from a percentage clamped to 0–100 onto at most 214 units, so 50 gives width 107.
 */
using UnityEngine;

public class PlayDownloadBar : MonoBehaviour {

    const float maxwidth = 214;
    const float offsetX = 2;

    public Transform Bar;

    public float PercentCompleted
    {
        set
        {
            if (value < 0) value = 0;
            if (value > 100) value = 100;
            BarWidth = value * .01f * maxwidth;
        }
    }

    float BarWidth
    {
        set
        {
            Bar.localScale =  new Vector3(value, Bar.localScale.y, Bar.localScale.z);
            // Keeps the left edge fixed at -105: width 107 puts the centre at -107 + 53.5 + 2 =
            // -51.5.
            Bar.localPosition = new Vector3(-107 + value / 2 + offsetX, Bar.localPosition.y, Bar.localPosition.z);
        }
    }
}
