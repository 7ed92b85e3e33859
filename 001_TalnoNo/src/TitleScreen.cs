/*
 * Builds and runs the title menu: clickable buttons laid out around the screen center, an animated
 * background, and handlers that open other screens or external sites. The constructor creates
 * every button and places it through PositionMenuItems. It then calls OnDoneFileManager and
 * OnDoneProfileManager so the Continue button and the profile label match the current profile.
 * Each frame, UpdateInput feeds input to the buttons and picks the mouse cursor, Update advances
 * the grain, the looping slider position and a random jitter for the title and buttons, and Draw
 * renders the layers back to front. The jitter arrays are indexed by menuButtons slot and are also
 * borrowed by the social buttons and the demo button.
 */
using System;
using SFML.Graphics;

namespace TalnoNo
{
    class TitleScreen : Screen
    {
        /// <summary>
        /// The same value also serves as a pixel offset in PositionMenuItems, so changing it moves
        /// those buttons too.
        /// </summary>
        const int creaseSize = 80; // How thick the paper folds are

        /// <summary>
        /// Must match profileButton's slot in the menuButtons array; OnDoneProfileManager renames
        /// that slot, and PositionMenuItems starts its right-hand column two slots after it.
        /// </summary>
        const int profileButtonIndex = 4;

        /// <summary>
        /// Loops from 0 up to 1 in Update and sets the scroll position of the four slider strips in
        /// Draw.
        /// </summary>
        private float grainTransition;

        private MenuButton[] menuButtons;

        private Vector2 titleOffset;
        private float titleAngle;

        private float shakeTimer;
        private int titleAlpha;

        /// <summary>
        /// One entry per menuButtons slot, re-rolled every 0.1 seconds in Update; DrawSocialButtons
        /// and the demo button read the entries at the index they are given.
        /// </summary>
        private Vector2[] buttonOffset;
        private Vector2[] buttonTextOffset;
        private float[] buttonAngleOffset;
        private ScreenGrain screenGrain;

        private MenuButton[] creditButtons;
        private MenuButton[] socialButtons;

        private SocialManager socialManager;
        private MenuButton paxButton;

        public TitleScreen()
            : base()
        {
            screenGrain = new ScreenGrain();
            titleOffset = new Vector2(0,0);
            transitionOnTime = 0.3f;
            transitionOffTime = 0.2f;

            // These three credit buttons get the same coordinates again in PositionMenuItems, so
            // both places must change together.
            MenuButton newsletterButton = new MenuButton(Constants.optionsData.VideoWidth / 2 + 162, Constants.optionsData.VideoHeight - 99, 120, 20, OnClickVolcanics);
            newsletterButton.SetTooltip("Now on iTunes! Click", "here to visit the site!");
            MenuButton moreGamesButton = new MenuButton(Constants.optionsData.VideoWidth / 2 + 320, Constants.optionsData.VideoHeight - 99, 140, 20, OnClickBenny);
            moreGamesButton.SetTooltip(Resources.BennySite, "Click here to visit the site!");
            MenuButton teltavelButton = new MenuButton(Constants.optionsData.VideoWidth / 2 - 266, Constants.optionsData.VideoHeight - 117, 123, 20, OnClickTeltavel);
            teltavelButton.SetTooltip("studio-site.example", "Click here to visit us!");
            creditButtons = new MenuButton[] { newsletterButton, moreGamesButton, teltavelButton };

            paxButton = new MenuButton(0, 0, 500, 48, OnClickPAX);
            // GetLoadingText supplies the middle of the label, e.g. "Play Demo Mode Demo" when the
            // content file is missing or empty.
            paxButton.name = "Play " + GetLoadingText() + " Demo";
            paxButton.playClickSound = true;
            // The demo button is not part of menuButtons, so it gets its own input and draw calls;
            // when it is inactive, DrawButtons skips it.
            if (!Constants.optionsData.IsPaxDemo)
            {
                paxButton.active = false;
            }

            MenuButton continueButton = new MenuButton(0, 0, 300, 48, OnClickLoadGame);
            continueButton.name = "Continue campaign";
            MenuButton newGameButton = new MenuButton(0, 0, 300, 48, OnClickNewGame);
            newGameButton.name = "New campaign";
            MenuButton modsButton = new MenuButton(0, 0, 300, 48, OnClickMods);
            modsButton.name = "Mods";
            MenuButton extrasButton = new MenuButton(0, 0, 300, 48, OnClickExtras);
            extrasButton.name = "Extras";
            MenuButton profileButton = new MenuButton(0, 0, 460, 48, OnClickProfile);

            MenuButton buyGameButton = new MenuButton(0, 0, 420, 48, OnBuyGame);
            buyGameButton.name = "Unlock Full Game";
            // The unlock button stays in the array outside demo builds but is skipped when
            // drawing.
            if (!Helpers.isDemo)
            {
                buyGameButton.active = false;
            }
            MenuButton loadGameButton = new MenuButton(0, 0, 170, 32, OnClickFileManager);
            loadGameButton.name = "File manager";
            MenuButton optionsButton = new MenuButton(0, 0, 170, 32, OnClickOptions);
            optionsButton.name = "Options";
            MenuButton bugReportButton = new MenuButton(0, 0, 170, 32, OnClickBugReport);
            bugReportButton.name = "Report-a-bug";
            MenuButton creditsButton = new MenuButton(0, 0, 170, 32, OnClickCredits);
            creditsButton.name = "Credits";
            MenuButton exitButton = new MenuButton(0, 0, 170, 32, OnClickQuit);
            exitButton.name = "Quit";

            MenuButton newsletterSocialButton = new MenuButton(0, 0, 220, 32, OnClickNewsletter);
            newsletterSocialButton.name = "Join us";
            newsletterSocialButton.playClickSound = true;
            MenuButton moregamesButton = new MenuButton(0, 0, 220, 32, OnClickMoregames);
            moregamesButton.name = "More games";
            moregamesButton.playClickSound = true;
            socialButtons = new MenuButton[] { newsletterSocialButton, moregamesButton };
            // Other code relies on this order by index: slot 0 (continue) is toggled by
            // OnDoneFileManager, slot 4 must equal profileButtonIndex, and PositionMenuItems
            // places slots 0–5 one by one and stacks slots 6 onward (options, file manager, bug
            // report, credits, quit) in a column.
            menuButtons = new MenuButton[] { continueButton, newGameButton, modsButton, extrasButton, profileButton, buyGameButton, optionsButton, loadGameButton, bugReportButton, creditsButton, exitButton };


            for (int i = 0; i < menuButtons.Length; i++)
            {
                menuButtons[i].playClickSound = true;
            }
            // Must exist before PositionMenuItems runs, because that method also calls
            // socialManager.PositionItems.
            socialManager = new SocialManager();
            
            PositionMenuItems();

            // Sized from menuButtons so every slot has a jitter entry; all entries stay zero until
            // the first shake in Update.
            buttonOffset = new Vector2[menuButtons.Length];
            buttonTextOffset = new Vector2[menuButtons.Length];
            buttonAngleOffset = new float[menuButtons.Length];

            for (int i = 0; i < buttonOffset.Length; i++)
            {
                buttonOffset[i] = new Vector2(0, 0);
                buttonTextOffset[i] = new Vector2(0, 0);
            }

            // The completion handlers are called with nulls as a first refresh;
            // OnDoneProfileManager also calls OnDoneFileManager itself.
            OnDoneFileManager(null, null);
            OnDoneProfileManager(null, null);
        }

        string GetLoadingText()
        {
            // Reads optional text from the content folder to name the demo; a missing file and
            // empty contents both fall back to "Demo Mode".
            string path = Helpers.ContentPath("content", "demoload.txt");

            if (!System.IO.File.Exists(path))
            {
                return "Demo Mode";
            }

            string contents = Helpers.io.GetFileContents(path);

            return string.IsNullOrEmpty(contents) ? "Demo Mode" : contents;
        }

        void OnClickPAX(object sender, EventArgs e)
        {
            ScreenManager.KillAllScreens();
            Assets.screenManager.AddScreen(new PAXLoading());
        }

        /// <summary>
        /// Tries to open the site in a browser; if the call reports failure, a popup shows the
        /// address instead. The next two handlers follow the same pattern.
        /// </summary>
        void OnClickTeltavel(object sender, EventArgs e)
        {
            if (!Helpers.OpenBrowser(Resources.TeltavelSite))
            {
                Assets.screenManager.AddScreen(new Popup(Resources.TeltavelSite, "Visit us at " + Resources.TeltavelSite));
            }
        }
        void OnClickBenny(object sender, EventArgs e)
        {
            if (!Helpers.OpenBrowser(Resources.BennySite))
            {
                Assets.screenManager.AddScreen(new Popup(Resources.BennySite, "Visit us at " + Resources.BennySite));
            }
        }
        void OnClickVolcanics(object sender, EventArgs e)
        {
            if (!Helpers.OpenBrowser(Resources.VolcanicsSite))
            {
                Assets.screenManager.AddScreen(new Popup(Resources.VolcanicsSite, "Visit us at " + Resources.VolcanicsSite));
            }
        }

        void OnDoneFileManager(object sender, EventArgs e)
        {
            string[] campaigns = StorageManager.GetCampaignArray(Constants.profileData.name);

            // Continue is enabled only when the current profile has at least one stored campaign;
            // a null array counts as none.
            if (campaigns == null || campaigns.Length <= 0)
            {
                menuButtons[0].active = false;
            }
            else
            {
                menuButtons[0].active = true;
            }
        }

        void OnDoneProfileManager(object sender, EventArgs e)
        {
            // Runs when the profile manager closes, so the label and the Continue state follow a
            // profile switch.
            menuButtons[profileButtonIndex].name = string.Format("Profile: {0}", Constants.profileData.name);

            OnDoneFileManager(null, null);
        }

        public override void PositionMenuItems()
        {
            Point buttonPos;
            Vector2 screenCenter = Helpers.GetScreenCenter();

            // The main column's anchor sits 64 pixels below the screen center. Relative to it,
            // unlock is at -130, continue -70, new campaign -10, mods +80 and extras +140, while
            // the profile button is pinned near the top right.
            buttonPos = new Point((int)screenCenter.X, (int)Helpers.GetScreenCenter().Y + 64);
            menuButtons[0].SetPosition(buttonPos.X, buttonPos.Y - 70);
            menuButtons[1].SetPosition(buttonPos.X, buttonPos.Y - 10);
            menuButtons[2].SetPosition(buttonPos.X, buttonPos.Y + creaseSize);
            menuButtons[3].SetPosition(buttonPos.X, buttonPos.Y + 140);
            menuButtons[4].SetPosition(Constants.optionsData.VideoWidth - 250, 50);
            menuButtons[5].SetPosition(buttonPos.X, buttonPos.Y - 130);

            // Right-hand column: with a screen center Y of 360 the anchor is 424, so after
            // subtracting creaseSize the five buttons land at Y 344, 384, 424, 464 and 504, 130
            // pixels in from the right edge.
            buttonPos.X = Constants.optionsData.VideoWidth - 130;
            buttonPos.Y = buttonPos.Y - creaseSize;

            for (int i = profileButtonIndex + 2; i < menuButtons.Length; i++)
            {
                menuButtons[i].SetPosition(buttonPos.X, buttonPos.Y);
                buttonPos.Y += 40;
            }

            for (int i = 0; i < socialButtons.Length; i++)
            {
                // Social buttons stack 40 pixels apart at X 180, starting 100 pixels below the
                // center.
                socialButtons[i].SetPosition(180, (int)Helpers.GetScreenCenter().Y + 100 + i * 40);
            }

            socialManager.PositionItems();

            creditButtons[0].SetPosition(Constants.optionsData.VideoWidth / 2 + 162, Constants.optionsData.VideoHeight - 99);
            creditButtons[1].SetPosition(Constants.optionsData.VideoWidth / 2 + 320, Constants.optionsData.VideoHeight - 99);
            creditButtons[2].SetPosition(Constants.optionsData.VideoWidth / 2 - 266, Constants.optionsData.VideoHeight - 117);
            paxButton.SetPosition((int)Helpers.GetScreenCenter().X, (int)Helpers.GetScreenCenter().Y - 268);
        }

        void OnClickMods(object sender, EventArgs e)
        {
            // In demo builds this screen is locked: a chime plays and a yes/no popup offers the
            // unlock, answered by OnNoBuy or OnBuyGame. Extras uses the same pattern.
            if (Helpers.isDemo)
            {
                Assets.screenManager.audiomanager.PlaySound("chime");
                YesNoPopup popup = new YesNoPopup("LOCKED IN DEMO", "Unlock the full game to access mods.\n\nDo you want to unlock the full game?", OnNoBuy, OnBuyGame);
                Assets.screenManager.AddScreen(popup);
            }
            else
            {
                Assets.screenManager.AddScreen(new ModManager());
            }
        }

        void OnNoBuy(object sender, EventArgs e)
        {
            Assets.screenManager.audiomanager.PlaySound("aww");
        }

        void OnBuyGame(object sender, EventArgs e)
        {
            Helpers.OnBuyGame();
        }

        void OnClickExtras(object sender, EventArgs e)
        {
            if (Helpers.isDemo)
            {
                Assets.screenManager.audiomanager.PlaySound("chime");
                YesNoPopup popup = new YesNoPopup("LOCKED IN DEMO", "Unlock the full game to access Extras.\n\nDo you want to unlock the full game?", OnNoBuy, OnBuyGame);
                Assets.screenManager.AddScreen(popup);
            }
            else
            {
                Assets.screenManager.AddScreen(new ExtrasScreen());
            }
        }

        void OnClickCredits(object sender, EventArgs e)
        {
            Assets.screenManager.AddScreen(new Credits());
        }

        void OnClickProfile(object sender, EventArgs e)
        {
            Assets.screenManager.AddScreen(new ProfileManager(OnDoneProfileManager));
        }

        void OnClickFileManager(object sender, EventArgs e)
        {
            Assets.screenManager.AddScreen(new FileManager(OnDoneFileManager));
        }

        void OnClickNewGame(object sender, EventArgs e)
        {
            Assets.screenManager.AddScreen(new CampaignSelector());
        }

        void OnClickLoadGame(object sender, EventArgs e)
        {
            // Finds the profile's most recent campaign and test-loads it first. Only a load that
            // returns data passes the name on to ContinueCampaign; otherwise an error sound and a
            // popup appear.
            string campaignName = StorageManager.LoadLatestCampaignData(Constants.profileData.name);

            CampaignData testData = StorageManager.LoadCampaignData(campaignName);

            if (testData == null)
            {
                Assets.screenManager.audiomanager.PlaySound("clickerror");
                Assets.screenManager.AddScreen(new Popup("NO GAMES FOUND", "Couldn't find any valid save games. Start a new campaign!"));
                return;
            }

            StorageManager.ContinueCampaign(campaignName);
        }

        void OnClickOptions(object sender, EventArgs e)
        {
            Assets.screenManager.AddScreen(new OptionsMenu());
        }

        void OnClickNewsletter(object sender, EventArgs e)
        {
            Assets.screenManager.AddScreen(new NewsletterScreen());
        }

        void OnClickMoregames(object sender, EventArgs e)
        {
            Assets.screenManager.AddScreen(new MoreGamesScreen());
        }

        void OnClickBugReport(object sender, EventArgs e)
        {
            Assets.screenManager.AddScreen(new ReportaBug());
        }

        void OnClickQuit(object sender, EventArgs e)
        {
            // Demo builds show a closing splash instead of quitting; full builds call the screen
            // manager's close handler directly.
            if (Helpers.isDemo)
            {
                Assets.screenManager.AddScreen(new DemoSplash(false));
            }
            else
            {
                Assets.screenManager.OnClosed(null, null);
            }
        }

        public override void Initialize()
        {
            ScreenManager.audiomanager.PlayMusic(MusicTypes.titlepage);
        }

        public override void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            for (int i = 0; i < socialButtons.Length; i++)
            {
                socialButtons[i].UpdateInput(elapsedTime, inputManager);
            }
            for (int i = 0; i < menuButtons.Length; i++)
            {
                menuButtons[i].UpdateInput(elapsedTime, inputManager);
            }

            paxButton.UpdateInput(elapsedTime, inputManager);

            // The cursor is set every frame: a finger while any credit button is hovered,
            // otherwise the normal arrow.
            bool hoverMouse = false;
            for (int i = 0; i < creditButtons.Length; i++)
            {
                creditButtons[i].UpdateInput(elapsedTime, inputManager);
                if (creditButtons[i].IsHovering)
                {
                    hoverMouse = true;
                }
            }
            if (hoverMouse)
            {
                Assets.screenManager.ChangeCursor(ScreenManager.MouseCursor.finger, 0);
            }
            else
            {
                Assets.screenManager.ChangeCursor(ScreenManager.MouseCursor.normal, 0);
            }

            socialManager.UpdateInput(elapsedTime, inputManager);
        }

        public override void Update(float elapsedTime)
        {
            base.Update(elapsedTime);

            screenGrain.Update(elapsedTime);

            // Transition moves the value toward 1 at rate 0.5; once it reaches 1 it snaps back to
            // 0, so the sliders loop instead of stopping.
            grainTransition = Helpers.Transition(elapsedTime, grainTransition, 0.5f);
            if (grainTransition >= 1.0f)
            {
                grainTransition = 0;
            }

            shakeTimer -= elapsedTime;
            // Every 0.1 seconds this re-rolls the title jitter (X within ±4, Y within ±8, angle
            // within ±0.02, ghost alpha 64–128) and each button's ±1 pixel box and text offsets
            // and ±0.01 angle.
            if (shakeTimer <= 0)
            {
                shakeTimer = 0.1f;
                titleOffset = new Vector2(0, 0);
                titleOffset.X = Helpers.RandFloat(-4, 4);
                titleOffset.Y = Helpers.RandFloat(-8, 8);
                titleAngle = Helpers.RandFloat(-0.02f, 0.02f);
                titleAlpha = Helpers.RandInt(64, 128);
                for (int i = 0; i < buttonOffset.Length; i++)
                {
                    buttonAngleOffset[i] = Helpers.RandFloat(-0.01f, 0.01f);
                    buttonOffset[i] = new Vector2(Helpers.RandFloat(-1, 1), Helpers.RandFloat(-1, 1));
                    buttonTextOffset[i] = new Vector2(Helpers.RandFloat(-1, 1), Helpers.RandFloat(-1, 1));
                }
            }
        }

        public override void Draw(float elapsedTime)
        {
            if (Transition < 1.0f)
            {
                // Blends from white toward transparent as Transition rises to 1; at 0.5 the
                // overlay is about half opaque.
                Color fadeColor = Helpers.Lerp(Color.White, new Color(255, 255, 255, 0), Transition);
                ScreenManager.drawmanager.DrawFade(fadeColor);
            }

            // Background fill; the three-argument SFML color has full alpha.
            ScreenManager.drawmanager.DrawFade(new Color(170, creaseSize, 0));

            Vector2 screenCenter = Helpers.GetScreenCenter();
            Vector2 titlePos = new Vector2(screenCenter.X, screenCenter.Y);

            // Demo builds lift the title by 180 instead of 120 to leave room for the pulsing
            // "Demo" label drawn 50 pixels below it.
            if (Helpers.isDemo)
            {
                titlePos.Y = titlePos.Y - 180;
            }
            else
            {
                titlePos.Y = titlePos.Y - 120;
            }

            const int barHeight = 150;

            // A black band 150 pixels tall that spans the screen width and is centered vertically
            // on the title.
            ScreenManager.drawmanager.Draw(Sprites.blank, new Vector2(0,titlePos.Y-barHeight / 2),
                                           Color.Black, 0, new Vector2(0, 0),
                                           new Vector2(Constants.optionsData.VideoWidth, barHeight));

            if (Constants.loadedModName != null)
            {
                // The loaded mod's name uses the jitter of menu slot 0 and has a half-transparent
                // black copy offset by 2 pixels as a drop shadow.
                Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid063, Constants.loadedModName, new Vector2(titlePos.X, titlePos.Y - 115) + buttonOffset[0] + new Vector2(2, 2), new Color(0,0,0,128), buttonAngleOffset[0], TextAlign.CenterCenter, 1.8f);
                Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid063, Constants.loadedModName, new Vector2(titlePos.X, titlePos.Y - 115) + buttonOffset[0], Constants.UICOLOR, buttonAngleOffset[0], TextAlign.CenterCenter, 1.8f);
                Assets.screenManager.drawmanager.DrawString(Assets.Fonts.din018, "LOADED MOD:", new Vector2(titlePos.X, titlePos.Y - 140) + buttonOffset[0], new Color(250,160,creaseSize), buttonAngleOffset[0], TextAlign.CenterCenter, 0.6f);
            }

            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.din018, "TELTAVEL GAMES PRESENTS", titlePos + new Vector2(titleOffset.X / 2, -65 + titleOffset.Y / 4),
                                                                new Color(255, 255, 128, 255), titleAngle, TextAlign.CenterCenter, 0.65f);
            // The title is drawn twice, first a translucent copy shifted by the random jitter and
            // then a steady opaque copy on top, so a shaking ghost shows around it.
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid099, "ATOM ZOMBIE SMASHER", titlePos + new Vector2(0,-20) + titleOffset,
                                                                new Color(255, 255, 255, (byte)titleAlpha), titleAngle, TextAlign.CenterCenter, 4.0f);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid099, "ATOM ZOMBIE SMASHER", titlePos + new Vector2(0, -20),
                                                                Color.White, 0, TextAlign.CenterCenter, 4.0f);
            
            if (Helpers.isDemo)
            {
                ScreenManager.drawmanager.DrawStringOutline(Assets.Fonts.accid063, "Demo", titlePos + new Vector2(0, 50),
                                    Constants.UICOLOR, Color.Black, Helpers.Pulse(0.1f, 2), TextAlign.CenterCenter, 1.8f);
            }

            // Lines start 120 pixels above the bottom edge; the empty string still takes a row and
            // leaves a gap.
            DrawBottomText(new string[] {"TELTAVEL GAMES presents ATOM ZOMBIE SMASHER a HIGH FIDELITY TACTICAL SIMULATION",
            "PROGRAMME featuring SUPER VIDEO GRAPHIC ARRAYS and music by THE VOLCANICS and RICO MARLOWE", 
            "", "OFFICIAL TRAINING SOFTWARE of NUEVOS AIRES ORBITAL COMMAND  Contract provided by NUEVO AIRES DEPARTMENT", 
            "OF RETRIBUTION   Made with SFML LIBRARIES and MONO LIBRARIES   Copyright 2011 Teltavel Games"}, new Vector2(screenCenter.X, Constants.optionsData.VideoHeight - 120));

            string VersionTextLocalized = string.Format("v{0}", Resources.version);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, VersionTextLocalized, new Vector2(50, Constants.optionsData.VideoHeight - 39), new Color(255, 255, 255, 192), 0, TextAlign.leftBottom, 0.6f);

            // ***** Start of title screen sliders
            int newHeight = Constants.optionsData.VideoHeight;

            // Each screen edge has two strips exactly one screen height apart. On the left, as
            // grainTransition goes from 0 to 1, the first strip moves from y = H to 0 and the
            // second from 2H to H. At the wrap the first strip takes the second's old place, so
            // the motion looks continuous.
            ScreenManager.drawmanager.Draw(Sprites.paper.line1, new Vector2(0, Helpers.Lerp(newHeight, 0, grainTransition)),
                                          Color.Black, 1.570f, new Vector2(0, 0), new Vector2(Constants.optionsData.VideoHeight, creaseSize));
            ScreenManager.drawmanager.Draw(Sprites.paper.line1, new Vector2(0, Helpers.Lerp(newHeight * 2, newHeight, grainTransition)),
                                          Color.Black, 1.570f, new Vector2(0, 0), new Vector2(Constants.optionsData.VideoHeight, creaseSize));

            // The right-edge pair uses the opposite rotation and runs from 0 to -H and from H to
            // 0, with the same one-height spacing.
            ScreenManager.drawmanager.Draw(Sprites.paper.line1, new Vector2(Constants.optionsData.VideoWidth, Helpers.Lerp(0, -newHeight, grainTransition)),
                                          Color.Black, -1.570f, new Vector2(0, 0), new Vector2(Constants.optionsData.VideoHeight, creaseSize));
            ScreenManager.drawmanager.Draw(Sprites.paper.line1, new Vector2(Constants.optionsData.VideoWidth, Helpers.Lerp(newHeight, 0, grainTransition)),
                                          Color.Black, -1.570f, new Vector2(0, 0), new Vector2(Constants.optionsData.VideoHeight, creaseSize));
            //***** End of title screen sliders

            Color fadeVigColor = Helpers.Lerp(new Color(0, 0, 0, 192), new Color(0, 0, 0, 64), 0.5f + Helpers.Pulse(0.49f, 8));
            // Vignette alpha swings between 192 and 64 around the midpoint; with an amplitude of
            // 0.49 the blend factor stays inside 0–1 as long as Pulse stays within its amplitude.
            ScreenManager.drawmanager.Draw(Sprites.vignette, new Vector2(0, -16),
                                           fadeVigColor, 0, new Vector2(0, 0), new Vector2(Constants.optionsData.VideoWidth, Constants.optionsData.VideoHeight + 32));

            // Grain is drawn over the background and vignette but under the buttons, so button
            // text is not speckled.
            screenGrain.Draw();

            for (int i = 0; i < menuButtons.Length; i++)
            {
                DrawButtons(i);
            }

            // The demo button borrows menu slot 0's jitter entries because it has no slot of its
            // own.
            DrawButtons(0, paxButton);

            for (int i = 0; i < socialButtons.Length; i++)
            {
                DrawSocialButtons(i);
            }

            socialManager.Draw(elapsedTime);
            // This second fade covers everything drawn so far except the credit-button highlights
            // and tooltips that follow.
            if (Transition < 1.0f)
            {
                Color fadeColor = Helpers.Lerp(Color.White, new Color(255, 255, 255, 0), Transition);
                Assets.screenManager.drawmanager.DrawFade(fadeColor);
            }

            for (int i = 0; i < creditButtons.Length; i++)
            {
                if (creditButtons[i].IsHovering)
                {
                    int h = creditButtons[i].Height;
                    int w = creditButtons[i].Width;
                    float alpha = 80 + Helpers.Pulse(48, 12);
                    // The rectangle corner is the button position minus half its size, so
                    // positions act as centers; the alpha pulses around 80 by up to 48.
                    Assets.screenManager.drawmanager.Draw(Sprites.blank, new Vector2(creditButtons[i].PositionX - w / 2, creditButtons[i].PositionY - h / 2), 
                                                                       new Color(255,190,0,(byte)alpha),0, new Vector2(0,0), new Vector2(w,h));
                }
                creditButtons[i].DrawTooltip();
            }
        }

        void DrawSocialButtons(int index)
        {
            // Inactive social buttons get no highlight and no label.
            if (!socialButtons[index].active)
            {
                return;
            }

            float fontScale = 1.0f;
            // Hovering grows the text from 1.0 to 1.2, turns it from orange to white, and turns
            // the border from faint black to orange.
            fontScale += (socialButtons[index].IsHovering) ? 0.2f : 0;
            Color buttonColor = (!socialButtons[index].IsHovering) ? new Color(255, 192, 0) : Color.White;

            Color buttonBorderColorInner = new Color(0, 0, 0, 64);
            buttonBorderColorInner = (!socialButtons[index].IsHovering) ? buttonBorderColorInner : new Color(255, 120, 0);
            // Rectangle highlight
            Assets.screenManager.drawmanager.Draw(Sprites.blank, new Vector2(socialButtons[index].PositionX - socialButtons[index].Width / 2,
                                                                                              socialButtons[index].PositionY - socialButtons[index].Height / 2) + buttonOffset[index],
                                                                                buttonBorderColorInner, buttonAngleOffset[index], new Vector2(0, 0),
                                                                                new Vector2(socialButtons[index].Width, socialButtons[index].Height));
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid036, socialButtons[index].name, new Vector2(socialButtons[index].PositionX, socialButtons[index].PositionY - 6) + buttonTextOffset[index],
                                                                buttonColor, 0, TextAlign.CenterCenter, fontScale);
        }
        void DrawButtons(int index)
        {
            DrawButtons(index, menuButtons[index]);
        }

        void DrawButtons(int index, MenuButton button)
        {
            if (!button.active)
            {
                return;
            }

            // A width below 256 selects the small-button look: scale 0.9 with translucent text and
            // border. Wider buttons use 1.3 with an opaque black border. Hovering adds 0.3, so a
            // hovered 170-wide button draws at 1.2 and a hovered 300-wide one at 1.6.
            float fontScale = (button.Width < 256) ? 0.9f : 1.3f;
            fontScale += (button.IsHovering) ? 0.3f : 0;

            Color buttonColor = (button.Width < 256) ? new Color(255, 255, 255, 160) : Color.White;
            buttonColor = (!button.IsHovering) ? buttonColor : Color.White;

            Color buttonBorderColorInner = (button.Width < 256) ? new Color(0, 0, 0, 64) : Color.Black;
            buttonBorderColorInner = (!button.IsHovering) ? buttonBorderColorInner : new Color(255, 120, 0);
            // Rectangle highlight
            Assets.screenManager.drawmanager.Draw(Sprites.blank, new Vector2(button.PositionX - button.Width / 2,
                                                                                              button.PositionY - button.Height / 2) + buttonOffset[index],
                                                                                buttonBorderColorInner, buttonAngleOffset[index], new Vector2(0, 0),
                                                                                new Vector2(button.Width, button.Height));
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid036, button.name, new Vector2(button.PositionX, button.PositionY - 6) + buttonTextOffset[index],
                                                                buttonColor, 0, TextAlign.CenterCenter, fontScale);
        }

        void DrawBottomText(string[] lines, Vector2 startPos)
        {
            for (int i = 0; i < lines.Length; i++)
            {
                Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, lines[i], startPos, new Color(255, 255, 255, 192), 0, TextAlign.CenterCenter, 0.6f);
                // Each line moves down 18 pixels from the one before, so four lines cover 72
                // pixels.
                startPos.Y += 18;
            }
        }
    }
}
