using Microsoft.Xna.Framework;
using System;


namespace Shared.Input
{
    /// <summary>
    /// Holds the full state of one controller for one update, keyed by playerIndex.
    /// </summary>
    public class GamePadEventArgs : EventArgs
    {
        /// <summary>
        /// PlayerIndex of the controller that generated the event
        /// </summary>
        public PlayerIndex playerIndex;

        /// <summary>
        /// Number of seconds since last update
        /// </summary>
        public float timeElapsed = 0;

        public InputType inputType;

        #region Values

        /// <summary>
        /// Value of the right thumb stick
        /// </summary>
        public Vector2 rightThumbStick;

        /// <summary>
        /// Value of the left thumb stick
        /// </summary>
        public Vector2 leftThumbStick;

        /// <summary>
        /// If the A button is pressed
        /// </summary>
        public bool AButton;

        /// <summary>
        /// If the B button is pressed
        /// </summary>
        public bool BButton;

        /// <summary>
        /// If the X button is pressed
        /// </summary>
        public bool XButton;

        /// <summary>
        /// If the Y button is pressed
        /// </summary>
        public bool YButton;

        /// <summary>
        /// If the leftStick button (L3) is pressed
        /// </summary>
        public bool L3;

        /// <summary>
        /// If the rightStick button (R3) is pressed
        /// </summary>
        public bool R3;

        /// <summary>
        /// If the start button is pressed
        /// </summary>
        public bool startButton;

        /// <summary>
        /// If the back button is pressed
        /// </summary>
        public bool backButton;

        /// <summary>
        /// If the DPadLeft button is pressed
        /// </summary>
        public bool DPadLeft;

        /// <summary>
        /// If the DPadRight button is pressed
        /// </summary>
        public bool DPadRight;

        /// <summary>
        /// If the DPadUp button is pressed
        /// </summary>
        public bool DPadUp;

        /// <summary>
        /// If the DPadDown button is pressed
        /// </summary>
        public bool DPadDown;

        /// <summary>
        /// If the leftShoulder is pressed
        /// </summary>
        public bool leftShoulder;

        /// <summary>
        /// If the rightShoulder is pressed
        /// </summary>
        public bool rightShoulder;

        /// <summary>
        /// Value of the left trigger (0-1)
        /// </summary>
        public float leftTrigger;

        /// <summary>
        /// Value of the right trigger (0-1)
        /// </summary>
        public float rightTrigger;

        /// <summary>
        /// If the BigXbox button is pressed
        /// </summary>
        public bool bigXboxButton;

        #endregion

        #region Connection status

        /// <summary>
        /// If the controller is connected
        /// </summary>
        public bool isConnected;

        #endregion

        public GamePadEventArgs()
            : base()
        {
        }

        /// <summary>
        /// Clears all controller state for the given player and marks it disconnected. When adding
        /// a button or axis field, reset it here too, or it will survive between updates.
        /// </summary>
        public void Reset(PlayerIndex playerIndex)
        {
            this.playerIndex = playerIndex;
            // inputType is derived from the same player index, so both stay tied to the controller
            // given to Reset.
            this.inputType = (InputType)playerIndex;

            // The controller counts as disconnected until a caller fills in fresh state.
            isConnected = false;
            timeElapsed = 0;

            #region Values

            leftThumbStick = Vector2.Zero;
            rightThumbStick = Vector2.Zero;

            AButton = false;
            BButton = false;
            XButton = false;
            YButton = false;
            R3 = false;
            L3 = false;
            startButton = false;
            backButton = false;
            DPadLeft = false;
            DPadRight = false;
            DPadUp = false;
            DPadDown = false;
            leftShoulder = false;
            rightShoulder = false;
            // Triggers return to 0, the released end of their 0 to 1 range.
            leftTrigger = 0;
            rightTrigger = 0;
            bigXboxButton = false;

            #endregion
        }

        /// <summary>
        /// Use this to keep a snapshot, such as the previous frame, while the original instance is
        /// reset and reused.
        /// </summary>
        public GamePadEventArgs Clone()
        {
            // MemberwiseClone makes a shallow copy. The stick, button, trigger and index fields
            // shown are value types, so the clone can be changed without affecting the source.
            GamePadEventArgs de = (GamePadEventArgs)this.MemberwiseClone();

            return de;
        }
    }
}
