/*
 * Tracks which achievements have been earned in a static name-to-bool dictionary shared across the
 * program. CheckAchievements runs a series of checks. Each check reads global game state such as
 * Flags, Inventory contents, GameState flag counts or step and fart counters, and marks its
 * achievement true when its condition holds. Nothing in this class sets an entry back to false, so
 * an achievement stays earned once marked. Get reports an achievement as earned only if it has
 * been marked, and All lists the achievement identifiers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Achievements {
    /// <summary>
    /// Holds only names that have been marked; a name that is absent counts as not earned in Get.
    /// </summary>
    private static Dictionary<string, bool> dict = new Dictionary<string, bool>();

	public static void Add(string name)
	{
		dict[name] = true;
    }

    public static bool Get(string name)
    {
        // Checking ContainsKey first makes an unknown name return false instead of throwing
        // KeyNotFoundException.
        return dict.ContainsKey(name) && dict[name];
    }

	public static string[] All = {
		"ACH_STORY1",
		"ACH_STORY2",
		"ACH_STORY3",
		"ACH_STORY4",
		"ACH_STORY5",
		"ACH_STORY6",
		"ACH_STORY7",
		"ACH_STORY8",
		"ACH_STORY9",
		"ACH_STORY10",
		"ACH_TAPEWORM",
		"ACH_HUGGALO",
		"ACH_TREEHUGGER",
		"ACH_MOISTENING",
		"ACH_TIGHTPANTS",
		"ACH_SECRETINGREDIENT",
		"ACH_CLOWNOGRAPHER",
		"ACH_TREASUREHUNTER",
		"ACH_CLOWNFISH",
		"ACH_PISSUP",
		"ACH_DREAMWEAVER",
		"ACH_CLOWNABOUTTOWN",
		"ACH_GASSY",
		"ACH_REGULARCLOWN",
		"ACH_GREENNUBS",
		"ACH_CHURCHOFCLOWN",
		"ACH_PROBINGFORHUGS",
		"ACH_REUNION",
		"ACH_GOODSAMARICLOWN",
		"ACH_CLOWNLEVEL",
	};

	/// <summary>
	/// Story checks run first, then side checks; CheckHuggalo, CheckJohnWayneGassy, CheckScouter
	/// and SetDreamweaver are not part of this sequence and take effect only when called on their
	/// own.
	/// </summary>
	public static void CheckAchievements()
	{
		CheckHappyBirthday();
		CheckFurryFriend();
		CheckMousepionage();
		CheckAnimalLover();
		CheckGainfullyEmployed();
		CheckDayWalker();
		CheckSpelunking();
		CheckRamsayTheClown();
		CheckFinalForm();
		CheckLongestHug();

		CheckTapeworm();
		CheckTreehugger();
		CheckMoistening();
		CheckTightPants();
		CheckSecretIngredient();
		CheckClownographer();
		CheckTreasureHunter();
		CheckClownFish();
		CheckPissUp();
		CheckClownAboutTown();
		CheckARegularClown();
		CheckGreenNubs();
		CheckChurchOfClown();
		CheckProbingForHugs();
		CheckFamilyReunion();
		CheckGoodSamariclown();
	}

	public static void CheckHappyBirthday()
	{
		if (Flags.DropsyHasPlacedDrawing && Flags.DropsyHasPlacedSock) {
			dict["ACH_STORY1"] = true;
		}
	}

	public static void CheckFurryFriend()
	{
		if (Flags.MousyRescued) {
			dict["ACH_STORY2"] = true;
		}
	}

	public static void CheckMousepionage()
	{
		if (Flags.DropsyHasMiracleCake) {
			dict["ACH_STORY3"] = true;
		}
	}

	public static void CheckAnimalLover()
	{
		if (Flags.BirdyAskedForHelp) {
			dict["ACH_STORY4"] = true;
		}
	}

	public static void CheckGainfullyEmployed()
	{
		if (Flags.DropsyHasTakenJob) {
			dict["ACH_STORY5"] = true;
		}
	}

	public static void CheckDayWalker()
	{
		if (Flags.DropsyCanEnterRCV) {
			dict["ACH_STORY6"] = true;
		}
	}

	private static void CheckSpelunking()
	{
		if (Flags.MineUsedCrank1 && Flags.MineUsedCrank2) {
			dict["ACH_STORY7"] = true;
		}
	}

	public static void CheckRamsayTheClown()
	{
		if (Flags.JunkSoupFinished) {
			dict["ACH_STORY8"] = true;
		}
	}

	public static void CheckFinalForm()
	{
		if (Flags.PoliceChase) {
			dict["ACH_STORY9"] = true;
		}
	}

	public static void CheckLongestHug()
	{
		if (Flags.HuggedSpaceMom) {
			dict["ACH_STORY10"] = true;
		}
	}

	public static void CheckTapeworm()
	{
		// Counts held items whose names contain "Cassette" and adds one if the church floor
		// cassette string is set; the total must equal exactly 14, so 13 held plus the floor one
		// qualifies, while 15 does not.
		if (14 == Inventory.Contents.Count(i => i.Contains("Cassette")) + ((string.IsNullOrEmpty(Strings.ChurchFloorCassette)) ? 0 : 1)) {
			dict["ACH_TAPEWORM"] = true;
		}
	}

    public static void CheckHuggalo()
    {
		if (Flags.HuggedDrummer && Flags.HuggedVocalist && Flags.HuggedBassist) {
			dict["ACH_HUGGALO"] = true;
		}
	}

	public static void CheckTreehugger()
	{
		if (Flags.HuggedSadTree && GameState.GetNumber("Tree Happiness") >= 6) {
			dict["ACH_TREEHUGGER"] = true;
		}
	}

	public static void CheckMoistening()
	{
		// Counts GameState flags that are true and whose key contains "Hugged"; 57 or more unlocks
		// it.
		if (GameState.Flags.Count(f => f.Value && f.Key.Contains("Hugged")) >= 57) {
			dict["ACH_MOISTENING"] = true;
		}
	}

	public static void CheckTightPants()
	{
		// The comparison is strictly greater than 24, so at least 25 inventory entries are needed.
		if (Inventory.Contents.Count > 24) {
			dict["ACH_TIGHTPANTS"] = true;
		}
	}

	public static void CheckSecretIngredient()
	{
		if (Flags.JunkHelperHasSkeleton) {
			dict["ACH_SECRETINGREDIENT"] = true;
		}
	}

	public static void CheckClownographer()
	{
		// Returns at the first map point whose flag is unset; if AchievementPoints is empty, the
		// loop is skipped and the achievement is marked.
		foreach (var point in MapPoint.AchievementPoints) {
			if (!Flags.Get(point)) {
				return;
			}
		}
		dict["ACH_CLOWNOGRAPHER"] = true;
	}

	public static void CheckTreasureHunter()
	{
		// Counts keys containing "Dug" regardless of their value, and needs exactly 16 of them.
		if (16 == GameState.Flags.Keys.Count(f => f.Contains("Dug"))) {
			dict["ACH_TREASUREHUNTER"] = true;
		}
	}

	public static void CheckClownFish()
	{
		if (Flags.DropsyHasLiveFish) {
			// Needs the live fish plus any one of the necklace, the first retro game, or having
			// hugged the cop.
			if (Inventory.Has("Pearl Necklace") || Inventory.Has("Retro Game 1") || Flags.HuggedCop) {
				dict["ACH_CLOWNFISH"] = true;
			}
		}
	}

	public static void CheckPissUp()
	{
		// Requires exactly 10 true flags with "Marked" in the key; 11 would not qualify.
		if (10 == GameState.Flags.Count(f => f.Key.Contains("Marked") && f.Value)) {
			dict["ACH_PISSUP"] = true;
		}
	}

	public static void SetDreamweaver()
	{
		dict["ACH_DREAMWEAVER"] = true;
	}

	public static void CheckClownAboutTown()
	{
		// The comparison is strict, so 31 true "Hugged" flags are the minimum.
		if (30 < GameState.Flags.Count(f => f.Key.Contains("Hugged") && f.Value)) {
			dict["ACH_CLOWNABOUTTOWN"] = true;
		}
	}

	public static void CheckJohnWayneGassy()
	{
		if (FileWindow.FartCount >= 100) {
			dict["ACH_GASSY"] = true;
		}
	}

	public static void CheckARegularClown()
	{
		if (BehaviourBathroomToilet.Used && BehaviourPotty.Used) {
			dict["ACH_REGULARCLOWN"] = true;
		}
	}

	public static void CheckGreenNubs()
	{
		if (Flags.HuggedFlowerGirl) {
			dict["ACH_GREENNUBS"] = true;
		}
	}

	public static void CheckChurchOfClown()
	{
		if (Flags.HuggedPreacher) {
			dict["ACH_CHURCHOFCLOWN"] = true;
		}
	}

	public static void CheckProbingForHugs()
	{
		if (Flags.HuggedAlienDude) {
			dict["ACH_PROBINGFORHUGS"] = true;
		}
	}

	public static void CheckFamilyReunion()
	{
		if (Flags.PlacedStatuePiece4) {
			dict["ACH_REUNION"] = true;
		}
	}

	public static void CheckGoodSamariclown()
	{
		if (Flags.HuggedCop) {
			dict["ACH_GOODSAMARICLOWN"] = true;
		}
	}

	public static void CheckScouter()
	{
		// Needs more than 9000 steps, so 9001 is the first qualifying count.
		if (Dropsy.ClownSteps > 9000) {
			dict["ACH_CLOWNLEVEL"] = true;
		}
	}
}
