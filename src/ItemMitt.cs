/*
 * Shows a copy of the cursor's current item in a mitt that eases into view while an item action is
 * active and out when it is not. A few named non-item actions are excluded.
 */
using UnityEngine;

public class ItemMitt : MonoBehaviour
{
    float step;
    GameObject HeldItem;
    string currentItemName = null;

    private void Update()
    {
        var isActive = Cursor.UsingAction &&
        Cursor.CursorAction != "Hug" &&
        Cursor.CursorAction != "Eughh" &&
        Cursor.CursorAction != "Birdy" &&
        Cursor.CursorAction != "Mousy";

        // A new copy is cloned from the inventory window only when the action name changes, and it
        // replaces the previous copy.
        if (isActive && currentItemName != Cursor.CursorAction)
        {
            currentItemName = Cursor.CursorAction;
            if (HeldItem != null)
            {
                Destroy(HeldItem);
            }
            var inventoryPrefab = InventoryWindow.FindItemNamed(currentItemName);
            HeldItem = Instantiate(
                inventoryPrefab,
                transform
            );
            HeldItem.transform.localPosition = new Vector3(0, 0, -1);
            HeldItem.GetComponent<InventoryItem>().Unclickable = true;
        }

        step = Mathf.Lerp(step, (isActive ? 1 : 0), Time.deltaTime * 4);

        transform.localPosition = new Vector3(Clock.X + 8, -104 + Util.EaseEnds(step, 32), 0);
    }
}
