/*
 * Polls the keyboard once per Update call, compares its pressed keys against the list kept from
 * the previous call, and raises a release event for each key that has gone up and then a press
 * event for each key that has come down. One KeyEventArgs object is reused for all of these
 * events. Mouse, gamepad, touch and gesture events are declared as hooks for subscribers, and
 * GenerateGamePadArgs copies a GamePadState into a reusable GamePadEventArgs. Static helpers map a
 * PlayerIndex to an InputType and test whether an InputType is one of the four gamepad slots.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Security;

namespace Shared.Input
{
	/// <summary>
	/// Handler signatures for the events below; each receives the manager as sender plus an
	/// argument object specific to the device.
	/// </summary>
	public delegate void OnMouseEvent(object sender, MouseEventArgs args);

	public delegate void OnKeyEvent(object sender, KeyEventArgs args);

	public delegate void OnGamePadEvent(object sender, GamePadEventArgs args);

	public delegate void OnTouchScreenEvent(object sender, TouchScreenEventArgs args);

	public delegate void OnGestureEvent(object sender, GestureEventArgs args);

	public class InputManager
	{
		#region Member Variables
		protected MouseState mouseState;
		protected KeyboardState keyboardState;

		protected bool leftMouseButtonPressed = false, 
			rightMouseButtonPressed = false, 
			middleMouseButtonPressed = false;

		protected Rectangle windowSize;

		protected List<Keys> pressedKeys = new List<Keys>();

		protected bool gamePadConnected = false;


		/// <summary>
		/// Array of four entries, all null until assigned.
		/// </summary>
		protected GamePadEventArgs[] previousPadState = new GamePadEventArgs[4];

		protected GamePadEventArgs gamePadEventArgs = new GamePadEventArgs();

		protected MouseEventArgs mouseEventArgs = new MouseEventArgs();
		/// <summary>
		/// Shared by every key event raised in Update: its key field is overwritten before each
		/// call, so a handler that keeps the reference will see later values.
		/// </summary>
		protected KeyEventArgs keyEventArgs = new KeyEventArgs();
		#endregion

		#region Fields
		public bool LeftMouseButtonPressed
		{ get { return leftMouseButtonPressed; } set { leftMouseButtonPressed = value; } }
		public bool RightMouseButtonPressed
		{ get { return rightMouseButtonPressed; } set { rightMouseButtonPressed = value; } }
		public bool MiddleMouseButtonPressed
		{ get { return middleMouseButtonPressed; } set { middleMouseButtonPressed = value; } }

		public Rectangle WindowSize
		{ get { return windowSize; } set { windowSize = value; } }

		/// <summary>
		/// Returns the live list that Update edits in place, so its contents change on every Update
		/// call that sees a key go down or up.
		/// </summary>
		public List<Keys> PressedKeys
		{ get { return pressedKeys; } protected set { pressedKeys = value; } }

		public bool MouseEnabled
		{ get; set; }

		public bool KeyboardEnabled
		{ get; set; }

		public bool GamePadEnabled
		{ get; set; }

		public KeyboardState KeyboardState
		{
			get
			{
				return keyboardState;
			}
		}
		#endregion

		#region Events
			public event OnMouseEvent MouseUpdateEvent;

			public event OnMouseEvent LeftMouseButtonPressedEvent;
			public event OnMouseEvent LeftMouseButtonReleasedEvent;
			public event OnMouseEvent RightMouseButtonPressedEvent;
			public event OnMouseEvent RightMouseButtonReleasedEvent;
			public event OnMouseEvent MiddleMouseButtonPressedEvent;
			public event OnMouseEvent MiddleMouseButtonReleasedEvent;

			public event OnKeyEvent KeyPressedEvent;
			public event OnKeyEvent KeyReleasedEvent;

			public event OnGamePadEvent GamePadUpdateEvent;
			public event OnGamePadEvent GamePadConnectedEvent;
			public event OnGamePadEvent GamePadDisconnectedEvent;

			public event OnGamePadEvent AGamePadButtonPressedEvent;
			public event OnGamePadEvent AGamePadButtonReleasedEvent;
			public event OnGamePadEvent BGamePadButtonPressedEvent;
			public event OnGamePadEvent BGamePadButtonReleasedEvent;
			public event OnGamePadEvent XGamePadButtonPressedEvent;
			public event OnGamePadEvent XGamePadButtonReleasedEvent;
			public event OnGamePadEvent YGamePadButtonPressedEvent;
			public event OnGamePadEvent YGamePadButtonReleasedEvent;

			public event OnGamePadEvent LeftShoulderGamePadButtonPressedEvent;
			public event OnGamePadEvent LeftShoulderGamePadButtonReleasedEvent;
			public event OnGamePadEvent RightShoulderGamePadButtonPressedEvent;
			public event OnGamePadEvent RightShoulderGamePadButtonReleasedEvent;
			public event OnGamePadEvent L3GamePadButtonPressedEvent;
			public event OnGamePadEvent L3GamePadButtonReleasedEvent;
			public event OnGamePadEvent R3GamePadButtonPressedEvent;
			public event OnGamePadEvent R3GamePadButtonReleasedEvent;

			public event OnGamePadEvent StartGamePadButtonPressedEvent;
			public event OnGamePadEvent StartGamePadButtonReleasedEvent;
			public event OnGamePadEvent BackGamePadButtonPressedEvent;
			public event OnGamePadEvent BackGamePadButtonReleasedEvent;


			public event OnTouchScreenEvent TouchScreenPressedEvent;
			public event OnTouchScreenEvent TouchScreenReleasedEvent;
			public event OnTouchScreenEvent TouchScreenMovedEvent;

			public event OnGestureEvent TapGestureEvent;
			public event OnGestureEvent DoubleTapGestureEvent;
			public event OnGestureEvent HorizontalDragEvent;
			public event OnGestureEvent VerticalDragEvent;
			public event OnGestureEvent FlickGestureEvent;
		#endregion

		#region Constructor
		/// <summary>
		/// All three input kinds start enabled; only the keyboard flag is consulted by Update.
		/// </summary>
		public InputManager(Rectangle size)
		{
			windowSize = size;

			MouseEnabled = true;
			KeyboardEnabled = true;
			GamePadEnabled = true;
		}
		#endregion

		#region Methods
		[SecuritySafeCritical]
		public virtual void Update(float elapsedInSecs)
		{
			if (KeyboardEnabled)
			{
				// The snapshot is also exposed through KeyboardState, so callers can query keys
				// directly after Update has run.
				keyboardState = Keyboard.GetState();

				keyEventArgs.Reset();

				// Modifier flags are computed once per frame, before any events, so every press or
				// release handler in this frame sees the same Alt, Control and Shift state.
				keyEventArgs.altPressed = keyboardState.IsKeyDown(Keys.LeftAlt) || keyboardState.IsKeyDown(Keys.RightAlt);
				keyEventArgs.controlPressed = keyboardState.IsKeyDown(Keys.LeftControl) || keyboardState.IsKeyDown(Keys.RightControl);
				keyEventArgs.shiftPressed = keyboardState.IsKeyDown(Keys.LeftShift) || keyboardState.IsKeyDown(Keys.RightShift);

				// Keys in the old list but absent from this snapshot are released; keys in the
				// snapshot but absent from the old list are new presses. For example, old [A, B]
				// and now [B, C] raise a release for A, then a press for C, and leave the list as
				// [B, C].
				Keys[] currentPressedKeys = keyboardState.GetPressedKeys();
				// The index advances only when the key is kept, because RemoveAt shifts the next
				// element into position i.
				for (int i = 0; i < pressedKeys.Count; )
				{
					Keys key = pressedKeys[i];
					bool found = false;
					for (int k = 0; !found && k < currentPressedKeys.Length; ++k)
						found = currentPressedKeys[k] == pressedKeys[i];

					if (!found)
					{
						// The key is removed before the event fires, so a handler reading
						// PressedKeys no longer sees it.
						pressedKeys.RemoveAt(i);
						if (KeyReleasedEvent != null)
						{
							keyEventArgs.key = key;
							KeyReleasedEvent(this, keyEventArgs);
						}
					}
					else
						++i;
				}

				// All releases have already been raised by this point, so in any one frame press
				// events always follow release events.
				for (int i = 0; i < currentPressedKeys.Length; ++i)
				{
					bool found = false;
					for (int k = 0; !found && k < pressedKeys.Count; ++k)
						found = pressedKeys[k] == currentPressedKeys[i];

					if (!found)
					{
						// Adding the key here also stops a key that appears twice in the snapshot
						// from raising a second press, since the inner search now finds it.
						pressedKeys.Add(currentPressedKeys[i]);
						if (KeyPressedEvent != null)
						{
							keyEventArgs.key = currentPressedKeys[i];
							KeyPressedEvent(this, keyEventArgs);
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes into the caller's object and returns that same instance, so a single args object
		/// can be refilled every frame. Thumbsticks and triggers are copied as analog values, and
		/// each button becomes true only when its state is Pressed.
		/// </summary>
		private GamePadEventArgs GenerateGamePadArgs(GamePadState state, float timeElapsed, PlayerIndex playerIndex, GamePadEventArgs gamePadArgs)
		{
			gamePadArgs.playerIndex = playerIndex;
			gamePadArgs.inputType = GetInputTypeForPlayerIndex(playerIndex);
			gamePadArgs.isConnected = state.IsConnected;
			gamePadArgs.timeElapsed = timeElapsed;
			
			gamePadArgs.leftThumbStick = state.ThumbSticks.Left;
			gamePadArgs.rightThumbStick = state.ThumbSticks.Right;

			gamePadArgs.DPadLeft = state.DPad.Left == ButtonState.Pressed;
			gamePadArgs.DPadRight = state.DPad.Right == ButtonState.Pressed;
			gamePadArgs.DPadUp = state.DPad.Up == ButtonState.Pressed;
			gamePadArgs.DPadDown = state.DPad.Down == ButtonState.Pressed;

			gamePadArgs.AButton = state.Buttons.A == ButtonState.Pressed;
			gamePadArgs.BButton = state.Buttons.B == ButtonState.Pressed;
			gamePadArgs.XButton = state.Buttons.X == ButtonState.Pressed;
			gamePadArgs.YButton = state.Buttons.Y == ButtonState.Pressed;
			gamePadArgs.L3 = state.Buttons.LeftStick == ButtonState.Pressed;
			gamePadArgs.R3 = state.Buttons.RightStick == ButtonState.Pressed;
			gamePadArgs.backButton = state.Buttons.Back == ButtonState.Pressed;
			gamePadArgs.startButton = state.Buttons.Start == ButtonState.Pressed;
			gamePadArgs.leftShoulder = state.Buttons.LeftShoulder == ButtonState.Pressed;
			gamePadArgs.rightShoulder = state.Buttons.RightShoulder == ButtonState.Pressed;
			gamePadArgs.leftTrigger = state.Triggers.Left;
			gamePadArgs.rightTrigger = state.Triggers.Right;
			gamePadArgs.bigXboxButton = state.Buttons.BigButton == ButtonState.Pressed;
			return gamePadArgs;
		}

		/// <summary>
		/// To get the input type from a player index.
		/// </summary>
		/// <param name="playerIndex">One of the PlayerIndex enums.</param>
		public static InputType GetInputTypeForPlayerIndex(PlayerIndex playerIndex)
		{
			// A plain numeric cast: the result is the InputType member with the same underlying
			// value as the PlayerIndex (One is 0 through Four is 3), with no range check.
			return (InputType)playerIndex;
		}

		/// <summary>
		/// Determines whether an InputType is a Gamepad type.
		/// </summary>
		public static bool IsGamepad(InputType inputType)
		{
			// True only for the four gamepad members; every other InputType value returns false.
			return inputType == InputType.GamePadOne ||
				inputType == InputType.GamePadTwo ||
				inputType == InputType.GamePadThree ||
				inputType == InputType.GamePadFour;
		}
		#endregion
	}
}
