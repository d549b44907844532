/*
 * Drives the game pointer. Each Update reads the pointer position from Controls, hit-tests a UI
 * point and a world point with Physics2D, and handles cancel and action presses. It then picks the
 * cursor animation for what is hovered and pulses the sprite. LateUpdate snaps the cursor to whole
 * units and decides whether it is drawn. A click closes open windows, spawns a pop, burst or puff
 * effect, and then either passes the held action to the hovered IClickable or walks the current
 * player to the world point. Static fields carry the hover and action state that windows and
 * clickables read.
 */
using UnityEngine;
using System;

public class Cursor : MonoBehaviour {

	public static Cursor inst;
	static SpriteRenderer spriteRenderer;
	static Transform spriteTransform;
	static AnimationController anim;
	public static Vector3 worldPosition;
	public static Vector3 uiPosition;
	public static Transform worldHover;
	public static Transform uiHover;

	public static Transform UIHover {
		get { return uiHover; }
	}

	public static Transform WorldHover {
		get { return worldHover; }
	}

	/// <summary>
	/// UI hits take precedence, and FindHovers already clears worldHover whenever a UI collider is
	/// hit.
	/// </summary>
	public static Transform Hover {
		get { return uiHover ?? worldHover; }
	}

	bool throbUp = false;
	float throb = 1;
    public string currentTargetItemTransformName = "";
    public string currentTargetItemMyName = "";

    public static string CursorAction = "Click";
    public static Sprite CustomSprite = null;
    public static bool UsingAction = false;
    public static string reachedItemTransformName = "";
    public static string reachedItemMyName = "";
    public static Clickable clickedHotspotHandler;
    public static Transform reachedHotspotTransform;
    public static Clickable reachedHotspot;

    public static bool Disable = false;

	float cursorPuffCool = 0;
	public static bool hideCursorUntilMovement = false;

    public AudioClip PopClip;
    public AudioClip PuffClip;
    public AudioClip BurstClip;

    /// <summary>
    /// This is fixed to false, so whether a click fires on press or on release depends only on the
    /// hovered clickable.
    /// </summary>
    public static bool TouchMode { get { return false; } }

	void Start() {
		inst = this;

		spriteTransform = transform.GetChild(0);
		anim = spriteTransform.GetComponent<AnimationController>();
		spriteRenderer = spriteTransform.GetComponent<SpriteRenderer>();
	}

	/// <summary>
	/// Order matters: hovers are found before input, so a click acts on what is under the pointer
	/// this frame.
	/// </summary>
	void Update() {
		UpdateCursorPositionFromInputManager();
		UpdateInput();
		UpdateAnimation();
		UpdateWobble();

		// This cooldown is shared by the pop, burst and puff effects, and each of them sets it to
		// 0.3 s.
		if (cursorPuffCool > 0) cursorPuffCool -= Time.deltaTime;
	}

	void LateUpdate() {
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 5);
		// Rounds the position to whole units; for example, (12.6, -3.2) becomes (13, -3).
		transform.position = new Vector3(Mathf.Round(uiPosition.x), Mathf.Round(uiPosition.y), Mathf.Round(uiPosition.z));
		if (Director.BlockControl) transform.position = new Vector3(-10000, -100000, 0);

		// Pop and burst hide the cursor and start the cooldown, so the cursor stays hidden for at
		// least 0.3 s even while the pointer moves.
		if (Controls.CursorMoved && cursorPuffCool <= 0 && !Director.BlockControl) hideCursorUntilMovement = false;

		if (Disable) {
			spriteRenderer.enabled = false;
		} else {
			spriteRenderer.enabled = true;
			string sceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
			if (hideCursorUntilMovement || Controls.ShouldHideCursor || sceneName.Contains("Credits") || sceneName.Contains("Car Trip") || sceneName.Contains("Red Clay Boat Trip")) {
				spriteRenderer.enabled = false;
			}
		}
	}

	static void FindHovers() {
		Collider2D uiCollider = Physics2D.OverlapPoint(new Vector2(uiPosition.x, uiPosition.y));
		uiHover = uiCollider != null ? uiCollider.transform : null;

		Collider2D worldCollider = Physics2D.OverlapPoint(new Vector2(worldPosition.x, worldPosition.y));
		worldHover = worldCollider != null ? worldCollider.transform : null;
		// World objects count only if they carry an IClickable; plain colliders are ignored.
		if (worldHover != null && worldHover.GetComponent(typeof(IClickable)) == null) worldHover = null;

		if (uiHover != null) worldHover = null;
		// While the close-up is open, the world behind it is never hovered.
		if (CloseupWindow.IsOpen && worldHover != null) worldHover = null;
	}

	public static void Center() {
		Controls.CursorPosition = Vector2.zero;
		hideCursorUntilMovement = true;
	}

	void UpdateCursorPositionFromInputManager() {
		if (Disable) return;

		if (Controls.CursorIsOutsideGameWindow) {
			uiHover = null;
			worldHover = null;
			return;
		}

		Vector2 inputPos = Controls.CursorPosition;
		transform.position = new Vector3(inputPos.x, inputPos.y, 0);

		// The world point is the game camera position plus the pointer offset. The UI point is the
		// same offset raised by 5000 units; for example, pointer (10, -20) tests the UI at (10,
		// 4980).
		worldPosition = CameraSystem.gameCamera.transform.position + new Vector3(inputPos.x, inputPos.y, 0);
		uiPosition = new Vector3(inputPos.x, inputPos.y + 5000, 0);

		if (!Controls.CursorIsOutsideGameWindow) FindHovers();
	}

    private void UpdateInput() {
        if (Disable) return;

        else if (Controls.CancelButton.WasJustPressed) {
            ClearAction();
            WorldMap.Hide();
            return;
        }

        Transform hover = Hover;
        IClickable clickable = hover?.GetComponent(typeof(IClickable)) as IClickable;
        // Clickables with OnMouseDown fire on press; everything else, including empty space, fires
        // on release.
        bool useMouseDown = TouchMode || (clickable != null ? clickable.OnMouseDown : false);
        if ((useMouseDown && Controls.ActionButton.WasJustPressed) || (!useMouseDown && Controls.ActionButton.WasJustReleased)) {
            Click();
        }
    }
	
	public static void ClearAction() {
        // The default action depends on the current player character, and UpdateAnimation treats
        // only these four values as holding no action.
        CursorAction = Player.Current == Player.Eughh ? "Eughh" : Player.Current == Player.Birdy ? "Birdy" : Player.Current == Player.Mousy ? "Mousy" : "Click";
        CustomSprite = null;
        UsingAction = false;
    }

	void Click() {
		if (Disable) return;
		if (Director.BlockControl || BehaviourBoat.Boating) return;

		if (Hover != null) {
			// Each window closes itself if the pointer is outside it, and the click then still
			// goes to what was hovered.
			CloseupWindow.CloseCheck();
			OptionsWindow.CloseCheck();
			FileWindow.CloseCheck();
			SleepClockWindow.CloseCheck();

			IClickable clickable = Hover.GetComponent(typeof(IClickable)) as IClickable;
			if (Hover == UIHover) BurstAtCursor(Hover, clickable);
			else if (Hover == worldHover) PopAtCursor(Hover, clickable);
            // The action is captured before ClearAction so that HandleClick receives the action
            // the player was holding.
            string oldAction = CursorAction;
            // The held action survives clicks on clickables whose hover animation is Exit, and a
            // held Dialing Wand survives while the close-up is open.
            if (clickable == null || clickable.CursorHoverAnimation != CursorHovers.Exit) {
                if (!(CursorAction == "Dialing Wand" && CloseupWindow.IsOpen)) ClearAction();
            }
			// A disabled clickable still gets the effect and the action clear, but it gets no
			// HandleClick and causes no walk.
			if (clickable != null && !clickable.Disabled) {
				clickable.HandleClick(oldAction);
				return;
			}
		}
		else if (!CloseupWindow.IsOpen && !OptionsWindow.IsOpen && !FileWindow.IsOpen && !SleepClockWindow.IsOpen) {
			// A click on empty space with no window open puffs and walks there; with any window
			// open, the click only closes all windows.
			PuffAtCursor();
			WalkToCursor();
		} else {
			CloseupWindow.Close();
			OptionsWindow.Close();
			SwitchOptionsWindow.Close();
            FileWindow.Close();
            SleepClockWindow.Close();
        }
	}

	void UpdateAnimation() {
		// Cross is the fallback when nothing enabled is hovered.
		CursorHovers animation = CursorHovers.Cross;
		bool overrideAnimation = false;
		IClickable clickable = null;
		Transform hoverTransform = uiHover ?? worldHover;
		if (hoverTransform != null) {
			clickable = hoverTransform.GetComponent(typeof(IClickable)) as IClickable;
			// A disabled clickable is treated as if nothing were hovered.
			if (clickable != null && clickable.Disabled) { clickable = null; hoverTransform = null; }
            if (clickable != null && !clickable.Disabled) {
				animation = clickable.CursorHoverAnimation;
				overrideAnimation = clickable.OverrideCursorAnimation;
			}
		}

        UsingAction = CursorAction != "Click" && CursorAction != "Eughh" && CursorAction != "Birdy" && CursorAction != "Mousy";
        // A held action replaces the hover animation unless the clickable sets
        // OverrideCursorAnimation. Hug plays an animation, while any other action stops the
        // animation and shows CustomSprite.
        if (UsingAction && !overrideAnimation) {

            if (CursorAction == "Hug") {
                anim.Play("Hug");
            }
            else {
                anim.Stop();
                anim.SetSprite(CustomSprite);
            }
        } else {
            // The animation is looked up by the CursorHovers enum member's name.
            anim.Play(animation.ToString());
        }
	}

	void WalkToCursor() {
        clickedHotspotHandler = null;
        UseWalkToPoint.lastUsed = null;
		Player.Current.walker.WalkTo(worldPosition, Directions.None, null);
    }

	void PopAtCursor (Transform hover, IClickable clickable) {
		if (Director.BlockControl || cursorPuffCool > 0) return;
		cursorPuffCool = 0.3f;
		hideCursorUntilMovement = true;

		// Pop and burst both spawn at the UI point and are parented to the UI Camera when one is
		// found.
		GameObject effect = Instantiate<GameObject>(Resources.Load("Prefabs/Effects/TouchPop") as GameObject);
		effect.transform.position = uiPosition;
		GameObject uiCam = GameObject.Find("UI Camera");
		if (uiCam != null) effect.gameObject.transform.parent = uiCam.transform;
        if (Settings.Sound) SoundPlayer.PlayClip(PopClip);
	}

	void BurstAtCursor(Transform hover, IClickable clickable) {
		// Unlike pop, burst is skipped while the inventory window is open.
		if (Director.BlockControl || cursorPuffCool > 0 || InventoryWindow.IsOpen) return;
		cursorPuffCool = 0.3f;
		hideCursorUntilMovement = true;

		GameObject effect = Instantiate<GameObject>(Resources.Load("Prefabs/Effects/TouchBurst") as GameObject);
		effect.transform.position = uiPosition;
		GameObject uiCam = GameObject.Find("UI Camera");
		if (uiCam != null) effect.gameObject.transform.parent = uiCam.transform;
        if (Settings.Sound) SoundPlayer.PlayClip(BurstClip);
    }

	void PuffAtCursor () {
		if (Director.BlockControl || cursorPuffCool > 0) return;
		cursorPuffCool = 0.3f;
		
		GameObject effect = Instantiate<GameObject>(Resources.Load("Prefabs/Effects/TouchPuff") as GameObject);
		// The puff spawns 12 units above the world point and is parented to Stage when one is
		// found.
		effect.transform.position = worldPosition + new Vector3(0,12,0);
		GameObject stage = GameObject.Find("Stage");
		if (stage != null) effect.gameObject.transform.parent = stage.transform;
        if (Settings.Sound) SoundPlayer.PlayClip(PuffClip);
    }

	void UpdateWobble() {
		// Pulsing happens only over a world clickable or a UI element inside the close-up object,
		// and only while an action is held.
		bool overClickable = worldHover != null || (uiHover != null && CloseupWindow.IsShowingDescendant(uiHover.transform));
		if (throbUp) throb -= 2.4f * Time.deltaTime;
		else throb += 2.4f * Time.deltaTime;
		// throb bounces between about 0.8 and 1.2 at 2.4 per second, so each half cycle takes
		// roughly 0.17 s.
		if (throb > 1.2f) throbUp = true;
		else if (throb < 0.8f) throbUp = false;
		if (overClickable) {
			if (CursorAction == "Hug" || UsingAction) {
                spriteTransform.localScale = new Vector3(throb, throb, spriteTransform.localScale.z);
			} else {
				spriteTransform.localScale = new Vector3(1, 1, spriteTransform.localScale.z);
			}
		} else {
			spriteTransform.localScale = new Vector3(1, 1, spriteTransform.localScale.z);
		}
	}
}
