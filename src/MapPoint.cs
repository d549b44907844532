/*
 * A world map node tied to one scene name. Awake loads the shared icon sprites and the hover and
 * click sounds into static fields once, and each Update recomputes from flags whether the node is
 * found, blocked or disabled and picks its icon. The static CurrentNode points at the node whose
 * scene is active, and a node is only enabled when both it and CurrentNode allow car travel. A
 * click while DropsyHasClownCar is set queues a trip: fade out, the "Car Trip" scene until the
 * action button is held or 30 seconds pass, then the chosen scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MapPoint : MonoBehaviour, IClickable
{
    static AudioClip hoverSound = null;
    static AudioClip clickSound = null;
    bool hovered;

    static Sprite currentSprite;
    static Sprite normalSprite;
    static Sprite hoverSprite;
    static Sprite disabledSprite;
    static Sprite smallSprite;
    static Sprite carSprite;

    /// <summary>
    /// These name lists use the same "Map " form as the flag keys Update reads, and every entry of
    /// AchievementPoints also appears in All.
    /// </summary>
    public static readonly string[] All = new[]{
        "Map Airport",
        "Map Ancient Forest Cavern Entrance",
        "Map Ancient Forest Cavern Passage",
        "Map Ancient Forest Main",
        "Map BigTop Bathroom",
        "Map BigTop Living Area",
        "Map BigTop Main Ring",
        "Map BigTop Outside",
        "Map BigTop Shed Interior",
        "Map City Alley",
        "Map City Church",
        "Map City Costume Shop",
        "Map City Main",
        "Map City Nightclub",
        "Map City Nightclub Rear",
        "Map City North",
        "Map City Playground",
        "Map City Record Store",
        "Map Desert Alien Ruins",
        "Map Desert Obelisks",
        "Map Desert Road",
        "Map Farm Ant Hideout",
        "Map Farm Main",
        "Map Forest Nest",
        "Map Forest Path",
        "Map Forest Sad Tree",
        "Map Graveyard",
        "Map Hospital Front",
        "Map Junkyard Entrance",
        "Map Junkyard Junk Piles",
        "Map Junkyard Tramway",
        "Map Mine Exterior",
        "Map Mine Interior",
        "Map Plains Obelisks",
        "Map Plains South",
        "Map Red Clay East",
        "Map Red Clay Island Cabin",
        "Map Red Clay Island East",
        "Map Red Clay Island West",
        "Map Red Clay North",
        "Map Red Clay South",
        "Map Red Clay Temple",
        "Map Road Farm East",
        "Map Road Farm West",
        "Map Road North Mine",
        "Map Road North Potty",
        "Map Road North Tollbooth",
        "Map Road West A",
        "Map Road West B",
        "Map Road West C",
        "Map Road West D",
        "Map Skyscraper Exterior",
        "Map Skyscraper Lab",
        "Map Skyscraper Penthouse",
        "Map Skyscraper Reception",
        "Map Snack Cake Complex Chaos Circus Ring",
        "Map Snack Cake Complex Main",
        "Map Snack Cake Complex Megacircus",
        "Map Snack Cake Factory Facade",
        "Map Snack Cake Factory",
        "Map Snack Cake Subway",
    };

    public static readonly string[] AchievementPoints = new[]{
        "Map Airport",
        "Map Ancient Forest Cavern Entrance",
        "Map Ancient Forest Cavern Passage",
        "Map Ancient Forest Main",
        "Map BigTop Outside",
        "Map City Alley",
        "Map City Main",
        "Map City North",
        "Map City Playground",
        "Map Desert Alien Ruins",
        "Map Desert Obelisks",
        "Map Desert Road",
        "Map Farm Main",
        "Map Forest Nest",
        "Map Forest Path",
        "Map Forest Sad Tree",
        "Map Graveyard",
        "Map Hospital Front",
        "Map Junkyard Entrance",
        "Map Junkyard Junk Piles",
        "Map Junkyard Tramway",
        "Map Mine Exterior",
        "Map Plains Obelisks",
        "Map Plains South",
        "Map Red Clay East",
        "Map Red Clay Island East",
        "Map Red Clay Island West",
        "Map Red Clay North",
        "Map Red Clay South",
        "Map Road Farm East",
        "Map Road Farm West",
        "Map Road North Mine",
        "Map Road North Potty",
        "Map Road North Tollbooth",
        "Map Road West A",
        "Map Road West B",
        "Map Road West C",
        "Map Road West D",
        "Map Skyscraper Exterior",
        "Map Snack Cake Complex Main",
    };

    public string SceneName;
    public bool CarTravel;
    public bool ShownOnMap;

    public bool NodeHasBeenFound;
    public bool NodeIsBlocked;
    public bool NodeIsCurrent => SceneManager.GetActiveScene().name == SceneName;

    SpriteRenderer spriteRenderer;
    public CursorHovers CursorHoverAnimation => CursorHovers.Arrow;
    public bool OverrideCursorAnimation => false;
    public bool Disabled { get; set; }
    public bool OnMouseDown => false;

    private void Awake()
    {
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        if (currentSprite == null)
        {
            currentSprite = Resources.Load("Graphics/World Map/Icons/map-dropsy", typeof(Sprite)) as Sprite;
        }
        if (disabledSprite == null)
        {
            disabledSprite = Resources.Load("Graphics/World Map/Icons/map-disabled", typeof(Sprite)) as Sprite;
        }
        if (smallSprite == null)
        {
            smallSprite = Resources.Load("Graphics/World Map/Icons/map-small", typeof(Sprite)) as Sprite;
        }
        if (normalSprite == null)
        {
            normalSprite = Resources.Load("Graphics/World Map/Icons/map-available", typeof(Sprite)) as Sprite;
        }
        if (hoverSprite == null)
        {
            hoverSprite = Resources.Load("Graphics/World Map/Icons/map-hovered", typeof(Sprite)) as Sprite;
        }
        if (carSprite == null)
        {
            carSprite = Resources.Load("Graphics/World Map/Icons/map-car", typeof(Sprite)) as Sprite;
        }
        if (hoverSound == null)
        {
            hoverSound = Resources.Load("Audio/Sounds/UISounds/cursor-hover", typeof(AudioClip)) as AudioClip;
        }
        if (clickSound == null)
        {
            clickSound = Resources.Load("Audio/Sounds/UISounds/cursor-click", typeof(AudioClip)) as AudioClip;
        }
    }

    private void Start()
    {
        // Set in Start as well as in Update, so CurrentNode already points at the active scene's
        // node before any node's first Update reads CurrentNode.CarTravel.
        if (NodeIsCurrent)
        {
            CurrentNode = this;
        }
    }

    private void Update()
    {
        if (NodeIsCurrent)
        {
            CurrentNode = this;
        }

        // Flag keys are "Map " plus the scene name, so SceneName "Airport" reads the flag "Map
        // Airport". The current node counts as found even without its flag.
        NodeHasBeenFound = NodeIsCurrent || Flags.Get("Map " + SceneName);
        NodeIsBlocked = Flags.Get("Block Map " + SceneName);
        // The current node is never disabled. Any other node is disabled when any one condition
        // holds, including when either it or the current node lacks CarTravel.
        Disabled = !NodeIsCurrent && (
            !ClownCar.IsAvailable ||
            Flags.PoliceChase ||
            Flags.OpeningNight ||
            !NodeHasBeenFound ||
            !ShownOnMap ||
            !CarTravel ||
            !CurrentNode.CarTravel
        );
        if (!Disabled && !Director.BlockControl && Cursor.uiHover == transform && !NodeIsCurrent)
        {
            // The hover sound plays only on the frame a hover starts, not while it continues.
            if (!hovered && hoverSound != null)
            {
                SoundPlayer.PlayClip(hoverSound);
            }
            hovered = true;
        }
        else
        {
            hovered = false;
        }

        spriteRenderer.enabled = NodeHasBeenFound;
        // Sprite precedence runs: current node; then the car icon for the scene stored in
        // Strings.ClownCarScene when the car flag is set; then the small icon for nodes without
        // CarTravel; then the disabled icon (disabled or blocked); then hovered; then normal. The
        // node stays hidden until found.
        spriteRenderer.sprite = NodeIsCurrent ? currentSprite : (Flags.DropsyHasClownCar && SceneName == Strings.ClownCarScene) ? carSprite : (!CarTravel ? smallSprite : (Disabled || NodeIsBlocked) ? disabledSprite : hovered ? hoverSprite : normalSprite);
    }

    public static bool IgnoreNextClick;

    public bool HandleClick(string action)
    {
        // Nothing here clears IgnoreNextClick, so clicks are ignored for as long as it stays true.
        if (IgnoreNextClick)
        {
            return false;
        }

        if (Flags.DropsyHasClownCar)
        {
            if (!Disabled && !RoomProperties.inst.noUsingCar && CarTravel)
            {
                if (SceneManager.GetActiveScene().name != SceneName)
                {
                    DriveToScene(SceneName);
                    WorldMap.Hide();
                    Flags.DropsyHasUnwrappedCar = true;
                }
            }
        }

        // A click on an enabled node returns true even when no trip starts, for example without
        // the car flag.
        return !Disabled;
    }

    private static MapPoint CurrentNode;

    void DriveToScene(string name)
    {
        // The Repeat step below adds frame time to this captured local each frame and stops once
        // the action button is held or 30 seconds have built up, so each trip's wait starts from
        // zero.
        var time = 0.0;
        Director.Enqueue(
            ScreenFader.ScriptFadeOut(),
            1,
            ScriptEvent.Do(() =>
            {
                SceneBridge.BridgePointToUse = "Car";
                // The destination is stored before "Car Trip" loads, and the same value selects
                // which map node shows the car icon.
                Strings.ClownCarScene = name;
                LoadScene("Car Trip");
            }),
            0.5,
            ScreenFader.ScriptFadeIn(),
            ScriptEvent.Do(() =>
            {
                Player.Dropsy.Enabled = false;
            }),
            ScriptEvent.Repeat(() => time += Time.deltaTime).Until(() => Controls.ActionButton.IsHeld || time >= 30),
            ScreenFader.ScriptFadeOut(),
            1,
            ScriptEvent.Do(() =>
            {
                LoadScene(name);
                Player.Dropsy.Enabled = true;
            }),
            ScreenFader.ScriptFadeIn()
        );
    }

    void LoadScene(string name)
    {
        // Both the "Car Trip" load and the destination load go through here, so each one releases
        // unused assets and clears Player.Current first.
        Resources.UnloadUnusedAssets();
        Player.Current = null;
        SceneManager.LoadScene(name);
    }
}
