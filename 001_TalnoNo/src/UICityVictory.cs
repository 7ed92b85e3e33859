/*
 * Shows the end-of-mission report for a city map and sends the player on to the next step.
 * Activate records the rescue counts and outcome and picks a medal and title text. It also picks
 * one of two button layouts, CONTINUE/RESTART after a win or TRY AGAIN/CONCEDE after a loss, then
 * builds the mercenary buttons and StatLine rows. Update fades the screen in or out, UpdateInput
 * holds the bottom buttons back behind a delay and lets a held left button hide the report, and
 * Draw renders the dimmed backdrop, title, sliding merc column and stats panel. Continuing commits
 * mercenary mission counts once, sends the player to upgrades while points remain, then plays the
 * VictoryTrack and returns to the geoscape. StatLine holds one panel row and passes its position,
 * value and colour to a draw callback on this screen through GenericArgs.
 */
using System;
using System.Collections.Generic;
using SFML.Graphics;
using SFML.Window;


namespace TalnoNo
{

    /// <summary>
    /// Most fields are filled in by Activate and afterwards only read by the per-frame input and
    /// draw methods.
    /// </summary>
    class CityVictoryScreen
    {
        /// <summary>
        /// dormant takes no input and fades out; active fades in and takes input; hidden still
        /// takes input but fades out while the left mouse button stays held.
        /// </summary>
        enum CityVictoryState : int
        {
            dormant = 0,
            active = 1,
            hidden = 2,
        }

        /// <summary>
        /// Seconds taken by the level, copied from CityScape.LevelTimer; it decides the assault
        /// medal and fills the Mission time row.
        /// </summary>
        float levelCompletionTime;
        const int PANELWIDTH = 360;

        /// <summary>
        /// Size of each merc button; GenerateMercButtons places successive buttons 104 px apart,
        /// which equals MERCBUTTONHEIGHT plus MERCBUTTONGAP.
        /// </summary>
        const int MERCBUTTONWIDTH = 448;
        const int MERCBUTTONHEIGHT = 96;
        const int MERCBUTTONGAP = 8;

        int peopleRescued = 0;
        int scientistsRescued = 0;

        Color maintextColor;
        string mainText;
        string subText;
        /// <summary>
        /// Minimum civilian rescues for the mission; the rescue medal cut-offs are offsets added on
        /// top of it.
        /// </summary>
        int rescueThreshold;

        /// <summary>
        /// Fade durations passed to Helpers.GetDelta when moving transition toward 1 or toward 0.
        /// </summary>
        const float FADEINTIME = 0.3f;
        const float FADEOUTTIME = 0.2f;

        /// <summary>
        /// Fade progress, bounded by Helpers.Clamp; it scales every drawn colour and drives the
        /// slide-in offsets of title, mercs, buttons and panel.
        /// </summary>
        float transition = 0.0f;
        /// <summary>
        /// Duration handed to Helpers.Transition to advance continueButtonDelay toward 1.
        /// </summary>
        const float CONTINUEDELAY = 2.20f;

        /// <summary>
        /// Seconds the left button has been held without release; past 0.25 s the report switches
        /// to hidden.
        /// </summary>
        float mouseLeftHoldTimer = 0;

        CityVictoryState cityVictoryState = CityVictoryState.dormant;
        CityScape.VictoryState victorystate;


        CityScape cityScape;
        MenuButton[] menuButtons;
        MercButton[] mercButtons;
        Player ownerPlayer;

        /// <summary>
        /// Set once mercenary mission counts are committed, so later CONTINUE or merc clicks do not
        /// commit again.
        /// </summary>
        bool hasClickedUpgrade = false;
        public bool HasClickedUpgrade { get { return hasClickedUpgrade; } }

        Medal medalAwarded;

        /// <summary>
        /// Progress toward enabling the bottom buttons and tips; they take input and draw only once
        /// it reaches 1. CreateRestartButton sets it straight to 1.
        /// </summary>
        float continueButtonDelay;
        StatLine[] statLines;

        TipSystem tipSystem;
        /// <summary>
        /// The tip system is created once here and repositioned by whichever Activate branch runs.
        /// </summary>
        public CityVictoryScreen(Player player)
        {
            ownerPlayer = player;
            tipSystem = new TipSystem();
        }

        /// <summary>
        /// Only the active state fades in; dormant and hidden both fade out, and Clamp bounds the
        /// result so it stops at the ends.
        /// </summary>
        public void Update(float elapsedTime)
        {
            if (cityVictoryState == CityVictoryState.active)
            {
                transition = Helpers.Clamp(transition + Helpers.GetDelta(elapsedTime, FADEINTIME));
            }
            else
            {
                transition = Helpers.Clamp(transition - Helpers.GetDelta(elapsedTime, FADEOUTTIME));
            }
        }

        /// <summary>
        /// Asks each merc button whether it flags an upgrade; false with no buttons, which is the
        /// case after a loss because the array is then empty.
        /// </summary>
        bool isUpgradeAvailable()
        {
            if (mercButtons == null || mercButtons.Length <= 0)
            {
                return false;
            }
            for (int i = 0; i < mercButtons.Length; i++)
            {
                if (mercButtons[i].IsUpgradeAvailable == true)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the controlmodes index, not the button index, of the first listed mercenary with
        /// unspent upgrade points, or -1 when there are none. Mercenaries without a button are
        /// never checked.
        /// </summary>
        int UpgradeIndexAvailable()
        {
            if (mercButtons == null || mercButtons.Length <= 0)
            {
                return -1;
            }
            for (int i = 0; i < mercButtons.Length; i++)
            {
                int index = mercButtons[i].AssociatedControlIndex;
                if (ownerPlayer.controlmodes[index].AvailableUpgradePoints > 0)
                {
                    return index;
                }
            }
            return -1;
        }

 
        /// <summary>
        /// Does nothing while dormant. Merc buttons take input at once; the tips and the bottom
        /// buttons wait until continueButtonDelay reaches 1.
        /// </summary>
        public void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            if (cityVictoryState == CityVictoryState.dormant)
            {
                return;
            }

            // Update the main buttons.

            if (continueButtonDelay >= 1.0f)
            {
                // This check uses the delay value left by the previous frame, so on the frame the
                // delay crosses 1 the buttons react but the tips start one frame later.
                tipSystem.UpdateInput(elapsedTime, inputManager);
            }

            if (continueButtonDelay < 1.0f)
            {
                continueButtonDelay = Helpers.Transition(elapsedTime, continueButtonDelay, CONTINUEDELAY);
                // True only on the frame the delay crosses 1, so the trumpet sounds once, and only
                // when some mercenary has an upgrade.
                if (continueButtonDelay >= 1.0f && isUpgradeAvailable() == true)
                {
                    Assets.screenManager.audiomanager.PlaySound("trumpet");
                }
            }
            if (continueButtonDelay >= 1.0f)
            {
                for (int i = 0; i < menuButtons.Length; i++)
                {
                    menuButtons[i].UpdateInput(elapsedTime, inputManager);
                }
            }
            if (mercButtons != null)
            {
                for (int i = 0; i < mercButtons.Length; i++)
                {
                    mercButtons[i].UpdateInput(elapsedTime, inputManager);
                }
            }
        
            // Holding left for over 0.25 s turns active into hidden; releasing turns hidden back
            // into active. A dormant screen is never changed here because of the early return.
            if (inputManager.MouseLeftHeld == true)
            {
                    mouseLeftHoldTimer += elapsedTime;
                    if (mouseLeftHoldTimer > 0.25f && cityVictoryState == CityVictoryState.active)
                    {
                        cityVictoryState = CityVictoryState.hidden;
                }
            }
            else
            {
                // Show text;
                if (cityVictoryState == CityVictoryState.hidden)
                {
                    cityVictoryState = CityVictoryState.active;
                }
            }
            // Reset on release so each new hold starts timing from zero.
            if (!inputManager.MouseLeftHeld && mouseLeftHoldTimer > 0)
            {
                mouseLeftHoldTimer = 0;
            }

            // When the CONTINUE layout is shown, the right mouse button acts as CONTINUE without
            // waiting for continueButtonDelay.
            if (inputManager.PressRight == true
                && victorystate != CityScape.VictoryState.scorchedEarthFail
                && victorystate != CityScape.VictoryState.insufficientRescued)
            {
                // Click continue by pressing right
                OnClickContinue(null, null);
            }
        }

        /// <summary>
        /// Must run before the screen shows anything, since it sets cityScape, menuButtons,
        /// mercButtons and statLines that the input and draw methods read without null checks.
        /// </summary>
        public void Activate(int pplRescued, int sciRescued, CityScape.VictoryState victoryState, int threshold, CityScape city)
        {
                // Reset mouse cursor.
                for (int i = 0; i < Constants.MAXPLAYERS; i++)
                {
                    // Resets the cursor for every player slot up to Constants.MAXPLAYERS.
                    Assets.screenManager.ChangeCursor(ScreenManager.MouseCursor.normal, i);
                }

                levelCompletionTime = city.LevelTimer;
                rescueThreshold = threshold;
                // Stored before GenerateMercButtons and GenerateStatLines, which both read
                // cityScape.
                cityScape = city;
                victorystate = victoryState;

                peopleRescued = pplRescued;
                scientistsRescued = sciRescued;

                // Rescue medal: with a threshold of 20, gold needs at least 20 +
                // GOLDMEDALTHRESHOLD rescues, silver at least 20 + SILVERMEDALTHRESHOLD, and
                // anything below that, including a shortfall, gets bronze.
                if (peopleRescued >= rescueThreshold + Constants.GOLDMEDALTHRESHOLD)
                {
                    medalAwarded = Medal.Gold;
                }
                else if (peopleRescued >= rescueThreshold + Constants.SILVERMEDALTHRESHOLD)
                {
                    medalAwarded = Medal.Silver;
                }
                else
                {
                    medalAwarded = Medal.Bronze;
                }

                // Main text.
                if (victoryState == CityScape.VictoryState.vip)
                {
                    mainText = "EVACUATION SUCCESS";
                    if (peopleRescued <= 0)
                    {
                        subText = "Oh the humanity!";
                    }
                    else
                    {
                        subText = "Situation is pristine.";
                    }
                    // Success layout; this also positions the tips and creates menuButtons.
                    CreateContinueButton();
                }
                else if (victoryState == CityScape.VictoryState.allZombiesGone)
                {
                    mainText = "ALL ZED DESTROYED";
                    subText = "Now is the time to plunge into glory.";
                    Assets.screenManager.audiomanager.PlaySound("cheering");
                    CreateContinueButton();
                }
                else if (victoryState == CityScape.VictoryState.scorchedEarthFail)
                {
                    mainText = "ZED PREVAILS";
                    subText = "You need to destroy all Zed before nightfall.";
                    // Loss layout; the tip system is then moved again just below.
                    CreateRestartButton();
                    int screenwidth = Constants.optionsData.VideoWidth;
                    int screenheight = Constants.optionsData.VideoHeight;
                    tipSystem.Activate(screenwidth / 2 - 192, screenheight / 2 + 100, 385, 120, Cardinal.south);
                }
                else if (victorystate == CityScape.VictoryState.insufficientRescued)
                {
                    // Shortfall, e.g. threshold 20 with 18 rescued gives 2 and the plural text; 19
                    // rescued gives 1 and the singular "just 1 more civilian!" wording.
                    int insufficientpeople = threshold - pplRescued;
                    mainText = "ZED PREVAILS";
                    if (insufficientpeople > 1)
                    {
                        subText = string.Format("You needed to rescue {0} more civilians", insufficientpeople);
                    }
                    else
                    {
                        subText = string.Format("You needed to rescue just {0} more civilian!", insufficientpeople);
                    }
                    CreateRestartButton();
                }
                else
                {
                    // Reached by every state not handled above, such as scorchedEarthVictory; the
                    // medal is chosen again here from completion time and replaces the rescue
                    // medal.
                    mainText = "ASSAULT SUCCESSFUL";
                    subText = "Zed's dead.";
                    Assets.screenManager.audiomanager.PlaySound("cheering");


                    // Lower time is better: at or under ASSAULTGOLDTIME gives gold, at or under
                    // ASSAULTSILVERTIME silver, anything longer bronze.
                    if (levelCompletionTime <= Constants.ASSAULTGOLDTIME)
                    {
                        medalAwarded = Medal.Gold;
                    }
                    else if (levelCompletionTime <= Constants.ASSAULTSILVERTIME)
                    {
                        medalAwarded = Medal.Silver;
                    }
                    else
                    {
                        medalAwarded = Medal.Bronze;
                    }

                    CreateContinueButton();
                }


                // Color the main text with a flashy color depending on whether it was successful;
                if (victoryState == CityScape.VictoryState.vip || victoryState == CityScape.VictoryState.allZombiesGone || victorystate == CityScape.VictoryState.scorchedEarthVictory)
                {
                    // Success states get the UI colour and real merc buttons; the others get red
                    // text and an empty array, so every loop over mercButtons runs zero times.
                    maintextColor = Constants.UICOLOR;
                    mercButtons = GenerateMercButtons();
                }
                else
                {
                    maintextColor = new Color(240, 80, 80);
                    mercButtons = new MercButton[0];
                }

                

                // Built after the medal is final, since the medal row stores medalAwarded as its
                // value.
                GenerateStatLines();
                // Switching to active starts the fade-in in Update and lets UpdateInput run.
                cityVictoryState = CityVictoryState.active;
        }

        /// <summary>
        /// True for allZombiesGone and scorchedEarthVictory; for any other argument it is true only
        /// when the stored victorystate field is vip.
        /// </summary>
        bool MissionSuccessful(CityScape.VictoryState victoryState)
        {
            switch (victoryState)
            {
                case CityScape.VictoryState.allZombiesGone:
                    return true;
                case CityScape.VictoryState.scorchedEarthVictory:
                    return true;
                default:
                    if (victorystate == CityScape.VictoryState.vip)
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Lays out panel rows top-down from one start point, advancing ptr.Y by a fixed step per
        /// row, and stores them in statLines. Scorched-earth victories get a fixed reward layout
        /// and return early; every other outcome gets the rescue layout.
        /// </summary>
        void GenerateStatLines()
        {
            // Starts 195 px left of screen centre (half of PANELWIDTH plus 15) and 170 px above
            // it.
            Point ptr = new Point((int)Helpers.GetScreenCenter().X - (PANELWIDTH / 2) - 15, (int)Helpers.GetScreenCenter().Y - 370 + 200);
            List<StatLine> statLineList = new List<StatLine>();

            // Mission time stat.
            TimeSpan t = TimeSpan.FromSeconds(levelCompletionTime);
            // Turns the seconds into a DateTime so they format as minutes and two-digit seconds,
            // e.g. 125 s becomes "2:05".
            DateTime date = new DateTime(t.Ticks);
            var timeSeconds = date.ToString("m:ss");

            StatLine timeline = new StatLine(ptr.X, ptr.Y, "Mission time",
                new string[] { "Total time spent", "in planning and", "evacuation phases." },
                DrawGenericLine, timeSeconds, 0, new Color(224, 224, 224));
            statLineList.Add(timeline);


            if (victorystate == CityScape.VictoryState.scorchedEarthVictory)
            {
                // Scorched earth victory points.
                ptr.Y += 100;
                // These values are constants rather than results of the run.
                StatLine victorypointsline = new StatLine(ptr.X, ptr.Y, "Victory points",
                    new string[] { "Victory points","rewarded."},
                    DrawCivRescueLine, string.Empty, Constants.GAME_ASSAULT_VP_REWARD, Constants.UICOLOR);
                statLineList.Add(victorypointsline);

                // Scientists rescued.
                ptr.Y += 50;
                StatLine sciRescueLine = new StatLine(ptr.X, ptr.Y, "Scientists",
                    new string[] { "You scrounged up", string.Format("{0} able scientists.", Constants.GAME_ASSAULTSCIENTISTREWARD) },
                    DrawSciRescueLine, string.Empty, Constants.GAME_ASSAULTSCIENTISTREWARD, Helpers.Lerp(Constants.RESEARCHCOLOR, Color.White, 0.2f));
                statLineList.Add(sciRescueLine);

                // Roulette medal
                ptr.Y += 95;
                // The tooltip lists the time cut-offs; the value carries the medal as an int that
                // DrawMedalLine casts back to Medal.
                StatLine medalRouletteLine = new StatLine(ptr.X, ptr.Y, "Medal rating",
                    new string[] { string.Format("Gold: Less than {0} sec", Constants.ASSAULTGOLDTIME), string.Format("Silver: Less than {0} sec", Constants.ASSAULTSILVERTIME), string.Format("Bronze: More than {0} sec", Constants.ASSAULTSILVERTIME) },
                    DrawMedalLine, string.Empty, (int)medalAwarded, Color.White);
                statLineList.Add(medalRouletteLine);

                statLines = statLineList.ToArray();
                return;
            }
            else
            {
                
                // Rescue goal
                ptr.Y += 50;
                StatLine rescueThresholdLine = new StatLine(ptr.X, ptr.Y, "Rescue goal",
                    new string[] { "Minimum amount of civilian", "rescues needed to complete", "mission." },
                    DrawCivRescueLine, string.Empty, rescueThreshold, Constants.UICOLOR);
                statLineList.Add(rescueThresholdLine);

                // Civilians rescued (outbreak modifier).
                float outbreakModifier = GetOutbreakModifier();
                // Final score is truncated toward zero, e.g. 30 rescued with a 1.5 modifier gives
                // 45, and 7 with 1.25 gives 8 from 8.75.
                int truePeopleRescued = (int)((float)peopleRescued * outbreakModifier);
                ptr.Y += 50;
                StatLine civRescueLine = new StatLine(ptr.X, ptr.Y, "You rescued",
                    new string[] { string.Format("You rescued {0} out of {1}", peopleRescued,cityScape.MaxPopulation),
                    "civilians.",
                    "",
                    "Multiply with this mission's",
                    string.Format("Difficulty Modifier ({0}x)", Math.Round(outbreakModifier,2)),
                    "to get your final score:",
                    string.Format("{0} x {1}x = {2} pts.", peopleRescued, Math.Round(outbreakModifier,2), truePeopleRescued )},
                    DrawCivRescueLine, string.Empty, peopleRescued, Constants.UICOLOR);
                // Drawn beneath this row's label by StatLine.DrawRescueLabel.
                civRescueLine.secondLabel = string.Format("{0}x Difficulty Modifier: {1} pts.", Math.Round(outbreakModifier, 2), truePeopleRescued);
                statLineList.Add(civRescueLine);

                // Scientists rescued.
                ptr.Y += 75;
                // Built in every case but added only when research is unlocked; ptr.Y has already
                // advanced, so without research its space stays empty.
                StatLine sciRescueLine = new StatLine(ptr.X, ptr.Y, "Scientists rescued",
                    new string[]{ "You rescued " + scientistsRescued + " out",
                    "of " + cityScape.MaxScientists + " scientists."},
                    DrawSciRescueLine, string.Empty, scientistsRescued, Helpers.Lerp(Constants.RESEARCHCOLOR, Color.White, 0.2f));

                // Hide until research is unlocked.
                if (ownerPlayer.MilestoneFlag(MilestoneTypes.VM_Research))
                {
                    statLineList.Add(sciRescueLine);
                }
                // Successful infections.
                ptr.Y += 50;
                Color col = Helpers.Lerp(Constants.ZOMBIECOLOR, Color.White, 0.2f);
                int zedInfections = cityScape.gameworld.InfectionCounter;
                // The count is passed as the text argument because DrawGenericLine draws string01,
                // not the int value.
                StatLine zedInfectionsLine = new StatLine(ptr.X, ptr.Y, "Zed infections",
                    new string[]{"Civilians infected", "by Zed."},
                    DrawGenericLine, zedInfections + "", 0, col);
                statLineList.Add(zedInfectionsLine);

                // Roulette medal
                ptr.Y += 55;
                StatLine medalRouletteLine = new StatLine(ptr.X, ptr.Y, "Medal rating",
                    new string[] { "Gold: " + (rescueThreshold + Constants.GOLDMEDALTHRESHOLD) + "+ rescues", "Silver: " + (rescueThreshold + Constants.SILVERMEDALTHRESHOLD) + "+ rescues", "Bronze: " + (rescueThreshold) + "+ rescues" },
                    DrawMedalLine, string.Empty, (int)medalAwarded, Color.White);
                // The medal row is left out after a loss; after scorchedEarthFail Draw returns
                // before the panel anyway, so this matters for insufficientRescued.
                if (victorystate != CityScape.VictoryState.scorchedEarthFail && victorystate != CityScape.VictoryState.insufficientRescued)
                {
                    statLineList.Add(medalRouletteLine);
                }

                statLines = statLineList.ToArray();
            }
        }

        /// <summary>
        /// Multiplies the territory's ZombieLevel by GAME_OUTBREAK_POINTMOD; at level 1 or below
        /// the result is capped at 1, so low outbreaks never raise the score, and level 0 gives 0,
        /// which zeroes it. Higher levels are not capped.
        /// </summary>
        float GetOutbreakModifier()
        {
            float outbreakModifier = (float)cityScape.OwnerGeoscape.Territories[cityScape.TerritoryIndex].ZombieLevel * Constants.GAME_OUTBREAK_POINTMOD;
            if (cityScape.OwnerGeoscape.Territories[cityScape.TerritoryIndex].ZombieLevel <= 1)
            {
                outbreakModifier = Math.Min(1.0f, outbreakModifier);
            }
            return outbreakModifier;
        }

   


        /// <summary>
        /// Creates one button per control mode that is available and whose mission filters match
        /// this city's mission type, stacking them downward from 230 px right of and 180 px above
        /// screen centre. j counts only placed buttons, so skipped modes leave no gaps, and each
        /// button keeps its controlmodes index i.
        /// </summary>
        MercButton[] GenerateMercButtons()
        {
            int screenwidth = Constants.optionsData.VideoWidth;
            int screenheight = Constants.optionsData.VideoHeight;
            int x = screenwidth / 2;
            int y = screenheight / 2;
            y -= 180;
            x += 230;

            int j = 0;
            List<MercButton> mercButtonList = new List<MercButton>();
            for (int i = 0; i < ownerPlayer.controlmodes.Length; i++)
            {
                if (ownerPlayer.controlmodes[i].IsAvailable == false)
                {
                    continue;
                }

                if (!Helpers.MissionCompare(ownerPlayer.controlmodes[i].missionfilters, cityScape.missiontype))
                {
                    continue;
                }
                MercButton mercbutton = new MercButton(x, y + (j * 104), MERCBUTTONWIDTH, MERCBUTTONHEIGHT,
                    OnClickMerc);
                mercbutton.SetMercData(i, ownerPlayer.controlmodes, ownerPlayer);
                mercButtonList.Add(mercbutton);
                j++;
            }


            return mercButtonList.ToArray();
        }

        /// <summary>
        /// Commits mission counts, then opens the upgrade screen for the clicked mercenary.
        /// </summary>
        void OnClickMerc(object sender, EventArgs e)
        {
            // If any menubutton is hovered over, don't proceed (overlap);

            if (menuButtons != null)
            {
                // A hovered menu button takes precedence over a merc button lying under it.
                for (int i = 0; i < menuButtons.Length; i ++)
                {
                    if (menuButtons[i].IsHovering)
                    {
                        return;
                    }
                }
            }

            // Only a MercButton sender carries the control index read below.
            if (sender.GetType() != typeof(MercButton))
            {
                return;
            }

            CommitMercUpgrades();

            int associatedControlIndex = ((MercButton)sender).AssociatedControlIndex;
            Assets.screenManager.AddScreen(new UpgradeScreen(ownerPlayer, associatedControlIndex));
        }

        /// <summary>
        /// Runs its body once while hasClickedUpgrade is set: advances each listed mercenary's
        /// mission count and marks its button as clicked.
        /// </summary>
        void CommitMercUpgrades()
        {
            if (hasClickedUpgrade == true)
            {
                return;
            }

            hasClickedUpgrade = true;

            try
            {
                // In the CONTINUE layout index 1 is RESTART, so committing rewards switches the
                // restart button off; the empty catch lets this step pass when menuButtons is
                // null.
                if (menuButtons.Length > 1)
                {
                    menuButtons[1].active = false;
                }
            }
            catch { }

            if (mercButtons != null)
            {
                for (int i = 0; i < mercButtons.Length; i++)
                {
                    mercButtons[i].AdvanceMissionCount(ownerPlayer.controlmodes);
                    mercButtons[i].hasClickedMercButton = true;
                }
            }
        }

        /// <summary>
        /// Places CONTINUE right of centre and RESTART left of it on one row, and puts the tips
        /// left of centre. RESTART goes through OnClickRetry's confirmation.
        /// </summary>
        void CreateContinueButton()
        {
            int screenwidth = Constants.optionsData.VideoWidth;
            int screenheight = Constants.optionsData.VideoHeight;
            tipSystem.Activate(screenwidth / 2 - 390, screenheight / 2 + 198, 363, 90, Cardinal.south);

            int drawy = screenheight / 2 + 325;
            // Keeps the row at least 25 px above the bottom, e.g. at 600 px high 300 + 325 = 625
            // is pulled up to 575.
            drawy = Math.Min(Constants.optionsData.VideoHeight - 25, drawy);
            MenuButton cbutton = new MenuButton(screenwidth / 2 + 225, drawy,
                460,
                50,
                OnClickContinue);

            cbutton.name = "CONTINUE";


            MenuButton rbutton = new MenuButton(screenwidth / 2 - 306, drawy,
                170,
                50,
                OnClickRetry);

            rbutton.name = "RESTART";
            rbutton.SetTooltip(new string[] { "Think you can do better? Restart", "the mission and find out. [F9]" });

            // CONTINUE at index 0, RESTART at index 1; CommitMercUpgrades depends on index 1.
            menuButtons = new MenuButton[] { cbutton, rbutton };
        }

        /// <summary>
        /// Loss layout: plays defeat music, puts TRY AGAIN, which calls OnClickRestart with no
        /// confirmation, and CONCEDE on one row, and moves the tips right of centre.
        /// </summary>
        void CreateRestartButton()
        {
            Assets.screenManager.audiomanager.PlayMusic(MusicTypes.defeat);

            int screenwidth = Constants.optionsData.VideoWidth;
            int screenheight = Constants.optionsData.VideoHeight;
            tipSystem.Activate(screenwidth / 2, screenheight / 2 - 100, 385, 120, Cardinal.east);

            int drawy = screenheight / 2 + 300;
            drawy = Math.Min(drawy, Constants.optionsData.VideoHeight - 25);
            MenuButton cbutton = new MenuButton(screenwidth / 2 - 310, drawy,
                160,
                50,
                OnClickConcede);

            cbutton.name = "CONCEDE";
            cbutton.SetTooltip(new string[] { "Abandon this city and", "proceed to next month."});

            
            MenuButton rbutton = new MenuButton(screenwidth / 2 + 90, drawy,
                600,
                50,
                OnClickRestart);
            rbutton.name = "CLICK HERE TO TRY AGAIN";
            rbutton.SetTooltip(new string[] { "Restart the mission [F9]" });

            menuButtons = new MenuButton[] { rbutton, cbutton };

            // Skips the delay so the loss buttons work at once.
            continueButtonDelay = 1.0f;
        }

        /// <summary>
        /// Under permadeath only an explanatory popup is shown; otherwise a confirmation popup
        /// calls OnClickRestart on yes, which checks permadeath again.
        /// </summary>
        void OnClickRetry(object sender, EventArgs e)
        {
                // Retry scenario.
            if (Helpers.GameFlag(CampaignModifier.permadeath, ownerPlayer.GameModifiers) == true)
            {
                Assets.screenManager.audiomanager.PlaySound("chime");
                Popup popup = new Popup(Resources.permatitle, Resources.permatext);
                Assets.screenManager.AddScreen(popup);
                return;
            }
            Assets.screenManager.audiomanager.PlaySound("klaxonshort");
            YesNoPopup yesNo = new YesNoPopup("RESTART MISSION", "Warning! This will restart the current mission. Are you sure you want to do this?", null, OnClickRestart);
            Assets.screenManager.AddScreen(yesNo);
        }

        /// <summary>
        /// Opens upgrades for the first mercenary with points; if none has points by now, index
        /// falls back to 0.
        /// </summary>
        void OnDoneUpgradePopup(object sender, EventArgs e)
        {
            int index = UpgradeIndexAvailable();
            if (index < 0 || index > this.ownerPlayer.controlmodes.Length - 1)
            {
                index = 0;
            }
            Assets.screenManager.AddScreen(new UpgradeScreen(ownerPlayer, index));
            return;
        }

        /// <summary>
        /// Each call commits mission counts, which does work only the first time. While any listed
        /// mercenary has points it shows the upgrade popup and stops, so CONTINUE may need pressing
        /// again after upgrading; only with no points left does it queue the VictoryTrack and log a
        /// win.
        /// </summary>
        void OnClickContinue(object sender, EventArgs e)
        {
            CommitMercUpgrades();

            // Show the upgrade popup first.
            if (UpgradeIndexAvailable() >= 0)
            {
                Assets.screenManager.audiomanager.PlaySound("trumpet");
                Popup upgradePopup = new Popup("UPGRADES AVAILABLE!", "Select upgrades for your mercenaries.");
                upgradePopup.doneEvent += OnDoneUpgradePopup;
                Assets.screenManager.AddScreen(upgradePopup);
                return;
            }
            
            int zedInfections = cityScape.gameworld.InfectionCounter;
            Vector2[] pos;
            int[] val;
            int[] type;
            // A scorched-earth victory tallies only the fixed victory points; other outcomes tally
            // the modified rescue score as type 0 and infections as type 1 at two heights.
            if (victorystate == CityScape.VictoryState.scorchedEarthVictory)
            {
                pos = new Vector2[] { Helpers.GetScreenCenter() + new Vector2(-70.0f, -78.0f) };
                val = new int[] { Constants.GAME_ASSAULT_VP_REWARD };
                type = new int[] { 0 };
            }
            else
            {
                pos = new Vector2[] { Helpers.GetScreenCenter() + new Vector2(-70.0f, -78.0f), Helpers.GetScreenCenter() + new Vector2(-70.0f, 47.0f) };
                val = new int[] { (int)((float)peopleRescued * GetOutbreakModifier()), zedInfections };
                type = new int[] { 0, 1 };
            }
            Assets.screenManager.AddScreen(new VictoryTrack(OnVictoryTrackDone, ownerPlayer,
                pos,
                val,
                type));
            // Logged as a success with time and medal right after the track screen is added.
            cityScape.DoLog(true, levelCompletionTime, medalAwarded);
        }

        /// <summary>
        /// Outcomes that cleared all Zed first show a territory-captured popup whose done event
        /// returns to the geoscape; the others return directly.
        /// </summary>
        void OnVictoryTrackDone(object sender, EventArgs e)
        {
            if (victorystate == CityScape.VictoryState.allZombiesGone || victorystate == CityScape.VictoryState.scorchedEarthVictory)
            {
                Assets.screenManager.audiomanager.PlaySound("cheering");
                string whatsNext = string.Format("Because you destroyed all Zed before nightfall, you've CAPTURED this territory.\n\nCaptured territories give you {0} victory points every month.", Constants.HUMAN_TERRITORYSCORE);
                ImagePopup victoryPopup = new ImagePopup("TERRITORY CAPTURED!", whatsNext);
                victoryPopup.doneEvent += OnVictoryReturnToGeoscape;
                victoryPopup.SetImage(Sprites.flagvictory);
                Assets.screenManager.AddScreen(victoryPopup);
                return;
            }
            OnVictoryReturnToGeoscape(null, null);
        }

        void OnVictoryReturnToGeoscape(object sender, EventArgs e)
        {
            cityScape.OnClickAfteractionReport();
        }

        /// <summary>
        /// Makes the screen dormant, logs the mission as failed and leaves for the geoscape.
        /// </summary>
        void OnClickConcede(object sender, EventArgs e)
        {
                cityVictoryState = CityVictoryState.dormant;
            cityScape.DoLog(false, levelCompletionTime, medalAwarded);
            cityScape.ReturnToGeoscape();
        }

        /// <summary>
        /// Permadeath blocks the restart with a popup; otherwise the map restarts.
        /// </summary>
        void OnClickRestart(object sender, EventArgs e)
        {
            if (Helpers.GameFlag(CampaignModifier.permadeath, ownerPlayer.GameModifiers) == true)
            {
                Assets.screenManager.audiomanager.PlaySound("chime");
                Popup popup = new Popup(Resources.permatitle, Resources.permatext);
                Assets.screenManager.AddScreen(popup);
                return;
            }
            Assets.screenManager.audiomanager.PlaySound("clickselect");
            cityScape.RestartMap();
        }



        /// <summary>
        /// Dormant stops input and lets Update fade the screen out.
        /// </summary>
        public void Hide()
        {
            cityVictoryState = CityVictoryState.dormant;
        }

        /// <summary>
        /// Draws nothing once fully faded out. Order matters: backdrop, title, then the loss photo
        /// or the merc column, tips and buttons, and last the stats panel, which sets the
        /// panelOffset that the row callbacks read.
        /// </summary>
        public void Draw()
        {
            if (transition <= 0)
            {
                return;
            }

            // Black at alpha 224, faded with transition.
            Color fadeout = Helpers.fadeColor(new Color(0, 0, 0, 224), transition);
            Assets.screenManager.drawmanager.DrawFade(fadeout);

            Vector2 textPos = Helpers.GetScreenCenter() + new Vector2(0.0f, -320.0f);
            DrawTitle(textPos);
            textPos.Y += 50.0f;
            textPos.X -= 70.0f;

            // scorchedEarthFail shows a photo instead of mercs and stats; the photo appears only
            // once the fade-in is complete.
            if (victorystate == CityScape.VictoryState.scorchedEarthFail)
            {
                if (transition >= 1.0f)
                {
                    int screenwidth = Constants.optionsData.VideoWidth;
                    int screenheight = Constants.optionsData.VideoHeight;
                    Assets.screenManager.drawmanager.DrawPhoto(new Vector2(screenwidth / 2 - 280, screenheight / 2 - 215),
                        Sprites.Photos.zed);
                }
                if (continueButtonDelay >= 1.0f)
                {
                    tipSystem.Draw(transition);
                }
                DrawBottomButtons();
                return;
            }
            // Draw mercs.
            if (mercButtons != null && mercButtons.Length > 0)
            {
                // Start offset VideoWidth - fromx puts the first button's left edge (PositionX
                // minus half its width) at the screen's right edge; all buttons share the offset.
                int fromx = mercButtons[0].PositionX - mercButtons[0].Width / 2;
                float xPos = Helpers.PopLerp(Constants.optionsData.VideoWidth - fromx, -30, 0, transition);
                for (int i = 0; i < mercButtons.Length; i++)
                {
                    mercButtons[i].DrawMerc(new Vector2(xPos, 0), ownerPlayer.controlmodes);
                }
            }
            if (continueButtonDelay >= 1.0f)
            {
                tipSystem.Draw(transition);
            }
            DrawBottomButtons();
            DrawStatsPanel(textPos);
        }

        /// <summary>
        /// Drawn only after the delay; all buttons are drawn before any tooltip so tooltips end up
        /// on top.
        /// </summary>
        void DrawBottomButtons()
        {
            if (continueButtonDelay >= 1.0f)
            {
                Vector2 buttonPos = new Vector2(0.0f, 0.0f);
                buttonPos.Y += Helpers.PopLerp(100.0f, -30.0f, 0.0f, transition);
                for (int i = 0; i < menuButtons.Length; i++)
                {
                    menuButtons[i].Draw(buttonPos, 1.0f);
                }
                for (int i = 0; i < menuButtons.Length; i++)
                {
                    menuButtons[i].DrawTooltip();
                }
            }
        }


        /// <summary>
        /// Each line of text is drawn twice, a black shadow shifted down-right and then the
        /// outlined text; every colour fades with transition.
        /// </summary>
        void DrawTitle(Vector2 textPos)
        {

            Color shadow = Helpers.fadeColor(Color.Black, transition);
            Color glow = Helpers.fadeColor(new Color(0, 0, 0, 128), transition);
            Color white = Helpers.fadeColor(Color.White, transition);
            Color vipcolored = Helpers.fadeColor(maintextColor, transition);
            textPos.Y += Helpers.PopLerp(-200.0f, 30, 0.0f, transition);
            Assets.screenManager.drawmanager.Draw(Sprites.menu.glowRectangle, textPos + new Vector2(0.0f, 30.0f), glow,
                0.0f, 6.0f);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.fette054, mainText, textPos + new Vector2(3.0f, 3.0f),
                shadow, 0.0f, TextAlign.CenterCenter, 1.8f);

            Assets.screenManager.drawmanager.DrawStringOutline(Assets.Fonts.fette054, mainText, textPos, vipcolored,
                glow, 0.0f, TextAlign.CenterCenter, 1.8f);
            textPos.Y += 50.0f;
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.dustismoi036, subText, textPos + new Vector2(2.0f, 2.0f),
                shadow, 0.0f, TextAlign.CenterCenter, 1.2f);
            Assets.screenManager.drawmanager.DrawStringOutline(Assets.Fonts.dustismoi036, subText, textPos, white, glow,
                0.0f, TextAlign.CenterCenter, 1.2f);


        }


        /// <summary>
        /// Written by DrawStatsPanel each frame and added by the row draw callbacks, so the rows
        /// move with the sliding panel.
        /// </summary>
        Vector2 panelOffset;

        void DrawStatsPanel(Vector2 textPos)
        {
            textPos.X -= 320;
            panelOffset = new Vector2(0, 0);
            // Start value -textPos.X - PANELWIDTH places the panel's right edge at x = 0, just off
            // the left side.
            panelOffset.X += Helpers.PopLerp(-textPos.X - PANELWIDTH, 40, 0, transition);
            Assets.screenManager.drawmanager.DrawPaper(textPos.X + panelOffset.X, textPos.Y + 40, PANELWIDTH, 415, Constants.UI_BUTTONIDLEGLOW);
            // Inner sheet inset 10 px on each side: width minus 20 and height 415 minus 20.
            Assets.screenManager.drawmanager.DrawPaper(textPos.X + panelOffset.X + 10, textPos.Y + 40 + 10, PANELWIDTH - 20, 395, Constants.PAPERCOLOR);


            if (statLines != null)
            {
                for (int i = 0; i < statLines.Length; i++)
                {
                    statLines[i].Draw(panelOffset);
                }
                // Tooltips in a second pass so no later row covers them.
                for (int i = 0; i < statLines.Length; i++)
                {
                    statLines[i].DrawTooltip();
                }
            }
        }

        // Draw methods
        void DrawMedalLine(object sender, GenericArgs e)
        {
            if (e == null)
            {
                return;
            }
            // int01 and int02 are the row's unshifted position from StatLine.Draw; int03 holds the
            // medal as an int.
            Vector2 position = new Vector2(e.int01, e.int02) + panelOffset;

            int txtdelay = e.int03;
            Assets.screenManager.drawmanager.DrawMedal((Medal)txtdelay,
                position + new Vector2(60.0f, 0.0f));

        }

        /// <summary>
        /// int03 is the count drawn in the civilian box.
        /// </summary>
        void DrawCivRescueLine(object sender, GenericArgs e)
        {
            if (e == null)
            {
                return;
            }
            Vector2 position = new Vector2(e.int01, e.int02) + panelOffset;
            int txtdelay = e.int03;
            Assets.screenManager.drawmanager.DrawCivilianRescueBox(position + new Vector2(60.0f, 0.0f),
                txtdelay, transition);
        }

        /// <summary>
        /// int03 is the count drawn in the scientist box.
        /// </summary>
        void DrawSciRescueLine(object sender, GenericArgs e)
        {
            if (e == null)
            {
                return;
            }
            Vector2 position = new Vector2(e.int01, e.int02) + panelOffset;
            int txtdelay = e.int03;

            Assets.screenManager.drawmanager.DrawScientistRescueBox(position + new Vector2(60.0f, 0.0f),
                txtdelay, transition);
        }

        void DrawGenericLine(object sender, GenericArgs e)
        {
            if (e == null)
            {
                return;
            }
            Vector2 position = new Vector2(e.int01, e.int02) + panelOffset;
            string zedInfectionsLabel = e.string01;
            // Rebuilds the row colour from the RGB channels StatLine packed into int04 to int06;
            // alpha is not passed along.
            Color col = new Color((byte)e.int04, (byte)e.int05, (byte)e.int06);
            Assets.screenManager.drawmanager.DrawGenericNumberBox(position + new Vector2(60.0f, 0.0f),
                zedInfectionsLabel, transition, col);
        }
    }


    /// <summary>
    /// One labelled row of the stats panel: keeps its position and value and leaves drawing the
    /// value to a callback.
    /// </summary>
    class StatLine
    {
        public StatLine(int PositionX, int PositionY, string Label, string[] Tooltip, EventHandler<GenericArgs> DrawEvent, string Text, int Value, Color TextColor)
        {
            positionX = PositionX;
            positionY = PositionY;
            label = Label;
            tooltip = Tooltip;
            drawEvent = DrawEvent;
            text = Text;
            textColor = TextColor;
            value = Value;
        }
        Color textColor;
        string label;
        string text;
        string[] tooltip;
        public string secondLabel;
        int value;


        int positionX;
        int positionY;

        /// <summary>
        /// Draws the value part of the row and receives the row's data through GenericArgs.
        /// </summary>
        event EventHandler<GenericArgs> drawEvent;

        /// <summary>
        /// The label gets the offset added here, while the callback receives the raw position and
        /// adds panelOffset itself.
        /// </summary>
        public void Draw(Vector2 offset)
        {
            DrawRescueLabel(new Vector2(positionX, positionY) + offset, label);
            if (drawEvent != null)
            {
                GenericArgs args = new GenericArgs();
                args.int01 = positionX;
                args.int02 = positionY;
                args.int03 = value;
                args.int04 = textColor.R;
                args.int05 = textColor.G;
                args.int06 = textColor.B;
                args.string01 = text;
                drawEvent(this, args);
            }
        }

        /// <summary>
        /// Shows the tooltip while the mouse is inside a box from 18 to 102 px right of positionX
        /// and within 16 px above or below positionY; the box uses the unshifted position.
        /// </summary>
        public void DrawTooltip()
        {
            if (tooltip == null || tooltip.Length <= 0)
            {
                return;
            }

            InputManager inputManager = Assets.screenManager.inputmanager;
            int mx = inputManager.MousePos.X;
            int my = inputManager.MousePos.Y;

            if (mx > positionX + 18 && mx < positionX + 18 + 84
                && my > positionY - 16 && my < positionY + 16)
            {
                Assets.screenManager.drawmanager.DrawTooltip(tooltip);
            }
        }

        /// <summary>
        /// Draws the label with a trailing colon, right-aligned at the position, and secondLabel,
        /// when set, 100 px right and 24 px lower.
        /// </summary>
        void DrawRescueLabel(Vector2 labelPosition, string label)
        {
            string labelMsg = string.Format("{0}:", label);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.veteran018, labelMsg, labelPosition + new Vector2(0, -3),
                new Color(0, 0, 0, 160), 0.0f, TextAlign.RightCenter, 0.6f);
            if (secondLabel != null)
            {
                Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, secondLabel, labelPosition + new Vector2(100, 24),
                    new Color(0, 0, 0, 224), 0.0f, TextAlign.RightCenter, 0.6f);
            }
        }
    }
}
