/*
 * Runs the title screen after clearing game state and inventory. With an autosave it offers
 * Restart, Continue and Quit, chosen by cursor or left/right input; without one it waits for a
 * single action-button release to start a new game. Any choice records the next action, destroys
 * the buttons and cursor, and plays the logo's Disappear animation, whose callback starts the
 * intro video, continues the save or quits. Escape quits at any time because its check comes
 * before the fadingOut return.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleScreen : MonoBehaviour {

	enum GameAction {
		StartNewGame,
		ContinueFromLastSave,
		ExitGame
	}

	public ClickSprite RestartButton;
	public ClickSprite PlayButton;
	public ClickSprite QuitButton;

	private GameObject cursor;
	private GameObject buttons;
	private GameObject clicker;
	private AnimationController logoAnim;

	private int selectedIndex = 1; //0 = Restart, 1 = Continue, 2 = Quit
	private bool autosaveExists;
	private bool fadingOut;
	private bool advanceToIntroUponNextLoop;

	private GameAction next;

	private void Awake () {
		autosaveExists = Storage.AutosaveExists;
		Storage.PopulateSaveCache();

		buttons = GameObject.Find("Buttons");
		cursor = GameObject.Find("Cursor");
		clicker = GameObject.Find("Clicker");
		logoAnim = GameObject.Find("Logo").GetComponent<AnimationController>();
	}

	void Start () {
		UnityEngine.Cursor.visible = false;
		GameState.Clear();
		Inventory.Clear();
		InitVideoPlayers();
	}

	void InitVideoPlayers () {
		var video = GameObject.Find("Video").GetComponent<VideoController>();
		if (video != null) video.OnLoop = () => VideoLooped();
	}

	void Update () {
		Director.Update();

		if (Controls.EscapeButton.IsHeld) {
			Application.Quit();
		}

		// Once fading out, the buttons and cursor are destroyed, so nothing below may touch them.
		if (fadingOut) return;

		buttons.SetActive(autosaveExists);
		clicker.SetActive(!autosaveExists);

		if (autosaveExists) UpdateButtons();
		else UpdateBrandNewGame();
	}

	void UpdateBrandNewGame () {
		if (Controls.ActionButton.WasJustReleased) {
			next = GameAction.StartNewGame;
			FadeOut();
		}
	}

	void UpdateButtons () {
		cursor.transform.position = Controls.CursorPosition;

		MoveSelectedButton();
		UpdateButtonHoverStates();

		// A release, not a press, activates the hovered button.
		if (Controls.ActionButton.WasJustReleased) {
			if (RestartButton.ForceHover) {
				ClickRestart();
			} else if (PlayButton.ForceHover) {
				ClickPlay();
			} else if (QuitButton.ForceHover) {
				ClickQuit();
			}
		}
	}

	void MoveSelectedButton () {
		if (Controls.DLeft.WasJustPressed) selectedIndex--;
		if (Controls.DRight.WasJustPressed) selectedIndex++;
		selectedIndex = selectedIndex < 0 ? 0 : selectedIndex > 2 ? 2 : selectedIndex;
	}

	/// <summary>
	/// A mouse hover over a button's collider takes precedence over the keyboard index, and the
	/// hovered button writes its index back, so left/right moves continue from where the mouse was.
	/// </summary>
	void UpdateButtonHoverStates () {
		if (ButtonIsHovered(RestartButton)) {
			RestartButton.ForceHover = true;
			PlayButton.ForceHover = false;
			QuitButton.ForceHover = false;
		} else if (ButtonIsHovered(PlayButton)) {
			RestartButton.ForceHover = false;
			PlayButton.ForceHover = true;
			QuitButton.ForceHover = false;
		} else if (ButtonIsHovered(QuitButton)) {
			RestartButton.ForceHover = false;
			PlayButton.ForceHover = false;
			QuitButton.ForceHover = true;
		} else {
			RestartButton.ForceHover = selectedIndex == 0;
			PlayButton.ForceHover = selectedIndex == 1;
			QuitButton.ForceHover = selectedIndex == 2;
		}

		if (RestartButton.ForceHover) selectedIndex = 0;
		if (PlayButton.ForceHover) selectedIndex = 1;
		if (QuitButton.ForceHover) selectedIndex = 2;

		// A forced press lasts only while the action button is held; these lines only ever clear
		// it.
		RestartButton.ForcePress = RestartButton.ForcePress && Controls.ActionButton.IsHeld;
		PlayButton.ForcePress = PlayButton.ForcePress && Controls.ActionButton.IsHeld;
		QuitButton.ForcePress = QuitButton.ForcePress && Controls.ActionButton.IsHeld;
	}

	bool ButtonIsHovered (ClickSprite button) {
		return button.GetComponent<PolygonCollider2D>().OverlapPoint(new Vector2(cursor.transform.position.x, cursor.transform.position.y));
	}

	public void ClickRestart () {
		next = GameAction.StartNewGame;
		FadeOut();
	}

	public void ClickPlay () {
		next = GameAction.ContinueFromLastSave;
		FadeOut();
	}

	public void ClickQuit () {
		next = GameAction.ExitGame;
		FadeOut();
	}

	void FadeOut () {
		fadingOut = true;
		Destroy(buttons);
		Destroy(cursor);

		logoAnim.Play("Disappear", () => {
			logoAnim.spriteRenderer.enabled = false;
			// New game and continue are queued on the Director rather than run inside the
			// callback; quitting happens directly.
			if (next == GameAction.StartNewGame) Director.Enqueue(1, ScriptEvent.Do(() => { SceneManager.LoadScene("Video Intro"); }));
			else if (next == GameAction.ContinueFromLastSave) Director.Enqueue(1, ScriptEvent.Do(() => { Storage.ContinueGame(); }));
			else if (next == GameAction.ExitGame) Application.Quit();
		});
	}

	/// <summary>
	/// Hooked to the video's loop callback in InitVideoPlayers; it loads the intro only when
	/// advanceToIntroUponNextLoop is set.
	/// </summary>
	void VideoLooped () {
		if (advanceToIntroUponNextLoop) SceneManager.LoadScene("Video Intro");
	}
}
