/*
 * A modal dialog control that sits over its owning screen. The constructor sizes a button array
 * from the button kind and creates a text label, LoadResources fills that array with Ok, Yes/No or
 * Accept/Cancel buttons, and ShowDialog disables the owner's controls and activates the box. Input
 * arrives through InputManager events registered on activation: Left and Right keys move focus
 * between buttons, and Escape or the gamepad B button pick the negative answer where one exists.
 * Every path that closes the box records an exit message and goes through EndDialog, which
 * re-enables the screen, deactivates the box and raises ExitMessageBoxEvent. LoadResources must
 * run before ShowDialog, since Activate, Render and Update dereference the button entries it
 * creates.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Shared.Graphics;
using Shared.Audio;
using Shared.Input;
using System.Diagnostics;
using Microsoft.Xna.Framework.Input;

namespace Shared.GUI2D
{
    /// <summary>
    /// The constructors read the inherited screen field right after base(owner), so loading the
    /// background texture depends on the base constructor having stored the owner there.
    /// </summary>
    public class MessageBox : BasicControl
    {
        #region constants
        /// <summary>
        /// Read by subclasses through TimePressingUpOrDownButtonToRepeat.
        /// </summary>
        private const float timePressingGamePadButtonToRepeat = 0.5f;
        #endregion // constants

        #region members
        private string text;
        private Rectangle messageBoxRect;
        private MessageBoxButtons buttonType;
        /// <summary>
        /// Stays Invalid until a button handler, Escape or the B button picks an answer, so
        /// ExitMessage reads Invalid while the box is still open.
        /// </summary>
        private MessageBoxExitMessage exitMessage = MessageBoxExitMessage.Invalid;

        private Texture2D messageBoxBackground;
        /// <summary>
        /// The constructor fixes its length at 1 or 2, but the entries stay null until
        /// LoadResources creates the buttons; for an unknown kind the array itself stays null.
        /// </summary>
        private Button[] buttons;
        private TextLabel label;

        /// <summary>
        /// This class never changes it; subclasses reach it through TimePressingGamePadButton.
        /// </summary>
        private float timePressingGamePadButton;
        #endregion // members
        
        /// <summary>
        /// Uses the default font and black text, with the label placed at (0.5, 0.2). The rect is
        /// kept only for the MessageBoxRect property, because Render draws over the screen's
        /// WindowRect.
        /// </summary>
        public MessageBox(Screen owner, Rectangle rect, string message, MessageBoxButtons buttonsType)
            : base(owner)
        {
            text = message;
            messageBoxRect = rect;
            buttonType = buttonsType;

            // Create the buttons
            switch (buttonsType)
            {
                // Ok needs one slot, while Yes/No and Accept/Cancel each need two; LoadResources
                // fills exactly these slots.
                case MessageBoxButtons.Ok:
                    buttons = new Button[1];
                    break;

                case MessageBoxButtons.YesNo:
                    buttons = new Button[2];
                    break;

                case MessageBoxButtons.AcceptCancel:
                    buttons = new Button[2];
                    break;

                // An unknown kind leaves buttons null, which Activate's assert then reports.
                default:
                    Debug.Assert(false, "Unknown button type!");
                    break;
            }

            // Create the label to display the message
            label = new TextLabel(owner, "Fonts/FormalFontBig", message, Color.Black, new Vector2(0.5f, 0.2f));
            label.Location = GUILocation.Center;

            // Load the MessageBox background
            messageBoxBackground = screen.ContentManager.Load<Texture2D>("FrontEnd/Backgrounds/MessageBoxBackground");
        }

        /// <summary>
        /// Same as the first constructor, but with a chosen font asset. All four constructors
        /// repeat the same setup, so a change to one has to be copied to the others.
        /// </summary>
        public MessageBox(Screen owner, Rectangle rect, string message, MessageBoxButtons buttonsType, string fontName)
            : base(owner)
        {
            text = message;
            messageBoxRect = rect;
            buttonType = buttonsType;

            // Create the buttons
            switch (buttonsType)
            {
                case MessageBoxButtons.Ok:
                    buttons = new Button[1];
                    break;

                case MessageBoxButtons.YesNo:
                    buttons = new Button[2];
                    break;

                case MessageBoxButtons.AcceptCancel:
                    buttons = new Button[2];
                    break;

                default:
                    Debug.Assert(false, "Unknown button type!");
                    break;
            }

            // Create the label to display the message
            label = new TextLabel(owner, fontName, message, Color.Black, new Vector2(0.5f, 0.2f));
            label.Location = GUILocation.Center;

            // Load the MessageBox background
            messageBoxBackground = screen.ContentManager.Load<Texture2D>("FrontEnd/Backgrounds/MessageBoxBackground");
        }

        /// <summary>
        /// Adds the label's text color to the previous overload.
        /// </summary>
        public MessageBox(Screen owner, Rectangle rect, string message, MessageBoxButtons buttonsType, string fontName, Color fontColor)
            : base(owner)
        {
            text = message;
            messageBoxRect = rect;
            buttonType = buttonsType;

            // Create the buttons
            switch (buttonsType)
            {
                case MessageBoxButtons.Ok:
                    buttons = new Button[1];
                    break;

                case MessageBoxButtons.YesNo:
                    buttons = new Button[2];
                    break;

                case MessageBoxButtons.AcceptCancel:
                    buttons = new Button[2];
                    break;

                default:
                    Debug.Assert(false, "Unknown button type!");
                    break;
            }

            // Create the label to display the message
            label = new TextLabel(owner, fontName, message, fontColor, new Vector2(0.5f, 0.2f));
            label.Location = GUILocation.Center;

            // Load the MessageBox background
            messageBoxBackground = screen.ContentManager.Load<Texture2D>("FrontEnd/Backgrounds/MessageBoxBackground");
        }

        /// <summary>
        /// Adds the label's center position, which the other overloads fix at (0.5, 0.2).
        /// </summary>
        public MessageBox(Screen owner, Rectangle rect, string message, MessageBoxButtons buttonsType, string fontName, Color fontColor, Vector2 messageCenterPos)
            : base(owner)
        {
            text = message;
            messageBoxRect = rect;
            buttonType = buttonsType;

            // Create the buttons
            switch (buttonsType)
            {
                case MessageBoxButtons.Ok:
                    buttons = new Button[1];
                    break;

                case MessageBoxButtons.YesNo:
                    buttons = new Button[2];
                    break;

                case MessageBoxButtons.AcceptCancel:
                    buttons = new Button[2];
                    break;

                default:
                    Debug.Assert(false, "Unknown button type!");
                    break;
            }

            // Create the label to display the message
            label = new TextLabel(owner, fontName, message, fontColor, messageCenterPos);
            label.Location = GUILocation.Center;

            // Load the MessageBox background
            messageBoxBackground = screen.ContentManager.Load<Texture2D>("FrontEnd/Backgrounds/MessageBoxBackground");
        }

        #region events

        /// <summary>
        /// Raised once per close from EndDialog, with the chosen answer in the args; it is
        /// null-checked because no subscriber is required.
        /// </summary>
        public event OnExitMessageBox ExitMessageBoxEvent;

        #endregion // events

        #region properties

        public override bool IterateOverItWithTheGamePad
        {
            get
            {
                return false;
            }
        }

        public override bool IsAbsorbingGamePadInputs
        {
            get
            {
                return true;
            }
        }

        public string Text
        {
            get
            {
                return text;
            }
        }

        public Rectangle MessageBoxRect
        {
            get
            {
                return messageBoxRect;
            }
        }

        public MessageBoxButtons ButtonType
        {
            get
            {
                return buttonType;
            }
        }

        /// <summary>
        /// Holds the last answer chosen; check it after ExitMessageBoxEvent fires.
        /// </summary>
        public MessageBoxExitMessage ExitMessage
        {
            get
            {
                return exitMessage;
            }
        }

        protected float TimePressingGamePadButton
        {
            get
            {
                return timePressingGamePadButton;
            }
            set
            {
                timePressingGamePadButton = value;
            }
        }

        protected float TimePressingUpOrDownButtonToRepeat
        {
            get
            {
                return timePressingGamePadButtonToRepeat;
            }
        }

        #endregion // properties

        #region methods

        /// <summary>
        /// Disables the owner's controls first so they stop reacting to input while the box is
        /// open, then activates the box itself.
        /// </summary>
        public void ShowDialog(InputType inputType)
        {
            screen.Enable(false);
            Activate(inputType);
        }

        /// <summary>
        /// The order matters. The screen is re-enabled and the box deactivated, which unregisters
        /// its input callbacks, before the event is raised, so subscribers see the box already
        /// closed.
        /// </summary>
        protected void EndDialog()
        {
            // Re-enable the parent screen controls (i.e re-allow them to intercept input events)
            screen.Enable(true);

            // Deactivate locally this controller
            Deactivate();

            // Send the exit args
            MessageBoxExitArgs mbargs = new MessageBoxExitArgs();
            // exitMessage has to be set before EndDialog is called, because this is where it is
            // copied into the event args.
            mbargs.exitMessage = exitMessage;

            if (ExitMessageBoxEvent != null)
                ExitMessageBoxEvent(this, mbargs);
        }

        #endregion // methods

        #region IControl Members
        
        /// <summary>
        /// Each button gets three texture assets: normal, focused and pressed. A single Ok button
        /// sits at (0.5, 0.4), and two-button layouts at x 0.35 and 0.65, all below the label at y
        /// 0.2. Each button's pressed event goes to a handler that sets the answer and closes the
        /// dialog.
        /// </summary>
        public override void LoadResources()
        {
            // Create the set of buttons
            switch (buttonType)
            {
                case MessageBoxButtons.Ok:
                    {
                        string[] resources = {
                                         "FrontEnd/Buttons/Ok_Normal",
                                         "FrontEnd/Buttons/Ok_Focused",
                                         "FrontEnd/Buttons/Ok_Pressed" };

                        // With GUILocation.Center the position is the button's midpoint, so the
                        // single button sits horizontally centered on the screen.
                        buttons[0] = new Button(screen, resources, new Vector2(0.5f, 0.4f));
                        buttons[0].Location = GUILocation.Center;
                        buttons[0].ButtonPressedEvent += new OnButtonPressed(OnOkButton);
                        buttons[0].LoadResources();
                    }
                    break;

                case MessageBoxButtons.YesNo:
                    {
                        string[] resources1 = {
                                         "FrontEnd/Buttons/Yes_Normal",
                                         "FrontEnd/Buttons/Yes_Focused",
                                         "FrontEnd/Buttons/Yes_Pressed" };
                        string[] resources2 = {
                                         "FrontEnd/Buttons/No_Normal",
                                         "FrontEnd/Buttons/No_Focused",
                                         "FrontEnd/Buttons/No_Pressed" };

                        buttons[0] = new Button(screen, resources1, new Vector2(0.35f, 0.4f));
                        buttons[0].Location = GUILocation.Center;
                        buttons[0].ButtonPressedEvent += new OnButtonPressed(OnYesButton);
                        buttons[0].LoadResources();

                        buttons[1] = new Button(screen, resources2, new Vector2(0.65f, 0.4f));
                        buttons[1].Location = GUILocation.Center;
                        buttons[1].ButtonPressedEvent += new OnButtonPressed(OnNoButton);
                        buttons[1].LoadResources();
                    }
                    break;

                case MessageBoxButtons.AcceptCancel:
                    {
                        string[] resources1 = {
                                         "FrontEnd/Buttons/Accept_Normal",
                                         "FrontEnd/Buttons/Accept_Focused",
                                         "FrontEnd/Buttons/Accept_Pressed" };
                        string[] resources2 = {
                                         "FrontEnd/Buttons/Cancel_Normal",
                                         "FrontEnd/Buttons/Cancel_Focused",
                                         "FrontEnd/Buttons/Cancel_Pressed" };

                        buttons[0] = new Button(screen, resources1, new Vector2(0.35f, 0.4f));
                        buttons[0].Location = GUILocation.Center;
                        buttons[0].ButtonPressedEvent += new OnButtonPressed(OnAcceptButton);
                        buttons[0].LoadResources();

                        buttons[1] = new Button(screen, resources2, new Vector2(0.65f, 0.4f));
                        buttons[1].Location = GUILocation.Center;
                        buttons[1].ButtonPressedEvent += new OnButtonPressed(OnCancelButton);
                        buttons[1].LoadResources();
                    }
                    break;

                // An unknown kind creates no buttons, so Activate cannot run afterwards.
                default:
                    break;
            }

            // Load the text label
            label.LoadResources();
        }

        /// <summary>
        /// Stores the input type so the key and B handlers can ignore input from other devices. It
        /// also activates the children and sets initial focus before registering callbacks.
        /// </summary>
        public override void Activate(InputType inputType)
        {
            Debug.Assert(buttons != null && text != null, "The buttons and text must be created befor activating the message box!");
            this.inputType = inputType;

            label.Activate(inputType);
            // Every slot must be non-null here, which only holds once LoadResources has run.
            foreach (Button button in buttons)
            {
                button.Activate(inputType);
            }
            
            // We need a button to have the initial focus.
            // With more than one button (Yes/No, Accept/Cancel) it is better to focus the second one (No/Cancel)
            if (buttons.Length > 1)
                buttons[1].GainFocus();
            else
                buttons[0].GainFocus();

            // Registered last, so no key or B event can reach the box before a button has focus.
            RegisterCallbacks();

            // Message boxes are displayed over other screens, so we cannot set the focus on them since that would disable other controls (in the screen underneath) input
            active = true;
        }

        public override void Deactivate()
        {
            /* Set internal variable first, otherwise equeque deactivation operations would fail!!! */
            active = false;
            // Unregistering while OnKeyReleased or OnBGamePadButtonReleased is running still lets
            // the current dispatch finish, because a C# event invokes a snapshot of its delegate
            // list.
            UnregisterCallbacks();
            
            label.Deactivate();
            foreach (Button button in buttons)
            {
                button.Deactivate();
            }
        }

        /// <summary>
        /// Draws the message box
        /// </summary>
        /// <param name="elapsedInSecs">
        /// Frame time elapsed in seconds</param>
        public override void Render(float elapsedInSecs)
        {
            // The background is stretched over the owner's whole WindowRect rather than
            // messageBoxRect, so it covers the screen underneath. It is drawn before the label and
            // buttons so they appear on top. Like the other Draw calls, it must run between
            // SpriteBatch Begin and End.
            screen.SpriteBatch.Draw(messageBoxBackground, screen.WindowRect, Color.White);

            label.Render(elapsedInSecs);
            foreach (Button button in buttons)
            {
                button.Render(elapsedInSecs);
            }
        }

        /// <summary>
        /// Only forwards the frame time to the label and buttons; the box has no timed behaviour of
        /// its own.
        /// </summary>
        public override void Update(float elapsedInSecs)
        {
            label.Update(elapsedInSecs);
            foreach (Button button in buttons)
            {
                button.Update(elapsedInSecs);
            }
        }
        
        public override void GainFocus()
        {
            // Nothing to do here
        }

        public override void LoseFocus()
        {
            // Nothing to do here
        }

        public override void RegisterCallbacks()
        {
            screen.InputManager.GamePadUpdateEvent += new OnGamePadEvent(OnGamePadUpdate);
            screen.InputManager.BGamePadButtonReleasedEvent += new OnGamePadEvent(OnBGamePadButtonReleased);
            screen.InputManager.KeyReleasedEvent += new OnKeyEvent(OnKeyReleased);
        }

        /// <summary>
        /// Removing a freshly built delegate still works, because delegates compare equal when they
        /// share the same target and method.
        /// </summary>
        public override void UnregisterCallbacks()
        {
            screen.InputManager.GamePadUpdateEvent -= new OnGamePadEvent(OnGamePadUpdate);
            screen.InputManager.BGamePadButtonReleasedEvent -= new OnGamePadEvent(OnBGamePadButtonReleased);
            screen.InputManager.KeyReleasedEvent -= new OnKeyEvent(OnKeyReleased);
        }

        #endregion // IControl Members

        #region event handlers

        /// <summary>
        /// The button handlers are public so they can be subscribed to ButtonPressedEvent. Each one
        /// sets exitMessage before calling EndDialog, since EndDialog copies it into the event
        /// args.
        /// </summary>
        public void OnOkButton(object sender, EventArgs args)
        {
            // User pressed the OK button
            exitMessage = MessageBoxExitMessage.Ok;
            EndDialog();
        }

        /// <summary>
        /// Wired to the left button of the Yes/No layout.
        /// </summary>
        public void OnYesButton(object sender, EventArgs args)
        {
            exitMessage = MessageBoxExitMessage.Yes;
            EndDialog();
        }

        /// <summary>
        /// Wired to the right Yes/No button. Escape and the B button also give this answer.
        /// </summary>
        public void OnNoButton(object sender, EventArgs args)
        {
            exitMessage = MessageBoxExitMessage.No;
            EndDialog();
        }

        /// <summary>
        /// Wired to the left button of the Accept/Cancel layout.
        /// </summary>
        public void OnAcceptButton(object sender, EventArgs args)
        {
            exitMessage = MessageBoxExitMessage.Accept;
            EndDialog();
        }

        /// <summary>
        /// Wired to the right Accept/Cancel button. Escape and the B button also give this answer.
        /// </summary>
        public void OnCancelButton(object sender, EventArgs args)
        {
            exitMessage = MessageBoxExitMessage.Cancel;
            EndDialog();
        }

        public void OnGamePadUpdate(object sender, GamePadEventArgs args)
        {
        }

        /// <summary>
        /// Compares the numeric values of inputType and the event's player index, so events from
        /// any other pad are ignored. This relies on InputType's values lining up with player
        /// indices.
        /// </summary>
        public void OnBGamePadButtonReleased(object sender, GamePadEventArgs args)
        {
            if ((int)inputType != (int)args.playerIndex)
                return;

            switch (buttonType)
            {
                case MessageBoxButtons.Ok:
                    break; // Do nothing: user missed pressing Ok
                case MessageBoxButtons.AcceptCancel:
                    {
                        exitMessage = MessageBoxExitMessage.Cancel;
                        EndDialog(); // User pressed cancel: close the window
                    }
                    break;
                case MessageBoxButtons.YesNo:
                    {
                        exitMessage = MessageBoxExitMessage.No;
                        EndDialog(); // User pressed No: close the window
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Acts only when the box was activated for keyboard input. Left sets previous, Right sets
        /// next, Escape closes with the negative answer, and any other key does nothing.
        /// </summary>
        public void OnKeyReleased(object sender, KeyEventArgs args)
        {
            if (inputType != InputType.Keyboard)
                return;

            bool next = false, previous = false;

            switch (args.key)
            {
                case Keys.Left:
                    previous = true;
                    break;

                case Keys.Right:
                    next = true;
                    break;

                case Keys.Escape:
                    {
                        switch (buttonType)
                        {
                            case MessageBoxButtons.Ok:
                                break; // Do nothing: user missed pressing Ok
                            case MessageBoxButtons.AcceptCancel:
                                {
                                    exitMessage = MessageBoxExitMessage.Cancel;
                                    EndDialog(); // User pressed cancel: close the window
                                }
                                break;
                            case MessageBoxButtons.YesNo:
                                {
                                    exitMessage = MessageBoxExitMessage.No;
                                    EndDialog(); // User pressed No: close the window
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    break;
            }

            // Try chaning the focus of buttons
            if (next || previous)
            {
                // With a single button there is nothing to move focus to, so both arrows are
                // ignored.
                if (buttons.Length > 1)
                {
                    // With two buttons, Left and Right both mean "the other one", so the focus
                    // simply toggles. If neither has focus, Left picks the second button and Right
                    // the first.
                    if (buttons.Length == 2)
                    {
                        // We have only 2 buttons: we don't need to access them using an index
                        // in fact we cannot do that, since we are using if/else to set the focus
                        if (buttons[0].Focus)
                        {
                            buttons[0].LoseFocus();
                            buttons[1].GainFocus();
                        }
                        else if (buttons[1].Focus)
                        {
                            buttons[1].LoseFocus();
                            buttons[0].GainFocus();
                        }
                        else
                        {
                            if (previous)
                                buttons[1].GainFocus();
                            else
                                buttons[0].GainFocus();
                        }
                    }
                    else
                    {
                        // We have more than 2 buttons: 
                        // Look for the focused one and change it accordingly...
                        int focusedIndex = -1, loop;
                        // Stops at the first focused button. focusedIndex stays -1 when none has
                        // focus.
                        for (loop = 0; (loop < buttons.Length) && (focusedIndex < 0); ++loop)
                        {
                            if (buttons[loop].Focus)
                            {
                                focusedIndex = loop;
                                break;
                            }
                        }

                        int newFocusedIndex;
                        if (next)
                        {
                            // Wraps around the end: with 3 buttons and index 2 focused, (2 + 1) %
                            // 3 gives 0. When nothing is focused, (-1 + 1) gives 0, the first
                            // button.
                            newFocusedIndex = (focusedIndex + 1) % buttons.Length;
                        }
                        else
                        {
                            // Wraps to the last button: with 3 buttons, going left from index 0
                            // (or from no focus) gives index 2.
                            if (focusedIndex <= 0)
                                newFocusedIndex = buttons.Length - 1;
                            else
                                newFocusedIndex = focusedIndex - 1;
                        }

                        // When no button had focus there is nothing to take focus from, so only
                        // the new button gains it.
                        if (focusedIndex != -1)
                            buttons[focusedIndex].LoseFocus();
                        buttons[newFocusedIndex].GainFocus();
                    }
                }
            }
        }

        #endregion // event handlers
    }
}
