/*
 * Shows an enlarged sprite of an inventory item through one static instance registered in Start.
 * Each frame, hovering an InventoryItem in the open inventory loads its large sprite and opens the
 * view. Once fully scaled, the view closes at once if the inventory is open, or otherwise after
 * more than half a second. Scale eases toward 1 or 0 and snaps near both ends. The static Open
 * also sets moveRight, so the picture slides along an offset path as it shrinks.
 */
using UnityEngine;

/// <summary>
/// Object in game engine.
/// </summary>
public class LargeItemView : MonoBehaviour
{
  private static LargeItemView inst;
  private SpriteRenderer spriteRenderer;

  // scale
  public float scale = 0;
  public bool open = false;
  public bool moveRight = false;
  public float seenFor = 0;

  // Use this for initialization
  void Start()
  {
    LargeItemView.inst = this;
    transform.localPosition = new Vector3(0, -44, -10);
    transform.localScale = new Vector3(0, 0, 0);
    spriteRenderer = transform.GetComponent<SpriteRenderer>();
    startingPosition = transform.localPosition;
  }

  private Vector3 startingPosition;

  // Update is called once per frame
  void Update()
  {
    bool hasItem = false;
    if (InventoryWindow.IsOpen
      && Cursor.uiHover != null
      && Cursor.uiHover.GetComponent<InventoryItem>() != null)
    {
      spriteRenderer.sprite = Cursor.uiHover.GetComponent<InventoryItem>().LargeSprite;
      hasItem = true;
      // A hover keeps moveRight only for a view that is already open.
      if (!open) moveRight = false;
    }

    if (open)
    {
      seenFor += Time.deltaTime;
    }
    // Display time counts only while the view is at least half scaled.
    if (scale < 0.5f) seenFor = 0;

    if (scale >= 1)
    {
      if (InventoryWindow.IsOpen || seenFor > 0.5f)
        open = false;
    }

    if (hasItem)
    {
      open = true;
    }

    // The lerp fraction is 8·dt with the inventory open and 4·dt otherwise. At 60 fps with the
    // inventory open, scale goes 0 → 0.133 → 0.249.
    scale = Mathf.Lerp(scale, open ? 1 : 0, (InventoryWindow.IsOpen ? 8 : 4) * Time.deltaTime);
    // The snap lets scale reach exactly 1, which the close check above needs.
    if (open && scale > 0.8f) scale = 1;
    if (!open && scale < 0.2f) scale = 0;

    float eased = Util.EaseEnds(scale, 1);
    transform.localScale = new Vector3(eased, eased, 1);

    if (moveRight && !open)
      transform.localPosition = new Vector3((1 - eased) * (Clock.X + 10), -44 - (1 - eased) * (28), startingPosition.z); // for picking up items
    else
      transform.localPosition = new Vector3(startingPosition.x, startingPosition.y, startingPosition.z);
  }

  public static void Open(InventoryItem item)
  {
    // inst is only set once some LargeItemView has run Start.
    inst.spriteRenderer.sprite = item.LargeSprite;
    inst.open = true;
    inst.moveRight = true;
  }
}
