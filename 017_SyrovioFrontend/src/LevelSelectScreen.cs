#region Using Statements

using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Shared;
using Shared.Utils;
using Shared.Input;
using Shared.GUI2D;
using SyrovioSetupInfo;


#endregion

namespace SyrovioFrontend
{
    /// <summary>
    /// Screen to select a level.
    /// </summary>
    public class LevelSelectScreen : SyrovioScreen
    {
        #region Attributes

        private SyrovioSetupInfo.GameSetupInfo setupInfo; /* the game setup information */

        ShadowTextLabel gameModeLabel; /* a label which displays a game mode of the game (Adventure/Time Trial/Coop) */
        ShadowTextLabel backLabel; /* a label indicating what to press to go back to the previous screen */
        ShadowTextLabel startLabel; /* a label indicating what to press to go start the game the game */
        Button backButton; /* button to go back to the previous screen */
        Button startButton; /* button to start the game */
        ShadowTextLabel levelLockedLabel; /* a label indicating that a level is locked */
        LevelSelectorControl levelSelector; /* the control to select the level */

        private int lockedLevelIndex = -1;

        #endregion

        #region Functions

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="content">Content manager</param>
        /// <param name="graphics">Graphics device</param>
        /// <param name="spriteBatch">Sprite batch</param>
        /// <param name="inputManager">Input manager</param>
        /// <param name="windowRect">The window area</param>
        public LevelSelectScreen(ContentManager content, GraphicsDevice graphics, SpriteBatch spriteBatch, InputManager inputManager, Rectangle windowRect, SyrovioSetupInfo.GameSetupInfo setupInfo, BackgroundScene backgroundScene)
            : base(content, graphics, spriteBatch, inputManager, windowRect, "Level Selection", backgroundScene)
        {
            this.setupInfo = setupInfo;
            string fontName = "Fonts/FrontendMediumFont";

            // The gamepad hint is the default. Activate replaces it to match the input device.
            this.backLabel = new ShadowTextLabel(this, "Fonts/FrontendMediumFont", "B to Go Back", Color.White, Color.Black, 2, new Vector2(0.75f, 0.9f), GUILocation.Absolute);
            this.startLabel = new ShadowTextLabel(this, "Fonts/FrontendMediumFont", "A to Select Chapter", Color.White, Color.Black, 2, new Vector2(0.25f, 0.9f), GUILocation.Absolute);

            AddControl(this.backLabel);
            AddControl(this.startLabel);

            this.gameModeLabel = new ShadowTextLabel(this, fontName,
                                 "Adventure Game", Color.White, Color.Black, 2, new Vector2(0.075f, 0.05f));
            AddControl(this.gameModeLabel);

            this.levelSelector = new LevelSelectorControl(this, "Fonts/FrontendBigFont", new Vector2(0.5f, 0.5f), new Vector2(0.5f, 0.7f));
            AddControl(this.levelSelector);
            this.levelLockedLabel = new ShadowTextLabel(this, "Fonts/FrontendBigFont", "Chapter Locked!",
                                                 Color.LightCoral, Color.Black, 2, new Vector2(0.5f, 0.8f), GUILocation.Absolute);
            // Hidden until an unlocked check fails. Update hides it again once the selection moves
            // away from the locked set.
            this.levelLockedLabel.Enabled = false;
            this.AddControl(this.levelLockedLabel);
        }

        private ScreenEventDelegate goBackToMainMenu;

        /// <summary>
        /// Subscribe to this event in order to get notified when the player wants to go back to the main menu.
        /// </summary>
        public event ScreenEventDelegate GoBackToMainMenu
        {
            add
            {
                // Lock-free add: retry until the swap sees the same delegate that was read.
                ScreenEventDelegate origHandler = goBackToMainMenu;
                ScreenEventDelegate curHandler;
                do
                {
                    curHandler = origHandler;
                    ScreenEventDelegate newHandler = (ScreenEventDelegate)Delegate.Combine(curHandler, value);
                    origHandler = System.Threading.Interlocked.CompareExchange<ScreenEventDelegate>(ref goBackToMainMenu, newHandler, curHandler);
                } while (origHandler != curHandler);

            }
            remove
            {
                // Lock-free remove, with the same retry rule as add.
                ScreenEventDelegate origHandler = goBackToMainMenu;
                ScreenEventDelegate curHandler;
                do
                {
                    curHandler = origHandler;
                    ScreenEventDelegate newHandler = (ScreenEventDelegate)Delegate.Remove(curHandler, value);
                    origHandler = System.Threading.Interlocked.CompareExchange<ScreenEventDelegate>(ref goBackToMainMenu, newHandler, curHandler);
                } while (origHandler != curHandler);
            }
        }


        private ScreenEventDelegate startGame;

        /// <summary>
        /// Subscribe to this event in order to get notified when the player wants to start a game.
        /// </summary>
        public event ScreenEventDelegate StartGame
        {
            add
            {
                // Lock-free add, with the same compare-exchange retry as GoBackToMainMenu.
                ScreenEventDelegate origHandler = startGame;
                ScreenEventDelegate curHandler;
                do
                {
                    curHandler = origHandler;
                    ScreenEventDelegate newHandler = (ScreenEventDelegate)Delegate.Combine(curHandler, value);
                    origHandler = System.Threading.Interlocked.CompareExchange<ScreenEventDelegate>(ref startGame, newHandler, curHandler);
                } while (origHandler != curHandler);

            }
            remove
            {
                // Lock-free remove, with the same retry rule as add.
                ScreenEventDelegate origHandler = startGame;
                ScreenEventDelegate curHandler;
                do
                {
                    curHandler = origHandler;
                    ScreenEventDelegate newHandler = (ScreenEventDelegate)Delegate.Remove(curHandler, value);
                    origHandler = System.Threading.Interlocked.CompareExchange<ScreenEventDelegate>(ref startGame, newHandler, curHandler);
                } while (origHandler != curHandler);
            }
        }

        /// <summary>
        /// Activates the screen.
        /// </summary>
        /// <param name="inputType">Input device to use</param>
        public override void Activate(InputType inputType)
        {
            // These must be set before base.Activate, because that activates the selector, which
            // asserts User and reads GameMode to pick the starting set.
            this.levelSelector.User = this.setupInfo.User;
            this.levelSelector.GameMode = this.setupInfo.GameType;
            base.Activate(inputType);

            if (inputType == InputType.Keyboard)
            {
                this.backLabel.Text = "Esc to Go Back";
                this.startLabel.Text = "Enter to Select Chapter";
            }
            else if (inputType == InputType.Touch)
            {
                this.backLabel.Text = "Press Here to Go Back";
                this.startLabel.Text = "Press Here to Select Chapter";
            }
            else
            {
                this.backLabel.Text = "B to Go Back";
                this.startLabel.Text = "A to Select Chapter";
            }

            switch (setupInfo.GameType)
            {
                case GameType.NormalGame:
                    this.gameModeLabel.Text = "Adventure Game";
                    break;
                case GameType.TimeTrial:
                    this.gameModeLabel.Text = "Time Trial";
                    break;
                case GameType.CoopGame:
                    this.gameModeLabel.Text = "Coop Game";
                    break;
                default:
                    System.Diagnostics.Debug.Assert(false, "Unknown game type: " + setupInfo.GameType + "!!!");
                    break;
            }

            // Runs the selection-changed handler once so the screen state matches the initial
            // selection.
            this.OnLevelSelectedChanged(this, null);
        }


        /// <summary>
        /// Register the screen callbacks
        /// </summary>
        protected override void RegisterCallbacks()
        {
            this.InputManager.KeyReleasedEvent += this.OnKeyReleased;
            this.InputManager.BGamePadButtonReleasedEvent += this.OnGamePadGoBackEvent;
            this.InputManager.BackGamePadButtonReleasedEvent += this.OnGamePadGoBackEvent;
            this.InputManager.AGamePadButtonReleasedEvent += this.OnGamePadStartGame;
            this.InputManager.StartGamePadButtonReleasedEvent += this.OnGamePadStartGame;
            this.levelSelector.SelectedLevelChangedEvent += this.OnLevelSelectedChanged;
        }


        /// <summary>
        /// Un-register the screen callbacks
        /// </summary>
        protected override void UnregisterCallbacks()
        {
            this.InputManager.KeyReleasedEvent -= this.OnKeyReleased;
            this.InputManager.BGamePadButtonReleasedEvent -= this.OnGamePadGoBackEvent;
            this.InputManager.BackGamePadButtonReleasedEvent -= this.OnGamePadGoBackEvent;
            this.InputManager.AGamePadButtonReleasedEvent -= this.OnGamePadStartGame;
            this.InputManager.StartGamePadButtonReleasedEvent -= this.OnGamePadStartGame;
            this.levelSelector.SelectedLevelChangedEvent -= this.OnLevelSelectedChanged;
        }

        /// <summary>
        /// Updates the screen.
        /// </summary>
        /// <param name="elapsedInSecs">Time elapsed since the last frame was drawn</param>
        public override void Update(float elapsedInSecs)
        {
            // The locked message stays only while the same locked set is still selected.
            if (levelLockedLabel.Enabled && this.lockedLevelIndex != this.levelSelector.SelectionIndex)
            {
                this.levelLockedLabel.Enabled = false;
            }
            base.Update(elapsedInSecs);
        }

        private void FillSetupInfoAndStartGame()
        {
            // This looks up the level by set index, not by SelectionIndex*9 as the Enter path
            // does.
            this.setupInfo.LevelName = SyrovioSetupInfo.LevelManager.Instance.GetGameLevel(this.levelSelector.SelectionIndex).Name;
            if (this.setupInfo.GameType != GameType.CoopGame)
            {
                this.setupInfo.PlayerSetupInfo.InputType = setupInfo.User.InputType;
                this.setupInfo.NumPlayers = 1;
            }
            else
            {
                this.setupInfo.NumPlayers = 2;
                this.setupInfo.PlayerSetupInfo.InputType = setupInfo.User.InputType;
            }            
            if (this.startGame != null)
            {
                startGame(this);
            }
        }

        private void ShowLevelLockedFeedback()
        {
            this.levelLockedLabel.Enabled = true;
            this.lockedLevelIndex = this.levelSelector.SelectionIndex;
        }

        /// <summary>
        /// Callback to handle the events when a keyboard key is released.
        /// </summary>
        /// <param name="sender">Input manager</param>
        /// <param name="args">Key event args</param>
        public void OnKeyReleased(object sender, KeyEventArgs args)
        {
            if (this.activeInputType != InputType.Keyboard)
                return;

            if (args.key == Keys.Escape)
            {
                if (goBackToMainMenu != null)
                {
                    goBackToMainMenu(this);
                }
            }
            else if (args.key == Keys.Enter)
            {
                // The set's first level, at index SelectionIndex*9, decides whether the whole set
                // is locked.
                string levelName = SyrovioSetupInfo.LevelManager.Instance.GetGameLevel(this.levelSelector.SelectionIndex * 9).Name;
                bool unlocked = setupInfo.User.IsLevelUnlocked(levelName, this.setupInfo.GameType);
                if (unlocked)
                {
                    // Only the set index is passed on. Handlers of StartGame read
                    // setupInfo.LevelSet.
                    this.setupInfo.LevelSet = this.levelSelector.SelectionIndex;
                    if (startGame != null)
                    {
                        startGame(this);
                    }
                }
                else
                {
                    this.ShowLevelLockedFeedback();
                }
            }
        }

        /// <summary>
        /// Callback to handle the B button of the gamepad.
        /// </summary>
        /// <param name="sender">Input manager</param>
        /// <param name="args">Gamepad event args</param>
        public void OnGamePadGoBackEvent(object sender, GamePadEventArgs args)
        {
            // The input type's numeric value is compared with the pad's player index, so only the
            // active player's pad can go back.
            if ((int)this.activeInputType != (int)args.playerIndex)
                return;

            if (goBackToMainMenu != null)
            {
                goBackToMainMenu(this);
            }
        }

        /// <summary>
        /// Callback to handle the A button of the gamepad.
        /// </summary>
        /// <param name="sender">Input manager</param>
        /// <param name="args">Gamepad event args</param>
        public void OnGamePadStartGame(object sender, GamePadEventArgs args)
        {
            if ((int)this.activeInputType != (int)args.playerIndex)
                return;

            // Like the Enter key, the set's first level decides whether the whole set is locked.
            string levelName = SyrovioSetupInfo.LevelManager.Instance.GetGameLevel(this.levelSelector.SelectionIndex * 9).Name;
            if (!setupInfo.User.IsLevelUnlocked(levelName, this.setupInfo.GameType))
            {
                this.ShowLevelLockedFeedback();
                return;
            }
            this.setupInfo.LevelSet = this.levelSelector.SelectionIndex;
            if (startGame != null)
            {
                startGame(this);
            }
        }

        public void OnLevelSelectedChanged(object sender, EventArgs args)
        {
        }

        /// <summary>
        /// Callback to handle the back button being pressed.
        /// </summary>
        public void OnBackButtonPressed(object sender, EventArgs args)
        {
            if (goBackToMainMenu != null)
            {
                goBackToMainMenu(this);
            }
            
        }


        /// <summary>
        /// Callback to handle the start button being pressed.
        /// </summary>
        public void OnStartButtonPressed(object sender, EventArgs args)
        {
            // The game starts without checking whether the selected set is unlocked.
            this.setupInfo.LevelSet = this.levelSelector.SelectionIndex;
            if (startGame != null)
            {
                startGame(this);
            }
        }

        #endregion
    }
}
