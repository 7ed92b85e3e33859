/*
 * Shows the monthly briefing overlay and decides which card player1 plays next. Activate advances
 * the date after the first mission, picks the next card whose MinimumMissionCount is met
 * (rebuilding the deck when none is left), and builds the merc tooltip, the CONTINUE button and
 * any Zedpedia or vignette unlock buttons. UpdateInput steps a state machine from fadeIn through
 * tickerEnter, orders and fadeout to dormant, moving float transition values that Draw reads to
 * animate the fade, ticker machine, tape and arrow. Leaving orders starts the fadeout, after which
 * OnFadeDone works out the outbreak arguments and ExitMode moves cardIndex on, recentres the
 * camera and raises the done event.
 */
using System;
using System.Collections.Generic;
using SFML.Graphics;
using SFML.Window;
using SFML.Audio;

namespace TalnoNo
{
    class CardMode : GeoControlMode
    {
        /// <summary>
        /// Phases in the order UpdateInput walks through them; dormant has no branch there, so a
        /// finished mode does nothing until Activate resets it to fadeIn.
        /// </summary>
        enum CardModeState
        {
            fadeIn,
            tickerEnter,
            orders,
            fadeout,
            dormant
        }

        /// <summary>
        /// Durations passed to Helpers.Transition for each phase; during fadeout they are passed
        /// negated to run the values back down.
        /// </summary>
        private const float FADETIME = 0.3f;
        private const float FADEOUTTIME = 0.4f;
        private const float TAPETIME = 1f;
        private const float MACHINETIME = 0.8f;

        /// <summary>
        /// Source of all player, date, region and camera data used here.
        /// </summary>
        GeoScape ownerGeoscape = null;

        /// <summary>
        /// Slide-in progress of the ticker machine; DrawTickerMachine puts the machine off screen
        /// at 0 and in place at 1, and the merc list follows the same value.
        /// </summary>
        float tickerMachineTransition = 0f;
        /// <summary>
        /// Slide-in progress of the paper tape drawn by DrawTickerTape.
        /// </summary>
        float tickerTapeTransition = 0f;
        /// <summary>
        /// Progress within the current phase; reset to 0 on each switch so the next phase measures
        /// its own time.
        /// </summary>
        float stateTransition = 0f;
        /// <summary>
        /// Strength of the dark overlay, scaling a black colour of alpha 192.
        /// </summary>
        float screenTransition = 0f;
        /// <summary>
        /// Built once per Activate and shown while the merc list is hovered.
        /// </summary>
        string[] mercTooltip;

        /// <summary>
        /// Checked by UpdateInput, Draw, DrawUnlockButton and OnClickDone; input and unlock buttons
        /// only act in orders.
        /// </summary>
        CardModeState cardModeState = CardModeState.fadeIn;
        /// <summary>
        /// Holds only the CONTINUE button; Draw uses buttons[0] as the anchor for the tutorial
        /// arrow.
        /// </summary>
        MenuButton[] buttons;
        /// <summary>
        /// Null when no Zedpedia page is unlocked this month.
        /// </summary>
        MenuButton zedpediaButton;
        /// <summary>
        /// Null when no vignette is offered this month.
        /// </summary>
        MenuButton vignetteButton;
        /// <summary>
        /// Grows while in orders and shrinks otherwise, setting the tutorial arrow's scale.
        /// </summary>
        float arrowTransition = 0f;

        /// <summary>
        /// The done handler is stored privately and invoked by ExitMode with the outbreak
        /// arguments.
        /// </summary>
        public CardMode(GeoScape geoscape, EventHandler<GenericArgs> doneEvent) :
            base()
        {
            ownerGeoscape = geoscape;
            onDone += doneEvent;
        }

        private event EventHandler<GenericArgs> onDone;

        /// <summary>
        /// Run each time the mode is entered; it must come before UpdateInput or Draw because
        /// buttons and mercTooltip are created here.
        /// </summary>
        public override void Activate(int playerIndex, GenericArgs e)
        {
            // Restart the ticker animations and the state machine for the new month.
            tickerMachineTransition = 0f;
            tickerTapeTransition = 0f;
            cardModeState = CardModeState.fadeIn;

            // game advances by one month when we take our first card-mode.
            if (ownerGeoscape.player1.MissionCount > 0)
            {
                ownerGeoscape.TimeAdvance();
            }

            ownerGeoscape.SetHoverDraw(false);

            // get the next valid card
            ownerGeoscape.player1.cardIndex = GetNextValidCardIndex(ownerGeoscape.player1.cardIndex);
            // cardIndex is written back so DrawTickerTape and ExitMode use the same card that
            // becomes active.
            ownerGeoscape.player1.SetActiveCard(ownerGeoscape.player1.cards[ownerGeoscape.player1.cardIndex]);

            // With IsPaxDemo set, bomb, infantry and sniper modes get BenchTime 999 and the
            // offensive sniper and infantry merc constants are zeroed.
            if (Constants.optionsData.IsPaxDemo)
            {
                for (int i = 0; i < ownerGeoscape.player1.controlmodes.Length; i++)
                {
                    if (
                        ownerGeoscape.player1.controlmodes[i].GetType() == typeof(BombMode) ||
                        ownerGeoscape.player1.controlmodes[i].GetType() == typeof(InfantryMode) ||
                        ownerGeoscape.player1.controlmodes[i].GetType() == typeof(SniperMode))
                    {
                        ownerGeoscape.player1.controlmodes[i].BenchTime = 999;
                    }
                    Constants.MERCS_OFFENSIVE_SNIPERS = 0;
                    Constants.MERCS_OFFENSIVE_INFANTRY = 0;
                }

            }


            // Availability has to be settled before the tooltip loop and DrawAvailableMercs read
            // IsAvailable.
            ownerGeoscape.player1.SetUnitAvailability();
            List<string> tooltip = new List<string>();
            tooltip.Add("These mercs are available");
            tooltip.Add("to you this month.");

            // The four-line header is added once, at the first unavailable merc; with two
            // unavailable mercs the tooltip has 2 + 4 + 2 = 8 lines, and with none it stays at 2.
            bool unavailableExists = false;
            for(int i = 0; i < ownerGeoscape.player1.controlmodes.Length; i++)
            {
                if(ownerGeoscape.player1.controlmodes[i].IsAvailable == true)
                {
                    continue;
                }
                if(!unavailableExists)
                {
                    unavailableExists = true;
                    tooltip.Add("");
                    tooltip.Add("The following mercs are on");
                    tooltip.Add("\"away missions\" and are");
                    tooltip.Add("unavailable this month:");
                }
                string str = string.Format("- {0}", ownerGeoscape.player1.controlmodes[i].Name);
                tooltip.Add(str);
            }

            // Stored as an array so Draw reuses it each frame.
            mercTooltip = tooltip.ToArray();
            GenerateButtons();
            GenerateZedpediaButton();
            GenerateVignetteButton();
        }

        /// <summary>
        /// Opens the merc chooser for player1, but a SuperArty card cannot be changed, so it plays
        /// a sound and shows a popup instead.
        /// </summary>
        private void OnClickMercs()
        {
            if(ownerGeoscape.player1.ActiveCard.SuperArty == false)
            {
                Assets.screenManager.AddScreen(new MercChooser(ownerGeoscape.player1));
            }
            else
            {
                Assets.screenManager.audiomanager.PlaySound("elephantready");
                Assets.screenManager.AddScreen(new Popup("ELEPHANTBIRD PROTOCOL", "The Elephantbird cannot be disarmed."));
            }
        }

        /// <summary>
        /// At month 0 of year 0 it returns early and leaves vignetteButton untouched. Otherwise it
        /// offers a vignette only when DateMonth divides by 3, so month 0 of a later year also
        /// qualifies.
        /// </summary>
        private void GenerateVignetteButton()
        {
                      
            if (ownerGeoscape.DateMonth <= 0 && ownerGeoscape.DateYear <= 0)
            {
                return;
            }

            if (ownerGeoscape.DateMonth % 3 != 0)
            {
                vignetteButton = null;
                return;
            }

            string vignette = GetNextVignette();
            if(string.IsNullOrEmpty(vignette))
            {
                vignetteButton = null;
                return;
            }
            

            // Centred horizontally, 70 pixels above the screen centre, 370 by 50.
            vignetteButton = new MenuButton(Constants.optionsData.VideoWidth / 2, Constants.optionsData.VideoHeight / 2 - 70, 370, 50, OnClickVignetteButton);
            // name is the quoted, sentence-case text on the button; parameterStr1 keeps the raw
            // entry that ComicScreen receives.
            vignetteButton.name = string.Format("\"{0}\"", Helpers.GetSentenceCase(vignette));
            vignetteButton.parameterStr1 = vignette;
            
        }

        /// <summary>
        /// Returns an empty string in the demo and null when no comic list can be read. Otherwise
        /// it prefers comics not yet in the profile, falls back to the full list once all are
        /// found, and picks one at random.
        /// </summary>
        private string GetNextVignette()
        {
            if (Helpers.isDemo)
            {
                return string.Empty;
            }

            string[] availableComics = GetRawComicList(true);
            if(availableComics == null || availableComics.Length <= 0)
            {
                // if all comics have been found, then use the full list
                availableComics = GetRawComicList(false);
            }
            if(availableComics == null || availableComics.Length <= 0)
            {
                // no comics exist?!!!
                return null;
            }


            int index = Helpers.RandInt(0, availableComics.Length);
            string output = availableComics[index];

            // add comic to player profile
            if(!Constants.profileData.HasComic(output))
            {
                Constants.profileData.AddComic(output);
            }

            return output;
            
        }

        /// <summary>
        /// Reads comics.txt, strips comment lines, and can skip entries already in the profile. It
        /// returns null rather than an empty array when the file is empty or every line is skipped.
        /// </summary>
        private string[] GetRawComicList(bool excludeExistingComics)
        {
            string content = Helpers.io.GetFileContents(Helpers.ContentPath("content", "data", "comics.txt"));
            if(string.IsNullOrEmpty(content))
            {
                return null;
            }
            string[] lines = Helpers.CommentStrip(content);

            
            List<string> output = new List<string>();
            for(int i = 0; i < lines.Length; i++)
            {
                if (excludeExistingComics && Constants.profileData.HasComic(lines[i]))
                {
                    continue;
                }
                output.Add(lines[i]);
            }

            if(output.Count<=0)
            {
                return null;
            }

            return output.ToArray();
        }

        /// <summary>
        /// Follows the same date rules as the vignette button but for every fourth month, placed
        /// 110 pixels below the centre.
        /// </summary>
        private void GenerateZedpediaButton()
        {
            if (ownerGeoscape.DateMonth <= 0 && ownerGeoscape.DateYear <= 0)
            {
                return;
            }

            if (ownerGeoscape.DateMonth % 4 != 0)
            {
                zedpediaButton = null;
                return;
            }
            

            // get next unlockable
            string nextZedpediaPagename = GetNextZedpediaName();
            // name holds the display name and label the page key that OnClickZedpediaButton opens.
            string nextZedpediaButtonName = Helpers.GetProperZedpediaName(nextZedpediaPagename);
            if (nextZedpediaPagename != null && nextZedpediaButtonName != null)
            {
                zedpediaButton = new MenuButton(Constants.optionsData.VideoWidth / 2, Constants.optionsData.VideoHeight / 2 + 110, 370, 50, OnClickZedpediaButton);
                zedpediaButton.name = nextZedpediaButtonName;
                zedpediaButton.label = nextZedpediaPagename;
            }
            else
            {
                zedpediaButton = null;
            }
        }

        /// <summary>
        /// Opens the stored comic and sets parameter1 to 1 on the clicked button, which stops
        /// DrawUnlockButton drawing its glow.
        /// </summary>
        private void OnClickVignetteButton(object sender, EventArgs e)
        {
            if(vignetteButton==null)
            {
                return;
            }

            
            Assets.screenManager.AddScreen(new ComicScreen(vignetteButton.parameterStr1, null));
            if (sender != null)
            {
                if (sender.GetType() == typeof(MenuButton))
                {
                    (sender as MenuButton).parameter1 = 1;
                }
            }
        }

        /// <summary>
        /// Opens the Zedpedia on player1's pages at the key held in label, then marks the clicked
        /// button as seen through parameter1.
        /// </summary>
        private void OnClickZedpediaButton(object sender, EventArgs e)
        {
            if (zedpediaButton == null)
            {
                return;
            }
            if (zedpediaButton.label == null)
            {
                return;
            }
            Assets.screenManager.AddScreen(new Zedpedia(ownerGeoscape.player1.zedpedia_Pages, zedpediaButton.label));
            if (sender != null)
            {
                if(sender.GetType()==typeof(MenuButton))
                {
                    (sender as MenuButton).parameter1 = 1;
                }
            }
        }
        
        /// <summary>
        /// Walks ZEDPEDIA_UNLOCKS in order and returns the first key AddZedpediaPage accepts. That
        /// call unlocks the page on player1 as it goes, so later months reach the next key; null
        /// comes back once no key is accepted.
        /// </summary>
        private string GetNextZedpediaName()
        {
            for(int i = 0; i < Constants.ZEDPEDIA_UNLOCKS.Length; i++)
            {
                string key = Constants.ZEDPEDIA_UNLOCKS[i];
                if(ownerGeoscape.player1.AddZedpediaPage(key))
                {
                    return key;
                }
            }
            return null;
        }

        /// <summary>
        /// Rebuilt on every Activate; the CONTINUE button sits 200 pixels from the right edge and
        /// 70 from the bottom and runs OnClickDone.
        /// </summary>
        private void GenerateButtons()
        {
            MenuButton button1 = new MenuButton(
                Constants.optionsData.VideoWidth - 200,
                Constants.optionsData.VideoHeight - 70,
                300,
                50,
                OnClickDone);
            button1.name = "CONTINUE";
            button1.SetTooltip(new string[] { "[Enter]" });
            buttons = new MenuButton[]
            {
                button1,
            };

        }

        /// <summary>
        /// Searches from startIndex to the end of the deck. If nothing qualifies it regenerates the
        /// deck and scans from 0, and it still returns 0 when no card qualifies. With MissionCount
        /// 2, startIndex 1 and minimums 0, 5, 1, index 1 fails and index 2 is returned.
        /// </summary>
        private int GetNextValidCardIndex(int startIndex)
        {
            int i = FindValidCard(startIndex);
            if (i >= 0)
            {
                return i;
            }


            // if we've exhausted the list of cards, then reshuffle them
            ownerGeoscape.player1.cards = ownerGeoscape.player1.GenerateCards();

            for (i = 0; i < ownerGeoscape.player1.cards.Length; i++)
            {
                if (CardIsValid(i))
                {
                    return i;
                }
            }

            // as a last resort, if there are no cards available, just select card index 0.
            return 0;
        }

        /// <summary>
        /// Returns -1 when no card at or after startIndex qualifies; cards before startIndex are
        /// never considered.
        /// </summary>
        private int FindValidCard(int startIndex)
        {
            for (int i = startIndex; i < ownerGeoscape.player1.cards.Length; i++)
            {
                if (CardIsValid(i))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// A card qualifies when its MinimumMissionCount is no greater than player1's MissionCount,
        /// so equal counts pass.
        /// </summary>
        private bool CardIsValid(int index)
        {
            if(ownerGeoscape.player1.cards[index].MinimumMissionCount > ownerGeoscape.player1.MissionCount)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The machine slide advances in every phase; each branch then advances its own values and
        /// checks stateTransition to move on.
        /// </summary>
        protected override void UpdateInput(float elapsedTime, InputManager inputManager, int cursorX, int cursorY, World world)
        {
            tickerMachineTransition = Helpers.Transition(elapsedTime, tickerMachineTransition, MACHINETIME);
            if (cardModeState == CardModeState.fadeIn)
            {
                screenTransition = Helpers.Transition(elapsedTime, screenTransition, FADETIME);
                stateTransition = Helpers.Transition(elapsedTime, stateTransition, FADETIME);
                if(stateTransition >= 1f)
                {
                    stateTransition = 0f;
                    cardModeState = CardModeState.tickerEnter;
                    // The modem sound marks the start of the tape run.
                    Assets.screenManager.audiomanager.PlaySound("modem");
                }
            }
            else if (cardModeState == CardModeState.tickerEnter)
            {
                stateTransition = Helpers.Transition(elapsedTime, stateTransition, TAPETIME);
                tickerTapeTransition = Helpers.Transition(elapsedTime, tickerTapeTransition, TAPETIME);
                screenTransition = Helpers.Transition(elapsedTime, screenTransition, FADETIME);

                if (
                    inputManager.PressEnter == true ||
                    inputManager.MouseLeftClick == true ||
                    inputManager.PressSpacebar == true ||
                    inputManager.PressEsc == true
                    )
                {
                    // A skip press jumps every ticker value to 1, unless the help system is
                    // hovering; the check below then moves to orders in the same frame.
                    if (ownerGeoscape.helpsystem.HasHovering() == false)
                    {
                        stateTransition = 1f;
                        tickerMachineTransition = 1f;
                        tickerTapeTransition = 1f;
                    }
                }
                    

                if (stateTransition >= 1f)
                {
                    stateTransition = 0f;
                    cardModeState = CardModeState.orders;
                }
            }
            else if (cardModeState == CardModeState.orders)
            {
                // Keys and the CONTINUE button are ignored while the help system is hovering; left
                // click here only acts through the buttons.
                screenTransition = Helpers.Transition(elapsedTime, screenTransition, FADETIME);
                tickerTapeTransition = Helpers.Transition(elapsedTime, tickerTapeTransition, TAPETIME);
                if (ownerGeoscape.helpsystem.HasHovering() == false)
                {
                    if(
                        inputManager.PressEnter == true ||
                        inputManager.PressSpacebar == true ||
                        inputManager.PressEsc == true
                        )
                    {
                        // Same path as clicking CONTINUE.
                        OnClickDone(null, null);
                    }
                    for(int i = 0; i < buttons.Length; i++)
                    {
                        buttons[i].UpdateInput(elapsedTime, inputManager);
                    }
                }

                // With the chooser modifier set, a middle click opens the merc chooser.
                if(
                    inputManager.MouseMiddleClick &&
                    Helpers.GameFlag(CampaignModifier.chooser, ownerGeoscape.player1.GameModifiers)
                    )
                {
                    OnClickMercs();
                }

                if (zedpediaButton != null)
                {
                    zedpediaButton.UpdateInput(elapsedTime, inputManager);
                }

                if(vignetteButton !=null)
                {
                    vignetteButton.UpdateInput(elapsedTime, inputManager);
                }
            }
            else if(cardModeState == CardModeState.fadeout)
            {
                // stateTransition counts up over FADEOUTTIME while the machine, tape and overlay
                // run back down. Switching to dormant first means OnFadeDone fires only once,
                // since no branch handles dormant.
                stateTransition = Helpers.Transition(elapsedTime, stateTransition, FADEOUTTIME);
                tickerMachineTransition = Helpers.Transition(elapsedTime, tickerMachineTransition, -FADEOUTTIME);
                tickerTapeTransition = Helpers.Transition(elapsedTime, tickerTapeTransition, -FADEOUTTIME);
                screenTransition = Helpers.Transition(elapsedTime, screenTransition, -FADEOUTTIME);
                if(stateTransition >=1f)
                {
                    cardModeState = CardModeState.dormant;
                    OnFadeDone();
                }
            }
        }
        /// <summary>
        /// Ignored outside orders, so key repeats during the fade cannot restart it or replay the
        /// sound.
        /// </summary>
        private void OnClickDone(object sender, EventArgs e)
        {
            if (cardModeState != CardModeState.orders)
            {
                return;
            }
            cardModeState = CardModeState.fadeout;
            Assets.screenManager.audiomanager.PlaySound("camzoomin");
        }
        /// <summary>
        /// int01 takes the card's OutbreakAmount when positive, else the GAME_NEWOUTBREAKAMOUNTS
        /// entry for DateMonth. CASCADE_OUTBREAKS overrides both with 4, and bool01 carries
        /// VirulentExplosions; a card amount of 0 in month 2 gives the table's entry at index 2.
        /// </summary>
        private void OnFadeDone()
        {
            GenericArgs outbreakAmount = new GenericArgs();
            if (ownerGeoscape.player1.ActiveCard.OutbreakAmount > 0)
            {
                // king-at-arms
                outbreakAmount.int01 = ownerGeoscape.player1.ActiveCard.OutbreakAmount;
            }
            else
            {
                // regular outbreak level
                outbreakAmount.int01 = Constants.GAME_NEWOUTBREAKAMOUNTS[ownerGeoscape.DateMonth];
            }

            // cascade
            if (Constants.CASCADE_OUTBREAKS == true)
            {
                outbreakAmount.int01 = 4;
            }

            outbreakAmount.bool01 = ownerGeoscape.player1.ActiveCard.VirulentExplosions;

            ExitMode(outbreakAmount);
        }

        /// <summary>
        /// Moves cardIndex past the played card and wraps to 0 with a fresh deck at the end. The
        /// next Activate searches from this index.
        /// </summary>
        private void ExitMode(GenericArgs e)
        {
            ownerGeoscape.player1.cardIndex++;
            if(ownerGeoscape.player1.cardIndex > ownerGeoscape.player1.cards.Length - 1)
            {
                // there are no more cards left in the deck. reshuffle
                ownerGeoscape.player1.cardIndex = 0;
                ownerGeoscape.player1.cards = ownerGeoscape.player1.GenerateCards();
            }
            // The camera target is the centre of the Regions grid in world units. Integer division
            // comes first, so a 41 by 30 grid gives 20 and 15 tiles times TILESIZE.
            int cursorX = ownerGeoscape.Regions.GetLength(0) / 2 * Constants.TILESIZE;
            int cursorY = ownerGeoscape.Regions.GetLength(1) / 2 * Constants.TILESIZE;
            
            ownerGeoscape.camera1.ChoreoMoveTo(cursorX, cursorY, 1f, 1f, false);
            onDone(this, e);
        }

        /// <summary>
        /// Draw order sets layering: overlay, unlock buttons, tape, merc list, then the machine on
        /// top. The tutorial arrow shows only at month 0 of year 0, beside CONTINUE.
        /// </summary>
        public override void Draw(float elapsedTime)
        {
            Color fadeColor = Helpers.fadeColor(new Color(0, 0, 0, 192), screenTransition);
            Assets.screenManager.drawmanager.DrawFade(fadeColor);

            // unlocks
            DrawUnlockButton(zedpediaButton, "NEW ZEDPEDIA ENTRY:", Sprites.question);
            DrawUnlockButton(vignetteButton, "NEW VIGNETTE:", Sprites.camera);


            DrawTickerTape();
            DrawAvailableMercs();
            DrawTickerMachine();

            if (cardModeState == CardModeState.orders)
            {
                for (int i = 0; i < buttons.Length; i++)
                {
                    buttons[i].Draw();
                }
                for (int i = 0; i < buttons.Length; i++)
                {
                    buttons[i].DrawTooltip();
                }
                arrowTransition = Helpers.Transition(elapsedTime, arrowTransition, FADETIME);
            }
            else
            {
                arrowTransition = Helpers.Transition(elapsedTime, arrowTransition, -0.2f);
            }
            if (
                arrowTransition > 0f &&
                ownerGeoscape.DateMonth <= 0 &&
                ownerGeoscape.DateYear <= 0
                )
            {
                float bouncingOffset = Helpers.Pulse(16f, 8f);
                float angle = -Helpers.Pulse(0.05f, 8f);
                Vector2 offset = new Vector2(30, -30);
                Assets.screenManager.drawmanager.Draw(Sprites.tut_arrow2, new Vector2(buttons[0].PositionX, buttons[0].PositionY + bouncingOffset) + offset, Color.White, angle, Helpers.PopLerp(0f, 2.5f, 2f, arrowTransition), TextAlign.RightBottom, new Vector2(0f, 0f));
            }
            
        }

        /// <summary>
        /// Draws only in orders. The glow and flares show until a click sets parameter1, and the
        /// frame, button and icon scale with HoverTransition.
        /// </summary>
        private void DrawUnlockButton(MenuButton button, string heading, SpriteData img)
        {
            if (button == null)
            {
                return;
            }

            if (cardModeState != CardModeState.orders)
            {
                return;
            }

            button.Draw(new Vector2(0f, 0f), screenTransition);
            Vector2 pos = new Vector2(button.PositionX - button.Width / 2 + 25, button.PositionY);

            if (button.parameter1 <= 0)
            {
                Assets.screenManager.drawmanager.Draw(Sprites.particles.glow16, pos, Constants.UICOLOR, 0f, 2f + Helpers.Pulse(0.05f, 8f));
                Assets.screenManager.drawmanager.Draw(Sprites.particles.lightFlare, pos, Constants.UICOLOR, Constants.worldTimer * -1f, 1f + Helpers.Pulse(0.05f, 8f));
                Assets.screenManager.drawmanager.Draw(Sprites.particles.lightFlare, pos, Constants.UICOLOR, Constants.worldTimer * -0.5f, MACHINETIME + Helpers.Pulse(-0.05f, 8f));
            }
            Assets.screenManager.drawmanager.Draw(Sprites.menu.actionButtonFrame, pos, Color.White, 0f, Helpers.Lerp(0.75f, 0.95f, button.HoverTransition));
            Assets.screenManager.drawmanager.Draw(Sprites.menu.actionButton, pos, Constants.UICOLOR, 0f, Helpers.Lerp(MACHINETIME, 1f, button.HoverTransition));
            Assets.screenManager.drawmanager.Draw(img, pos, Color.Black, Helpers.Pulse(0.04f, 4f), Helpers.Lerp(MACHINETIME, 1f, button.HoverTransition));
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.din018, heading, new Vector2(button.PositionX, button.PositionY - 40), Helpers.fadeColor(Constants.UICOLOR, screenTransition), 0f, TextAlign.CenterCenter, 0.6f);
        }

        /// <summary>
        /// The list slides in with tickerMachineTransition and places available mercs 55 pixels
        /// apart, adding an ELEPHANTBIRD entry for a SuperArty card. In orders, hovering a fixed
        /// 250 by 295 box shows the tooltip.
        /// </summary>
        private void DrawAvailableMercs()
        {
            Vector2 pos = Helpers.GetScreenCenter();
            pos.X = Constants.optionsData.VideoWidth - 250;
            // At transition 0 the column sits 250 pixels further right and 100 higher, reaching
            // its place at 1.
            pos.X += Helpers.Lerp(250f, 0f, tickerMachineTransition);
            pos.Y += Helpers.Lerp(-100f, 0f, tickerMachineTransition);
            pos.Y += -340f;
            Vector2 mercHighlightPos = new Vector2(pos.X - 10f, pos.Y);

            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid027, "AVAILABLE MERCENARIES", pos, new Color(212, 212, 212), 0f, TextAlign.leftTop, 0.9f);
            pos.Y += 40;
            for (int i = 0; i < ownerGeoscape.player1.controlmodes.Length; i++)
            {
                // skip mercs that are unavailable this month
                if (ownerGeoscape.player1.controlmodes[i].IsAvailable == false)
                {
                    continue;
                }
                DrawMercEntry(ownerGeoscape.player1.controlmodes[i].AssociatedGoodie.iconimage, ownerGeoscape.player1.controlmodes[i].SquadName, ownerGeoscape.player1.controlmodes[i].Name, pos);
                pos.Y += 55;
            }
            if (ownerGeoscape.player1.ActiveCard.SuperArty)
            {
                DrawMercEntry(Sprites.menu.bombIcon, "ELEPHANTBIRD Cannon", string.Empty, pos);
            }

            // button hover
            if (cardModeState == CardModeState.orders)
            {
                if (Helpers.GameFlag(CampaignModifier.chooser, ownerGeoscape.player1.GameModifiers))
                {
                    float bouncingOffset = Helpers.Pulse(6f, 4f);
                    float bouncingOffsetY = Helpers.Pulse(2f, 4f);
                    Assets.screenManager.drawmanager.DrawString(Assets.Fonts.din018, "CLICK HERE TO\nSELECT MERCS", mercHighlightPos + new Vector2(-10f + bouncingOffset, 100f + bouncingOffsetY), new Color(255, 200, 0), 0.05f, TextAlign.RightTop, 0.6f);
                    Assets.screenManager.drawmanager.Draw(Sprites.tut_arrow1, mercHighlightPos + new Vector2(-30f + bouncingOffset, 160f + bouncingOffsetY), new Color(255, 200, 0), 1.57f, FADEOUTTIME);
                }

                float xPos = Assets.screenManager.inputmanager.MousePos.X;
                float yPos = Assets.screenManager.inputmanager.MousePos.Y;
                if (xPos > mercHighlightPos.X && xPos < mercHighlightPos.X + 250f && yPos > mercHighlightPos.Y && yPos < mercHighlightPos.Y + 295f)
                {
                    Assets.screenManager.drawmanager.DrawBorder((int)mercHighlightPos.X, (int)mercHighlightPos.Y, 250, 295, new Color(96, 128, 96));
                    Assets.screenManager.drawmanager.DrawTooltip(mercTooltip);

                    // A click opens the chooser only with the chooser modifier set and when the
                    // geoscape is the top screen, so it does not reach the geoscape while another
                    // screen is above it.
                    if (
                        Assets.screenManager.inputmanager.MouseLeftClick == true &&
                        Assets.screenManager.IsTopScreen(ownerGeoscape) &&
                        Helpers.GameFlag(CampaignModifier.chooser, ownerGeoscape.player1.GameModifiers)
                        )
                    {
                        OnClickMercs();
                    }
                }
            }
            
        }

        /// <summary>
        /// Icon on the left, then the squad name with the merc type 20 pixels below it in a dimmer
        /// grey.
        /// </summary>
        private void DrawMercEntry(SpriteData icon, string squadname, string merctype, Vector2 pos)
        {
            Assets.screenManager.drawmanager.Draw(icon, pos + new Vector2(16f, 4f), new Color(212, 212, 212), 0f, 1f);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, squadname, pos + new Vector2(40, 0f), new Color(224, 224, 224), 0f, TextAlign.leftCenter, 0.6f);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, merctype, pos + new Vector2(40, 20f), new Color(160, 160, 160), 0f, TextAlign.leftCenter, 0.6f);
        }
        /// <summary>
        /// Position, rotation and text angle use the smoothstepped transition while both scales use
        /// the raw value. The machine shrinks from 5 to 1 and the date text from 48 to 3.5, with
        /// the year offset by START_YEAR.
        /// </summary>
        private void DrawTickerMachine()
        {
            float reveal = Helpers.smoothstep(tickerMachineTransition);
            Vector2 posOffscreen = new Vector2(Constants.optionsData.VideoWidth + 700, Constants.optionsData.VideoHeight + 50);
            Vector2 posOnscreen = Helpers.GetScreenCenter() + new Vector2(-350, -50);
            Vector2 machinePos = Helpers.Lerp(posOffscreen, posOnscreen, reveal);
            machinePos.Y += Helpers.Pulse(5f, 2f);
            float machineRotation = Helpers.Lerp(-0.5f, 0f, reveal) + Helpers.Pulse(0.05f, 1f);
            float machineScale = Helpers.Lerp(5f, 1f, tickerMachineTransition);
            float textScale = Helpers.Lerp(48f, 3.5f, tickerMachineTransition);
            float angle = Helpers.Lerp(-1.8f, 0f, reveal);
            Assets.screenManager.drawmanager.Draw(Sprites.tickerMachine, machinePos, Color.White, machineRotation, machineScale);
            string str = string.Format("{0} {1}", Helpers.GetMonthName(ownerGeoscape.DateMonth), ownerGeoscape.DateYear + Constants.START_YEAR);
            Assets.screenManager.drawmanager.DrawStringOutline(Assets.Fonts.accid099, str, machinePos + new Vector2(90, -250), new Color(224, 224, 224), Color.Black, angle, TextAlign.leftCenter, textScale);

            // The loaded mod name is printed on the machine only when one is set.
            if(!string.IsNullOrEmpty(Constants.loadedModName))
            {
                Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share027, Constants.loadedModName, machinePos + new Vector2(93, -165), Color.White, angle, TextAlign.leftCenter, 0.7f);
            }
            
        }
        /// <summary>
        /// The tape slides in from one screen width to the left and 300 pixels up. It is a 64-pixel
        /// strip ending 128 pixels short of the right edge, where the rip sprite is drawn, and it
        /// shows the name and description of the card at cardIndex.
        /// </summary>
        private void DrawTickerTape()
        {
            int width = Constants.optionsData.VideoWidth;
            int height = Constants.optionsData.VideoHeight;
            Vector2 tapePos = new Vector2(0, 0);
            tapePos.X += Helpers.Lerp(-Constants.optionsData.VideoWidth, 0, Helpers.smoothstep(tickerTapeTransition));
            tapePos.Y += Helpers.Lerp(-300f, 0, Helpers.smoothstep(tickerTapeTransition));

            // tape
            int tapeWidth = width - 128;
            Assets.screenManager.drawmanager.Draw(
                Sprites.blank,
                new Vector2(0f, height / 2 - 32) + tapePos,
                Color.White,
                0f,
                new Vector2(0, 0),
                new Vector2(tapeWidth, 64)
                );

            Assets.screenManager.drawmanager.Draw(Sprites.paper.rip,
                new Vector2(width - 128, height / 2 - 32) + tapePos,
                Color.White,
                0f,
                1f, TextAlign.leftTop,
                new Vector2(0, 0));


            Color lineColor = new Color(120, 100, 80, 96);
            // upper border
            Assets.screenManager.drawmanager.Draw(
                Sprites.paper.line1,
                new Vector2(0f, height / 2 - 32) + tapePos,
                lineColor,
                0f,
                new Vector2(0, 0),
                new Vector2(tapeWidth + 20, 32)
                );

            // bottom border
            Assets.screenManager.drawmanager.Draw(
                Sprites.paper.line1,
                new Vector2(width - 116, height / 2 + 32) + tapePos,
                lineColor,
                3.14f,
                new Vector2(0, 0),
                new Vector2(width, 32)
                );

            // text
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.veteran027, ownerGeoscape.player1.cards[ownerGeoscape.player1.cardIndex].Name,
                new Vector2(width / 2, height / 2 - 15) + tapePos,
                Color.Black,
                0f,
                TextAlign.CenterCenter,
                0.7f);

            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.din027, ownerGeoscape.player1.cards[ownerGeoscape.player1.cardIndex].Description,
                new Vector2(width / 2, height / 2 + 8) + tapePos,
                new Color(0, 0, 0, 224),
                0f,
                TextAlign.CenterCenter,
                MACHINETIME
                );
        }
    }
}
