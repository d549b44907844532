/*
 * Turns mouse, gamepad and keyboard state into static values the rest of the game reads. These are
 * one ButtonInput per logical button, a cursor position in a 320×180 virtual space centred on
 * zero, a raw scroll stick, and flags for the latest input kind and idle time. Each Update runs in
 * a fixed order: poll the mouse and sticks, let either the mouse or the left stick drive the
 * cursor, feed every button its held state, then advance the idle timer from this frame's
 * movement. Start calls ResetInputState, so the first frame begins from off-screen sentinel
 * values.
 */
using System;
using Assets.Code.Core.Input;
using UnityEngine;

public class Controls : MonoBehaviour
{
    /// <summary>
    /// Each button receives FrameInput once per Update with whether any of its bound inputs is
    /// held, and is Reset in ResetInputState.
    /// </summary>
    public static ButtonInput ActionButton = new ButtonInput();
    public static ButtonInput CancelButton = new ButtonInput();
    public static ButtonInput InventoryButton = new ButtonInput();
    public static ButtonInput HugButton = new ButtonInput();
    public static ButtonInput CycleCompanionLeftButton = new ButtonInput();
    public static ButtonInput CycleCompanionRightButton = new ButtonInput();
    public static ButtonInput MapButton = new ButtonInput();
    public static ButtonInput OptionsMenuButton = new ButtonInput();
    public static ButtonInput EscapeButton = new ButtonInput();

    public static ButtonInput DLeft = new ButtonInput();
    public static ButtonInput DRight = new ButtonInput();
    public static ButtonInput DUp = new ButtonInput();
    public static ButtonInput DDown = new ButtonInput();

    /// <summary>
    /// Measured in virtual pixels with 0 at screen centre, 180 units spanning the screen height and
    /// y growing upward as Unity's mouse position does.
    /// </summary>
    public static Vector2 CursorPosition = Vector2.zero;
    public static bool CursorIsOutsideGameWindow;
    private static Vector2 MousePosition = Vector2.zero;
    private static bool MouseHasMoved;
    private static Vector2 CursorStick = Vector2.zero;
    private static bool CursorStickHasMoved => CursorStick.magnitude > 0;
    public static Vector2 ScrollStick = Vector2.zero;
    public static bool IsScrolling => ScrollStick.magnitude > 0;

    public static bool CursorMoved => MouseHasMoved || CursorStickHasMoved;

    private static float timeSinceCursorMoved;

    public static bool ShouldHideCursor => timeSinceCursorMoved >= 8;

    public static bool DebugHideAllUI => false;

    public static bool DebugFastForward => Input.GetKey(KeyCode.Tilde);

    public static bool LastInputWasTouch;

    public static bool ConstantToolbar;

    public void Start()
    {
        ResetInputState();
    }

    public void Update()
    {
        PollMouseInputs();
        PollGamepadInputs();

        // The stick takes priority: when both moved this frame the flag ends false, and when
        // neither moved it keeps its previous value.
        if (CursorStickHasMoved)
            LastInputWasTouch = false;
        else if (MouseHasMoved)
            LastInputWasTouch = true;

        // A moved mouse sets the cursor directly and skips stick inertia for that frame; with
        // neither the stick nor its inertia moving, the cursor is left where the mouse put it.
        if (MouseHasMoved)
            AssignCursorPositionFromMouse();
        else if (CursorStickHasMoved || cursorVelocity != Vector2.zero)
            UpdateCursorStickInertia();

        UpdateButtonsStandard();

        UpdateCursorHideTimer();
    }

    private void ResetInputState()
    {
        CursorPosition = Vector2.one * -10000;
        CursorIsOutsideGameWindow = true;

        ActionButton.Reset();
        CancelButton.Reset();
        InventoryButton.Reset();
        HugButton.Reset();
        CycleCompanionLeftButton.Reset();
        CycleCompanionRightButton.Reset();
        MapButton.Reset();
        OptionsMenuButton.Reset();
        EscapeButton.Reset();

        DLeft.Reset();
        DRight.Reset();
        DUp.Reset();
        DDown.Reset();

        // MousePosition starts at the same far-off sentinel as the cursor, so the first poll sees
        // a change and the cursor jumps to the mouse on the first frame.
        MousePosition = Vector2.one * -10000;
        MouseHasMoved = false;
    }


    private void ClampCursorToScreenBounds()
    {
        CursorIsOutsideGameWindow = false;
        // Only the stick path calls this clamp, so on screens wider than 16:9 a mouse-set x can go
        // past ±160.
        CursorPosition.x = (CursorPosition.x < -160) ? -160 : (CursorPosition.x > 160) ? 160 : CursorPosition.x;
        CursorPosition.y = (CursorPosition.y < -90) ? -90 : (CursorPosition.y > 90) ? 90 : CursorPosition.y;
    }
    /// <summary>
    /// Scales the stick by its magnitude cubed, so the result's length is the stick's length to the
    /// fourth power: a half tilt of 0.5 gives 0.0625 and a full tilt gives 1, keeping small tilts
    /// slow.
    /// </summary>
    private Vector2 ApplyCurveTo(Vector2 stick)
    {
        var magnitude = Math.Abs(stick.magnitude);
        magnitude *= magnitude * magnitude;
        return new Vector2(stick.x * magnitude, stick.y * magnitude);
    }

    private static readonly float minSpeed = 240;
    private static readonly float maxSpeed = 320;
    private static readonly float speedAccel = 200;
    private static readonly float speedDecel = 600;

    private const float cursorInertia = 12;

    private static Vector2 cursorVelocity;
    private static float speed = minSpeed;

    private void UpdateCursorStickInertia()
    {
        var newCursorVelocity = ApplyCurveTo(CursorStick);
        // cursorVelocity is smoothed toward the curved stick, and the position follows it.
        cursorVelocity.x = Util.Step(cursorVelocity.x, newCursorVelocity.x, Time.deltaTime * cursorInertia);
        cursorVelocity.y = Util.Step(cursorVelocity.y, newCursorVelocity.y, Time.deltaTime * cursorInertia);
        // The curved magnitude only reaches 0.9 when the stick is tilted past about 0.974. So
        // speed climbs toward 320 at 200 per second only at near-full tilt, and otherwise falls
        // back toward 240 at 600 per second.
        speed = (newCursorVelocity.magnitude < 0.9f) ? Util.Step(speed, minSpeed, Time.deltaTime * speedDecel) : Util.Step(speed, maxSpeed, Time.deltaTime * speedAccel);
        // The y component is negated to map the stick's Y axis onto the cursor's y. Example: with
        // velocity settled at (1, 0) and speed 240, the cursor moves 4 virtual pixels per frame at
        // 60 fps.
        CursorPosition += cursorVelocity * Time.deltaTime * speed * new Vector2(1, -1);
        ClampCursorToScreenBounds();
        if (newCursorVelocity.magnitude > 0)
            LastInputWasTouch = false;
    }

    private void UpdateCursorHideTimer()
    {
        // Any mouse or stick movement this frame zeroes the timer; otherwise it grows by frame
        // time toward the 8-second ShouldHideCursor threshold.
        timeSinceCursorMoved = MouseHasMoved || CursorStickHasMoved ? 0 : timeSinceCursorMoved + Time.deltaTime;
    }

    private void PollMouseInputs()
    {
        var oldPosition = MousePosition;
        MousePosition = GetPixelMousePosition();
        MouseHasMoved = MousePosition != oldPosition;
    }

    private void PollGamepadInputs()
    {
        CursorStick = GetCursorStick();
        ScrollStick = GetScrollStick();
    }

    /// <summary>
    /// Scales screen pixels so the screen height maps to 180, truncates to whole units, then
    /// subtracts half the scaled width and height. On 1920×1080 the scale is 1/6, so a mouse at
    /// (960, 540) gives (160, 90) − (160, 90) = (0, 0), and the bottom-left corner gives (−160,
    /// −90).
    /// </summary>
    private Vector2 GetPixelMousePosition()
    {
        var factor = 180 / (float)Screen.height;
        var invFactor = Screen.height / 180f;
        var position = GetMousePosition() * factor;

        position.x = (int)position.x - Screen.width / invFactor / 2;
        position.y = (int)position.y - Screen.height / invFactor / 2;

        return position;
    }

    private void AssignCursorPositionFromMouse()
    {
        CursorPosition = MousePosition;
        CursorIsOutsideGameWindow = Input.mousePosition.x < 0 ||
                                    Input.mousePosition.y < 0 ||
                                    Input.mousePosition.x > Screen.width ||
                                    Input.mousePosition.y > Screen.height;
        // Clearing the velocity stops stick inertia from resuming with a stale value after the
        // mouse has taken over.
        cursorVelocity = Vector2.zero;
        LastInputWasTouch = true;
    }

    private void UpdateButtonsSwitch()
    {
    }

    private void UpdateButtonsStandard()
    {
        ActionButton.FrameInput(Input.GetMouseButton(0) || Input.GetButton("Lower Button"));
        CancelButton.FrameInput(Input.GetMouseButton(1) || Input.GetButton("Right Button"));
        InventoryButton.FrameInput(Input.GetButton("Upper Button") || Input.GetKey(KeyCode.Return));
        HugButton.FrameInput(Input.GetButton("Left Button"));
        CycleCompanionLeftButton.FrameInput(Input.GetButton("L1"));
        CycleCompanionRightButton.FrameInput(Input.GetButton("R1"));
        MapButton.FrameInput(Input.GetButton("Select"));
        OptionsMenuButton.FrameInput(Input.GetButton("Start"));
        EscapeButton.FrameInput(Input.GetKey(KeyCode.Escape));

        DLeft.FrameInput(Input.GetAxis("DPad X") < 0);
        DRight.FrameInput(Input.GetAxis("DPad X") > 0);
        DUp.FrameInput(Input.GetAxis("DPad Y") < 0);
        DDown.FrameInput(Input.GetAxis("DPad Y") > 0);
    }

    private Vector2 GetMousePosition() => Input.mousePosition;
    private Vector2 GetCursorStick() => new Vector2(Input.GetAxis("LS X"), Input.GetAxis("LS Y"));
    private Vector2 GetScrollStick() => new Vector2(Input.GetAxis("RS X"), Input.GetAxis("RS Y"));
}
