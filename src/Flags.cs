/*
 * Gives the rest of the program named, typed access to boolean game-state flags, each identified
 * by a string key. Every read goes through GetFlag and every write through SetFlag, both static
 * helpers reached from GameState. Callers can use the generic Get and Set with a key chosen at run
 * time, or one of the static properties, whose getter and setter hard-code a key literal. Both
 * routes end in the same helpers, so a string passed to Get or Set and a property whose literal
 * matches it read and write the same flag. The class keeps no fields of its own and needs no call
 * order; any storage, defaults and persistence live behind GetFlag and SetFlag.
 */
using UnityEngine;

/// <summary>
/// Flags derives from GameState, and every member is static and calls GetFlag or SetFlag without
/// qualification, which the language allows only if those helpers are static members reachable from
/// this class. No instance of Flags is needed to use anything here.
/// </summary>
public class Flags : GameState {
    /// <summary>
    /// Reads a flag whose key the caller supplies, passing the string to GetFlag unchanged. Get("TV
    /// Is On") makes exactly the same call as the TVIsOn getter, so the two always agree. The
    /// result for a key never set, a null or any other odd input is decided by GetFlag, not here.
    /// </summary>
    public static bool Get(string name) {
        return GetFlag(name);
    }
    
    /// <summary>
    /// Writes a flag under a caller-supplied key, forwarding both arguments to SetFlag unchanged.
    /// Set("Tube Ascended", true) is the same call the TubeAscended setter makes, so a later read
    /// through either route sees it. A false value is forwarded as well, not skipped.
    /// </summary>
    public static void Set(string name, bool value) {
        SetFlag(name, value);
    }
    
    /// <summary>
    /// Availability flags for the three companions, one key per name. Each is read and written on
    /// its own, and no setter here changes any other flag.
    /// </summary>
    public static bool EughhAvailable { get { return GetFlag("Eughh Available"); } set { SetFlag("Eughh Available", value); } }
    public static bool MousyAvailable { get { return GetFlag("Mousy Available"); } set { SetFlag("Mousy Available", value); } }
    public static bool BirdyAvailable { get { return GetFlag("Birdy Available"); } set { SetFlag("Birdy Available", value); } }
    /// <summary>
    /// Costume flags follow the same per-companion pattern but use their own keys, so setting
    /// EughhIsWearingCostume leaves EughhAvailable untouched. A change meant to affect both needs
    /// two writes.
    /// </summary>
    public static bool EughhIsWearingCostume { get { return GetFlag("Eughh Is Wearing Costume"); } set { SetFlag("Eughh Is Wearing Costume", value); } }
    public static bool MousyIsWearingCostume { get { return GetFlag("Mousy Is Wearing Costume"); } set { SetFlag("Mousy Is Wearing Costume", value); } }
    public static bool BirdyIsWearingCostume { get { return GetFlag("Birdy Is Wearing Costume"); } set { SetFlag("Birdy Is Wearing Costume", value); } }
    /// <summary>
    /// Like every property below, TVIsOn is a thin wrapper: the getter returns whatever GetFlag
    /// gives for its literal, and the setter hands its value to SetFlag with the same literal.
    /// </summary>
    public static bool TVIsOn { get { return GetFlag("TV Is On"); } set { SetFlag("TV Is On", value); } }
    /// <summary>
    /// DropsyHasClownCar and DropsyHasUnwrappedCar are stored under two distinct keys. Code that
    /// needs both to change together must set each, because neither setter writes the other's key.
    /// </summary>
    public static bool DropsyHasClownCar { get { return GetFlag("Dropsy Has Clown Car"); } set { SetFlag("Dropsy Has Clown Car", value); } }
    public static bool DropsyHasUnwrappedCar { get { return GetFlag("Dropsy Has Unwrapped Car"); } set { SetFlag("Dropsy Has Unwrapped Car", value); } }
    /// <summary>
    /// FirstDreamSequence and FirstTimeWakingUp are ordinary flags. Nothing here resets them after
    /// their first read, so any one-time behaviour has to be kept by whoever sets them.
    /// </summary>
    public static bool FirstDreamSequence { get { return GetFlag("First Dream Sequence"); } set { SetFlag("First Dream Sequence", value); } }
    public static bool FirstTimeWakingUp { get { return GetFlag("First Time Waking Up"); } set { SetFlag("First Time Waking Up", value); } }
    /// <summary>
    /// DropsyHasWokenUp and FirstTimeWakingUp use separate keys, so one being true tells nothing
    /// about the other unless the caller writes both.
    /// </summary>
    public static bool DropsyHasWokenUp { get { return GetFlag("Dropsy Has Woken Up"); } set { SetFlag("Dropsy Has Woken Up", value); } }
    /// <summary>
    /// The placed-drawing, placed-sock and given-pendant flags each write only their own key.
    /// Setting one of them never clears a matching "has" flag, because no property here touches a
    /// second key.
    /// </summary>
    public static bool DropsyHasPlacedDrawing { get { return GetFlag("Dropsy Has Placed Drawing"); } set { SetFlag("Dropsy Has Placed Drawing", value); } }
    public static bool DropsyHasPlacedSock { get { return GetFlag("Dropsy Has Placed Sock"); } set { SetFlag("Dropsy Has Placed Sock", value); } }
    public static bool DropsyHasGivenPendant { get { return GetFlag("Dropsy Has Given Pendant"); } set { SetFlag("Dropsy Has Given Pendant", value); } }
    /// <summary>
    /// GameboyKidRanAway and JunkKingIsYelling are plain two-state flags. Setting false writes
    /// false through SetFlag and does not remove the key.
    /// </summary>
    public static bool GameboyKidRanAway { get { return GetFlag("Gameboy Kid Ran Away"); } set { SetFlag("Gameboy Kid Ran Away", value); } }
    public static bool JunkKingIsYelling { get { return GetFlag("Junk King Is Yelling"); } set { SetFlag("Junk King Is Yelling", value); } }
    /// <summary>
    /// The key is "Vent Grate Down", not the property name. Get("Vent Grate Down") reaches this
    /// flag, while Get("LabVentGrateFallen") asks GetFlag for a different key. Renaming the
    /// property leaves the stored key alone, but editing the literal changes which flag both
    /// accessors use.
    /// </summary>
    public static bool LabVentGrateFallen { get { return GetFlag("Vent Grate Down"); } set { SetFlag("Vent Grate Down", value); } }
    /// <summary>
    /// DropsyHasOpenedTollbooth and TollboothOpen use separate keys ("Dropsy Has Opened Tollbooth"
    /// and "Tollbooth Is Open"). A caller that opens the booth and wants both to read true must set
    /// both, in either order.
    /// </summary>
    public static bool DropsyHasOpenedTollbooth { get { return GetFlag("Dropsy Has Opened Tollbooth"); } set { SetFlag("Dropsy Has Opened Tollbooth", value); } }
    public static bool TollboothOpen { get { return GetFlag("Tollbooth Is Open"); } set { SetFlag("Tollbooth Is Open", value); } }
    /// <summary>
    /// The gate flags for the tollbooth fence and the junkyard each have their own key. Opening one
    /// through its setter has no effect on the other.
    /// </summary>
    public static bool TollboothFenceGateOpen { get { return GetFlag("Tollbooth Fence Gate Open"); } set { SetFlag("Tollbooth Fence Gate Open", value); } }
    public static bool JunkyardGateOpen { get { return GetFlag("Junkyard Gate Open"); } set { SetFlag("Junkyard Gate Open", value); } }
    public static bool DropsyHasFishingRod { get { return GetFlag("Dropsy Has Fishing Rod"); } set { SetFlag("Dropsy Has Fishing Rod", value); } }
    /// <summary>
    /// LabDoorUnlocked, LabRobotsMartiniMode, TubeAscended and RobotsOff are four independent keys.
    /// None of their getters derives its value from another flag.
    /// </summary>
    public static bool LabDoorUnlocked { get { return GetFlag("Lab Door Unlocked"); } set { SetFlag("Lab Door Unlocked", value); } }
    public static bool LabRobotsMartiniMode { get { return GetFlag("Lab Robots Martini Mode"); } set { SetFlag("Lab Robots Martini Mode", value); } }
    public static bool TubeAscended { get { return GetFlag("Tube Ascended"); } set { SetFlag("Tube Ascended", value); } }
    public static bool RobotsOff { get { return GetFlag("Robots Off"); } set { SetFlag("Robots Off", value); } }
    /// <summary>
    /// "Dropsy Has Unlocked Gate" is yet another key, separate from "Junkyard Gate Open" and
    /// "Tollbooth Fence Gate Open". Reading this one says nothing about either gate's open state.
    /// </summary>
    public static bool DropsyHasUnlockedGate { get { return GetFlag("Dropsy Has Unlocked Gate"); } set { SetFlag("Dropsy Has Unlocked Gate", value); } }
    /// <summary>
    /// DropsyHasMiracleCake and MutantBirdHasSnackCakes are separate booleans. Handing an item from
    /// one holder to another takes two writes: clear one, set the other.
    /// </summary>
    public static bool DropsyHasMiracleCake { get { return GetFlag("Dropsy Has Miracle Cake"); } set { SetFlag("Dropsy Has Miracle Cake", value); } }
    public static bool MutantBirdHasSnackCakes { get { return GetFlag("Mutant Bird Has Snack Cakes"); } set { SetFlag("Mutant Bird Has Snack Cakes", value); } }
    /// <summary>
    /// CollectedSandwich and MouseHasStolenSandwich use separate keys. Both can be true at once
    /// unless a caller clears one when setting the other.
    /// </summary>
    public static bool CollectedSandwich { get { return GetFlag("Collected Sandwich"); } set { SetFlag("Collected Sandwich", value); } }
    /// <summary>
    /// HipsterHasRareAlbum and DropsyHasRareAlbum keep separate keys. Moving the album takes two
    /// writes, and between the two calls both flags briefly read the same value. A reader that runs
    /// in that window sees that state.
    /// </summary>
    public static bool HipsterHasRareAlbum { get { return GetFlag("Hipster Has Rare Album"); } set { SetFlag("Hipster Has Rare Album", value); } }
    /// <summary>
    /// Each NPC interaction flag here (coin, flower, seeing the baby, eating) is one key with no
    /// link to any item-holding flag. Giving an item does not clear the matching "Dropsy Has" flag
    /// on its own.
    /// </summary>
    public static bool NightclubBeggarWasGivenCoin { get { return GetFlag("Nightclub Beggar Was Given Coin"); } set { SetFlag("Nightclub Beggar Was Given Coin", value); } }
    public static bool GaveStoopGirlFlower { get { return GetFlag("Gave Stoop Girl Flower"); } set { SetFlag("Gave Stoop Girl Flower", value); } }
    public static bool DropsyHasSeenStupidBaby { get { return GetFlag("Dropsy Has Seen Stupid Baby"); } set { SetFlag("Dropsy Has Seen Stupid Baby", value); } }
    public static bool HomelessLadyHasEaten { get { return GetFlag("Homeless Lady Has Eaten"); } set { SetFlag("Homeless Lady Has Eaten", value); } }
    public static bool MouseHasStolenSandwich { get { return GetFlag("Mouse Has Stolen Sandwich"); } set { SetFlag("Mouse Has Stolen Sandwich", value); } }
    /// <summary>
    /// DropsyHasShownID is its own key and is separate from DropsyHasIDCard and DropsyHasIDCard2.
    /// Showing a card and holding one are tracked apart.
    /// </summary>
    public static bool DropsyHasShownID { get { return GetFlag("Dropsy Has Shown ID"); } set { SetFlag("Dropsy Has Shown ID", value); } }
    /// <summary>
    /// DropsyHasListenedToSermon, PreacherHasChanged and ChurchShutterOpened are three independent
    /// keys. Any order among them is set by the calling code.
    /// </summary>
    public static bool DropsyHasListenedToSermon { get { return GetFlag("Dropsy Has Listened To Sermon"); } set { SetFlag("Dropsy Has Listened To Sermon", value); } }
    public static bool PreacherHasChanged { get { return GetFlag("Preacher Has Changed"); } set { SetFlag("Preacher Has Changed", value); } }
    public static bool ChurchShutterOpened { get { return GetFlag("Church Shutter Opened"); } set { SetFlag("Church Shutter Opened", value); } }
    /// <summary>
    /// The key spells out "RCV" in capitals. Get callers must copy the literal exactly, because Get
    /// forwards its string unchanged.
    /// </summary>
    public static bool DropsyCanEnterRCV { get { return GetFlag("Dropsy Can Enter RCV"); } set { SetFlag("Dropsy Can Enter RCV", value); } }
    public static bool EughhSaidGoHome { get { return GetFlag("Eughh Said Go Home"); } set { SetFlag("Eughh Said Go Home", value); } }
    /// <summary>
    /// EughhSmellsStatue ("Eughh Smells Statue") is a different key from EughhHasSniffedStatue
    /// ("Eughh Has Sniffed Statue"). Similar wording does not make them share a value.
    /// </summary>
    public static bool EughhSmellsStatue { get { return GetFlag("Eughh Smells Statue"); } set { SetFlag("Eughh Smells Statue", value); } }
    /// <summary>
    /// The statue uses eight keys: four "Dropsy Has Statue Piece N" and four "Placed Statue Piece
    /// N", with N from 1 to 4. Code that needs every piece in place must check all four placed
    /// flags itself, since this class offers no combined check.
    /// </summary>
    public static bool DropsyHasStatuePiece1 { get { return GetFlag("Dropsy Has Statue Piece 1"); } set { SetFlag("Dropsy Has Statue Piece 1", value); } }
    public static bool DropsyHasStatuePiece2 { get { return GetFlag("Dropsy Has Statue Piece 2"); } set { SetFlag("Dropsy Has Statue Piece 2", value); } }
    public static bool DropsyHasStatuePiece3 { get { return GetFlag("Dropsy Has Statue Piece 3"); } set { SetFlag("Dropsy Has Statue Piece 3", value); } }
    public static bool DropsyHasStatuePiece4 { get { return GetFlag("Dropsy Has Statue Piece 4"); } set { SetFlag("Dropsy Has Statue Piece 4", value); } }
    /// <summary>
    /// Setting PlacedStatuePieceN does not clear DropsyHasStatuePieceN, because each property
    /// writes only its own key. A caller moving piece 2 from hand to pedestal sets
    /// PlacedStatuePiece2 true and, if wanted, DropsyHasStatuePiece2 false.
    /// </summary>
    public static bool PlacedStatuePiece1 { get { return GetFlag("Placed Statue Piece 1"); } set { SetFlag("Placed Statue Piece 1", value); } }
    public static bool PlacedStatuePiece2 { get { return GetFlag("Placed Statue Piece 2"); } set { SetFlag("Placed Statue Piece 2", value); } }
    public static bool PlacedStatuePiece3 { get { return GetFlag("Placed Statue Piece 3"); } set { SetFlag("Placed Statue Piece 3", value); } }
    public static bool PlacedStatuePiece4 { get { return GetFlag("Placed Statue Piece 4"); } set { SetFlag("Placed Statue Piece 4", value); } }
    public static bool DropsyHasRareAlbum { get { return GetFlag("Dropsy Has Rare Album"); } set { SetFlag("Dropsy Has Rare Album", value); } }
    /// <summary>
    /// DropsyHasIDCard and DropsyHasIDCard2 differ only by a trailing " 2" in their keys, yet they
    /// are distinct flags. Setting one leaves the other unchanged.
    /// </summary>
    public static bool DropsyHasIDCard { get { return GetFlag("Dropsy Has ID Card"); } set { SetFlag("Dropsy Has ID Card", value); } }
    /// <summary>
    /// SnackReceptionGateOpen and DropsyHelpedReceptionist are independent keys. Opening the gate
    /// does not record the help, and recording the help does not open the gate.
    /// </summary>
    public static bool SnackReceptionGateOpen { get { return GetFlag("Snack Reception Gate Open"); } set { SetFlag("Snack Reception Gate Open", value); } }
    public static bool DropsyHasIDCard2 { get { return GetFlag("Dropsy Has ID Card 2"); } set { SetFlag("Dropsy Has ID Card 2", value); } }
    public static bool DropsyHelpedReceptionist { get { return GetFlag("Dropsy Helped Receptionist"); } set { SetFlag("Dropsy Helped Receptionist", value); } }
    public static bool Template { get { return GetFlag(""); } set { SetFlag("", value); } }
    /// <summary>
    /// SkyscraperDoorsUnlocked reads and writes "Skyscraper Doors Unlocked" and no other key.
    /// </summary>
    public static bool SkyscraperDoorsUnlocked { get { return GetFlag("Skyscraper Doors Unlocked"); } set { SetFlag("Skyscraper Doors Unlocked", value); } }
    /// <summary>
    /// DropsyHasDirtySock and DropsyHasPlacedSock use different keys. Placing the sock through its
    /// flag does not clear the holding flag.
    /// </summary>
    public static bool DropsyHasDirtySock { get { return GetFlag("Dropsy Has Dirty Sock"); } set { SetFlag("Dropsy Has Dirty Sock", value); } }
    public static bool DropsyHasPresent { get { return GetFlag("Dropsy Has Present"); } set { SetFlag("Dropsy Has Present", value); } }
    /// <summary>
    /// DropsyHasFlower and DropsyHasFlowerWithSoil are separate keys. The second literal uses a
    /// lowercase "with", unlike the title-case words in most keys, so a Get or Set by string has to
    /// match that spelling as written.
    /// </summary>
    public static bool DropsyHasFlower { get { return GetFlag("Dropsy Has Flower"); } set { SetFlag("Dropsy Has Flower", value); } }
    public static bool DropsyHasFlowerWithSoil { get { return GetFlag("Dropsy Has Flower with Soil"); } set { SetFlag("Dropsy Has Flower with Soil", value); } }
    /// <summary>
    /// DropsyHasNecklace and DropsyHasLiveFish are single booleans. Each records only held or not
    /// held, never a count.
    /// </summary>
    public static bool DropsyHasNecklace { get { return GetFlag("Dropsy Has Necklace"); } set { SetFlag("Dropsy Has Necklace", value); } }
    public static bool DropsyHasLiveFish { get { return GetFlag("Dropsy Has Live Fish"); } set { SetFlag("Dropsy Has Live Fish", value); } }
    /// <summary>
    /// The Dad flags that follow form a sequence only by convention. Each has its own key, no
    /// getter checks an earlier step, so setting a later flag does not set the ones before it.
    /// </summary>
    public static bool MetDad { get { return GetFlag("Met Dad"); } set { SetFlag("Met Dad", value); } }
    public static bool DadGoneToWork { get { return GetFlag("Dad Gone To Work"); } set { SetFlag("Dad Gone To Work", value); } }
    /// <summary>
    /// The key is "Dad Hide Junk", shorter than the property name. String-based callers must use
    /// the literal, not the property name.
    /// </summary>
    public static bool DadHideMotorcycleJunk { get { return GetFlag("Dad Hide Junk"); } set { SetFlag("Dad Hide Junk", value); } }
    /// <summary>
    /// DadTyreHasBeenStolen and DadTyreHasBeenReturned are separate keys, so both can read true
    /// together. Returning the tyre does not clear the stolen flag.
    /// </summary>
    public static bool DadTyreHasBeenStolen { get { return GetFlag("Dad Tyre Has Been Stolen"); } set { SetFlag("Dad Tyre Has Been Stolen", value); } }
    public static bool DadTyreHasBeenReturned { get { return GetFlag("Dad Tyre Has Been Returned"); } set { SetFlag("Dad Tyre Has Been Returned", value); } }
    public static bool DadBikeIsFixed { get { return GetFlag("Dad Bike Is Fixed"); } set { SetFlag("Dad Bike Is Fixed", value); } }
    /// <summary>
    /// DadGoneToWorkAgain is another boolean under its own key, not a counter on DadGoneToWork. A
    /// third trip would need yet another key.
    /// </summary>
    public static bool DadGoneToWorkAgain { get { return GetFlag("Dad Gone To Work Again"); } set { SetFlag("Dad Gone To Work Again", value); } }
    public static bool DadDrivenThroughCity { get { return GetFlag("Dad Driven Through City"); } set { SetFlag("Dad Driven Through City", value); } }
    public static bool DadHasUsedToilet { get { return GetFlag("Dad Has Used Toilet"); } set { SetFlag("Dad Has Used Toilet", value); } }
    public static bool DadDrivenThroughDesertRoad { get { return GetFlag("Dad Driven Through Desert Road"); } set { SetFlag("Dad Driven Through Desert Road", value); } }
    public static bool DadArrivedAtJunkyard { get { return GetFlag("Dad Arrived At Junkyard"); } set { SetFlag("Dad Arrived At Junkyard", value); } }
    /// <summary>
    /// The key here is "Dad Has Left Junkyard", with a "Has" the property name drops.
    /// </summary>
    public static bool DadLeftJunkyard { get { return GetFlag("Dad Has Left Junkyard"); } set { SetFlag("Dad Has Left Junkyard", value); } }
    /// <summary>
    /// The property name leaves out "Dad", but the key is "Dad Driven Back Through City". It is
    /// distinct from "Dad Driven Through City" used by DadDrivenThroughCity.
    /// </summary>
    public static bool DrivenBackThroughCity { get { return GetFlag("Dad Driven Back Through City"); } set { SetFlag("Dad Driven Back Through City", value); } }
    /// <summary>
    /// The sickness flags (fainted, sick inside, sicker, cutscene finished) and GaveDadCake are
    /// independent. Whatever links them is up to the code that sets them.
    /// </summary>
    public static bool DadHasFainted { get { return GetFlag("Dad Has Fainted"); } set { SetFlag("Dad Has Fainted", value); } }
    public static bool DadSickInside { get { return GetFlag("Dad Sick Inside"); } set { SetFlag("Dad Sick Inside", value); } }
    public static bool GaveDadCake { get { return GetFlag("Gave Dad Cake"); } set { SetFlag("Gave Dad Cake", value); } }
    public static bool DadIsSicker { get { return GetFlag("Dad Is Sicker"); } set { SetFlag("Dad Is Sicker", value); } }
    public static bool DadSickCutsceneFinished { get { return GetFlag("Dad Sick Cutscene Finished"); } set { SetFlag("Dad Sick Cutscene Finished", value); } }
    /// <summary>
    /// DadHasOpenedShed and DadHasShownShed are two keys. Either can be true without the other.
    /// </summary>
    public static bool DadHasOpenedShed { get { return GetFlag("Dad Has Opened Shed"); } set { SetFlag("Dad Has Opened Shed", value); } }
    public static bool DadHasShownShed { get { return GetFlag("Dad Has Shown Shed"); } set { SetFlag("Dad Has Shown Shed", value); } }
    public static bool BangingAtDoor { get { return GetFlag("Banging At Door"); } set { SetFlag("Banging At Door", value); } }
    /// <summary>
    /// The Ant flags each record one step under their own key. AntWalkedToObelisks and
    /// AntSeenAtObelisks are separate, so seeing Ant there does not imply the walk flag.
    /// </summary>
    public static bool AntInvitedDropsy { get { return GetFlag("Ant Invited Dropsy"); } set { SetFlag("Ant Invited Dropsy", value); } }
    public static bool AntWalkedToPlains { get { return GetFlag("Ant Walked To Plains"); } set { SetFlag("Ant Walked To Plains", value); } }
    public static bool AntWalkedToObelisks { get { return GetFlag("Ant Walked To Obelisks"); } set { SetFlag("Ant Walked To Obelisks", value); } }
    public static bool AntSeenAtObelisks { get { return GetFlag("Ant Seen At Obelisks"); } set { SetFlag("Ant Seen At Obelisks", value); } }
    /// <summary>
    /// The Birdman keys read "Birdman Has Gone To Argue", "Birdman Has Argued" and "Birdman Has
    /// Ditched Mask", each with a "Has" the property names leave out.
    /// </summary>
    public static bool BirdmanGoneToArgue { get { return GetFlag("Birdman Has Gone To Argue"); } set { SetFlag("Birdman Has Gone To Argue", value); } }
    public static bool BirdmanArgued { get { return GetFlag("Birdman Has Argued"); } set { SetFlag("Birdman Has Argued", value); } }
    public static bool BirdmanDitchedMask { get { return GetFlag("Birdman Has Ditched Mask"); } set { SetFlag("Birdman Has Ditched Mask", value); } }
    /// <summary>
    /// The key is "Flower Girl Has Been Shown Flowers", longer than the property name.
    /// </summary>
    public static bool FlowerGirlShownFlowers { get { return GetFlag("Flower Girl Has Been Shown Flowers"); } set { SetFlag("Flower Girl Has Been Shown Flowers", value); } }
    /// <summary>
    /// The flower and flowerpot flags (dug, planted, fallen, taken) are four unrelated keys.
    /// Nothing here stops, for example, planted being true while dug is false.
    /// </summary>
    public static bool FlowerHasBeenDug { get { return GetFlag("Flower Has Been Dug"); } set { SetFlag("Flower Has Been Dug", value); } }
    public static bool FlowerHasBeenPlanted { get { return GetFlag("Flower Has Been Planted"); } set { SetFlag("Flower Has Been Planted", value); } }
    public static bool FlowerpotHasFallen { get { return GetFlag("Flowerpot Has Fallen"); } set { SetFlag("Flowerpot Has Fallen", value); } }
    public static bool FlowerpotHasBeenTaken { get { return GetFlag("Flowerpot Has Been Taken"); } set { SetFlag("Flowerpot Has Been Taken", value); } }
    /// <summary>
    /// ShowedAirportGuardTyre and AttachedRascalTyre track different actions with the tyre under
    /// separate keys.
    /// </summary>
    public static bool ShowedAirportGuardTyre { get { return GetFlag("Showed Airport Guard Tyre"); } set { SetFlag("Showed Airport Guard Tyre", value); } }
    public static bool AttachedRascalTyre { get { return GetFlag("Attached Rascal Tyre"); } set { SetFlag("Attached Rascal Tyre", value); } }
    /// <summary>
    /// BoughtAlienCall, DropsyHasCrystals and FedAlien are independent. Feeding does not clear the
    /// crystals flag.
    /// </summary>
    public static bool BoughtAlienCall { get { return GetFlag("Bought Alien Call"); } set { SetFlag("Bought Alien Call", value); } }
    public static bool DropsyHasCrystals { get { return GetFlag("Dropsy Has Crystals"); } set { SetFlag("Dropsy Has Crystals", value); } }
    public static bool FedAlien { get { return GetFlag("Fed Alien"); } set { SetFlag("Fed Alien", value); } }
    /// <summary>
    /// DropsyHasRings and DropsyHasGivenRings are separate keys. After the rings are given, both
    /// read true unless the caller clears DropsyHasRings.
    /// </summary>
    public static bool DropsyHasRings { get { return GetFlag("Dropsy Has Rings"); } set { SetFlag("Dropsy Has Rings", value); } }
    public static bool DropsyHasGivenRings { get { return GetFlag("Dropsy Has Given Rings"); } set { SetFlag("Dropsy Has Given Rings", value); } }
    /// <summary>
    /// The left and right junkyard plates each have their own key, so code that needs both plates
    /// caked must read both.
    /// </summary>
    public static bool JunkyardLeftPlateCaked { get { return GetFlag("Junkyard Left Plate Caked"); } set { SetFlag("Junkyard Left Plate Caked", value); } }
    public static bool JunkyardRightPlateCaked { get { return GetFlag("Junkyard Right Plate Caked"); } set { SetFlag("Junkyard Right Plate Caked", value); } }
    /// <summary>
    /// The property name starts with "Junkyard", but the key is "Dropsy Has Rotten Snack Cake"
    /// without it.
    /// </summary>
    public static bool JunkyardDropsyHasRottenSnackCake { get { return GetFlag("Dropsy Has Rotten Snack Cake"); } set { SetFlag("Dropsy Has Rotten Snack Cake", value); } }
    /// <summary>
    /// The key is "Mousy Was Chased". It says nothing of the rat or the junkyard that the property
    /// name mentions.
    /// </summary>
    public static bool JunkyardRatChasedMousy { get { return GetFlag("Mousy Was Chased"); } set { SetFlag("Mousy Was Chased", value); } }
    /// <summary>
    /// Crane flags: CraneControlsLeft and CraneControlsDown use the keys "Crane Move Left" and
    /// "Crane Move Down", so string-based callers must use those literals.
    /// </summary>
    public static bool CraneFirstTime { get { return GetFlag("Crane First Time"); } set { SetFlag("Crane First Time", value); } }
    public static bool CraneControlsLeft { get { return GetFlag("Crane Move Left"); } set { SetFlag("Crane Move Left", value); } }
    public static bool CraneControlsDown { get { return GetFlag("Crane Move Down"); } set { SetFlag("Crane Move Down", value); } }
    /// <summary>
    /// CraneIsCarryingJunk and CraneTubHasFallen are two keys. Dropping the tub does not clear the
    /// carrying flag.
    /// </summary>
    public static bool CraneIsCarryingJunk { get { return GetFlag("Crane Carrying Junk"); } set { SetFlag("Crane Carrying Junk", value); } }
    public static bool CraneTubHasFallen { get { return GetFlag("Crane Tub Has Fallen"); } set { SetFlag("Crane Tub Has Fallen", value); } }
    /// <summary>
    /// TramIsEmpty and TramAtJunkyard are separate booleans, so every combination of the two can be
    /// stored.
    /// </summary>
    public static bool TramIsEmpty { get { return GetFlag("Tram Is Empty"); } set { SetFlag("Tram Is Empty", value); } }
    public static bool TramAtJunkyard { get { return GetFlag("Tram At Junkyard"); } set { SetFlag("Tram At Junkyard", value); } }
    /// <summary>
    /// The four Junk Helper ingredient flags are separate keys. JunkSoupFinished does not compute
    /// its value from them; its getter only reads "Junk Soup Finished".
    /// </summary>
    public static bool JunkHelperHasTomato { get { return GetFlag("Junk Helper Has Tomato"); } set { SetFlag("Junk Helper Has Tomato", value); } }
    public static bool JunkHelperHasGarlic { get { return GetFlag("Junk Helper Has Garlic"); } set { SetFlag("Junk Helper Has Garlic", value); } }
    public static bool JunkHelperHasBone { get { return GetFlag("Junk Helper Has Bone"); } set { SetFlag("Junk Helper Has Bone", value); } }
    public static bool JunkHelperHasSkeleton { get { return GetFlag("Junk Helper Has Skeleton"); } set { SetFlag("Junk Helper Has Skeleton", value); } }
    public static bool JunkSoupFinished { get { return GetFlag("Junk Soup Finished"); } set { SetFlag("Junk Soup Finished", value); } }
    /// <summary>
    /// JunkKingHappy and JunkKingIsYelling are different keys. Setting one true does not set the
    /// other false.
    /// </summary>
    public static bool JunkKingHappy { get { return GetFlag("Junk King Happy"); } set { SetFlag("Junk King Happy", value); } }
    /// <summary>
    /// The engine flags (checked, talked to drummer, drummer fixed) are independent. A getter here
    /// never enforces that checking came before fixing.
    /// </summary>
    public static bool DropsyCheckedEngine { get { return GetFlag("Dropsy Checked Engine"); } set { SetFlag("Dropsy Checked Engine", value); } }
    public static bool DropsyTalkedToDrummer { get { return GetFlag("Dropsy Talked To Drummer"); } set { SetFlag("Dropsy Talked To Drummer", value); } }
    public static bool DrummerFixedEngine { get { return GetFlag("Drummer Fixed Engine"); } set { SetFlag("Drummer Fixed Engine", value); } }
    /// <summary>
    /// RecordClerkImpressed, BandHasJob and BandFinishedPlaying each write one key.
    /// BandFinishedPlaying can be set without BandHasJob.
    /// </summary>
    public static bool RecordClerkImpressed { get { return GetFlag("Record Clerk Impressed"); } set { SetFlag("Record Clerk Impressed", value); } }
    public static bool BandHasJob { get { return GetFlag("Band Has Job"); } set { SetFlag("Band Has Job", value); } }
    public static bool BandFinishedPlaying { get { return GetFlag("Band Finished Playing"); } set { SetFlag("Band Finished Playing", value); } }
    /// <summary>
    /// PatronizedBootlegger and BootleggerArrested are separate. The arrest flag does not clear the
    /// patronized one.
    /// </summary>
    public static bool PatronizedBootlegger { get { return GetFlag("Patronized Bootlegger"); } set { SetFlag("Patronized Bootlegger", value); } }
    public static bool BootleggerArrested { get { return GetFlag("Bootlegger Arrested"); } set { SetFlag("Bootlegger Arrested", value); } }
    /// <summary>
    /// The signature chain uses three keys: asked, Dropsy has it, Stoop Girl has it. Handing it
    /// over takes a write to each relevant flag, because no setter updates another.
    /// </summary>
    public static bool StoopGirlAskedForSignature { get { return GetFlag("Stoop Girl Asked For Signature"); } set { SetFlag("Stoop Girl Asked For Signature", value); } }
    public static bool DropsyHasBassistSignature { get { return GetFlag("Dropsy Has Bassist Signature"); } set { SetFlag("Dropsy Has Bassist Signature", value); } }
    public static bool StoopGirlHasSignature { get { return GetFlag("Stoop Girl Has Signature"); } set { SetFlag("Stoop Girl Has Signature", value); } }
    /// <summary>
    /// Six "Dropsy Has Tome Page N" keys, N from 1 to 6, track holding a page. The "Tome Page N
    /// Placed" keys that follow track placing it, with the words in a different order.
    /// </summary>
    public static bool DropsyHasTomePage1 { get { return GetFlag("Dropsy Has Tome Page 1"); } set { SetFlag("Dropsy Has Tome Page 1", value); } }
    public static bool DropsyHasTomePage2 { get { return GetFlag("Dropsy Has Tome Page 2"); } set { SetFlag("Dropsy Has Tome Page 2", value); } }
    public static bool DropsyHasTomePage3 { get { return GetFlag("Dropsy Has Tome Page 3"); } set { SetFlag("Dropsy Has Tome Page 3", value); } }
    public static bool DropsyHasTomePage4 { get { return GetFlag("Dropsy Has Tome Page 4"); } set { SetFlag("Dropsy Has Tome Page 4", value); } }
    public static bool DropsyHasTomePage5 { get { return GetFlag("Dropsy Has Tome Page 5"); } set { SetFlag("Dropsy Has Tome Page 5", value); } }
    public static bool DropsyHasTomePage6 { get { return GetFlag("Dropsy Has Tome Page 6"); } set { SetFlag("Dropsy Has Tome Page 6", value); } }
    /// <summary>
    /// The placed keys put the number in the middle ("Tome Page 1 Placed"), unlike the holding keys
    /// ("Dropsy Has Tome Page 1"). Code that builds keys from a page number for Get must follow
    /// each pattern exactly.
    /// </summary>
    public static bool TomePage1Placed { get { return GetFlag("Tome Page 1 Placed"); } set { SetFlag("Tome Page 1 Placed", value); } }
    public static bool TomePage2Placed { get { return GetFlag("Tome Page 2 Placed"); } set { SetFlag("Tome Page 2 Placed", value); } }
    public static bool TomePage3Placed { get { return GetFlag("Tome Page 3 Placed"); } set { SetFlag("Tome Page 3 Placed", value); } }
    public static bool TomePage4Placed { get { return GetFlag("Tome Page 4 Placed"); } set { SetFlag("Tome Page 4 Placed", value); } }
    public static bool TomePage5Placed { get { return GetFlag("Tome Page 5 Placed"); } set { SetFlag("Tome Page 5 Placed", value); } }
    public static bool TomePage6Placed { get { return GetFlag("Tome Page 6 Placed"); } set { SetFlag("Tome Page 6 Placed", value); } }
    /// <summary>
    /// The three TomeOnSpread flags are independent booleans, so nothing here stops more than one
    /// from being true. A caller treating them as one choice of spread must clear the other two
    /// when it sets one.
    /// </summary>
    public static bool TomeOnSpread1 { get { return GetFlag("Tome On Spread 1"); } set { SetFlag("Tome On Spread 1", value); } }
    public static bool TomeOnSpread2 { get { return GetFlag("Tome On Spread 2"); } set { SetFlag("Tome On Spread 2", value); } }
    public static bool TomeOnSpread3 { get { return GetFlag("Tome On Spread 3"); } set { SetFlag("Tome On Spread 3", value); } }
    /// <summary>
    /// TomeHasBeenRepaired is its own key. It is not derived from the six placed-page flags.
    /// </summary>
    public static bool TomeHasBeenRepaired { get { return GetFlag("Tome Has Been Repaired"); } set { SetFlag("Tome Has Been Repaired", value); } }
    /// <summary>
    /// HasSeenGenerator and GeneratorIsOn use different keys. Turning the generator on does not
    /// mark it as seen.
    /// </summary>
    public static bool HasSeenGenerator { get { return GetFlag("Has Seen Generator"); } set { SetFlag("Has Seen Generator", value); } }
    public static bool DropsyHasShownShamanPicture { get { return GetFlag("Dropsy Has Shown Shaman Picture"); } set { SetFlag("Dropsy Has Shown Shaman Picture", value); } }
    /// <summary>
    /// The two picture-half flags and DropsyHasShownShamanPicture are separate keys, so holding
    /// both halves does not set the shown flag.
    /// </summary>
    public static bool DropsyHasPictureHalf1 { get { return GetFlag("Dropsy Has Picture Half 1"); } set { SetFlag("Dropsy Has Picture Half 1", value); } }
    public static bool DropsyHasPictureHalf2 { get { return GetFlag("Dropsy Has Picture Half 2"); } set { SetFlag("Dropsy Has Picture Half 2", value); } }
    /// <summary>
    /// ShamanIsScared is a plain flag, read and written like the rest.
    /// </summary>
    public static bool ShamanIsScared { get { return GetFlag("Shaman Is Scared"); } set { SetFlag("Shaman Is Scared", value); } }
    public static bool GeneratorIsOn { get { return GetFlag("Generator Is On"); } set { SetFlag("Generator Is On", value); } }
    /// <summary>
    /// AlbumIsOnGround is separate from both rare-album holder flags. Setting it does not clear
    /// either holder.
    /// </summary>
    public static bool AlbumIsOnGround { get { return GetFlag("Album Is On Ground"); } set { SetFlag("Album Is On Ground", value); } }
    /// <summary>
    /// ForemanBoatTrip and ForemanIsFollowingDropsy are separate keys. Either can be cleared
    /// without affecting the other.
    /// </summary>
    public static bool ForemanBoatTrip { get { return GetFlag("Foreman Boat Trip"); } set { SetFlag("Foreman Boat Trip", value); } }
    public static bool ForemanIsFollowingDropsy { get { return GetFlag("Foreman Is Following Dropsy"); } set { SetFlag("Foreman Is Following Dropsy", value); } }
    /// <summary>
    /// BrothersReunited and RCBrothersReunited are two different keys ("Brothers Reunited" and "RC
    /// Brothers Reunited"). Code checking one must not expect the other to follow.
    /// </summary>
    public static bool BrothersReunited { get { return GetFlag("Brothers Reunited"); } set { SetFlag("Brothers Reunited", value); } }
    public static bool RCBrothersReunited { get { return GetFlag("RC Brothers Reunited"); } set { SetFlag("RC Brothers Reunited", value); } }
    /// <summary>
    /// The crank flags split broken crank, crank 1 and crank 2 into separate "has" keys, with
    /// matching "Mine Used Crank N" keys for use. Using a crank does not clear holding it.
    /// </summary>
    public static bool DropsyHasBrokenMineCrank { get { return GetFlag("Dropsy Has Broken Mine Crank"); } set { SetFlag("Dropsy Has Broken Mine Crank", value); } }
    public static bool DropsyHasCrank1 { get { return GetFlag("Dropsy Has Crank 1"); } set { SetFlag("Dropsy Has Crank 1", value); } }
    public static bool DropsyHasCrank2 { get { return GetFlag("Dropsy Has Crank 2"); } set { SetFlag("Dropsy Has Crank 2", value); } }
    public static bool MineUsedCrank1 { get { return GetFlag("Mine Used Crank 1"); } set { SetFlag("Mine Used Crank 1", value); } }
    public static bool MineUsedCrank2 { get { return GetFlag("Mine Used Crank 2"); } set { SetFlag("Mine Used Crank 2", value); } }
    /// <summary>
    /// DropsyHasOpenedMine and DropsyHasExaminedMine are independent. Opening does not imply
    /// examining.
    /// </summary>
    public static bool DropsyHasOpenedMine { get { return GetFlag("Dropsy Has Opened Mine"); } set { SetFlag("Dropsy Has Opened Mine", value); } }
    public static bool DropsyHasExaminedMine { get { return GetFlag("Dropsy Has Examined Mine"); } set { SetFlag("Dropsy Has Examined Mine", value); } }
    /// <summary>
    /// The left and right vent flags, the tramway door and the chewed turret each write one key. A
    /// check that both vents are knocked must read both.
    /// </summary>
    public static bool MineLeftVentKnocked { get { return GetFlag("Mine Left Vent Knocked"); } set { SetFlag("Mine Left Vent Knocked", value); } }
    public static bool MineRightVentKnocked { get { return GetFlag("Mine Right Vent Knocked"); } set { SetFlag("Mine Right Vent Knocked", value); } }
    public static bool MineTramwayDoorOpened { get { return GetFlag("Mine Tramway Door Opened"); } set { SetFlag("Mine Tramway Door Opened", value); } }
    public static bool MineTurretChewed { get { return GetFlag("Mine Turret Chewed"); } set { SetFlag("Mine Turret Chewed", value); } }
    /// <summary>
    /// DropsyHasTakenJob and DropsyIsTired are independent booleans.
    /// </summary>
    public static bool DropsyHasTakenJob { get { return GetFlag("Dropsy Has Taken Job"); } set { SetFlag("Dropsy Has Taken Job", value); } }
    public static bool DropsyIsTired { get { return GetFlag("Dropsy Is Tired"); } set { SetFlag("Dropsy Is Tired", value); } }
    /// <summary>
    /// The training keys read "Training Eughh Complete", "Training Mousy Complete" and "Training
    /// Birdy Complete", not the property names. FinalTrainingComplete reads its own key and does
    /// not combine the three.
    /// </summary>
    public static bool TrainedEughh { get { return GetFlag("Training Eughh Complete"); } set { SetFlag("Training Eughh Complete", value); } }
    public static bool TrainedMousy { get { return GetFlag("Training Mousy Complete"); } set { SetFlag("Training Mousy Complete", value); } }
    public static bool TrainedBirdy { get { return GetFlag("Training Birdy Complete"); } set { SetFlag("Training Birdy Complete", value); } }
    public static bool FinalTrainingComplete { get { return GetFlag("Final Training Complete"); } set { SetFlag("Final Training Complete", value); } }
    /// <summary>
    /// OpeningNight, AntToldDropsyToPerform, DoneCircusAct and PoliceChase are four separate keys.
    /// Nothing here ties their values together or orders them.
    /// </summary>
    public static bool OpeningNight { get { return GetFlag("Opening Night"); } set { SetFlag("Opening Night", value); } }
    public static bool AntToldDropsyToPerform { get { return GetFlag("Ant Told Dropsy To Perform"); } set { SetFlag("Ant Told Dropsy To Perform", value); } }
    public static bool DoneCircusAct { get { return GetFlag("Done Circus Act"); } set { SetFlag("Done Circus Act", value); } }
    public static bool PoliceChase { get { return GetFlag("Police Chase"); } set { SetFlag("Police Chase", value); } }
    /// <summary>
    /// "Eughh Has Sniffed Statue" is distinct from the "Eughh Smells Statue" key used by
    /// EughhSmellsStatue. The two can hold different values.
    /// </summary>
    public static bool EughhHasSniffedStatue { get { return GetFlag("Eughh Has Sniffed Statue"); } set { SetFlag("Eughh Has Sniffed Statue", value); } }
    /// <summary>
    /// EughhGotLost and EughhRescued are separate keys. Rescue does not clear the lost flag, and
    /// MousyRescued has its own key.
    /// </summary>
    public static bool EughhGotLost { get { return GetFlag("Eughh Got Lost"); } set { SetFlag("Eughh Got Lost", value); } }
    public static bool EughhRescued { get { return GetFlag("Eughh Rescued"); } set { SetFlag("Eughh Rescued", value); } }
    public static bool MousyRescued { get { return GetFlag("Mousy Rescued"); } set { SetFlag("Mousy Rescued", value); } }
    /// <summary>
    /// The Birdy flags (asked for help, at mine, rejoined, cried) each store one boolean, and none
    /// is computed from another.
    /// </summary>
    public static bool BirdyAskedForHelp { get { return GetFlag("Birdy Asked For Help"); } set { SetFlag("Birdy Asked For Help", value); } }
    public static bool BirdyAtMine { get { return GetFlag("Birdy At Mine"); } set { SetFlag("Birdy At Mine", value); } }
    public static bool BirdyHasRejoined { get { return GetFlag("Birdy Has Rejoined"); } set { SetFlag("Birdy Has Rejoined", value); } }
    /// <summary>
    /// The key contains an apostrophe ("Dropsy Has Birdy's Mom"). A C# string literal needs no
    /// escape for it, but string-based callers must include it exactly.
    /// </summary>
    public static bool DropsyHasBirdysMom { get { return GetFlag("Dropsy Has Birdy's Mom"); } set { SetFlag("Dropsy Has Birdy's Mom", value); } }
    public static bool BirdyHasCried { get { return GetFlag("Birdy Has Cried"); } set { SetFlag("Birdy Has Cried", value); } }
    /// <summary>
    /// DugPetGrave, BirdysMomSetInGrave and BirdysMomIsBuried are three keys. Burying does not set
    /// the earlier two, and setting the mom in the grave does not clear DropsyHasBirdysMom.
    /// </summary>
    public static bool DugPetGrave { get { return GetFlag("Dug Pet Grave"); } set { SetFlag("Dug Pet Grave", value); } }
    public static bool BirdysMomSetInGrave { get { return GetFlag("Birdy's Mom Set In Grave"); } set { SetFlag("Birdy's Mom Set In Grave", value); } }
    public static bool BirdysMomIsBuried { get { return GetFlag("Birdy's Mom Is Buried"); } set { SetFlag("Birdy's Mom Is Buried", value); } }
    /// <summary>
    /// Hug flags start here: each key is "Hugged " followed by a name, one boolean per name. More
    /// follow after the karaoke and UFO flags. This class keeps no tally, so code counting hugs has
    /// to read each property itself.
    /// </summary>
    public static bool HuggedDad { get { return GetFlag("Hugged Dad"); } set { SetFlag("Hugged Dad", value); } }
    public static bool HuggedSpaceMom { get { return GetFlag("Hugged Space Mom"); } set { SetFlag("Hugged Space Mom", value); } }
    public static bool HuggedGrave { get { return GetFlag("Hugged Grave"); } set { SetFlag("Hugged Grave", value); } }
    /// <summary>
    /// Hugs with the three companions are separate from every other flag about them; setting
    /// HuggedEughh touches only "Hugged Eughh".
    /// </summary>
    public static bool HuggedEughh { get { return GetFlag("Hugged Eughh"); } set { SetFlag("Hugged Eughh", value); } }
    public static bool HuggedMousy { get { return GetFlag("Hugged Mousy"); } set { SetFlag("Hugged Mousy", value); } }
    public static bool HuggedBirdy { get { return GetFlag("Hugged Birdy"); } set { SetFlag("Hugged Birdy", value); } }
    public static bool HuggedAirportGuard { get { return GetFlag("Hugged Airport Guard"); } set { SetFlag("Hugged Airport Guard", value); } }
    public static bool HuggedAlien { get { return GetFlag("Hugged Alien"); } set { SetFlag("Hugged Alien", value); } }
    public static bool HuggedAlienDude { get { return GetFlag("Hugged Alien Dude"); } set { SetFlag("Hugged Alien Dude", value); } }
    public static bool HuggedAnt { get { return GetFlag("Hugged Ant"); } set { SetFlag("Hugged Ant", value); } }
    public static bool HuggedBassist { get { return GetFlag("Hugged Bassist"); } set { SetFlag("Hugged Bassist", value); } }
    /// <summary>
    /// Each Hugged setter writes only its own key. Hugging one character never marks another, even
    /// for related names such as Birdman and Birdy.
    /// </summary>
    public static bool HuggedBeggar { get { return GetFlag("Hugged Beggar"); } set { SetFlag("Hugged Beggar", value); } }
    public static bool HuggedBirdman { get { return GetFlag("Hugged Birdman"); } set { SetFlag("Hugged Birdman", value); } }
    public static bool HuggedBootlegger { get { return GetFlag("Hugged Bootlegger"); } set { SetFlag("Hugged Bootlegger", value); } }
    public static bool HuggedBouncer { get { return GetFlag("Hugged Bouncer"); } set { SetFlag("Hugged Bouncer", value); } }
    public static bool HuggedClownCar { get { return GetFlag("Hugged Clown Car"); } set { SetFlag("Hugged Clown Car", value); } }
    public static bool HuggedCop { get { return GetFlag("Hugged Cop"); } set { SetFlag("Hugged Cop", value); } }
    public static bool HuggedCostumeShopOwner { get { return GetFlag("Hugged Costume Shop Owner"); } set { SetFlag("Hugged Costume Shop Owner", value); } }
    public static bool HuggedDrummer { get { return GetFlag("Hugged Drummer"); } set { SetFlag("Hugged Drummer", value); } }
    public static bool HuggedFBIGuy { get { return GetFlag("Hugged FBI Guy"); } set { SetFlag("Hugged FBI Guy", value); } }
    /// <summary>
    /// Plural and object names such as "Hugged Fishies" and "Hugged Fridge" work the same way as
    /// character names: one key, one boolean.
    /// </summary>
    public static bool HuggedFishies { get { return GetFlag("Hugged Fishies"); } set { SetFlag("Hugged Fishies", value); } }
    public static bool HuggedFlowerGirl { get { return GetFlag("Hugged Flower Girl"); } set { SetFlag("Hugged Flower Girl", value); } }
    public static bool HuggedForeman { get { return GetFlag("Hugged Foreman"); } set { SetFlag("Hugged Foreman", value); } }
    public static bool HuggedFridge { get { return GetFlag("Hugged Fridge"); } set { SetFlag("Hugged Fridge", value); } }
    public static bool HuggedGnome { get { return GetFlag("Hugged Gnome"); } set { SetFlag("Hugged Gnome", value); } }
    public static bool HuggedHipster { get { return GetFlag("Hugged Hipster"); } set { SetFlag("Hugged Hipster", value); } }
    public static bool HuggedHomelessLady { get { return GetFlag("Hugged Homeless Lady"); } set { SetFlag("Hugged Homeless Lady", value); } }
    public static bool HuggedHydrantBot { get { return GetFlag("Hugged Hydrant Bot"); } set { SetFlag("Hugged Hydrant Bot", value); } }
    public static bool HuggedJunkHelper { get { return GetFlag("Hugged Junk Helper"); } set { SetFlag("Hugged Junk Helper", value); } }
    public static bool HuggedJunkKing { get { return GetFlag("Hugged Junk King"); } set { SetFlag("Hugged Junk King", value); } }
    public static bool HuggedMannequin { get { return GetFlag("Hugged Mannequin"); } set { SetFlag("Hugged Mannequin", value); } }
    public static bool HuggedMutantBird { get { return GetFlag("Hugged Mutant Bird"); } set { SetFlag("Hugged Mutant Bird", value); } }
    public static bool HuggedNurse { get { return GetFlag("Hugged Nurse"); } set { SetFlag("Hugged Nurse", value); } }
    /// <summary>
    /// The three obelisk hugs are split by place (Desert, Forest, Plains), so code that needs all
    /// three must read three properties.
    /// </summary>
    public static bool HuggedObeliskDesert { get { return GetFlag("Hugged Obelisk Desert"); } set { SetFlag("Hugged Obelisk Desert", value); } }
    public static bool HuggedObeliskForest { get { return GetFlag("Hugged Obelisk Forest"); } set { SetFlag("Hugged Obelisk Forest", value); } }
    public static bool HuggedObeliskPlains { get { return GetFlag("Hugged Obelisk Plains"); } set { SetFlag("Hugged Obelisk Plains", value); } }
    public static bool HuggedPlantThing { get { return GetFlag("Hugged Plant Thing"); } set { SetFlag("Hugged Plant Thing", value); } }
    public static bool HuggedPotty { get { return GetFlag("Hugged Potty"); } set { SetFlag("Hugged Potty", value); } }
    public static bool HuggedPreacher { get { return GetFlag("Hugged Preacher"); } set { SetFlag("Hugged Preacher", value); } }
    public static bool HuggedPriestess { get { return GetFlag("Hugged Priestess"); } set { SetFlag("Hugged Priestess", value); } }
    public static bool HuggedRCVGuard { get { return GetFlag("Hugged RCV Guard"); } set { SetFlag("Hugged RCV Guard", value); } }
    public static bool HuggedReceptionist { get { return GetFlag("Hugged Receptionist"); } set { SetFlag("Hugged Receptionist", value); } }
    public static bool HuggedRecordStoreClerk { get { return GetFlag("Hugged Record Store Clerk"); } set { SetFlag("Hugged Record Store Clerk", value); } }
    public static bool HuggedSadTree { get { return GetFlag("Hugged Sad Tree"); } set { SetFlag("Hugged Sad Tree", value); } }
    public static bool HuggedSecurityRobot { get { return GetFlag("Hugged Security Robot"); } set { SetFlag("Hugged Security Robot", value); } }
    public static bool HuggedShaman { get { return GetFlag("Hugged Shaman"); } set { SetFlag("Hugged Shaman", value); } }
    /// <summary>
    /// The key spells "Snack Kun" as two words. String-based callers must match it.
    /// </summary>
    public static bool HuggedSnackKun { get { return GetFlag("Hugged Snack Kun"); } set { SetFlag("Hugged Snack Kun", value); } }
    public static bool HuggedSnackGuard { get { return GetFlag("Hugged Snack Guard"); } set { SetFlag("Hugged Snack Guard", value); } }
    public static bool HuggedSquirrel { get { return GetFlag("Hugged Squirrel"); } set { SetFlag("Hugged Squirrel", value); } }
    /// <summary>
    /// HuggedStoopGirl1 and HuggedStoopGirl2 are separate keys ending in " 1" and " 2". One being
    /// true says nothing about the other.
    /// </summary>
    public static bool HuggedStoopGirl1 { get { return GetFlag("Hugged Stoop Girl 1"); } set { SetFlag("Hugged Stoop Girl 1", value); } }
    public static bool HuggedStoopGirl2 { get { return GetFlag("Hugged Stoop Girl 2"); } set { SetFlag("Hugged Stoop Girl 2", value); } }
    /// <summary>
    /// The key is "Hugged Toll Booth" with two words, while other keys spell "Tollbooth" as one. A
    /// Get built from the tollbooth spelling would ask for a different key.
    /// </summary>
    public static bool HuggedTollBooth { get { return GetFlag("Hugged Toll Booth"); } set { SetFlag("Hugged Toll Booth", value); } }
    public static bool HuggedThorHead { get { return GetFlag("Hugged Thor Head"); } set { SetFlag("Hugged Thor Head", value); } }
    /// <summary>
    /// HuggedThorHead and HuggedThorVsVampire are separate keys, each written only by its own
    /// setter.
    /// </summary>
    public static bool HuggedThorVsVampire { get { return GetFlag("Hugged Thor Vs Vampire"); } set { SetFlag("Hugged Thor Vs Vampire", value); } }
    public static bool HuggedTurret { get { return GetFlag("Hugged Turret"); } set { SetFlag("Hugged Turret", value); } }
    public static bool HuggedVocalist { get { return GetFlag("Hugged Vocalist"); } set { SetFlag("Hugged Vocalist", value); } }
    public static bool HuggedVolunteer { get { return GetFlag("Hugged Volunteer"); } set { SetFlag("Hugged Volunteer", value); } }
    /// <summary>
    /// The key "Hugged RCV Bros" uses "RCV" and "Bros", while RCBrothersReunited uses "RC Brothers
    /// Reunited". The two spellings name unrelated flags.
    /// </summary>
    public static bool HuggedRCVBros { get { return GetFlag("Hugged RCV Bros"); } set { SetFlag("Hugged RCV Bros", value); } }
    /// <summary>
    /// KaraokeMicIn and KaraokeCoinIn are separate keys, so code that needs both in must check
    /// both.
    /// </summary>
    public static bool KaraokeMicIn { get { return GetFlag("Karaoke Mic In"); } set { SetFlag("Karaoke Mic In", value); } }
    public static bool KaraokeCoinIn { get { return GetFlag("Karaoke Coin In"); } set { SetFlag("Karaoke Coin In", value); } }
    /// <summary>
    /// The key is "Dropsy Performed A Duet", not the property name, so string-based callers must
    /// use the literal.
    /// </summary>
    public static bool PerformedDuet { get { return GetFlag("Dropsy Performed A Duet"); } set { SetFlag("Dropsy Performed A Duet", value); } }
    /// <summary>
    /// The hippie gift flags and ToiletPaperMounted are independent. Giving the toilet paper does
    /// not change whether it is mounted.
    /// </summary>
    public static bool GaveHippieGFAcousticGuitar { get { return GetFlag("Gave Hippie GF Acoustic Guitar"); } set { SetFlag("Gave Hippie GF Acoustic Guitar", value); } }
    public static bool ToiletPaperMounted { get { return GetFlag("Toilet Paper Mounted"); } set { SetFlag("Toilet Paper Mounted", value); } }
    public static bool GaveHippieBFToiletPaper { get { return GetFlag("Gave Hippie BF Toilet Paper"); } set { SetFlag("Gave Hippie BF Toilet Paper", value); } }
    /// <summary>
    /// CalledRadioShow has its own key and does not set any guitar flag.
    /// </summary>
    public static bool CalledRadioShow { get { return GetFlag("Called Radio Show"); } set { SetFlag("Called Radio Show", value); } }
    /// <summary>
    /// The key is "Acoustic Guitar Has Been Delivered". It is separate from
    /// DropsyHasAcousticGuitar, so delivery and holding can differ until a caller sets both.
    /// </summary>
    public static bool GuitarHasBeenDelivered { get { return GetFlag("Acoustic Guitar Has Been Delivered"); } set { SetFlag("Acoustic Guitar Has Been Delivered", value); } }
    public static bool DropsyHasAcousticGuitar { get { return GetFlag("Dropsy Has Acoustic Guitar"); } set { SetFlag("Dropsy Has Acoustic Guitar", value); } }
    /// <summary>
    /// MuseumMomHasDreamcatcher and MuseumMomHasReunited are two independent keys.
    /// </summary>
    public static bool MuseumMomHasDreamcatcher { get { return GetFlag("Museum Mom Has Dreamcatcher"); } set { SetFlag("Museum Mom Has Dreamcatcher", value); } }
    public static bool MuseumMomHasReunited { get { return GetFlag("Museum Mom Has Reunited"); } set { SetFlag("Museum Mom Has Reunited", value); } }
    /// <summary>
    /// MutantCrabHasEscapedTank and CrabEscapeCutscene are separate keys, so the escape state and
    /// the cutscene flag can be set apart.
    /// </summary>
    public static bool MutantCrabHasEscapedTank { get { return GetFlag("Mutant Crab Has Escaped Tank"); } set { SetFlag("Mutant Crab Has Escaped Tank", value); } }
    public static bool CrabEscapeCutscene { get { return GetFlag("Crab Escape Cutscene"); } set { SetFlag("Crab Escape Cutscene", value); } }
    /// <summary>
    /// The UFO property names use underscores but their keys use spaces, for example
    /// UFO_WireEughh_Cut reads "UFO Wire Eughh Cut". A Get built from the property name would ask
    /// for a different key. The three wire flags are independent, so checking all cut means reading
    /// all three.
    /// </summary>
    public static bool UFO_WireEughh_Cut { get { return GetFlag("UFO Wire Eughh Cut"); } set { SetFlag("UFO Wire Eughh Cut", value); } }
    public static bool UFO_WireMousy_Cut { get { return GetFlag("UFO Wire Mousy Cut"); } set { SetFlag("UFO Wire Mousy Cut", value); } }
    public static bool UFO_WireBirdy_Cut { get { return GetFlag("UFO Wire Birdy Cut"); } set { SetFlag("UFO Wire Birdy Cut", value); } }
    /// <summary>
    /// UFO_CrabKidPickedUp, UFO_Appeared, UFO_BridgeExtended and UFO_CrabsHappy each store one
    /// boolean. None is computed from the others or from the crab flags above.
    /// </summary>
    public static bool UFO_CrabKidPickedUp { get { return GetFlag("UFO Crab Kid Picked Up"); } set { SetFlag("UFO Crab Kid Picked Up", value); } }
    public static bool UFO_Appeared { get { return GetFlag("UFO Appeared"); } set { SetFlag("UFO Appeared", value); } }
    public static bool UFO_BridgeExtended { get { return GetFlag("UFO Bridge Extended"); } set { SetFlag("UFO Bridge Extended", value); } }
    public static bool UFO_CrabsHappy { get { return GetFlag("UFO Crabs Happy"); } set { SetFlag("UFO Crabs Happy", value); } }
    /// <summary>
    /// The second run of hug flags uses the same "Hugged " plus name pattern and behaves exactly
    /// like the first.
    /// </summary>
    public static bool HuggedKaraokeGirl { get { return GetFlag("Hugged Karaoke Girl"); } set { SetFlag("Hugged Karaoke Girl", value); } }
    public static bool HuggedAdmissionsGirl { get { return GetFlag("Hugged Admissions Girl"); } set { SetFlag("Hugged Admissions Girl", value); } }
    public static bool HuggedForkParker { get { return GetFlag("Hugged Fork Parker"); } set { SetFlag("Hugged Fork Parker", value); } }
    public static bool HuggedSurferHunk { get { return GetFlag("Hugged Surfer Hunk"); } set { SetFlag("Hugged Surfer Hunk", value); } }
    public static bool HuggedNudist { get { return GetFlag("Hugged Nudist"); } set { SetFlag("Hugged Nudist", value); } }
    public static bool HuggedMuseumMom { get { return GetFlag("Hugged Museum Mom"); } set { SetFlag("Hugged Museum Mom", value); } }
    public static bool HuggedGirlDog { get { return GetFlag("Hugged Girl Dog"); } set { SetFlag("Hugged Girl Dog", value); } }
    public static bool HuggedHippieGF { get { return GetFlag("Hugged Hippie GF"); } set { SetFlag("Hugged Hippie GF", value); } }
    public static bool HuggedHippieBF { get { return GetFlag("Hugged Hippie BF"); } set { SetFlag("Hugged Hippie BF", value); } }
    /// <summary>
    /// HuggedMutantCrabs is its own key, unrelated to the crab escape and UFO crab flags.
    /// </summary>
    public static bool HuggedMutantCrabs { get { return GetFlag("Hugged Mutant Crabs"); } set { SetFlag("Hugged Mutant Crabs", value); } }
    public static bool HuggedGamerDude { get { return GetFlag("Hugged Gamer Dude"); } set { SetFlag("Hugged Gamer Dude", value); } }
    public static bool HuggedUFOSkeleton { get { return GetFlag("Hugged UFO Skeleton"); } set { SetFlag("Hugged UFO Skeleton", value); } }
    /// <summary>
    /// HuggedLighthouse writes "Hugged Lighthouse" like every other hug flag; a new flag added
    /// after it follows the same getter and setter pattern with one literal used in both.
    /// </summary>
    public static bool HuggedLighthouse { get { return GetFlag("Hugged Lighthouse"); } set { SetFlag("Hugged Lighthouse", value); } }
}
