/*
 * Holds the game's global progress state as static data: named boolean flags, strings and
 * integers, plus each playable character's last scene and position. The getters treat a missing
 * key as false, "" or 0, and the Exists methods tell a missing key apart from a stored default.
 * Setting a flag whose name starts with "Hugged " or "Marked " also drives an on-screen indicator.
 * IsLoading is raised while a save is being restored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameState {
	public static Dictionary<string, bool> Flags = new Dictionary<string, bool>();
	public static Dictionary<string, string> Strings = new Dictionary<string, string>();
	public static Dictionary<string, int> Numbers = new Dictionary<string, int>();

	public static Dictionary<Players, string> Scenes = new Dictionary<Players, string>() {
		{ Players.Dropsy, "" },
		{ Players.Eughh, "" },
		{ Players.Birdy, "" },
		{ Players.Mousy, "" }
	};

	public static Dictionary<Players, Vector3> Positions = new Dictionary<Players, Vector3>() {
		{ Players.Dropsy, Vector3.zero },
		{ Players.Eughh, Vector3.zero },
		{ Players.Birdy, Vector3.zero },
		{ Players.Mousy, Vector3.zero }
	};

	public static bool IsLoading;

	/// <summary>
	/// Empties only the three named dictionaries; Scenes and Positions keep their entries.
	/// </summary>
	public static void Clear () {
		Flags.Clear();
		Strings.Clear();
		Numbers.Clear();
	}

	/// <summary>
	/// The old value must be read before the write below. For example, an absent flag set to true
	/// calls Show(true), while a flag that is already true calls Show(false).
	/// </summary>
	protected static void SetFlag (string name, bool value) {
		if(name.StartsWith("Hugged ")) {
			bool oldFlag = Flags.ContainsKey(name) ? Flags[name] : false;
			Hugger.Show(value && !oldFlag);
		} else if(name.StartsWith("Marked ")) {
			bool oldFlag = Flags.ContainsKey(name) ? Flags[name] : false;
			EughhMark.Show(value && !oldFlag);
		}
		Flags[name] = value;
	}
	
	protected static bool GetFlag (string name) {
		return Flags.ContainsKey(name) && Flags[name];
	}
	
	public static bool FlagExists (string name) {
		return Flags.ContainsKey(name);
	}
	

	public static void SetString (string name, string value) {
		Strings[name] = value;
	}

	public static string GetString (string name) {
		if(!Strings.ContainsKey(name)) return "";
		return Strings[name];
	}
	
	public static bool StringExists (string name) {
		return Strings.ContainsKey(name);
	}
	
	public static void SetNumber (string name, int value) {
		Numbers[name] = value;
	}
	
	public static int GetNumber (string name) {
		if(!Numbers.ContainsKey(name)) return 0;
		return Numbers[name];
	}
	
	public static bool NumberExists (string name) {
		return Numbers.ContainsKey(name);
	}
}
