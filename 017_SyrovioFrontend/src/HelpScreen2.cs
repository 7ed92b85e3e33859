/*
 * Builds a static help page of text and image labels about scoring, the score multiplier and
 * power-ups, and turns user input into two outward notifications: go back to the main menu or go
 * to the next help page. RegisterCallbacks attaches the keyboard and gamepad handlers to the input
 * manager, and UnregisterCallbacks detaches them. Those handlers act only when the input matches
 * activeInputType, while the two on-screen button handlers fire without any check. Activate
 * rewrites the two prompt labels for the current input type. Subscribers attach through
 * GoBackToMainMenu and GoToNextHelpScreen, whose backing delegates are replaced with a
 * compare-and-swap loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Shared.Input;
using Shared.GUI2D;
using SyrovioSetupInfo;


namespace SyrovioFrontend
{
    // ==============================================================
    /// <summary>
    /// the second screen for the help of the game
    /// </summary>
    /// <date>3-24-2011</date>
    // ==============================================================
    public class HelpScreen2 : SyrovioScreen
    {
        #region Private vars...

        /// <summary>
        /// Kept as fields, unlike the other labels, because Activate replaces their text for each
        /// input type after construction.
        /// </summary>
        private ShadowTextLabel backLabel;
        private ShadowTextLabel nextLabel;

        private Button backButton;
        private Button nextButton;

        /// <summary>
        /// Backing delegate for GoBackToMainMenu, raised by Escape, the B and Back gamepad buttons
        /// and OnBackButtonPressed; it is null while nothing is subscribed, so every raise checks
        /// for null first.
        /// </summary>
        private ScreenEventDelegate onGoBackToMainMenu;
        /// <summary>
        /// Backing delegate for GoToNextHelpScreen, raised by Enter, the A button and
        /// OnNextButtonPressed; it is null when there are no subscribers.
        /// </summary>
        private ScreenEventDelegate onGotoNextHelpScreen;

        #endregion

        #region Public events...

        // ==============================================================
        /// <summary>
        /// a delegate that is fired when the user wants to go back to
        /// the main menu
        /// </summary>
        // ==============================================================
        public event ScreenEventDelegate GoBackToMainMenu
        {
            add
            {
                // Subscribing without a lock: take a snapshot of the current delegate, build a
                // combined one from it, and store the result only if the field still holds the
                // snapshot. CompareExchange returns the value it found, so a mismatch means
                // another thread changed the field, and the loop retries with the fresh value.
                // Combining with a null snapshot yields value itself.
                ScreenEventDelegate temp;
                do
                {
                    temp = onGoBackToMainMenu;
                }
                while(temp != System.Threading.Interlocked.CompareExchange(
                    ref onGoBackToMainMenu, 
                    (ScreenEventDelegate)Delegate.Combine(temp, value), temp));
            }
            remove
            {
                // Same retry loop for unsubscribing. Delegate.Remove drops the last matching
                // occurrence of value and yields null once nothing is left, which is the state the
                // handlers' null checks test for. Removing a handler that was never added leaves
                // the delegate unchanged.
                ScreenEventDelegate temp;
                do
                {
                    temp = onGoBackToMainMenu;
                }
                while (temp != System.Threading.Interlocked.CompareExchange(
                    ref onGoBackToMainMenu,
                    (ScreenEventDelegate)Delegate.Remove(temp, value), temp));
            }
        }

        // ==============================================================
        /// <summary>
        /// a delegate that is fired when the user wants to go to the next
        /// help screen
        /// </summary>
        // ==============================================================
        public event ScreenEventDelegate GoToNextHelpScreen
        {
            add
            {
                // Same compare-and-swap subscribe loop as GoBackToMainMenu, applied to
                // onGotoNextHelpScreen.
                ScreenEventDelegate temp;
                do
                {
                    temp = onGotoNextHelpScreen;
                }
                while (temp != System.Threading.Interlocked.CompareExchange(
                    ref onGotoNextHelpScreen,
                    (ScreenEventDelegate)Delegate.Combine(temp, value), temp));
            }
            remove
            {
                // Same compare-and-swap unsubscribe loop; a removal that races with another
                // thread's change simply retries against the newer delegate.
                ScreenEventDelegate temp;
                do
                {
                    temp = onGotoNextHelpScreen;
                }
                while (temp != System.Threading.Interlocked.CompareExchange(
                    ref onGotoNextHelpScreen,
                    (ScreenEventDelegate)Delegate.Remove(temp, value), temp));
            }
        }

        #endregion

        // ==============================================================
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="content">The content manager that contains all 
        /// game assets to draw the screen</param>
        /// <param name="graphics">The graphics device used for drawing</param>
        /// <param name="spriteBatch">The spritebatch used for 2d 
        /// rendering</param>
        /// <param name="inputManager">The input manager to that handles 
        /// input for the screen</param>
        /// <param name="windowRect">The rectangle that is used to draw 
        /// the window image</param>
        /// <param name="setupInfo">The setup info for this game</param>
        // ==============================================================
        public HelpScreen2(ContentManager content, GraphicsDevice graphics,
                    SpriteBatch spriteBatch, InputManager inputManager, 
                    Rectangle windowRect, GameSetupInfo setupInfo, 
                    BackgroundScene backgroundScene) : 
                    base(content, graphics, spriteBatch, inputManager, windowRect,
                            "How to Play", backgroundScene)
        {
            // Body-text font shared by the score, multiplier and power-up caption lines; the title
            // and the two prompts name their fonts directly.
            string fontToUse = "Fonts/FrontendMediumFont";
            
            // Title placed at (0.5, 0.1) with CENTERED_BOTH; it is a local rather than a field
            // because nothing changes its text later.
            ShadowTextLabel label = new ShadowTextLabel(this,
                                    "Fonts/FrontendBigFont", "How to Play",
                                    Color.White, Color.Black, 2,
                                    new Vector2(0.5f, 0.1f), 
                                    GUILocation.CENTERED_BOTH);
            AddControl(label);

            // Add the back and next label controls    
            backLabel = new ShadowTextLabel(this,
                                            "Fonts/FrontendMediumFont",
                                            "B to Go Back", Color.LightBlue,
                                            Color.Black, 2,
                                            new Vector2(0.25f, 0.9f),
                                            GUILocation.CENTERED_BOTH);
            AddControl(backLabel);
            // The two prompts share the row at y 0.9, back at x 0.25 and next at x 0.75. The
            // gamepad wording set here is also what Activate restores for any input type other
            // than keyboard or touch.
            nextLabel = new ShadowTextLabel(this,
                                            "Fonts/FrontendMediumFont",
                                            "A to Next Screen", 
                                            Color.LightBlue,
                                            Color.Black, 2,
                                            new Vector2(0.75f, 0.9f),
                                            GUILocation.CENTERED_BOTH);
            AddControl(nextLabel);

            // Image labels loaded by asset path. The score graphic sits at (0.6, 0.155), to the
            // right of the score text column that starts at x 0.1. The multiplier graphic sits at
            // (0.1, 0.4), to the left of the multiplier text that starts at x 0.4.
            Label scoreLabel = new Label(this,
                                        "Frontend/Labels/ScoreHelpLabel",
                                        new Vector2(0.6f, 0.155f));
            Label scoreMultiLabel = new Label(this,
                                            "Frontend/Labels/ScoreMultiplierHelpLabel",
                                            new Vector2(0.1f, 0.4f));
            AddControl(scoreLabel);
            AddControl(scoreMultiLabel);

            // The four score lines share x 0.1 and step down by 0.05, at y 0.15, 0.2, 0.25 and
            // 0.3. Adding a line means shifting the lines below it and possibly the multiplier
            // block that begins at y 0.4.
            ShadowTextLabel scoreLabel1 = 
                new ShadowTextLabel(this, fontToUse,
                                    "Cover territory to get points.",
                                    Color.White, Color.Black, 2,
                                    new Vector2(0.1f, 0.15f));
            ShadowTextLabel scoreLabel2 =
                new ShadowTextLabel(this, fontToUse,
                                    "The bigger the area the more",
                                    Color.White, Color.Black, 2,
                                    new Vector2(0.1f, 0.2f));
            ShadowTextLabel scoreLabel3 =
                new ShadowTextLabel(this, fontToUse,
                                    "points you earn. If the area is big",
                                    Color.White, Color.Black, 2,
                                    new Vector2(0.1f, 0.25f));
            ShadowTextLabel scoreLabel4 =
                new ShadowTextLabel(this, fontToUse,
                                    "enough a power-up may appear",
                                    Color.White, Color.Black, 2,
                                    new Vector2(0.1f, 0.3f));
            AddControl(scoreLabel1);
            AddControl(scoreLabel2);
            AddControl(scoreLabel3);
            AddControl(scoreLabel4);
            
            // Multiplier lines keep the same 0.05 spacing at x 0.4, from y 0.4 to 0.55, leaving a
            // gap before the power-up heading at y 0.67.
            ShadowTextLabel scoreMultiLabel1 =
                new ShadowTextLabel(this, fontToUse,
                                    "The score multiplier increases the points",
                                    Color.White, Color.Black, 2,
                                    new Vector2(0.4f, 0.4f));
            ShadowTextLabel scoreMultiLabel2 =
                new ShadowTextLabel(this, fontToUse,
                                    "you earn. Killing enemies or walls increases",
                                    Color.White, Color.Black, 2,
                                    new Vector2(0.4f, 0.45f));
            ShadowTextLabel scoreMultiLabel3 =
                new ShadowTextLabel(this, fontToUse,
                                    "that value. It resets to x1 when an enemy",
                                    Color.White, Color.Black, 2,
                                    new Vector2(0.4f, 0.5f));
            ShadowTextLabel scoreMultiLabel4 =
                new ShadowTextLabel(this, fontToUse,
                                    "kills you",
                                    Color.White, Color.Black, 2,
                                    new Vector2(0.4f, 0.55f));
            AddControl(scoreMultiLabel1);
            AddControl(scoreMultiLabel2);
            AddControl(scoreMultiLabel3);
            AddControl(scoreMultiLabel4);

            // Heading centred at x 0.5 above a two-column grid. Captions sit at x 0.15 and 0.55 on
            // rows 0.7, 0.75 and 0.8, filled left then right, so the fifth caption, Extra Life,
            // stands alone in the left column of the last row.
            ShadowTextLabel powerupsIntroLabel =
                new ShadowTextLabel(this, fontToUse,
                                    "There are several types of power-ups",
                                    Color.White, Color.Black, 2,
                                    new Vector2(0.5f, 0.67f), 
                                    GUILocation.CENTERED_BOTH);
            ShadowTextLabel powerupsIntroLabel2 =
                new ShadowTextLabel(this, fontToUse,
                                    "Increase Score Multiplier",
                                    Color.White, Color.Black, 2,
                                    new Vector2(0.15f, 0.7f));
            ShadowTextLabel powerupsIntroLabel3 =
                new ShadowTextLabel(this, fontToUse,
                                    "Temporary Invulnerability",
                                    Color.White, Color.Black, 2,
                                    new Vector2(0.55f, 0.7f));
            ShadowTextLabel powerupsIntroLabel4 =
                new ShadowTextLabel(this, fontToUse,
                                    "Slow Down Enemies",
                                    Color.White, Color.Black, 2,
                                    new Vector2(0.15f, 0.75f));
            ShadowTextLabel powerupsIntroLabel5 =
                new ShadowTextLabel(this, fontToUse,
                                    "Extra Time in Time Trial",
                                    Color.White, Color.Black, 2,
                                    new Vector2(0.55f, 0.75f));
            ShadowTextLabel powerupsIntroLabel6 =
                new ShadowTextLabel(this, fontToUse,
                                    "Extra Life",
                                    Color.White, Color.Black, 2,
                                    new Vector2(0.15f, 0.8f));

            // Each icon shares its caption's row and sits 0.04 to its left (0.11 against 0.15,
            // 0.51 against 0.55). Icons and captions pair up in listing order, so both lists must
            // change together when a power-up is added or moved.
            Label powerupsGraphicLabel =
                new Label(this, "Frontend/Labels/PowerUpScoreMultiplier",
                            new Vector2(0.11f, 0.7f));
            Label powerupsGraphicLabel1 =
                new Label(this, "Frontend/Labels/PowerUpShield",
                            new Vector2(0.51f, 0.7f));
            Label powerupsGraphicLabel2 =
                new Label(this, "Frontend/Labels/PowerUpSlowDownTime",
                            new Vector2(0.11f, 0.75f));
            Label powerupsGraphicLabel3 =
                new Label(this, "Frontend/Labels/PowerUpExtraTime",
                            new Vector2(0.51f, 0.75f));
            Label powerupsGraphicLabel4 =
                new Label(this, "Frontend/Labels/PowerUpExtraLife",
                            new Vector2(0.11f, 0.8f));
            AddControl(powerupsIntroLabel);
            AddControl(powerupsIntroLabel2);
            AddControl(powerupsIntroLabel3);
            AddControl(powerupsIntroLabel4);
            AddControl(powerupsIntroLabel5);
            AddControl(powerupsIntroLabel6);
            AddControl(powerupsGraphicLabel);
            AddControl(powerupsGraphicLabel1);
            AddControl(powerupsGraphicLabel2);
            AddControl(powerupsGraphicLabel3);
            AddControl(powerupsGraphicLabel4);
        }

        // ==============================================================
        /// <summary>
        /// Activates the screen
        /// </summary>
        /// <param name="inputType">The input type that the screen can 
        /// be accessed from</param>
        // ==============================================================
        public override void Activate(InputType inputType)
        {
            // The base activation runs first; the prompt text is then chosen from the same
            // inputType so the labels name the keys the handlers below accept.
            base.Activate(inputType);

            if (inputType == InputType.KEYBOARD)
            {
                // Keyboard wording matches OnKeyReleased, which reacts to Escape and Enter only.
                backLabel.Text = "Esc to Go Back";
                nextLabel.Text = "Enter to Next Screen";
            }
            else if (inputType == InputType.TOUCH)
            {
                // Touch wording refers to pressing the prompts themselves rather than naming a
                // key.
                backLabel.Text = "Press here to Go Back";
                nextLabel.Text = "Press here to Next Screen";
            }
            else
            {
                // Default branch restores the constructor's gamepad wording, so returning from
                // keyboard or touch to a gamepad does not leave stale prompts.
                backLabel.Text = "B to Go Back";
                nextLabel.Text = "A to Next Screen";
            }
        }

        #region Event Registration...

        // ==============================================================
        /// <summary>
        /// Registers the event callbacks
        /// </summary>
        // ==============================================================
        protected override void RegisterCallbacks()
        {
            // A alone moves forward, while B and Back both route to the same go-back handler; the
            // keyboard handler tells Escape and Enter apart itself.
            InputManager.KeyReleasedEvent += OnKeyReleased;
            InputManager.AGamePadButtonReleasedEvent +=
                OnGamePadGoToNextHelpScreen;
            InputManager.BGamePadButtonReleasedEvent +=
                OnGamePadGoBackEvent;
            InputManager.BackGamePadButtonReleasedEvent +=
                OnGamePadGoBackEvent;
        }

        // ==============================================================
        /// <summary>
        /// Clears the event callbacks
        /// </summary>
        // ==============================================================
        protected override void UnregisterCallbacks()
        {
            // Must mirror RegisterCallbacks entry for entry. Each -= builds a delegate equal to
            // the one added, from the same method and instance, and removes it; an entry missing
            // here would keep reaching this screen's handlers after unregistering.
            InputManager.KeyReleasedEvent -= OnKeyReleased;
            InputManager.AGamePadButtonReleasedEvent -=
                OnGamePadGoToNextHelpScreen;
            InputManager.BGamePadButtonReleasedEvent -=
                OnGamePadGoBackEvent;
            InputManager.BackGamePadButtonReleasedEvent -=
                OnGamePadGoBackEvent;
        }

        // ==============================================================
        /// <summary>
        /// When the keyboard button is pressed.  This will control
        /// switching between help screens.
        /// </summary>
        /// <param name="sender">The object that fired the event</param>
        /// <param name="args">The key event args</param>        
        // ==============================================================
        public void OnKeyReleased(object sender, KeyEventArgs args)
        {
            // Key releases count only when the screen was activated for keyboard input, so a
            // keyboard press cannot move a page that was opened from a gamepad.
            if (activeInputType != InputType.KEYBOARD)
                return;

            // Don't use holding since we want to switch help pages one
            // at a time
            if (args.key == Keys.Escape)
            {
                // Raised only when subscribed, since invoking a null delegate throws
                // NullReferenceException.
                if (onGoBackToMainMenu != null)
                    onGoBackToMainMenu(this);

                return;
            }
            else if (args.key == Keys.Enter)
            {
                // Enter advances one page per release, the keyboard counterpart of the A button
                // handler; keys other than Escape and Enter do nothing.
                if (onGotoNextHelpScreen != null)
                    onGotoNextHelpScreen(this);
            }
        }

        // ==============================================================
        /// <summary>
        /// When the B button is pressed on the gamepad.  This will 
        /// control going back to the main menu.
        /// </summary>
        /// <param name="sender">The object that fired the event</param>
        /// <param name="args">The gamepad event args</param>
        // ==============================================================
        public void OnGamePadGoBackEvent(object sender, 
                                         GamePadEventArgs args)
        {
            // Compares the active input type with the pad's input type, so only the controller
            // that opened the screen can leave it.
            if (activeInputType != args.inputType)
                return;

            // We don't care what state the action button is in, because
            // we are going back, not progressing through the states
            if (onGoBackToMainMenu != null)
                onGoBackToMainMenu(this);
        }

        // ==============================================================
        /// <summary>
        /// When the A button is pressed on the gamepad.  This will 
        /// control going forward to the next help screen.
        /// </summary>
        /// <param name="sender">The object that fired the event</param>
        /// <param name="args">The gamepad event args</param>
        // ==============================================================
        public void OnGamePadGoToNextHelpScreen(object sender,
                                                GamePadEventArgs args)
        {
            // Advancing uses the same input-type match as going back, so an A release whose input
            // type differs from activeInputType is ignored.
            if (activeInputType != args.inputType)
                return;

            if (onGotoNextHelpScreen != null)
                onGotoNextHelpScreen(this);
        }

        // ==============================================================
        /// <summary>
        /// Called when the back button is pressed on the screen
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="args">the arguments for the event</param>
        // ==============================================================
        public void OnBackButtonPressed(object sender, EventArgs args)
        {
            // Unlike the keyboard and gamepad handlers, this does no input-type check and fires
            // the back notification on every call.
            if (onGoBackToMainMenu != null)
                onGoBackToMainMenu(this);
        }

        // ==============================================================
        /// <summary>
        /// Called when the next button is pressed on the screen
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="args">the arguments for the event</param>
        // ==============================================================
        public void OnNextButtonPressed(object sender, EventArgs args)
        {
            // Fires the next-page notification with no input-type check, the same way
            // OnBackButtonPressed fires the back notification.
            if (onGotoNextHelpScreen != null)
                onGotoNextHelpScreen(this);
        }

        #endregion
    }
}
