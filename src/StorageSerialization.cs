/*
 * Converts saved data to and from bytes: Atom trees as UTF-8 text, PNG bytes as 320x180 sprites,
 * and a game-camera screenshot as PNG bytes. The screenshot renders the "Game Camera" into a
 * temporary 320x180 render texture, reads the pixels back through the active render texture,
 * encodes them, and then restores the camera target and the active texture. CameraSystem is
 * clamped for the capture and released afterwards.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Text;

public class StorageSerialization {
    public static Atom AtomFromBytes(byte[] bytes)
    {
        var text = Encoding.UTF8.GetString(bytes);
        return Atom.Parse(text);
    }

    public static byte[] BytesFromAtom (Atom atom)
    {
        var text = atom.AsString();
        return Encoding.UTF8.GetBytes(text);
    }

    public static Sprite SpriteFromBytes (byte[] bytes)
    {
        // LoadImage resizes the texture to the PNG's own size. The sprite rect stays at 320x180,
        // with the pivot at bottom centre and one pixel per unit.
        var tex = new Texture2D(320, 180, TextureFormat.RGB24, false) { filterMode = FilterMode.Trilinear };
        tex.LoadImage(bytes);
        return Sprite.Create(tex, new Rect(0, 0, 320, 180), new Vector2(.5f, 0), 1f);
    }

    public static byte[] BytesFromScreenshot ()
    {
        // We need to get a screenshot of the world, so lets hide the game interface
        CameraSystem.ScreenshotClamp();

        var renderTexture = new RenderTexture(320, 180, 24);
        
        var camera = GameObject.Find("Game Camera").GetComponent<Camera>();
        
        var previousTexture = camera.targetTexture;
        camera.targetTexture = renderTexture;
        // Renders once into the temporary texture, then restores the camera's own target so normal
        // rendering continues.
        camera.Render();
        camera.targetTexture = previousTexture;
        
        var previousActive = RenderTexture.active;
        RenderTexture.active = renderTexture;

        var screenshot = new Texture2D(renderTexture.width, renderTexture.height);
        // ReadPixels copies from RenderTexture.active, which is why the render texture is made
        // active first.
        screenshot.ReadPixels(new Rect(0, 0, screenshot.width, screenshot.height), 0, 0);
        var bytes = screenshot.EncodeToPNG();

        // The readback texture is no longer needed once it has been encoded.
        GameObject.Destroy(screenshot);

        // reset things & allow the game to render the interface again
        RenderTexture.active = previousActive;
        GameObject.Destroy(renderTexture);
        CameraSystem.ScreenshotUnclamp();

        return bytes;
    }
}
