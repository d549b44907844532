/*
 * Uses smallScale when the screen is taller than 0.65 of its width, as 4:3 (0.75) is, and
 * normalScale for 16:9 (0.5625).
 */
using UnityEngine;

public class LogoScaler : MonoBehaviour
{
    public float normalScale = 0.9f;
    public float smallScale = 0.75f;

    void Update()
    {
        var isSmall = (float)Screen.height / Screen.width > 0.65f;
        transform.localScale = new Vector3(isSmall ? smallScale : normalScale, isSmall ? smallScale : normalScale, 1);
    }
}
