/*
 * Shows the options panel. Sliders, checkboxes and buttons write straight into the shared
 * Constants.optionsData as they change, and the settings are saved to storage when the panel
 * closes. Fullscreen and v-sync are applied to the window at once, while resolution and player
 * setup open their own screens on top. The constructor builds the buttons in a fixed array order
 * that PositionMenuItems, RESOLUTIONBUTTONINDEX and the update and draw loops rely on.
 */
using System;
using SFML.Graphics;
using SFML.Window;
using SFML.Audio;

namespace TalnoNo
{
    class OptionsMenu : Screen
    {
        const int WINDOWWIDTH = 500;
        const int WINDOWHEIGHT = 600;
        private MenuButton[] menuButtons;
        /// <summary>
        /// Must equal the position of resolutionButton in menuButtons, because UpdateInput writes
        /// the current resolution into that slot's name.
        /// </summary>
        const int RESOLUTIONBUTTONINDEX = 2;

        public OptionsMenu()
        {
            // Shortens this screen's exit transition to .1.
            base.transitionOffTime = .1f;
            SliderButton soundButton = new SliderButton(0, 0, 240, 50, OnChangeVolume)
            { };
            // Starts the slider at the stored volume, out of a maximum of 100.
            soundButton.SetSliderTransition(Constants.optionsData.soundVolume, 100);
            soundButton.label = "Sound volume";
            SliderButton musicButton = new SliderButton(0, 0, 240, 50, OnChangeMusicVolume)
            { };
            musicButton.SetSliderTransition(Constants.optionsData.musicVolume, 100);
            musicButton.label = "Music volume";
            MenuButton resolutionButton = new MenuButton(0, 0 , 240, 50, OnChangeResolution)
            { };
            resolutionButton.label="Resolution";
            CheckboxButton fullScreenButton = new CheckboxButton(0, 0, 50, 50, OnChangeFullscreen)
            { };
            fullScreenButton.label = "Fullscreen";
            fullScreenButton.SetCheck(Constants.optionsData.fullscreen);
            fullScreenButton.SetTooltip(new string[] { "[Alt+Enter]" });
            CheckboxButton netbookButton = new CheckboxButton(0, 0, 50, 50, OnChangeNetbookMode)
            { };
            netbookButton.label = "Netbook mode";
            netbookButton.SetCheck(Constants.optionsData.isNetbookMode);
            netbookButton.SetTooltip(new string[] { "For netbooks and", "lower-end machines." });
            CheckboxButton vsyncButton = new CheckboxButton(0, 0,50, 50, OnChangeVsync)
            { };
            vsyncButton.label = "V-sync";
            vsyncButton.SetCheck(Constants.optionsData.vsync);
            vsyncButton.SetTooltip(new string[] { "Enable monitor", "vertical-sync" });

            CheckboxButton colorBlindButton = new CheckboxButton(0, 0, 50, 50, OnChangeColorblind)
            { };
            colorBlindButton.label = "Color-blind";
            colorBlindButton.SetCheck(Constants.optionsData.colorblind);
            colorBlindButton.SetTooltip(new string[] {"Enable color-blind", "visual settings." });

            CheckboxButton zedtipsButton = new CheckboxButton(0, 0,50, 50, OnChangeTips)
            { };
            zedtipsButton.label="Zedpedia tips";
            zedtipsButton.SetCheck(Constants.optionsData.zedtips);
            zedtipsButton.SetTooltip(new string[] {"Enable gameplay tips."});


            CheckboxButton squadNumberButton = new CheckboxButton(0, 0, 50, 50, OnChangeSquadNumbers)
            { };
            squadNumberButton.label = "Hotkey UI";
            squadNumberButton.SetCheck(Constants.optionsData.squadnumbers);
            squadNumberButton.SetTooltip(new string[] { "Display hotkey", "UI on mercs." });
            MenuButton addPlayersButton = new MenuButton(0, 0, 410 , 50, OnClickAddPlayer)
            { 
                name = "ADD/REMOVE PLAYERS"
            };
            addPlayersButton.SetTooltip(new string[] { "Add/remove players and", "configure joysticks." });
            MenuButton doneButton = new MenuButton(0, 0, 410 , 50, OnClickExit)
            { 
                name = "DONE"
            };
            // Order matters: PositionMenuItems places items by index, so inserting or reordering
            // entries moves them to other places on screen and can break RESOLUTIONBUTTONINDEX.
            menuButtons = new MenuButton[11]{
                soundButton,
                musicButton,
                resolutionButton,
                fullScreenButton,
                netbookButton,
                vsyncButton,
                colorBlindButton,
                zedtipsButton,
                squadNumberButton,
                addPlayersButton,
                doneButton,
            };

            Assets.screenManager.audiomanager.PlaySound("whoosh");
            PositionMenuItems();
        }
        /// <summary>
        /// Stacks items downward from centre + (80, -190). The two sliders and resolution form one
        /// column. Three rows of checkboxes sit 97 pixels either side of that column:
        /// fullscreen/v-sync, netbook/color-blind, tips/hotkey. The two wide buttons are centred on
        /// the screen rather than on the column. Resulting Y offsets from centre: -190, -130, -50,
        /// 15, 70, 125, 205, 260.
        /// </summary>
        public override void PositionMenuItems()
        {
            Vector2 cursor = Helpers.GetScreenCenter()  + new Vector2(80, -190);
            menuButtons[0].SetPosition((int)cursor.X, (int)cursor.Y);
            cursor.Y += 60;
            menuButtons[1].SetPosition((int)cursor.X, (int)cursor.Y);
            cursor.Y += 80;
            menuButtons[2].SetPosition((int)cursor.X, (int)cursor.Y);
            cursor.Y += 65;
            menuButtons[3].SetPosition((int)cursor.X - 97, (int)cursor.Y);
            menuButtons[5].SetPosition((int)cursor.X + 97, (int)cursor.Y);
            cursor.Y += 55;
            menuButtons[4].SetPosition((int)cursor.X - 97, (int)cursor.Y);
            menuButtons[6].SetPosition((int)cursor.X + 97, (int)cursor.Y);
            cursor.Y += 55;
            menuButtons[7].SetPosition((int)cursor.X - 97, (int)cursor.Y);
            menuButtons[8].SetPosition((int)cursor.X + 97, (int)cursor.Y);
            cursor.Y += 80;
            menuButtons[9].SetPosition((int)Helpers.GetScreenCenter().X, (int)cursor.Y);
            cursor.Y += 55;
            menuButtons[10].SetPosition((int)Helpers.GetScreenCenter().X, (int)cursor.Y);
        }
        /// <summary>
        /// Maps the slider's 0..1 transition to 0..100 and truncates, e.g. 0.555 becomes 55.
        /// </summary>
        private void OnChangeVolume(object sender, EventArgs e)
        {
            float trans = ((SliderButton)sender).SliderTransition;
            Constants.optionsData.soundVolume = (int)Helpers.Lerp(0, 100, trans);
        }
        private void OnChangeMusicVolume(object sender, EventArgs e)
        {
            float trans = ((SliderButton)sender).SliderTransition;
            Constants.optionsData.musicVolume = (int)Helpers.Lerp(0, 100, trans);
        }
        private void OnChangeResolution(object sender, EventArgs e)
        {
            base.ScreenManager.AddScreen(new ResolutionMenu());
        }
        /// <summary>
        /// Rebuilds the app window so the new fullscreen flag takes effect immediately.
        /// </summary>
        private void OnChangeFullscreen(object sender, EventArgs e)
        {
            bool isChecked = ((CheckboxButton)sender).IsChecked;
            Constants.optionsData.fullscreen = isChecked;
            base.ScreenManager.ChangeAppWindow(false, null);
        }
        /// <summary>
        /// Only stores the flag in optionsData, as the tips, color-blind and netbook handlers do;
        /// nothing is applied to the window here.
        /// </summary>
        private void OnChangeSquadNumbers(object sender, EventArgs e)
        {
            bool isChecked = ((CheckboxButton)sender).IsChecked;
            Constants.optionsData.squadnumbers = isChecked;
        }
        private void OnChangeTips(object sender, EventArgs e)
        {
            bool isChecked = ((CheckboxButton)sender).IsChecked;
            Constants.optionsData.zedtips = isChecked;
        }
        private void OnChangeColorblind(object sender, EventArgs e)
        {
            bool isChecked = ((CheckboxButton)sender).IsChecked;
            Constants.optionsData.colorblind = isChecked;
        }
        /// <summary>
        /// Applied to the live window at once as well as stored.
        /// </summary>
        private void OnChangeVsync(object sender, EventArgs e)
        {
            bool isChecked = ((CheckboxButton)sender).IsChecked;
            Constants.optionsData.vsync = isChecked;
            this.ScreenManager.App.UseVerticalSync(isChecked);
        }
        private void OnChangeNetbookMode(object sender, EventArgs e)
        {
            bool isChecked = ((CheckboxButton)sender).IsChecked;
            Constants.optionsData.isNetbookMode = isChecked;
        }
        private void OnClickAddPlayer(object sender, EventArgs e)
        {
            Assets.screenManager.AddScreen(new ControlSetup());
        }
        /// <summary>
        /// Used by DONE and by Esc. Options are saved to storage only here; until then, changes
        /// live only in the in-memory optionsData.
        /// </summary>
        private void OnClickExit(object sender, EventArgs e)
        {
            Assets.screenManager.audiomanager.PlaySound("whoosh");
            base.ExitScreen(); 
            StorageManager.SaveOptions(Constants.optionsData);
        }
        /// <summary>
        /// The resolution label is rebuilt every frame, e.g. "1280x720", so it shows the new size
        /// as soon as the resolution screen closes.
        /// </summary>
        public override void UpdateInput(float elapsedTime, InputManager inputManager)
        {
           
            string str = string.Format("{0}x{1}", Constants.optionsData.VideoWidth, Constants.optionsData.VideoHeight);
            menuButtons[RESOLUTIONBUTTONINDEX].name = str;
            if (inputManager.PressEsc)
            {
                OnClickExit(null, null);
            }
            for (int i = 0; i < menuButtons.Length; i++)
            {

                menuButtons[i].UpdateInput(elapsedTime, inputManager);
            }
        }
        public override void Draw(float elapsedTime)
        {
            Color fade = Helpers.Lerp(new Color(0, 0, 0, 0),
             new Color(0, 0, 0, 192), this.Transition);
            base.ScreenManager.drawmanager.DrawFade(fade);

            Vector2 offset = new Vector2(0, 0); 
            // Slides the panel in from the right. The start value is the distance from the panel's
            // left edge to the screen's right edge, e.g. 1280 - (640 - 250) = 890 with a
            // 1280-pixel width and centre X 640. It goes to PopLerp with -30 and 0, and only the X
            // axis moves.
            offset.X += Helpers.PopLerp(Constants.optionsData.VideoWidth - (Helpers.GetScreenCenter().X - WINDOWWIDTH / 2),
                -(int)30, 0, this.Transition);

            base.ScreenManager.drawmanager.DrawPaper(Helpers.GetScreenCenter().X - WINDOWWIDTH / 2 + offset.X, Helpers.GetScreenCenter().Y - WINDOWHEIGHT / 2, WINDOWWIDTH, WINDOWHEIGHT, Constants.PAPERCOLOR);

          
            for (int i = 0; i < menuButtons.Length; i++)
            {
                menuButtons[i].Draw( offset,1);
            }
            // Tooltips are drawn only while this screen is on top, so they do not show through the
            // resolution or player setup screens.
            if (Assets.screenManager.IsTopScreen(this) == true)
            {
                for (int i = 0; i < menuButtons.Length; i++)
                {
                    menuButtons[i].DrawTooltip();
                }
            }
            
            // Title drawn last so it lies above the buttons, 30 pixels below the panel top.
            base.ScreenManager.drawmanager.DrawString(Assets.Fonts.din036, "OPTIONS",
   new Vector2(Helpers.GetScreenCenter().X, Helpers.GetScreenCenter().Y - WINDOWHEIGHT / 2 + 30) + offset, new SFML.Graphics.Color(0, 0, 0, 72), 0f, TextAlign.CenterCenter, 1.2f);
        }
    }
}
