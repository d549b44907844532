/*
 * Loads settings and hides the system cursor, then queues on the Director a sequence that swaps
 * three sprites, plays an intro sound, hides and restores the black overlay and finally loads
 * Title. Update must call Director.Update for the queue to advance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class SplashScreen : MonoBehaviour
{
  SpriteRenderer spriteRenderer;
  public Sprite MeldaTo;
  public Sprite TorvovikDigital;
  public Sprite Ixvozo;

  public SpriteRenderer black;

  void Awake()
  {
    Storage.LoadSettings();
    spriteRenderer = GetComponent<SpriteRenderer>();
    UnityEngine.Cursor.visible = false;
    Cursor.Disable = false;
  }

  void Start()
  {
    Director.Enqueue(
        0.5,
        ScriptEvent.Do(() =>
        {
          spriteRenderer.sprite = Ixvozo;
          black.enabled = false;
          SoundPlayer.Play("Audio/Sounds/intro-official");
        }),
        1.65,
        ScriptEvent.Do(() => spriteRenderer.sprite = MeldaTo),
        2.65,
        ScriptEvent.Do(() => spriteRenderer.sprite = TorvovikDigital),
        2.6,
        ScriptEvent.Do(() => black.enabled = true),
        2.0,
        ScriptEvent.Do(() => SceneManager.LoadScene("Title"))
    );
  }

  void Update()
  {
    Director.Update();
  }
}
