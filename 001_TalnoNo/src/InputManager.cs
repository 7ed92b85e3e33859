/*
 * Fills each frame's input from window events in two stages. The event handlers write only to the
 * pending fields and to the live held state (keyDown, leftDown and similar). Update copies each
 * pending flag into its frame flag and clears the pending one, so every press shows up in exactly
 * one frame, and it also moves the joystick cursors from the stored stick positions. UpdateDone
 * then wipes the frame flags. The required order is InitializeEvents once per window, then Update,
 * reading by the screens, and UpdateDone in each frame. Press and click properties read the frame
 * snapshot, while Hold reads live state.
 */
using System;
using SFML.Graphics;
using SFML.Window;

namespace TalnoNo
{
    /// <summary>
    /// Keyboard, mouse and joystick state for one frame. The window's events (handed over in
    /// InitializeEvents) are gathered while ScreenManager dispatches them; Update turns what came
    /// in since the last frame into the Press* (went down this frame), Hold* (is down) and Mouse*
    /// flags, and UpdateDone clears the one-frame flags once the screens have read them.
    /// Player 0 is the mouse; players 1 and 2 steer a cursor each with a joystick.
    /// </summary>
    public class InputManager
    {
        /// <summary>
        /// Size of the key arrays; key codes outside 0..511 are dropped by the handlers.
        /// </summary>
        private const int KEYCOUNT = 512;
        /// <summary>
        /// At axis position 100 for 0.5 s the cursor moves 100/100 × 600 × 0.5 = 300 pixels.
        /// </summary>
        private const float JOYSTICKCURSORSPEED = 600f; // pixels per second at full tilt
        /// <summary>
        /// An axis at 15 leaves the cursor still; at 50 it moves at half speed, 300 pixels per
        /// second.
        /// </summary>
        private const float JOYSTICKDEADZONE = 20f;     // axis position (-100..100) ignored around 0

        private RenderWindow window;

        // Gathered by the event handlers until the next Update.
        private bool[] keyDown = new bool[KEYCOUNT];
        /// <summary>
        /// Set only on the change from up to down, and kept until Update even if the key is
        /// released before then.
        /// </summary>
        private bool[] keyPressedPending = new bool[KEYCOUNT];
        private bool leftDown, rightDown, middleDown;
        /// <summary>
        /// Release is recorded for the left button only; the right and middle buttons have no
        /// released flag.
        /// </summary>
        private bool leftPressedPending, rightPressedPending, middlePressedPending, leftReleasedPending;
        /// <summary>
        /// Sum of wheel deltas since the last Update; only its sign is used.
        /// </summary>
        private int wheelPending;
        private bool movedPending;
        private string textPending = string.Empty;
        /// <summary>
        /// Last cursor position from any mouse event; it becomes visible through mousePos only at
        /// Update.
        /// </summary>
        private int mouseX, mouseY;
        /// <summary>
        /// Indexed [joystick id, button]; only joysticks 0 and 1 and buttons 0..31 are recorded.
        /// </summary>
        private bool[,] joyButtonPending = new bool[2, 32];

        // This frame's one-frame flags, set by Update and cleared by UpdateDone.
        private bool[] keyPressed = new bool[KEYCOUNT];
        private bool leftClick, rightClick, middleClick, leftReleased, wheelUp, wheelDown, hasMoved;
        private string textEntered = string.Empty;
        private bool[,] joyButtonPressed = new bool[2, 32];

        private Point mousePos = new Point(0, 0);
        private Point joystick1Pos = new Point(0, 0);
        private Point joystick2Pos = new Point(0, 0);
        /// <summary>
        /// Last reported X (index 0) and Y (index 1) per joystick; the values persist, so a stick
        /// held tilted keeps moving its cursor every frame without new events.
        /// </summary>
        private float[,] joyAxis = new float[2, 2];
        /// <summary>
        /// Floats let the small per-frame steps add up; they are truncated into Points only when
        /// published.
        /// </summary>
        private float joyCursorX1, joyCursorY1, joyCursorX2, joyCursorY2;

        public InputManager()
        {
        }

        /// <summary>
        /// Hooks the (new) window's input events. Called each time the window is built.
        /// </summary>
        public void InitializeEvents(RenderWindow app)
        {
            window = app;
            // Handlers are added to whichever window is passed in, so each new window needs this
            // call for input to arrive.
            app.KeyPressed += OnKeyPressed;
            app.KeyReleased += OnKeyReleased;
            app.MouseButtonPressed += OnMouseButtonPressed;
            app.MouseButtonReleased += OnMouseButtonReleased;
            app.MouseMoved += OnMouseMoved;
            app.MouseWheelMoved += OnMouseWheelMoved;
            app.TextEntered += OnTextEntered;
            app.JoyButtonPressed += OnJoyButtonPressed;
            app.JoyMoved += OnJoyMoved;
            app.LostFocus += OnLostFocus;

            // Joystick cursors start at the screen centre.
            joyCursorX1 = joyCursorX2 = Constants.optionsData.VideoWidth / 2;
            joyCursorY1 = joyCursorY2 = Constants.optionsData.VideoHeight / 2;
        }

        #region Events
        void OnKeyPressed(object sender, KeyEventArgs e)
        {
            int code = (int)e.Code;
            if (code < 0 || code >= KEYCOUNT)
                return;
            // Key repeat sends more presses while the key stays down; only the first counts.
            if (!keyDown[code])
                keyPressedPending[code] = true;
            keyDown[code] = true;
        }

        void OnKeyReleased(object sender, KeyEventArgs e)
        {
            int code = (int)e.Code;
            if (code < 0 || code >= KEYCOUNT)
                return;
            // Release does not clear keyPressedPending, so a key tapped down and up between two
            // Updates still reads as pressed for one frame.
            keyDown[code] = false;
        }

        void OnMouseButtonPressed(object sender, MouseButtonEventArgs e)
        {
            // Button events also update the position, so a click uses its own coordinates even
            // without a preceding move event.
            mouseX = e.X;
            mouseY = e.Y;
            if (e.Button == MouseButton.Left)
            {
                leftDown = true;
                // As with keys, the pending click survives a release before the next Update.
                leftPressedPending = true;
            }
            else if (e.Button == MouseButton.Right)
            {
                rightDown = true;
                rightPressedPending = true;
            }
            else if (e.Button == MouseButton.Middle)
            {
                middleDown = true;
                middlePressedPending = true;
            }
        }

        void OnMouseButtonReleased(object sender, MouseButtonEventArgs e)
        {
            mouseX = e.X;
            mouseY = e.Y;
            if (e.Button == MouseButton.Left)
            {
                leftDown = false;
                leftReleasedPending = true;
            }
            else if (e.Button == MouseButton.Right)
                rightDown = false;
            else if (e.Button == MouseButton.Middle)
                middleDown = false;
        }

        void OnMouseMoved(object sender, MouseMoveEventArgs e)
        {
            mouseX = e.X;
            mouseY = e.Y;
            movedPending = true;
        }

        void OnMouseWheelMoved(object sender, MouseWheelEventArgs e)
        {
            // A +1 and a -1 within the same frame cancel to 0, and then neither wheel flag is set.
            wheelPending += e.Delta;
        }

        void OnTextEntered(object sender, TextEventArgs e)
        {
            // Characters append in arrival order, so fast typing between two frames is not lost.
            textPending += e.Unicode;
        }

        void OnJoyButtonPressed(object sender, JoyButtonEventArgs e)
        {
            // Events from a third joystick, or from button numbers of 32 or more, are ignored.
            if (e.JoystickId < 2 && e.Button < 32)
                joyButtonPending[e.JoystickId, e.Button] = true;
        }

        void OnJoyMoved(object sender, JoyMoveEventArgs e)
        {
            if (e.JoystickId >= 2)
                return;
            // Only the X and Y axes steer the cursor; other axes are not stored.
            if (e.Axis == JoyAxis.AxisX)
                joyAxis[e.JoystickId, 0] = e.Position;
            else if (e.Axis == JoyAxis.AxisY)
                joyAxis[e.JoystickId, 1] = e.Position;
        }

        /// <summary>
        /// Keys released while another window has focus never report back, so nothing counts
        /// as held once focus is gone.
        /// </summary>
        void OnLostFocus(object sender, EventArgs e)
        {
            // Pending presses are left alone, so a press that came in before focus was lost is
            // still reported at the next Update.
            for (int i = 0; i < KEYCOUNT; i++)
                keyDown[i] = false;
            leftDown = rightDown = middleDown = false;
        }
        #endregion

        /// <summary>
        /// Takes in what the events brought since the last frame.
        /// </summary>
        public void Update(float elapsedTime, ScreenManager screenManager)
        {
            // Copying and then clearing means each press is seen in exactly one frame and never
            // repeats.
            for (int i = 0; i < KEYCOUNT; i++)
            {
                keyPressed[i] = keyPressedPending[i];
                keyPressedPending[i] = false;
            }
            leftClick = leftPressedPending;
            rightClick = rightPressedPending;
            middleClick = middlePressedPending;
            leftReleased = leftReleasedPending;
            leftPressedPending = rightPressedPending = middlePressedPending = leftReleasedPending = false;
            // Only the net direction counts: a total of +3 sets wheelUp alone.
            wheelUp = wheelPending > 0;
            wheelDown = wheelPending < 0;
            wheelPending = 0;
            hasMoved = movedPending;
            movedPending = false;
            textEntered = textPending;
            textPending = string.Empty;
            for (int j = 0; j < 2; j++)
                for (int b = 0; b < 32; b++)
                {
                    joyButtonPressed[j, b] = joyButtonPending[j, b];
                    joyButtonPending[j, b] = false;
                }

            // The mouse position is fixed once per frame, so every reader in that frame sees the
            // same point.
            mousePos = new Point(mouseX, mouseY);

            // With joysticks disabled the cursors stay where they are but are still published
            // below.
            if (Constants.joystickEnabled)
            {
                MoveJoystickCursor(0, elapsedTime, ref joyCursorX1, ref joyCursorY1);
                MoveJoystickCursor(1, elapsedTime, ref joyCursorX2, ref joyCursorY2);
            }
            // The cast truncates, so 100.9 becomes 100.
            joystick1Pos = new Point((int)joyCursorX1, (int)joyCursorY1);
            joystick2Pos = new Point((int)joyCursorX2, (int)joyCursorY2);
        }

        void MoveJoystickCursor(int joystick, float elapsedTime, ref float x, ref float y)
        {
            float ax = joyAxis[joystick, 0];
            float ay = joyAxis[joystick, 1];
            // Each axis is checked against the deadzone on its own, so a stick tilted along one
            // axis moves the cursor only along that axis.
            if (Math.Abs(ax) > JOYSTICKDEADZONE)
                x += ax / 100f * JOYSTICKCURSORSPEED * elapsedTime;
            if (Math.Abs(ay) > JOYSTICKDEADZONE)
                y += ay / 100f * JOYSTICKCURSORSPEED * elapsedTime;
            // Both ends are inclusive, so the cursor can sit exactly on the width or height value,
            // one past the last pixel.
            x = Helpers.Clamp(x, 0, Constants.optionsData.VideoWidth);
            y = Helpers.Clamp(y, 0, Constants.optionsData.VideoHeight);
        }

        /// <summary>
        /// Ends the frame: the one-frame flags are cleared once everything has read them.
        /// </summary>
        public void UpdateDone()
        {
            // After this call, anything that reads input before the next Update sees no presses,
            // clicks, wheel or text, so one event cannot be handled twice.
            for (int i = 0; i < KEYCOUNT; i++)
                keyPressed[i] = false;
            leftClick = rightClick = middleClick = leftReleased = false;
            wheelUp = wheelDown = hasMoved = false;
            textEntered = string.Empty;
            for (int j = 0; j < 2; j++)
                for (int b = 0; b < 32; b++)
                    joyButtonPressed[j, b] = false;
        }

        bool IsPressed(KeyCode key)
        {
            // The key code must be below KEYCOUNT; this reads the frame snapshot.
            return keyPressed[(int)key];
        }

        bool IsHeld(KeyCode key)
        {
            // Reads the live state the handlers write, not a per-frame copy.
            return keyDown[(int)key];
        }

        #region Pointers
        public Point MousePos { get { return mousePos; } }
        public Point Joystick1Pos { get { return joystick1Pos; } }
        public Point Joystick2Pos { get { return joystick2Pos; } }

        /// <summary>
        /// Cursor of a player: 0 is the mouse, 1 and 2 the joystick cursors.
        /// </summary>
        public Point GetMousePos(int player)
        {
            // Any value other than 1 or 2, including 0 and out-of-range numbers, gets the mouse.
            if (player == 1)
                return joystick1Pos;
            if (player == 2)
                return joystick2Pos;
            return mousePos;
        }

        /// <summary>
        /// How many players (mouse plus joysticks) give input.
        /// </summary>
        public int GetControltypeCount
        {
            // Clamped to 1..MAXPLAYERS: a playerCount of 0 gives 1, and a count above the limit
            // gives MAXPLAYERS.
            get { return Math.Max(1, Math.Min(Constants.optionsData.playerCount, Constants.MAXPLAYERS)); }
        }

        /// <summary>
        /// The player's select press: the left click for the mouse, the mapped select button for
        /// a joystick (OptionsData p1_/p2_select).
        /// </summary>
        public bool OnSelectPress(int player)
        {
            // Player 1 maps to joystick 0 and player 2 to joystick 1.
            if (player == 1)
                return JoyButton(0, Constants.optionsData.p1_select);
            if (player == 2)
                return JoyButton(1, Constants.optionsData.p2_select);
            return leftClick;
        }

        /// <summary>
        /// The player's action press: the left click for the mouse, the mapped action button for
        /// a joystick (OptionsData p1_/p2_action).
        /// </summary>
        public bool ActionPress(int player)
        {
            // For the mouse, the action press is the same left click as the select press.
            if (player == 1)
                return JoyButton(0, Constants.optionsData.p1_action);
            if (player == 2)
                return JoyButton(1, Constants.optionsData.p2_action);
            return leftClick;
        }

        bool JoyButton(int joystick, int button)
        {
            // A mapping outside 0..31 counts as never pressed instead of indexing past the array.
            if (button < 0 || button >= 32)
                return false;
            return joyButtonPressed[joystick, button];
        }
        #endregion

        #region Mouse
        public bool MouseLeftClick { get { return leftClick; } }
        /// <summary>
        /// Including leftClick makes a click that was released before Update still count as held
        /// during its frame.
        /// </summary>
        public bool MouseLeftHeld { get { return leftDown || leftClick; } }
        public bool MouseLeftJustReleased { get { return leftReleased; } }
        public bool MouseLeftClickRelease { get { return leftReleased; } }
        public bool MouseRightClick { get { return rightClick; } }
        public bool MouseMiddleClick { get { return middleClick; } }
        public bool MouseWheelUp { get { return wheelUp; } }
        public bool MouseWheelDown { get { return wheelDown; } }
        /// <summary>
        /// True if any move event came in since the last Update.
        /// </summary>
        public bool MouseHasMoved { get { return hasMoved; } }
        #endregion

        /// <summary>
        /// Characters typed this frame (for text boxes).
        /// </summary>
        public string TextEntered { get { return textEntered; } }

        #region Keys
        /// <summary>
        /// Press properties are true only in the frame where the key went down.
        /// </summary>
        public bool PressEsc { get { return IsPressed(KeyCode.Escape); } }
        public bool PressEnter { get { return IsPressed(KeyCode.Return); } }
        public bool PressDown { get { return IsPressed(KeyCode.Down); } }
        public bool PressUp { get { return IsPressed(KeyCode.Up); } }
        public bool PressLeft { get { return IsPressed(KeyCode.Left); } }
        public bool PressRight { get { return IsPressed(KeyCode.Right); } }
        public bool PressSpacebar { get { return IsPressed(KeyCode.Space); } }
        public bool PressHome { get { return IsPressed(KeyCode.Home); } }
        public bool PressEnd { get { return IsPressed(KeyCode.End); } }
        public bool PressPgup { get { return IsPressed(KeyCode.PageUp); } }
        public bool PressPgdn { get { return IsPressed(KeyCode.PageDown); } }
        public bool PressTab { get { return IsPressed(KeyCode.Tab); } }
        public bool PressBackspace { get { return IsPressed(KeyCode.Back); } }
        public bool PressDelete { get { return IsPressed(KeyCode.Delete); } }
        public bool PressPause { get { return IsPressed(KeyCode.Pause); } }
        /// <summary>
        /// The numpad key and the main-row equals key both count as plus; minus likewise pairs the
        /// numpad key with the dash key.
        /// </summary>
        public bool PressPlus { get { return IsPressed(KeyCode.Add) || IsPressed(KeyCode.Equal); } }
        public bool PressMinus { get { return IsPressed(KeyCode.Subtract) || IsPressed(KeyCode.Dash); } }
        public bool PressBackslash { get { return IsPressed(KeyCode.BackSlash); } }
        public bool PressBracketLeft { get { return IsPressed(KeyCode.LBracket); } }
        public bool PressBracketRight { get { return IsPressed(KeyCode.RBracket); } }
        public bool PressF1 { get { return IsPressed(KeyCode.F1); } }
        public bool PressF2 { get { return IsPressed(KeyCode.F2); } }
        public bool PressF3 { get { return IsPressed(KeyCode.F3); } }
        public bool PressF4 { get { return IsPressed(KeyCode.F4); } }
        public bool PressF5 { get { return IsPressed(KeyCode.F5); } }
        public bool PressF11 { get { return IsPressed(KeyCode.F11); } }
        public bool PressF12 { get { return IsPressed(KeyCode.F12); } }
        public bool PressNum2 { get { return IsPressed(KeyCode.Numpad2); } }
        public bool PressNum4 { get { return IsPressed(KeyCode.Numpad4); } }
        public bool PressNum5 { get { return IsPressed(KeyCode.Numpad5); } }
        public bool PressNum6 { get { return IsPressed(KeyCode.Numpad6); } }
        public bool PressNum8 { get { return IsPressed(KeyCode.Numpad8); } }
        public bool Press0 { get { return IsPressed(KeyCode.Num0); } }
        public bool Press1 { get { return IsPressed(KeyCode.Num1); } }
        public bool Press2 { get { return IsPressed(KeyCode.Num2); } }
        public bool Press3 { get { return IsPressed(KeyCode.Num3); } }
        public bool Press4 { get { return IsPressed(KeyCode.Num4); } }
        public bool Press5 { get { return IsPressed(KeyCode.Num5); } }
        public bool Press6 { get { return IsPressed(KeyCode.Num6); } }
        public bool Press7 { get { return IsPressed(KeyCode.Num7); } }
        public bool Press8 { get { return IsPressed(KeyCode.Num8); } }
        public bool Press9 { get { return IsPressed(KeyCode.Num9); } }
        public bool PressC { get { return IsPressed(KeyCode.C); } }
        public bool PressE { get { return IsPressed(KeyCode.E); } }
        public bool PressF { get { return IsPressed(KeyCode.F); } }
        public bool PressL { get { return IsPressed(KeyCode.L); } }
        public bool PressN { get { return IsPressed(KeyCode.N); } }
        public bool PressO { get { return IsPressed(KeyCode.O); } }
        public bool PressP { get { return IsPressed(KeyCode.P); } }
        public bool PressR { get { return IsPressed(KeyCode.R); } }
        public bool PressT { get { return IsPressed(KeyCode.T); } }
        public bool PressU { get { return IsPressed(KeyCode.U); } }
        public bool PressY { get { return IsPressed(KeyCode.Y); } }

        /// <summary>
        /// Hold properties stay true as long as the key is down, including the frame of the press.
        /// </summary>
        public bool Hold0 { get { return IsHeld(KeyCode.Num0); } }
        public bool Hold1 { get { return IsHeld(KeyCode.Num1); } }
        public bool Hold2 { get { return IsHeld(KeyCode.Num2); } }
        public bool Hold3 { get { return IsHeld(KeyCode.Num3); } }
        public bool Hold4 { get { return IsHeld(KeyCode.Num4); } }
        public bool Hold5 { get { return IsHeld(KeyCode.Num5); } }
        public bool Hold6 { get { return IsHeld(KeyCode.Num6); } }
        public bool Hold7 { get { return IsHeld(KeyCode.Num7); } }
        public bool Hold8 { get { return IsHeld(KeyCode.Num8); } }
        public bool Hold9 { get { return IsHeld(KeyCode.Num9); } }
        /// <summary>
        /// Either the left or the right modifier key counts.
        /// </summary>
        public bool HoldAlt { get { return IsHeld(KeyCode.LAlt) || IsHeld(KeyCode.RAlt); } }
        public bool HoldControl { get { return IsHeld(KeyCode.LControl) || IsHeld(KeyCode.RControl); } }
        public bool HoldShift { get { return IsHeld(KeyCode.LShift) || IsHeld(KeyCode.RShift); } }
        public bool HoldTab { get { return IsHeld(KeyCode.Tab); } }
        public bool HoldPlus { get { return IsHeld(KeyCode.Add) || IsHeld(KeyCode.Equal); } }
        public bool HoldMinus { get { return IsHeld(KeyCode.Subtract) || IsHeld(KeyCode.Dash); } }
        public bool HoldBracketLeft { get { return IsHeld(KeyCode.LBracket); } }
        public bool HoldBracketRight { get { return IsHeld(KeyCode.RBracket); } }
        #endregion
    }
}
