/*
 * Handles one wheel of a combination lock. Its digit, 0 to 5, is stored in GameState under the
 * object's name and shown with one of six sprites, and each click moves it up by one, wrapping
 * back to 0.
 */
using UnityEngine;

public class BehaviourLockRoller : MonoBehaviour, IHandleEvents
{
  private Sprite[] numbers;
  private SpriteRenderer spriteRenderer;

  public int Number
  {
    get
    {
      int number = GameState.GetNumber(this.gameObject.name);
      // Stored values outside 0..5, such as 9, are read as 0.
      if (number < 0 || number > 5)
        number = 0;
      return number;
    }
    private set
    {
      // The value wraps around: 5 plus one gives 6, which becomes 0 and shows combonumbers1, and
      // -1 becomes 5.
      if (value > 5)
        value = 0;
      if (value < 0)
        value = 5;
      GameState.SetNumber(this.gameObject.name, value);
      this.spriteRenderer.sprite = this.numbers[value];
    }
  }

  private void Start()
  {
    this.numbers = new Sprite[6]
    {
      Resources.Load<Sprite>("Graphics/City/Closeups/combonumbers1"),
      Resources.Load<Sprite>("Graphics/City/Closeups/combonumbers2"),
      Resources.Load<Sprite>("Graphics/City/Closeups/combonumbers3"),
      Resources.Load<Sprite>("Graphics/City/Closeups/combonumbers4"),
      Resources.Load<Sprite>("Graphics/City/Closeups/combonumbers5"),
      Resources.Load<Sprite>("Graphics/City/Closeups/combonumbers6")
    };
    this.spriteRenderer = this.GetComponent<SpriteRenderer>();
    // Writing the stored value back through the setter makes the sprite match the saved digit;
    // this must run after numbers and spriteRenderer are assigned.
    this.Number = this.Number;
  }

  public EventResponse HandleEvent(string type, string action)
  {
    if (!(type == "Click"))
      return EventResponse.Unhandled;
    ++this.Number;
    return EventResponse.Handled;
  }
}
