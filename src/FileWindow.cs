/*
 * Runs the save and load panel for six slots. Buttons send events to HandleEvent. FileN selects a
 * slot and its screenshot. Save or Load raises a pending flag that shows the confirm window, and
 * Confirm then performs the pending action through Storage, refreshes the panel and closes it.
 * Update redraws the slot highlights, the confirm icons and the save button from this state every
 * frame.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System;

//File Logic and Managment
public class FileWindow : MonoBehaviour, IHandleEvents {

	private static FileWindow inst;
	public static bool IsOpen;
	public SpriteRenderer[] fileButtons;
	public Sprite[] fileSprites, filePushedSprites;
	public SpriteRenderer screenshot;
	private GameObject load;
	private GameObject confirmWindow;
	private SpriteRenderer confirmSaveIcon, confirmLoadIcon;
	public static int FartCount;
	bool isSaving, isLoading;
	private int filenumber = 1;
	private static Timestamp[] timestamps;
	private GameObject saveButton;

	public void Awake() {
		inst = this;
		screenshot = GameObject.Find("Screenshot").GetComponent<SpriteRenderer>();
		load = gameObject.transform.Find("Load").gameObject;
		confirmWindow = GameObject.Find("Confirm Window");
		confirmSaveIcon = confirmWindow.transform.Find("Save Icon").GetComponent<SpriteRenderer>();
		confirmLoadIcon = confirmWindow.transform.Find("Load Icon").GetComponent<SpriteRenderer>();
		confirmWindow.SetActive(false);
		// screenshot and load must be assigned before this call. The autosave slot is selected by
		// default.
		SetFile(6);
		timestamps = new Timestamp[] {
			GameObject.Find("Timestamp0").GetComponent<Timestamp>(),
			GameObject.Find("Timestamp1").GetComponent<Timestamp>(),
			GameObject.Find("Timestamp2").GetComponent<Timestamp>(),
			GameObject.Find("Timestamp3").GetComponent<Timestamp>(),
			GameObject.Find("Timestamp4").GetComponent<Timestamp>(),
			GameObject.Find("Timestamp5").GetComponent<Timestamp>()
		};
		saveButton = GameObject.Find("File Window").transform.Find("Save").gameObject;
	}

	private void Update() {
		transform.localPosition = new Vector3(0, IsOpen ? 0 : -1000, 100);
		for (int i = 0; i < 6; i++) {
			// fileButtons, fileSprites and filePushedSprites each need at least six entries.
			fileButtons[i].sprite = filenumber == i ? filePushedSprites[i] : fileSprites[i];
		}
		confirmWindow.SetActive(isSaving || isLoading);
		confirmSaveIcon.enabled = isSaving;
		confirmLoadIcon.enabled = isLoading;
		// Saving is unavailable while Flags.PoliceChase is set.
		saveButton.SetActive(!Flags.PoliceChase);
	}

	public EventResponse HandleEvent(string type, string action) {
		if (type == "Save") isSaving = true;
		else if (type == "Load") isLoading = true;
		else if (type == "Cancel") isSaving = isLoading = false;
		else if (type == "Confirm") {
			// If both flags are set, saving wins.
			if (isSaving) Save();
			else if (isLoading) Load();
			isSaving = isLoading = false;
		} else if (type == "File1") SetFile(1);
		else if (type == "File2") SetFile(2);
		else if (type == "File3") SetFile(3);
		else if (type == "File4") SetFile(4);
		else if (type == "File5") SetFile(5);
		else if (type == "File6") SetFile(6);
		else if (type == "Fart") {
			FartCount++;
			Achievements.CheckJohnWayneGassy();
		} else return EventResponse.Unhandled;
		return EventResponse.Handled;
	}

	public static void Open() {
		InventoryWindow.Close();
		OptionsWindow.Close();
		CloseupWindow.Close();
		SleepClockWindow.Close();
		// Slot dates are reread from the storage cache on every open.
		ReadDates();
		IsOpen = true;
		if (inst != null) inst.LoadScreenshot();
	}

	public static void Close() {
		IsOpen = false;
	}

	public static void CloseCheck() {
		if (IsOpen && inst != null && Cursor.Hover != inst.transform && !inst.transform.IsAncestorOf(Cursor.Hover)) Close();
	}

	private static void ReadDates() {
		List<Atom> cache = Storage.SaveCache;
		foreach (Timestamp t in timestamps) t.Clear();
		for (int i = 0; i < 6; i++) {
			if (cache[i] != null) {
				DateTime date = DateTime.MinValue;
				// An entry without a parseable "Date" leaves its timestamp cleared.
				if (DateTime.TryParse((string)cache[i]["Date"], out date)) timestamps[i].SetDate(date);
			}
		}
	}

	private static string Filename(int number) {
		// Slot index 5 is the autosave file "auto"; the other indexes map to game1 through game5;
		// for example, index 2 gives "game3".
		return number == 5 ? "auto" : "game" + (number + 1);
	}

	private void SetFile(int i) {
		// Event names are 1-based and filenumber is 0-based; for example, "File6" gives 5.
		filenumber = i - 1;
		LoadScreenshot();
	}

	private void Save() {
		Storage.SaveGame(Filename(filenumber));
		// Refreshes the screenshot and dates so the panel reflects the new save.
		inst.LoadScreenshot();
		ReadDates();
		Close();
	}
	private void Load() {
		Storage.LoadGame(Filename(filenumber));
		Close();
	}

	private void LoadScreenshot() {
		// The autosave screenshot is cached at index 0 and each other slot one index up; for
		// example, slot index 2 reads entry 3. The Load button shows only when a screenshot
		// exists.
		screenshot.sprite = Storage.ScreenshotCache[filenumber == 5 ? 0 : filenumber + 1];
		load.SetActive(screenshot.sprite != null);
	}
}
