#region Using directives

using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;


using Shared.Input;
using Shared.GUI2D;
using Graphics;
using SyrovioSetupInfo;

#endregion

namespace SyrovioFrontend
{
	/// <summary>
	/// Screen for changing the game, sound and graphics options.
	/// </summary>
	public class OptionsScreen : SyrovioScreen
	{
        private GameSetupInfo setupInfo;

        private FocusManagement focusManagement;

        // The buttons
        ComboBox musicVolume;
        ComboBox fxVolume;
        ComboBox tipsOptions;
        ComboBox difficultyLevel;
        Button backButton;

        ComboBox graphicsSettings;
        ComboBox screenResolution;

        bool graphicsChangedMessageNeeded = false;

		public OptionsScreen(ContentManager content, GraphicsDevice graphics, SpriteBatch spriteBatch, InputManager inputManager, Rectangle windowRect, GameSetupInfo setupInfo, BackgroundScene backgroundScene )
			: base( content, graphics, spriteBatch, inputManager, windowRect, "Options", backgroundScene )
		{
            this.setupInfo = setupInfo;

			// Add the title label
            ShadowTextLabel selectionLabel = new ShadowTextLabel(this, "Fonts/FrontendBigFont", "Options", Color.White, Color.Black, 2, new Vector2(0.5f, 0.075f), GUILocation.Middle);
            AddControl(selectionLabel);

            string unselectedFont = "Fonts/FrontendBigFont";

            ShadowTextLabel fxVolumeLabel = new ShadowTextLabel(this, unselectedFont, "FX Volume", Color.White, Color.Black, 2, new Vector2(0.1f, 0.15f));
            AddControl(fxVolumeLabel);

            List<string> volumeOptions = new List<string>() { "0", "10", "20", "30", "40", "50", "60", "70", "80", "90", "100"};
            fxVolume = new ComboBox(this, new Vector2(0.45f, 0.15f), new Vector2(0.3f, 0.06f),
                                    unselectedFont, new Color(1f, 1f, 1f, 0.7f), Color.DarkBlue, volumeOptions);
            fxVolume.SelectedElemChangedSound = "BeepSound";

            AddControl(fxVolume);

            ShadowTextLabel musicVolumeLabel = new ShadowTextLabel(this, unselectedFont, "Music Volume", Color.White, Color.Black, 2, new Vector2(0.1f, 0.25f));
            AddControl(musicVolumeLabel);

            musicVolume = new ComboBox(this, new Vector2(0.45f, 0.25f), new Vector2(0.3f, 0.06f),
                                    unselectedFont, new Color(1f, 1f, 1f, 0.7f), Color.DarkBlue, volumeOptions);
            musicVolume.SelectedElemChangedSound = "BeepSound";
            AddControl(musicVolume);

            ShadowTextLabel tipsLabel = new ShadowTextLabel(this, unselectedFont, "Show Tips", Color.White, Color.Black, 2, new Vector2(0.1f, 0.35f));
            AddControl(tipsLabel);

            List<string> tipStrings = new List<string>() {"Never", "While Relevant", "Always"};
            tipsOptions = new ComboBox(this, new Vector2(0.45f, 0.35f), new Vector2(0.3f, 0.06f),
                                       unselectedFont, new Color(1f, 1f, 1f, 0.7f), Color.DarkBlue, tipStrings);
            tipsOptions.SelectedElemChangedSound = "BeepSound";
            AddControl(tipsOptions);

            ShadowTextLabel difficultyLabel = new ShadowTextLabel(this, unselectedFont, "Difficulty", Color.White, Color.Black, 2, new Vector2(0.1f, 0.45f));
            AddControl(difficultyLabel);

            List<string> difficultyStrings = new List<string>() { "Easy", "Medium", "Hard"};
            difficultyLevel = new ComboBox(this, new Vector2(0.45f, 0.45f), new Vector2(0.3f, 0.06f),
                                           unselectedFont, new Color(1f, 1f, 1f, 0.7f), Color.DarkBlue, difficultyStrings);
            difficultyLevel.SelectedElemChangedSound = "BeepSound";
            AddControl(difficultyLevel);

            // Graphics Settings
            ShadowTextLabel graphicsLabel = new ShadowTextLabel(this, unselectedFont, "Graphics Settings", Color.White, Color.Black, 2, new Vector2(0.1f, 0.55f));
            AddControl(graphicsLabel);

            List<string> graphicsStrings = new List<string>() { "Low", "Medium", "High" };
            graphicsSettings = new ComboBox(this, new Vector2(0.45f, 0.55f), new Vector2(0.3f, 0.06f),
                                           unselectedFont, new Color(1f, 1f, 1f, 0.7f), Color.DarkBlue, graphicsStrings);
            graphicsSettings.SelectedElemChangedSound = "BeepSound";
            AddControl(graphicsSettings);

            // Screen resolution
            ShadowTextLabel screenLabel = new ShadowTextLabel(this, unselectedFont, "Screen Resolution", Color.White, Color.Black, 2, new Vector2(0.1f, 0.65f));
            AddControl(screenLabel);

            List<string> screenStrings = new List<string>() { "800x600", "1024x768", "1280x720", "1280x960", 
                                                              "1280x1024", "1366x768", "1440x900", "1600x900",
                                                              "1600x1200", "1920x1080" };
            screenResolution = new ComboBox(this, new Vector2(0.45f, 0.65f), new Vector2(0.3f, 0.06f),
                                           unselectedFont, new Color(1f, 1f, 1f, 0.7f), Color.DarkBlue, screenStrings);
            screenResolution.SelectedElemChangedSound = "BeepSound";
            AddControl(screenResolution);


            // Set up the back button
            float[] backButtonScales = { 1.0f, 1.5f, 1.25f };
            Color[] backButtonColors = { Color.White, Color.LightBlue, Color.Blue };
            backButton = new ShadowTextButton(this, "Fonts/FrontendBigFont", "Go Back to Menu",
                                         backButtonScales, backButtonColors, new Vector2(0.5f, 0.9f), GUILocation.Middle);
            ((ShadowTextButton)backButton).SetAnimationScale(true, 0.1f, 0.5f);
            AddControl(backButton);

            focusManagement = new FocusManagement(inputManager);
        }

       

        //---------------------------------------------
        // Events

        /// <summary>
        /// This event signifies that the user wants to leave this
        /// screen and go back to the main menu.
        /// </summary>
        public event ScreenEventDelegate GoBackToMainMenu;

        /// <summary>
        /// This event signifies that the user is leaving this screen
        /// after changing settings that need a restart of the game.
        /// </summary>
        public event ScreenEventDelegate GoToGraphicsChangedMessage;

        /// <summary>
        /// The behavior that happens when the options screen is activated.
        /// We need to synchronize all of the controls to do the right thing.
        /// </summary>
        /// <param name="inputType"></param>
        public override void Activate(InputType inputType)
        {
            // Get all of the in game options synched up
            float fxVolume = setupInfo.User.Options.FXVolume;
            float musicVolume = setupInfo.User.Options.MusicVolume;
            // 0 - 100, increments of 10s
            this.fxVolume.SelectedIndex = (int)MathHelper.Clamp(fxVolume, 0, 100) / 10;
            this.musicVolume.SelectedIndex = (int)MathHelper.Clamp(musicVolume, 0, 100) / 10;
            // Casting the enum straight to an index relies on the enum order matching the list
            // order: Never, While Relevant, Always.
            this.tipsOptions.SelectedIndex = (int)setupInfo.User.Options.TipsShowing;
            // The difficulty enum order must match "Easy", "Medium", "Hard" for this index to line
            // up.
            this.difficultyLevel.SelectedIndex = (int)setupInfo.User.Options.Difficulty;
            this.fxVolume.GainFocus();
            this.musicVolume.LoseFocus();
            this.tipsOptions.LoseFocus();
            this.difficultyLevel.LoseFocus();
            this.backButton.LoseFocus();

            // Get all of the grahical settings synched up
            graphicsSettings.SelectedIndex = (int)GraphicsSettings.GraphicsDetailLevel;
            // A resolution that is not in the list gives -1 here, so the combo box starts with no
            // matching entry.
            screenResolution.SelectedIndex = GetResolutionIndex(GraphicsSettings.ScreenResolutionX, GraphicsSettings.ScreenResolutionY);
            graphicsSettings.LoseFocus();
            screenResolution.LoseFocus();

            // No graphics change message is necessary now
            graphicsChangedMessageNeeded = false;

            // Restricts focus input to the device that opened the screen, so another pad or the
            // keyboard cannot move through the choices.
            focusManagement.RestrictInputType(true, inputType);
            base.Activate(inputType);
        }


        //-------------------------------------------
        // Delegates

        protected override void RegisterCallbacks()
        {
            // Register self callback
            InputManager.KeyReleasedEvent += new OnKeyEvent(OnKeyReleased);
            // The B button and the Back button both leave the screen, and both save first.
            InputManager.BGamePadButtonReleasedEvent += new OnGamePadEvent(OnGamePadGoBackEvent);
            InputManager.BackGamePadButtonReleasedEvent += new OnGamePadEvent(OnGamePadGoBackEvent);

            // Register the sub-screen callbacks
            backButton.ButtonPressedEvent +=new OnButtonPressed(OnGoBackToMenu);

            // Every box shares one handler that rewrites all the options at once, so the order in
            // which boxes change does not matter.
            fxVolume.SelectedElementChangedEvent += new OnSelectedElemChange(OnUpdateOptionsInUserProfile);
            musicVolume.SelectedElementChangedEvent += new OnSelectedElemChange(OnUpdateOptionsInUserProfile);
            tipsOptions.SelectedElementChangedEvent += new OnSelectedElemChange(OnUpdateOptionsInUserProfile);
            difficultyLevel.SelectedElementChangedEvent += new OnSelectedElemChange(OnUpdateOptionsInUserProfile);
            graphicsSettings.SelectedElementChangedEvent += new OnSelectedElemChange(OnUpdateOptionsInUserProfile);
            screenResolution.SelectedElementChangedEvent += new OnSelectedElemChange(OnUpdateOptionsInUserProfile);

            // Set up the focus management
            focusManagement.RegisterCallbacks(true);
            focusManagement.UseUpAndDownControls(true, OnFocusPrevControl, OnFocusNextControl);
        }

        protected override void UnregisterCallbacks()
        {
            // Unregister all of the callbacks
            InputManager.KeyReleasedEvent -= new OnKeyEvent(OnKeyReleased);
            InputManager.BGamePadButtonReleasedEvent -= new OnGamePadEvent(OnGamePadGoBackEvent);
            InputManager.BackGamePadButtonReleasedEvent -= new OnGamePadEvent(OnGamePadGoBackEvent);

            // Unregister the sub-screen callbacks
            backButton.ButtonPressedEvent -= new OnButtonPressed(OnGoBackToMenu);

            fxVolume.SelectedElementChangedEvent -= new OnSelectedElemChange(OnUpdateOptionsInUserProfile);
            musicVolume.SelectedElementChangedEvent -= new OnSelectedElemChange(OnUpdateOptionsInUserProfile);
            tipsOptions.SelectedElementChangedEvent -= new OnSelectedElemChange(OnUpdateOptionsInUserProfile);
            difficultyLevel.SelectedElementChangedEvent -= new OnSelectedElemChange(OnUpdateOptionsInUserProfile);
            graphicsSettings.SelectedElementChangedEvent -= new OnSelectedElemChange(OnUpdateOptionsInUserProfile);
            screenResolution.SelectedElementChangedEvent -= new OnSelectedElemChange(OnUpdateOptionsInUserProfile);

            // Unregister any focus management callbacks
            focusManagement.RegisterCallbacks(false);
            focusManagement.UseUpAndDownControls(false, OnFocusPrevControl, OnFocusNextControl);
        }


        //------------------------------------
        // Logic

        /// <summary>
        /// Function that fires the event which signifies that this<para />
        /// thing should change back to the menu screen.<para />
        /// If not assigned a handler, nothing happens.<para />
        /// </summary>
        private void SaveOptionsAndGoBackToMenu()
        {
            // The game options are saved only when a user profile exists, but the graphics
            // settings are always saved.
            if ( setupInfo.User != null )
                setupInfo.User.SaveOptions();
            GraphicsSettings.SaveGraphicsSettings();

            // if we need to tell them to restart the game,
            // do that, otherwise save the screen
            if ( graphicsChangedMessageNeeded == false )
            {
                if ( GoBackToMainMenu != null )
                    GoBackToMainMenu(this);
            }
            else
            {
                if ( GoToGraphicsChangedMessage != null )
                    GoToGraphicsChangedMessage(this);
            }
        }

        /// <summary>
        /// Takes in screen resolution and returns the option index.<para />
        /// Returns -1 if invalid resolution
        /// </summary>
        /// <param name="resX"></param>
        /// <param name="resY"></param>
        /// <returns></returns>
        private int GetResolutionIndex( int resX, int resY )
        {
            // Builds the same "WidthxHeight" text used in the list, e.g. 1280, 720 -> "1280x720",
            // so a plain lookup finds it.
            string resolution = resX.ToString() + "x" + resY.ToString();
            int index = screenResolution.Options.IndexOf(resolution);
            return index;
        }

        /// <summary>
        /// Takes in the Screen resolution string and sets the ref value to be it's
        /// corresponding resolution.<para />
        /// Resolution strings are in the form "WidthxHeight", e.g. 1366x768
        /// </summary>
        /// <param name="resolution"></param>
        /// <param name="resX"></param>
        /// <param name="resY"></param>
        private void GetResolution( String resolution, out int resX, out int resY )
        {
            // Splits at the first 'x', e.g. "1366x768" -> "1366" and "768". A string with no 'x'
            // gives -1 here, and Substring then throws before the parse is ever reached.
            int indexOfX = resolution.IndexOf('x');
            string width = resolution.Substring(0, indexOfX);
            string height = resolution.Substring(indexOfX + 1);

            bool worked1 = int.TryParse(width, out resX);
            bool worked2 = int.TryParse(height, out resY);

            System.Diagnostics.Debug.Assert(worked1 && worked2, "Invalid resolution?!: " + resolution );

            // error out the resolution out here
            if ( worked1 == false || worked2 == false )
            {
                resX = -1;
                resY = -1;
            }
        }

        //--------------
        // Event handling code

        /// <summary>
        /// Handles a key being released.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnKeyReleased(object sender, KeyEventArgs args)
        {
            // Escape counts only while the keyboard is the active input, so a keyboard press does
            // not close a screen being run by a pad.
            if (activeInputType != InputType.KeyBoard)
                return;

            if (args.key == Keys.Escape)
            {
                SaveOptionsAndGoBackToMenu();
            }
        }

        /// <summary>
        /// Handles the 'B' being released.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnGamePadGoBackEvent(object sender, GamePadEventArgs args)
        {
            // Compares the input type to the pad's player index as numbers, so only the pad whose
            // index matches the active input type leaves the screen.
            if ((int)activeInputType != (int)args.playerIndex)
                return;

            SaveOptionsAndGoBackToMenu();
        }

        /// <summary>
        /// Handles the behavior for when the user clicks on go back to menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnGoBackToMenu(object sender, EventArgs args)
        {
            SaveOptionsAndGoBackToMenu();
        }

        /// <summary>
        /// Handles updating all of the options in the user profile.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnUpdateOptionsInUserProfile(object sender, EventArgs args)
        {
            // don't need to do anything else if the user is NULL
            if ( setupInfo.User == null || setupInfo.User.Options == null || !Active )
                return;

            // Index back to volume, e.g. index 7 -> 70.
            int fxVol = (int)(fxVolume.SelectedIndex * 10);
            int musicVol = (int)(musicVolume.SelectedIndex * 10);
            int tipsOp = (int)tipsOptions.SelectedIndex;
            int diffLevel = (int)difficultyLevel.SelectedIndex;
            setupInfo.User.Options.FXVolume = (float)fxVol;
            setupInfo.User.Options.MusicVolume = (float)musicVol;
            // These casts rely on the same order match between list and enum as in Activate.
            setupInfo.User.Options.TipsShowing = (TipsShowingOptions)tipsOp;
            setupInfo.User.Options.Difficulty = (GameDifficulty)diffLevel;

            // Graphics
            GraphicsSettings.GraphicsDetailLevel = (GraphicsDetail)graphicsSettings.SelectedIndex;

            // Get the resolution that we need to modify the game
            int resX, resY;
            GetResolution(screenResolution.SelectedElement, out resX, out resY);
            // Fullscreen is always false here, so any stored fullscreen mode counts as a display
            // change and is turned off.
            bool fullscreen = false;
            // If the display mode changes, then we need to tell them they need to restart their game
            graphicsChangedMessageNeeded = graphicsChangedMessageNeeded ||
                                           ( fullscreen != GraphicsSettings.Fullscreen ) ||
                                           ( resX != GraphicsSettings.ScreenResolutionX ) ||
                                           ( resY != GraphicsSettings.ScreenResolutionY );

            // apply graphical settings
            GraphicsSettings.ScreenResolutionX = resX;
            GraphicsSettings.ScreenResolutionY = resY;
            GraphicsSettings.Fullscreen = fullscreen;
        }

        /// <summary>
        /// After the element in our focus gain collection has been selected...
        /// </summary>
        public void OnFocusNextControl()  // move right or down
        {
            // step 1, find the current focused element
            IControl focusedElem = null;
            // If more than one control had focus, the last one in the list wins.
            foreach ( IControl elem in Controls )
                if (elem.Focus == true)
                    focusedElem = elem;

            // When nothing has focus, the first box takes it and the move does not step on.
            if ( focusedElem == null ) // no element found, just give focus to this first elem
            {
                fxVolume.GainFocus();
                return;
            }

            // step 2, get the next element in the game pad focus gain elements
            int index = GetControlIndex(focusedElem);
            
            // Focus is taken off before the search, so if no other control can be stepped to,
            // nothing has focus and the next move starts again from the first box.
            focusedElem.LoseFocus();
            // Wraps round, e.g. with 15 controls, index 14 -> 0.
            index = (index + 1) % Controls.Count;
            
            int startIndex = index;
            do
            {
                IControl theElem = GetControl(index);
                // Labels and other controls that the pad does not step over are passed by.
                if (theElem != null && theElem.IterateOverItWithTheGamePad == true)
                {
                    theElem.GainFocus();
                    break;
                }
                
                index = (index + 1) % Controls.Count;
            } while (index != startIndex);     // stop after one full pass
        }

        /// <summary>
        /// When we select the element on the left or up...
        /// </summary>
        public void OnFocusPrevControl() // move left or up
        {
            // step 1, find the current focused element
            IControl focusedElem = null;
            foreach (IControl elem in Controls)
                if (elem.Focus == true)
                    focusedElem = elem;

            if (focusedElem == null) // no element found, just give focus to this first elem
            {
                fxVolume.GainFocus();
                return;
            }

            // step 2, get the index of the elements in the game pad focus gain elements
            int index = GetControlIndex(focusedElem);
            
            focusedElem.LoseFocus();
            // Steps back with wrap-around, e.g. index 0 -> Controls.Count - 1.
            index = index == 0 ? Controls.Count - 1 : index - 1;
            
            int startIndex = index;
            do
            {
                IControl theElem = GetControl(index);
                if (theElem != null && theElem.IterateOverItWithTheGamePad == true)
                {
                    theElem.GainFocus();
                    break;
                }

                index = index == 0 ? Controls.Count - 1 : index - 1;

            } while (index != startIndex);     // stop after one full pass
        }
	}
}
