/*
 * A clickable inventory entry: a click makes its GameObject name the cursor action, shows the item
 * in the large view and closes the inventory window. Items named "Live Fish" and "Crab Baby" cycle
 * through sprite frames loaded from Resources into static arrays that every instance shares.
 */
using UnityEngine;

public class InventoryItem : MonoBehaviour, IClickable
{
    public Sprite CursorSprite;
    public Sprite LargeSprite;
    public bool OnMouseDown => false;
    public bool Disabled { get; set; }
    public CursorHovers CursorHoverAnimation => CursorHovers.Hand;
    public bool OverrideCursorAnimation => true;
    public bool Unclickable { get; set; }

    private void Awake()
    {
        if (name == "Live Fish") { LoadLiveFishSprites(); }
        if (name == "Crab Baby") { LoadCrabBabySprites(); }
    }



    int animframe;
    float animtime;

    static Sprite[] smFish;
    static Sprite[] lgFish;
    public static Sprite LiveFishSmall;
    public static Sprite LiveFishLarge;
    private static void LoadLiveFishSprites()
    {
        // The null checks load each array only once; later Awake calls just reset the shared
        // sprites to frame 0.
        if (smFish == null)
        {
            smFish = new[]{
                Resources.Load<Sprite>("Graphics/Interface/Inventory/Items/live fish sm 1"),
                Resources.Load<Sprite>("Graphics/Interface/Inventory/Items/live fish sm 2"),
                Resources.Load<Sprite>("Graphics/Interface/Inventory/Items/live fish sm 3"),
                Resources.Load<Sprite>("Graphics/Interface/Inventory/Items/live fish sm 4"),
            };
        }
        if (lgFish == null)
        {
            lgFish = new[]{
                Resources.Load<Sprite>("Graphics/Interface/Inventory/Items/live fish lg 1"),
                Resources.Load<Sprite>("Graphics/Interface/Inventory/Items/live fish lg 2"),
                Resources.Load<Sprite>("Graphics/Interface/Inventory/Items/live fish lg 3"),
                Resources.Load<Sprite>("Graphics/Interface/Inventory/Items/live fish lg 4"),
            };
        }
        LiveFishSmall = smFish[0];
        LiveFishLarge = lgFish[0];
    }


    static Sprite[] lgCrabBaby;
    public static Sprite CrabBabyLarge;
    private static void LoadCrabBabySprites()
    {
        if (lgCrabBaby == null)
        {
            lgCrabBaby = new[]{
                Resources.Load<Sprite>("Graphics/Interface/Inventory/Items/crab baby lg 1"),
                Resources.Load<Sprite>("Graphics/Interface/Inventory/Items/crab baby lg 2"),
                Resources.Load<Sprite>("Graphics/Interface/Inventory/Items/crab baby lg 3"),
                Resources.Load<Sprite>("Graphics/Interface/Inventory/Items/crab baby lg 4"),
                Resources.Load<Sprite>("Graphics/Interface/Inventory/Items/crab baby lg 5"),
                Resources.Load<Sprite>("Graphics/Interface/Inventory/Items/crab baby lg 6"),
            };
        }
        CrabBabyLarge = lgCrabBaby[0];
    }

    public bool HandleClick(string action)
    {
        if (action == "Click")
        {
            // The GameObject name becomes the cursor action, and ItemMitt later uses that name to
            // find this item in the window's container.
            Cursor.CursorAction = gameObject.name;
            Cursor.CustomSprite = CursorSprite;
            LargeItemView.Open(this);
            InventoryWindow.Close();
        }
        return false;
    }

    public void Update()
    {
        // Checked every frame, so setting Unclickable disables the collider on the next Update, as
        // ItemMitt does for its held copy.
        if (Unclickable)
            GetComponent<BoxCollider2D>().enabled = false;

        if (name == "Live Fish") { UpdateLiveFish(); return; }
        if (name == "Crab Baby") { UpdateCrabBaby(); return; }
    }

    void UpdateLiveFish()
    {
        // LiveFishSmall is static, so the cursor shows the frame stored by the latest Live Fish
        // update, which is one step behind the frame chosen below.
        if (Cursor.CursorAction == "Live Fish")
            Cursor.CustomSprite = LiveFishSmall;

        animtime += Time.deltaTime;
        // At most one frame is advanced per Update, and the remainder over 0.1 s is carried
        // forward. At 60 fps a frame advances every 6 Updates, so the four frames loop in about
        // 0.4 s.
        if (animtime > 0.1f)
        {
            animtime -= 0.1f;
            animframe += 1;
        }
        if (animframe >= 4)
        {
            animframe -= 4;
        }

        LiveFishSmall = smFish[animframe];
        LargeSprite = lgFish[animframe];
        GetComponent<SpriteRenderer>().sprite = LiveFishSmall;
    }

    void UpdateCrabBaby()
    {
        animtime += Time.deltaTime;
        if (animtime > 0.1f)
        {
            animtime -= 0.1f;
            animframe += 1;
        }
        // Uses the same timing as the fish but over six frames, a loop of about 0.6 s, and only
        // the large sprite changes.
        if (animframe >= 6)
        {
            animframe -= 6;
        }

        LargeSprite = lgCrabBaby[animframe];
    }
}
