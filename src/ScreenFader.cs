/*
 * Full-screen sprite fade: static calls set whether the target is opaque (255) or transparent (0),
 * and Update steps alpha toward it at 320 per second, clamped to 0–255, writing it into the
 * material colour. The renderer is disabled at alpha 0. SetOn and SetOff jump straight to the end
 * value, and the Script variants wrap the target change as script events.
 */
using UnityEngine;

public class ScreenFader : MonoBehaviour
{
    public Sprite black, white;
    public SpriteRenderer spriteRenderer;

    static ScreenFader inst;

    static bool fadingOut = false;
    const float fullyTransparent = 0, fullyOpaque = 255;
    /// <summary>
    /// Starts white so only alpha varies; the sprite chosen by FadesToWhite decides black or white.
    /// </summary>
    static Color32 color = Color.white;
    static float alpha = 0;

    public static ScriptEvent ScriptFadeOut()
    {
        return ScriptEvent.Do(() =>
        {
            fadingOut = true;
        });
    }

    public static ScriptEvent ScriptFadeIn()
    {
        return ScriptEvent.Do(() =>
        {
            fadingOut = false;
        });
    }

    public static bool FadesToWhite
    {
        set
        {
            // Needs inst, which Awake sets.
            inst.spriteRenderer.sprite = value ? inst.white : inst.black;
        }
    }

    public static bool IsFading
    {
        get
        {
            // True whenever alpha is above .01, including fully opaque, not only mid-fade.
            return alpha > .01f;
        }
    }

    void Awake()
    {
        inst = this;
        transform.localPosition = new Vector3(0, 0, -200);
    }

    void Update()
    {
        alpha = Util.Clamp(Util.Step(alpha, fadingOut ? fullyOpaque : fullyTransparent, Time.deltaTime * 320), fullyTransparent, fullyOpaque);

        // The byte cast truncates, so 254.7 becomes 254.
        color.a = (byte)alpha;

        spriteRenderer.enabled = alpha > 0;
        spriteRenderer.material.color = color;
    }

    public static void SetOn()
    {
        fadingOut = true;
        alpha = fullyOpaque;
    }

    public static void SetOff()
    {
        fadingOut = false;
        alpha = fullyTransparent;
    }

    public static void FadeOut()
    {
        fadingOut = true;
    }

    public static void FadeIn()
    {
        fadingOut = false;
    }

    public static void Reset()
    {
        fadingOut = false;
        FadesToWhite = false;
        alpha = fullyTransparent;
    }
}
