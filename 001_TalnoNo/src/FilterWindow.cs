/*
 * Runs the in-game top bar: its slide-in animation, a drop-down menu, game-speed controls, and the
 * optional research and Llama Bomb buttons. The owning screen calls UpdateInput each frame to
 * advance the animations and handle mouse and key input, then calls Draw, DrawScientistsRescued or
 * DrawRestartPrompt to render the same state. The bar moves from dormant to rising to orders;
 * input is handled only in orders, and nothing is drawn while dormant. Menu buttons and hotkeys
 * route to the same OnClick handlers, which mostly close the drop-down and push a new screen onto
 * Assets.screenManager. Speed changes go through Player and trigger an on-screen speed readout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// Contains the top bar with its dropdown menu, game speed controls and research/llama buttons.
    /// </summary>
    public class FilterWindow
    {
        /// <summary>
        /// Drop-down menu state. Dormant means closed or closing, and displayTransition falls
        /// toward 0. Active means opening or open, and displayTransition rises toward 1.
        /// </summary>
        enum DropDownState
        {
            dormant,
            active
        }
        /// <summary>
        /// Whole-bar state. Dormant means hidden, with no input and no drawing. Rising means
        /// sliding in, with input ignored. Orders means fully shown and interactive, which is the
        /// only state in which hotkeys and buttons respond.
        /// </summary>
        enum FilterWindowState
        {
            dormant,
            rising,
            orders
        }

        /// <summary>
        /// Distance from the right screen edge to the Llama button's X. PositionMenuItems reuses it
        /// so the button tracks the video width.
        /// </summary>
        private const int LLAMABUTTON_OFFSET = 490;
        /// <summary>
        /// Mouse X below this, while inside the top strip, counts as hovering the reveal
        /// (magnifier) button that opens the drop-down.
        /// </summary>
        const int REVEALBUTTON_MAX_X = 40;
        /// <summary>
        /// Seconds for the drop-down to open. Closing uses DROPDOWNTRANS_OFF_TIME, so the menu
        /// opens twice as fast as it closes.
        /// </summary>
        const float DROPDOWNTRANS_ON_TIME = 0.2f;
        const float DROPDOWNTRANS_OFF_TIME = 0.4f;
        const int BUTTONWIDTH = 250;
        const int BUTTONHEIGHT = 40;
        const int SPEEDBUTTONWIDTH = 60;
        const float RISINGTIME = 0.4f;

        /// <summary>
        /// Drop-down open amount, from 0 (closed) to 1 (open). It drives the panel slide and the
        /// reveal-button pop.
        /// </summary>
        float displayTransition = 0;
        DropDownState dropDownState = DropDownState.dormant;
        FilterWindowState filterWindowState = FilterWindowState.dormant;

        /// <summary>
        /// Progress through the rising animation. It is reset to 0 once the bar reaches orders.
        /// </summary>
        float stateTransition = 0;
        /// <summary>
        /// Slide-in amount of the top bar, from 0 (above the screen) to 1 (in place). The Draw
        /// methods lerp their Y offsets with it.
        /// </summary>
        float barTransition = 0;
        /// <summary>
        /// Menu buttons in display order, followed by exactly three speed buttons (pause, decrease,
        /// increase). The index properties and DrawButtonImage depend on this order.
        /// </summary>
        MenuButton[] dropdownButtons;

        Player player;
        /// <summary>
        /// Set to 1 whenever the speed changes. Draw shows the "Game speed" banner while it stays
        /// above 0.
        /// </summary>
        float timescaleTransition = 0;

        /// <summary>
        /// Auto-repeat countdowns for the + and - keys. They reset to 0.5 while the key is up.
        /// </summary>
        float holdPlusTimer = 0;
        float holdMinusTimer = 0;

        /// <summary>
        /// Public switches the owner sets. A button appears only when its switch is true and the
        /// matching player milestone is also set.
        /// </summary>
        public bool researchButtonAvailable;
        public bool llamaButtonAvailable;
        MenuButton researchButton;
        MenuButton llamaButton;

        /// <summary>
        /// Callbacks from the owner. Restart and concede may be null, and then their menu buttons
        /// are never created.
        /// </summary>
        System.EventHandler<EventArgs> saveEvent;
        System.EventHandler<EventArgs> restartEvent;
        System.EventHandler<EventArgs> concedeEvent;
        /// <summary>
        /// Optional owners set through SetCityscape and SetGeoscape. The Llama flow needs the
        /// geoscape, and the main-menu handler only notifies the cityscape when it is present.
        /// </summary>
        CityScape ownerCityscape;
        GeoScape ownerGeoscape;

        /// <summary>
        /// Speed saved when pausing, so unpausing can restore it. A value of 0.1 or less means none
        /// was saved.
        /// </summary>
        float lastTimescale = 0;
        /// <summary>
        /// Glow animation progress for the scientist counter. DoScientistGlow resets it to 0, and
        /// UpdateInput advances it back to 1.
        /// </summary>
        float scienceGlowTransition = 0;

        /// <summary>
        /// Builds the drop-down as a column of 250x40 buttons centred at X=125, so they span X
        /// 0–250. Each row is placed 40 px below the previous one, starting at SUPPLYBAR_HEIGHT+20.
        /// The speed row always goes one row below the last menu button.
        /// </summary>
        public FilterWindow(Player player1, EventHandler<EventArgs> saveevent, System.EventHandler<EventArgs> restartevent, System.EventHandler<EventArgs> concedeevent)
        {
            saveEvent = saveevent;
            player = player1;
            
            
            // The running offset grows by one BUTTONHEIGHT per added row. With no restart and no
            // concede there are six menu rows, so the speed row sits at offset 240.
            List<MenuButton> tempbuttons = new List<MenuButton>();
            int offset = 0;
            MenuButton newbutton = new MenuButton(125, Constants.SUPPLYBAR_HEIGHT + offset + 20, BUTTONWIDTH, BUTTONHEIGHT, new EventHandler<EventArgs>(OnClickMainMenu));
            newbutton.name = "Menu";
            newbutton.SetTooltip(new string[] { "Menu [ESC]", "----------------", "Game and system options." });
            tempbuttons.Add(newbutton);

            offset += BUTTONHEIGHT;
            newbutton = new MenuButton(125, Constants.SUPPLYBAR_HEIGHT + offset + 20, BUTTONWIDTH, BUTTONHEIGHT, new EventHandler<EventArgs>(OnClickZedpedia));
            newbutton.name = "Zedpedia (help)";
            newbutton.SetTooltip(new string[] {
                "Zedpedia [F1]",
                "----------------",
                "Collected help files", 
                "and Zed research."
            });
            tempbuttons.Add(newbutton);

            offset += BUTTONHEIGHT;
            newbutton = new MenuButton(125, Constants.SUPPLYBAR_HEIGHT + offset + 20, BUTTONWIDTH, BUTTONHEIGHT, new EventHandler<EventArgs>(OnClickLog));
            newbutton.name = "Campaign Log";
            newbutton.SetTooltip(new string[] { 
                "Campaign Log [F2]", 
                "----------------", 
                "Recorded campaign log of",
                "pertinent events."
            });
            tempbuttons.Add(newbutton);

            offset += BUTTONHEIGHT;
            newbutton = new MenuButton(125, Constants.SUPPLYBAR_HEIGHT + offset + 20, BUTTONWIDTH, BUTTONHEIGHT, new EventHandler<EventArgs>(OnClickVictory));
            newbutton.name = "Victory Track";
            newbutton.SetTooltip(new string[] {
                "Victory Track [F3]", 
                "----------------",
                "View how close to victory",
                "you currently are."
            });
            tempbuttons.Add(newbutton);

            offset += BUTTONHEIGHT;
            newbutton = new MenuButton(125, Constants.SUPPLYBAR_HEIGHT + offset + 20, BUTTONWIDTH, BUTTONHEIGHT, new EventHandler<EventArgs>(OnClickRoster));
            newbutton.name = "Mercenary Roster";
            newbutton.SetTooltip(new string[] {
                "Mercenary Roster [F4]", 
                "----------------",
                "View and upgrade your", 
                "hired mercenaries."
            });
            tempbuttons.Add(newbutton);



            offset += BUTTONHEIGHT;
            newbutton = new MenuButton(125, Constants.SUPPLYBAR_HEIGHT + offset + 20, BUTTONWIDTH, BUTTONHEIGHT, new EventHandler<EventArgs>(OnClickAddPlayer));
            newbutton.name = "Add/Remove Players";
            newbutton.SetTooltip(new string[] {
                "Add/Remove Players [F5]", 
                "----------------",
                "Add or remove players, and", 
                "configure joystick buttons."
            });
            tempbuttons.Add(newbutton);

            // The restart row exists only when a restart handler was given. Its presence shifts
            // every later row, including the speed row, down by 40 px.
            if (restartevent != null)
			{
                restartEvent = restartevent;

				offset += BUTTONHEIGHT;
				newbutton = new MenuButton(125, Constants.SUPPLYBAR_HEIGHT + offset + 20, BUTTONWIDTH, BUTTONHEIGHT, new EventHandler<EventArgs>(OnClickRestart));
				newbutton.name = "Restart mission";
				newbutton.SetTooltip(new string[] {
				"Restart mission [F9]", 
                "----------------",
				"Restart the current mission."});
				tempbuttons.Add(newbutton);
			}

            if (concedeevent != null)
            {
                concedeEvent = concedeevent;

                offset += BUTTONHEIGHT;
                newbutton = new MenuButton(125, Constants.SUPPLYBAR_HEIGHT + offset + 20, BUTTONWIDTH, BUTTONHEIGHT, new EventHandler<EventArgs>(OnClickConcede));
                newbutton.name = "Concede";
                newbutton.SetTooltip(new string[] {
                "Concede", 
                "----------------",
                "Abandon this mission."});
                tempbuttons.Add(newbutton);
            }

            // Speed row. Pause (40 wide, centred X=20) spans 0–40, decrease (60 wide, centred
            // X=70) spans 40–100, and increase (centred X=220) spans 190–250. That leaves 100–190
            // free for the percentage readout drawn in Draw.
            offset += BUTTONHEIGHT;
            int xoff = 20;
            newbutton = new MenuButton(xoff, Constants.SUPPLYBAR_HEIGHT + offset + 20, BUTTONHEIGHT, BUTTONHEIGHT, new EventHandler<EventArgs>(OnClickPause));
            newbutton.SetTooltip(new string[] {
                "Pause [Spacebar]", 
                "--------------------",
                "Toggle pause during",
                "missions."}); 
            tempbuttons.Add(newbutton);

            xoff += 50;
            newbutton = new MenuButton(xoff, Constants.SUPPLYBAR_HEIGHT + offset + 20, SPEEDBUTTONWIDTH, BUTTONHEIGHT, new EventHandler<EventArgs>(OnClickDecrease));
            newbutton.SetTooltip(new string[] {
                "Decrease speed [-]", 
                "--------------------",
                "Decrease mission game speed."}); 
            tempbuttons.Add(newbutton);

            xoff = 220;
            newbutton = new MenuButton(xoff, Constants.SUPPLYBAR_HEIGHT + offset + 20, SPEEDBUTTONWIDTH, BUTTONHEIGHT, new EventHandler<EventArgs>(OnClickIncrease));
            newbutton.SetTooltip(new string[] {
                "Increase speed [+]", 
                "--------------------",
                "Increase mission game speed."}); 
            tempbuttons.Add(newbutton);

            // The array is fixed from here on, and the speed buttons are its last three entries.
            dropdownButtons = tempbuttons.ToArray();

            // Research and Llama buttons sit at Y=19 in the top strip, measured from the right
            // edge of the current video width. PlayClickSound is enabled on both.
            researchButton = new MenuButton(Constants.optionsData.VideoWidth - 260, 19, 230, 30, new EventHandler<EventArgs>(OnClickResearch));
            researchButton.playClickSound = true;
            llamaButton = new MenuButton(Constants.optionsData.VideoWidth - LLAMABUTTON_OFFSET, 19, 200, 30, new EventHandler<EventArgs>(OnClickLlamaConfirm));
            llamaButton.playClickSound = true;

        }
        /// <summary>
        /// The speed-button indices are counted back from the end because the menu holds six to
        /// eight rows. With both restart and concede there are 11 buttons, giving pause 8, decrease
        /// 9 and increase 10.
        /// </summary>
        private int PAUSEINDEX {get{ return dropdownButtons.Length - 3;}}
        private int REWINDINDEX {get { return dropdownButtons.Length - 2; }}
        private int FORWARDINDEX { get { return dropdownButtons.Length - 1; } }

        /// <summary>
        /// True while the drop-down is open or opening.
        /// </summary>
        public bool isActive
        {
            get { return (dropDownState == DropDownState.active); }
        }
        /// <summary>
        /// True only once the bar is fully in and accepting input.
        /// </summary>
        public bool filterbarActive
        {
            get { return (filterWindowState == FilterWindowState.orders); }
        }

        
        /*public**********************************************************/

        public void SetCityscape(CityScape city)
        {
            this.ownerCityscape = city;
        }
        public void SetGeoscape(GeoScape geo)
        {
            this.ownerGeoscape = geo;
        }
        /// <summary>
        /// Closes the drop-down before invoking the concede callback with null sender and args.
        /// </summary>
        private void OnClickConcede(object sender, EventArgs e)
        {
            if (concedeEvent == null)
                return;
            KillMenu();
            concedeEvent.Invoke(null, null);
        }

        private void OnClickRestart(object sender, EventArgs e)
		{
			if (restartEvent == null)
				return;
			restartEvent.Invoke(null, null);
		}


        /// <summary>
        /// Re-anchors the two top-right buttons to the current video width, keeping their Y. Call
        /// it after the resolution changes, since the constructor captured the width at that time.
        /// </summary>
        public void PositionMenuItems()
        {
            researchButton.SetPosition(Constants.optionsData.VideoWidth - 260, researchButton.PositionY);
            llamaButton.SetPosition(Constants.optionsData.VideoWidth - LLAMABUTTON_OFFSET, researchButton.PositionY);
        }
        /// <summary>
        /// Requires a geoscape owner; without one, nothing happens. If the player has fewer than
        /// LLAMA_COST scientists, it plays an error sound and shows an explanation popup. Otherwise
        /// it asks for confirmation, and the purchase itself happens only in OnClickLlama.
        /// </summary>
        private void OnClickLlamaConfirm(object sender, EventArgs e)
        {
            if (ownerGeoscape == null)
                return;
            if (ownerGeoscape.player1.Scientists < Constants.LLAMA_COST)
            {
                Assets.screenManager.audiomanager.PlaySound("clickerror");
                string st = string.Format("It costs {0} scientists to request Llama Bombs. You currently have {1} scientists.", Constants.LLAMA_COST, ownerGeoscape.player1.Scientists);
                Popup p = new Popup("INSUFFICIENT SCIENTISTS", st);
                Assets.screenManager.AddScreen(p);
                return;
            }

            Assets.screenManager.audiomanager.PlaySound("llama");
            // The bomb count shown comes from indexing LLAMA_UPG_AMOUNTS with the player's current
            // llama-bomb upgrade level.
            string s = string.Format("Spend {0} scientists to purchase {1} Llama Bombs?", Constants.LLAMA_COST, Constants.LLAMA_UPG_AMOUNTS[ownerGeoscape.player1.UpgradeArray(UpgradeType.llamabombLevel)]);
            YesNoPopup popup = new YesNoPopup("LLAMA CONFIRMATION", s, null, new EventHandler<EventArgs>(OnClickLlama));
            Assets.screenManager.AddScreen(popup);
        }
        /// <summary>
        /// Confirmation handler from the yes/no popup. It deducts the cost through a negative
        /// AddScientists call and then switches the geoscape into llama mode.
        /// </summary>
        private void OnClickLlama(object sender, EventArgs e)
        {
            ownerGeoscape.player1.AddScientists(-Constants.LLAMA_COST);
            Assets.screenManager.audiomanager.PlaySound("cashregister");
            ownerGeoscape.GotoLlamaMode();
        }
        private void OnClickResearch(object sender, EventArgs e)
        {
            Assets.screenManager.audiomanager.PlaySound("lab");
            Assets.screenManager.AddScreen(new StoreScreen(player));
        }

        private void OnClickAddPlayer(object sender, EventArgs e)
        {
            KillMenu();
            Assets.screenManager.AddScreen(new ControlSetup());
        }

        private void OnClickRoster(object sender, EventArgs e)
        {
            KillMenu();
            Assets.screenManager.AddScreen(new UpgradeScreen(player, 0));
        }

        /// <summary>
        /// Starts the slide-in from dormant. It does nothing while already in orders, and a bar
        /// that is already rising keeps its progress.
        /// </summary>
        public void Activate()
        {
            if (filterWindowState != FilterWindowState.orders)
                filterWindowState = FilterWindowState.rising;
        }

        /// <summary>
        /// Public, so it can be reached from hotkeys. It ignores calls while the bar is hidden,
        /// closes the drop-down, opens the pause menu with the save callback, and tells the
        /// cityscape it has lost focus.
        /// </summary>
        public void OnClickMainMenu(object sender, EventArgs e)
        {
            if (filterWindowState == FilterWindowState.dormant)
                return;

            this.KillMenu();
            Assets.screenManager.AddScreen(new PauseMenu(saveEvent));
            if (ownerCityscape != null)
                ownerCityscape.LostFocus();
        }

        private void OnClickLog(object sender, EventArgs e)
        {
            KillMenu();
            Assets.screenManager.AddScreen(new LogScreen(player));
        }
        /// <summary>
        /// Does nothing without a player, since the Zedpedia pages come from the player.
        /// </summary>
        private void OnClickZedpedia(object sender, EventArgs e)
        {
            if (player == null)
                return;
            KillMenu();
            Assets.screenManager.AddScreen(new Zedpedia(player.zedpedia_Pages, null));
        }
        private void OnClickVictory(object sender, EventArgs e)
        {
            KillMenu();
            Assets.screenManager.AddScreen(new VictoryTrack(null, player));
        }
        /// <summary>
        /// Holding Control applies a -90 step and plays the pause sound. Otherwise the step is
        /// -0.1. The sound is chosen before the change: a lower-pitched click if the speed was
        /// still above TIMESCALE_MIN, or "clickselect" if it was already at the minimum.
        /// </summary>
        private void OnClickDecrease(object sender, EventArgs e)
        {
            if (Assets.screenManager.inputmanager.HoldControl)
            {
                this.ChangeTimescale(-90);
                Assets.screenManager.audiomanager.PlaySound("pause");
            }
            else
            {
                if (player.TimeScale > Constants.TIMESCALE_MIN)
                    Assets.screenManager.audiomanager.PlaySound("click",0.9f);
                else
                    Assets.screenManager.audiomanager.PlaySound("clickselect");
                this.ChangeTimescale(-0.1f);
            }
        }
        /// <summary>
        /// Mirror of OnClickDecrease. Control gives a +90 step. A plain click adds 0.1 and plays a
        /// higher-pitched click, unless the speed was already at TIMESCALE_MAX.
        /// </summary>
        private void OnClickIncrease(object sender, EventArgs e)
        {
            if (Assets.screenManager.inputmanager.HoldControl)
            {
                Assets.screenManager.audiomanager.PlaySound("unpause");
                this.ChangeTimescale(90);

            }
            else
            {
                if (player.TimeScale < Constants.TIMESCALE_MAX)
                    Assets.screenManager.audiomanager.PlaySound("click",1.1f);
                else
                    Assets.screenManager.audiomanager.PlaySound("clickselect");
                this.ChangeTimescale(0.1f);
            }
        }
        /// <summary>
        /// Control plus pause jumps straight to 0.7 speed. Otherwise the speed toggles. Above 0.1,
        /// the current speed is stored and a -999 step is applied. At 0.1 or below, the stored
        /// speed is restored, falling back to TIMESCALE_DEFAULT when nothing above 0.1 was stored,
        /// such as before the first pause.
        /// </summary>
        private void OnClickPause(object sender, EventArgs e)
        {
            if (Assets.screenManager.inputmanager.HoldControl)
            {
                this.SetTimescale(0.7f);
                Assets.screenManager.audiomanager.PlaySound("unpause");
            }
            else
            {
                if (player.TimeScale > 0.1f)
                {
                    this.lastTimescale = player.TimeScale;
                    this.ChangeTimescale(-999f);
                    Assets.screenManager.audiomanager.PlaySound("pause");
                }
                else
                {
                    // lastTimescale starts at 0, so a first unpause with nothing stored uses the
                    // default speed.
                    if (lastTimescale <= 0.1f)
                        lastTimescale = Constants.TIMESCALE_DEFAULT;
                    this.SetTimescale(lastTimescale);
                    Assets.screenManager.audiomanager.PlaySound("unpause");
                }
            }
        }

        /// <summary>
        /// Controls the top bar. Definition: true = hidden, false = showing
        /// </summary>
        public void HideFilterWindow(bool value)
        {
            if (value)
                filterWindowState = FilterWindowState.dormant;
            else
                filterWindowState = FilterWindowState.orders;
        }
        /// <summary>
        /// Closes the drop-down instantly. Resetting displayTransition to 0 skips the closing
        /// slide, so the panel is gone before the next screen appears.
        /// </summary>
        private void KillMenu()
        {
            dropDownState = DropDownState.dormant;
            displayTransition = 0;
        }
        /// <summary>
        /// Lets the owner know the mouse is over this UI: anywhere in the top strip, or inside the
        /// open drop-down panel.
        /// </summary>
        public bool isCurrentlyHovering()
        {
            if (Assets.screenManager.inputmanager.MousePos.Y < Constants.SUPPLYBAR_HEIGHT)
                return true;
            if (dropDownState == DropDownState.active)
            {
                if (IsMouseInPanel())
                    return true;
            }
            return false;
        }

        
        /// <summary>
        /// The reveal hotspot is the top-left corner of the strip, with X below 40 and Y above the
        /// bar's bottom.
        /// </summary>
        private bool IsRevealButtonHovering(InputManager inputManager)
        {
            
            if (inputManager.MousePos.X < REVEALBUTTON_MAX_X && inputManager.MousePos.Y < Constants.SUPPLYBAR_HEIGHT)
                return true;
            return false;
        }

        /// <summary>
        ///Minor optimization, only monitors the region around the dropdown menu.
        /// </summary>
        private bool IsMouseInPanel()
        {
            // The panel box is X below 250 and Y from SUPPLYBAR_HEIGHT down to SUPPLYBAR_HEIGHT +
            // (Length-2)*40. Because the three speed buttons share one row, Length-3 menu rows
            // plus the speed row fill exactly Length-2 rows. The reveal hotspot also counts, so
            // the menu stays open while the mouse moves from the corner into the panel.
            if ((Assets.screenManager.inputmanager.MousePos.X < BUTTONWIDTH && //horizontal
                Assets.screenManager.inputmanager.MousePos.Y > (Constants.SUPPLYBAR_HEIGHT - 1) && //vertical 
                Assets.screenManager.inputmanager.MousePos.Y < (Constants.SUPPLYBAR_HEIGHT + ((dropdownButtons.Length - 2) * BUTTONHEIGHT)))//vertical 
                || IsRevealButtonHovering(Assets.screenManager.inputmanager))
                return true;
            return false;
        }

        

        /// <summary>
        /// Both speed helpers route through Player and restart the on-screen speed banner by
        /// setting timescaleTransition to 1.
        /// </summary>
        private void SetTimescale(float amt)
        {
            player.SetTimescale(amt);
            timescaleTransition = 1;
        }
        private void ChangeTimescale(float delta)
        {
            player.ChangeTimescale(delta);
            timescaleTransition = 1;
        }
        /// <summary>
        /// Restarts the glow burst around the scientist counter drawn by DrawScientistsRescued.
        /// </summary>
        public void DoScientistGlow()
        {
            scienceGlowTransition = 0;
        }

        /// <summary>
        /// Spacebar toggles pause. For + and -, the initial keypress fires once. While the key is
        /// held, the countdown starts at 0.5 s and then refires every 0.07 s. For example, a 0.6 s
        /// hold gives the press step plus one repeat at 0.5 s.
        /// </summary>
        private void HandleTimeControl(float elapsedTime, InputManager inputManager)
        {
            if (inputManager.PressSpacebar)
                OnClickPause(null,null);


            
            if (inputManager.HoldPlus)//auto repeat
            {
                if (inputManager.PressPlus)
                {
                    OnClickIncrease(null, null);
                }
                holdPlusTimer -= elapsedTime;
                if (holdPlusTimer <= 0)
                {
                    OnClickIncrease(null, null);
                    holdPlusTimer = 0.07f;
                }
            }
            else
                holdPlusTimer = 0.5f;
            //----------------------------------
            if (inputManager.HoldMinus)//auto repeat
            {
                if (inputManager.PressMinus)
                {
                    OnClickDecrease(null, null);
                }
                holdMinusTimer -= elapsedTime;
                if (holdMinusTimer <= 0)
                {
                    OnClickDecrease(null, null);
                    holdMinusTimer = 0.07f;
                }
            }
            else
                holdMinusTimer = 0.5f;
                
        }

        public void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            // The glow advances even while the bar is hidden, so a glow started then has finished
            // by the time the bar appears.
            if (scienceGlowTransition < 1f)
                scienceGlowTransition = Helpers.Transition(elapsedTime, scienceGlowTransition, 0.4f);
            // A hidden bar takes no input at all.
            if (filterWindowState == FilterWindowState.dormant)//no change.
                return;
            //---
            if (filterWindowState == FilterWindowState.rising)
            {
                // Both the state and bar transitions run over RISINGTIME. Once stateTransition
                // reaches 1, the bar switches to orders. This frame returns early, so hotkeys only
                // work from the next frame.
                stateTransition = Helpers.Transition(elapsedTime, stateTransition, RISINGTIME);
                barTransition = Helpers.Transition(elapsedTime, barTransition, RISINGTIME);
                if (stateTransition >= 1)
                {
                    stateTransition = 0;
                    filterWindowState = FilterWindowState.orders;
                }

                return;
            }

            //---
            timescaleTransition = Helpers.Transition(elapsedTime, timescaleTransition, -1);

            if (inputManager.PressEsc || inputManager.PressPause)
            {
                OnClickMainMenu(null, null);
            }
            if (inputManager.PressF1)
            {
                Assets.screenManager.AddScreen(new Zedpedia(player.zedpedia_Pages, null));
            }
            if (inputManager.PressF2)
            {
                OnClickLog(null, null);
            }
            if (inputManager.PressF3)
            {
                OnClickVictory(null, null);
            }
            if (inputManager.PressF4)
            {
                OnClickRoster(null, null);
            }
            if (inputManager.PressF5)
            {
                OnClickAddPlayer(null, null);
            }
            HandleTimeControl(elapsedTime, inputManager);

            //research
            if (player.MilestoneFlag(MilestoneTypes.VM_Research) && researchButtonAvailable)
            {
                researchButton.UpdateInput(elapsedTime, inputManager);
                if (inputManager.PressR)
                    OnClickResearch(null, null);
            }
            // Same gating for the Llama button and its L hotkey, based on the llama milestone and
            // llamaButtonAvailable.
            if (player.MilestoneFlag(MilestoneTypes.VM_LlamaPurchaseable) && llamaButtonAvailable)
            {
                llamaButton.UpdateInput(elapsedTime, inputManager);
                if (inputManager.PressL)
                    OnClickLlamaConfirm(null, null);
            }


            //---
            if (dropDownState == DropDownState.dormant)
            {
                // While dormant, the panel closes at the slower DROPDOWNTRANS_OFF_TIME rate,
                // clamped so it stops at 0. Hovering the corner reveal hotspot opens the menu,
                // with a sound.
                displayTransition = Helpers.Clamp(displayTransition - Helpers.GetDelta(elapsedTime, DROPDOWNTRANS_OFF_TIME));
                //is player hovering over main window?
                if (IsRevealButtonHovering(inputManager))
                {
                    dropDownState = DropDownState.active;
                    Assets.screenManager.audiomanager.PlaySound("whoosh", 1.1f);
                }
            }
            else if (dropDownState == DropDownState.active)
            {
                // While active, the panel opens at the faster rate, clamped at 1. Leaving the
                // panel box closes it. Buttons are only updated while the mouse is inside the
                // panel.
                displayTransition = Helpers.Clamp(displayTransition + Helpers.GetDelta(elapsedTime, DROPDOWNTRANS_ON_TIME));

                //is player away from menu?
                if (!IsMouseInPanel())
                    dropDownState = DropDownState.dormant;
                else
                {
                    //menu buttons
                    for (int i = 0; i < dropdownButtons.Length; i++)
                    {
                        dropdownButtons[i].UpdateInput(elapsedTime, inputManager);
                        if (dropdownButtons[i].IsHovering && inputManager.MouseLeftClick)
                        {
                            ToggleButton(i);
                        }
                    }
                }
            }
        }

        private void ToggleButton(int index)
        {
        }
        

        /// <summary>
        /// Draws a speed icon at its button's position plus the current slide offset. It is tinted
        /// UICOLOR while hovered and white otherwise.
        /// </summary>
        private void DrawSpeedIcon(int buttonIndex, SpriteData icon, float angle, float offset)
        {
            Vector2 pos = new Vector2((float)dropdownButtons[buttonIndex].PositionX, (float)dropdownButtons[buttonIndex].PositionY);
            pos.Y += offset;
            Color textColor = Color.White;
            if (dropdownButtons[buttonIndex].IsHovering)
                textColor = Constants.UICOLOR;
            Assets.screenManager.drawmanager.Draw(icon, pos, textColor, angle, 1);
        }


        /// <summary>
        /// Draws a pulsing, blinking "Press F9 to restart" message near the screen centre. It
        /// slides in with barTransition from 2×SUPPLYBAR_HEIGHT above.
        /// </summary>
        public void DrawRestartPrompt()
        {
            if (filterWindowState == FilterWindowState.dormant)
                return;
            Vector2 transitionOffset = new Vector2(0,0);
            transitionOffset.Y += Helpers.Lerp(-Constants.SUPPLYBAR_HEIGHT * 2, 0, barTransition);
            Color hintColor = Constants.UICOLOR;
            // (int)(worldTimer*2) changes every half unit of worldTimer, so the hint colour
            // alternates at that rate.
            if((int)(Constants.worldTimer * 2) % 2 != 0)
                hintColor = new Color(192, 150,0);
            Vector2 pos = new Vector2(Constants.optionsData.VideoWidth / 2, Constants.optionsData.VideoHeight / 2 - 30) + transitionOffset;
            pos.Y += Helpers.Pulse(4, 4);
            string message = "Press F9 to restart";
            // The black text drawn at +3,+3 is a drop shadow behind the outlined text.
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid063, message, pos + new Vector2(3, 3), Color.Black, 0, TextAlign.CenterCenter, 1.8f);
            Assets.screenManager.drawmanager.DrawStringOutline(Assets.Fonts.accid063, message, pos, hintColor, new Color(0, 0, 0,96), 0, TextAlign.CenterCenter, 1.8f);
        }

        /// <summary>
        /// Draws the scientist icon and count just left of the research button, at X = width-310.
        /// It shows a "Scientists rescued" tooltip when the mouse is within X pos-16 to pos+30 and
        /// Y 0 to SUPPLYBAR_HEIGHT-5.
        /// </summary>
        public void DrawScientistsRescued(int amount)
        {
            if (filterWindowState == FilterWindowState.dormant)//no change.
                return;
            Vector2 transitionOffset = new Vector2(0, 0);
            transitionOffset.Y += Helpers.Lerp(-Constants.SUPPLYBAR_HEIGHT * 2, 0, barTransition);

            Vector2 pos = new Vector2(Constants.optionsData.VideoWidth - 310, 15);
            pos += transitionOffset;
            if (scienceGlowTransition < 1)
            {
                // As scienceGlowTransition goes from 0 to 1, the glow shrinks from scale 14 to 0.2
                // while its colour lerps from transparent to white.
                Assets.screenManager.drawmanager.Draw(Sprites.particles.lightdonut64, pos, Helpers.Lerp(new Color(255, 255, 255,0), Color.White, scienceGlowTransition),0, Helpers.Lerp(14, 0.2f, scienceGlowTransition));
            }
            Assets.screenManager.drawmanager.DrawScientistIcon(pos);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.din018, amount.ToString(), pos + new Vector2(15,-1), Color.White, 0, TextAlign.leftCenter, 0.6f);

            if (Helpers.IsPointInBox((int)pos.X - 16, (int)pos.X + 30, 0, Constants.SUPPLYBAR_HEIGHT - 5, Assets.screenManager.inputmanager.MousePos.X, Assets.screenManager.inputmanager.MousePos.Y))
            {
                Assets.screenManager.drawmanager.DrawTooltip(new string[] { "Scientists rescued" });
            }

        }

        /// <summary>
        /// Draws, in order: the drop-down panel if it is open at all, the black top strip and
        /// reveal button, the planning label, the speed banner, and the two optional buttons. The
        /// strip is drawn after the panel, so it covers the panel's upper part while it slides.
        /// </summary>
        public void Draw(CityScape.CityScapeState cityState)
        {
            if (filterWindowState == FilterWindowState.dormant)
                return;
            Vector2 transitionOffset = new Vector2(0, 0);
            // The bar starts one SUPPLYBAR_HEIGHT above the screen and lerps to 0 as barTransition
            // reaches 1.
            transitionOffset.Y += Helpers.Lerp(-Constants.SUPPLYBAR_HEIGHT, 0, barTransition);
            if (displayTransition > 0)//filterbar
            {
                // The panel hides by moving up by its full height, SUPPLYBAR_HEIGHT plus 40 per
                // button. Smoothstep eases both ends. At displayTransition 0.5, smoothstep gives
                // 0.5, so the panel is halfway up.
                float panelHeight = Constants.SUPPLYBAR_HEIGHT + dropdownButtons.Length * BUTTONHEIGHT;
                float offsetWhileClosing = Helpers.Lerp(-panelHeight, 0, Helpers.smoothstep(displayTransition));
                // The percentage box sits between the decrease and increase buttons. It spans X
                // 100–190, and its top edge matches the top of the speed row, which is the last
                // button's centre minus 20.
                Vector2 pos = new Vector2(100, dropdownButtons[dropdownButtons.Length - 1].PositionY - 20);
                pos.Y += offsetWhileClosing;
                int panelwidth = 90;
                Assets.screenManager.drawmanager.Draw(Sprites.blank, pos, new Color(0, 0, 0, 192), 0, new Vector2(0, 0), new Vector2(panelwidth, 40));

                // The speed is shown as a rounded percentage, so a TimeScale of 0.7 reads "70%".
                int perc = System.Convert.ToInt32(100 * player.TimeScale);
                string txt = string.Format("{0}%",perc);
                Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, txt, pos + new Vector2(panelwidth / 2, 17), Color.White, 0, TextAlign.CenterCenter, 0.6f);

                //buttons
                for (int i = 0; i < dropdownButtons.Length; i++)
                {
                    DrawFilterButton(i);
                }
                
                // The speed icons are drawn over the generic button backgrounds. Rewind reuses the
                // fast-forward sprite rotated by about half a turn (3.14 rad).
                DrawSpeedIcon(PAUSEINDEX, Sprites.menu.pause, 0, offsetWhileClosing);
                DrawSpeedIcon(REWINDINDEX, Sprites.menu.fastForward, 3.14f, offsetWhileClosing); 
                DrawSpeedIcon(FORWARDINDEX, Sprites.menu.fastForward, 0, offsetWhileClosing); 

            }

            Assets.screenManager.drawmanager.Draw(Sprites.blank, new Vector2(0, 0) + transitionOffset, new Color(0, 0, 0), 0, new Vector2(0, 0), new Vector2(Constants.optionsData.VideoWidth, Constants.SUPPLYBAR_HEIGHT));
            //reveal button
            DrawRevealButton(transitionOffset);


            if (cityState == CityScape.CityScapeState.planning)
            {
                Assets.screenManager.drawmanager.DrawStringOutline(Assets.Fonts.fette027, "PLANNING PHASE", new Vector2(Constants.optionsData.VideoWidth / 2, 14) + transitionOffset, Color.White, Color.Black, 0, TextAlign.CenterCenter, 0.8f);
            }

            // The banner appears at the screen centre for as long as timescaleTransition is
            // positive after any speed change.
            if (timescaleTransition > 0)
            {
                int tempInt = System.Convert.ToInt32(100 * player.TimeScale);
                string text = string.Format("Game speed: {0}%", tempInt);


                Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid036, text, Helpers.GetScreenCenter() + new Vector2(2, 2), Color.Black, 0, TextAlign.CenterCenter, 1.2f);
                Assets.screenManager.drawmanager.DrawStringOutline(Assets.Fonts.accid036, text, Helpers.GetScreenCenter(), Constants.UICOLOR, Color.Black, 0, TextAlign.CenterCenter, 1.2f);
            }

            if (player.MilestoneFlag(MilestoneTypes.VM_Research) && researchButtonAvailable)
            {
                DrawResearchButton(transitionOffset);
            }

            if (player.MilestoneFlag(MilestoneTypes.VM_LlamaPurchaseable) && llamaButtonAvailable)
            {
                DrawLlamaButton(transitionOffset);
            }


        }//end of function.

        /// <summary>
        /// Draws the Llama button as a rounded rectangle. Four copies offset by about ±1.5 px in
        /// the border colour form an outline, then the fill goes on top. Hover fades the border
        /// toward orange and the fill toward white.
        /// </summary>
        private void DrawLlamaButton(Vector2 transitionOffset)
        {
            int width = llamaButton.Width - 14;

            Color c1 = new Color(225, 120, 0);
            Color borderColor = Helpers.Lerp(Color.White, c1, llamaButton.HoverTransition);
            Color textColor = Helpers.Lerp(c1, Color.White, llamaButton.HoverTransition);
            Color iconColor = Color.White;
            // When not hovered, the icon and label pulse between white and light grey. When
            // hovered, they turn orange.
            if (!llamaButton.IsHovering)
                iconColor = Helpers.Lerp(Color.White, new Color(224, 224, 224), 0.5f + Helpers.Pulse(0.49f, 6f));
            else
                iconColor = c1;
            Vector2 topLeft = new Vector2(llamaButton.PositionX, llamaButton.PositionY) + transitionOffset;
            Assets.screenManager.drawmanager.DrawRoundRectangle(topLeft + new Vector2(-1.5f, -1.5f), width, borderColor, 30);
            Assets.screenManager.drawmanager.DrawRoundRectangle(topLeft + new Vector2(1.5f, -1.5f), width, borderColor, 30);
            Assets.screenManager.drawmanager.DrawRoundRectangle(topLeft + new Vector2(-1.5f, 1.2f), width, borderColor, 30);
            Assets.screenManager.drawmanager.DrawRoundRectangle(topLeft + new Vector2(1.5f, 1.2f), width, borderColor, 30);
            Assets.screenManager.drawmanager.DrawRoundRectangle(topLeft, width, textColor, 30);


            // The bomb icon sits 80 px left of the button position and rocks slightly with
            // Helpers.Pulse.
            Assets.screenManager.drawmanager.Draw(Sprites.menu.bombIcon, topLeft + new Vector2(-80, 0), iconColor, Helpers.Pulse(0.1f, 8), 1);

            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.typolatin027, "LLAMA BOMB", topLeft + new Vector2(14, -4), iconColor, 0, TextAlign.CenterCenter, 0.8f);

            if (llamaButton.IsHovering)
            {
                Assets.screenManager.drawmanager.DrawTooltip(new string[] {"Destroy all Zed in multiple",
                        string.Format("territories. Costs {0} scientists. [L]",Constants.LLAMA_COST) });
            }
        }

        /// <summary>
        /// Same layered outline drawing as the Llama button, using RESEARCHCOLOR. The scientist
        /// icon spins with worldTimer.
        /// </summary>
        private void DrawResearchButton(Vector2 transitionOffset)
        {
            int width = researchButton.Width - 14;

            Color borderColor = Helpers.Lerp(Color.White, Constants.RESEARCHCOLOR, researchButton.HoverTransition);
            Color textColor = Helpers.Lerp(Constants.RESEARCHCOLOR,Color.White, researchButton.HoverTransition);
            Color iconColor = Color.White;
            if (!researchButton.IsHovering)
                iconColor = Helpers.Lerp(Color.White, new Color(224, 224, 224), 0.5f + Helpers.Pulse(0.49f, 6f));
            else
                iconColor = Constants.RESEARCHCOLOR;
            Vector2 topLeft = new Vector2(researchButton.PositionX, researchButton.PositionY) + transitionOffset;
            Assets.screenManager.drawmanager.DrawRoundRectangle(topLeft + new Vector2(-1.5f, -1.5f), width, borderColor, 30);
            Assets.screenManager.drawmanager.DrawRoundRectangle(topLeft + new Vector2(1.5f, -1.5f), width, borderColor, 30);
            Assets.screenManager.drawmanager.DrawRoundRectangle(topLeft + new Vector2(-1.5f, 1.2f), width, borderColor, 30);
            Assets.screenManager.drawmanager.DrawRoundRectangle(topLeft + new Vector2(1.5f, 1.2f), width, borderColor, 30);
            Assets.screenManager.drawmanager.DrawRoundRectangle(topLeft, width, textColor, 30);


            Assets.screenManager.drawmanager.Draw(Sprites.scientistIcon, topLeft + new Vector2(-90, 0), iconColor, Constants.worldTimer * -1f, 1);

            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.typolatin027, "RESEARCH LAB", topLeft + new Vector2(14, -4), iconColor, 0, TextAlign.CenterCenter, 0.8f);

            //flare
            if (player != null)
            {
                // A non-empty newUpgradeAlert list adds a bobbing flare, arrow and "New Research
                // Items!" label below the button.
                if (player.newUpgradeAlert.Count > 0)
                {
                     Vector2 flarepos = topLeft + new Vector2(-width / 2, 36);
                    Vector2 arrowpos = flarepos + new Vector2(30, -4);
                    flarepos.Y += Helpers.Pulse(9f, 6);
                    flarepos.X -= Helpers.Pulse(9f, 6);
                    arrowpos.Y += Helpers.Pulse(2, 6);
                    Assets.screenManager.drawmanager.Draw(Sprites.particles.lightFlare, flarepos, Color.White, Constants.worldTimer * -2f, 0.75f, SFML.Graphics.BlendMode.Add);
                    Assets.screenManager.drawmanager.Draw(Sprites.menu.circle24, flarepos, Color.White, 0, 1.2f);
                    Assets.screenManager.drawmanager.Draw(Sprites.menu.circle24, flarepos, Constants.RESEARCHCOLOR, 0, 1f);
                    Assets.screenManager.drawmanager.Draw(Sprites.menu.arrow, flarepos, Color.White, -2.4f, 1f);
                    
                    Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid027, "New Research Items!", arrowpos + new Vector2(2,2), Color.Black, 0, TextAlign.leftCenter, 0.9f);
                    Assets.screenManager.drawmanager.DrawStringOutline(Assets.Fonts.accid027, "New Research Items!", arrowpos, Color.White, Color.Black, 0, TextAlign.leftCenter, 0.9f);
                }
            }


            if (researchButton.IsHovering)
            {
                Assets.screenManager.drawmanager.DrawTooltip(new string[] {"Spend scientists to develop", "upgrades and technology. [R]"});
            }
        }

        /// <summary>
        /// Draws the magnifier button in the strip's bottom-left corner. Both the button and the
        /// glass pop in scale as the drop-down opens.
        /// </summary>
        private void DrawRevealButton(Vector2 offset)
        {
            Vector2 pos = new Vector2(20, Constants.SUPPLYBAR_HEIGHT - 12);
            pos += offset;

            float buttonScale = Helpers.PopLerp(0.8f,1f,0.9f,displayTransition);
            float magScale = Helpers.PopLerp(1,1.6f,1.5f,displayTransition);
            Color c1 = new Color(0, 0, 0);
            Assets.screenManager.drawmanager.Draw(Sprites.menu.actionButton, pos, Constants.PAPERCOLOR, 0,buttonScale);
            Assets.screenManager.drawmanager.Draw(Sprites.menu.magnifyingGlass, pos, c1, 0, magScale);
        }

        /// <summary>
        /// Draws one drop-down row. The background uses the button's own width and height, so the
        /// narrower speed buttons get narrower backgrounds. The border, icon and label use the
        /// standard 250x40 row box, and the border is always anchored at X=0.
        /// </summary>
        void DrawFilterButton(int index)
        {
            Vector2 pos = new Vector2(dropdownButtons[index].PositionX - BUTTONWIDTH / 2, dropdownButtons[index].PositionY - BUTTONHEIGHT / 2);
            Color c = new Color(40, 50, 90);

            // Recomputes the same slide offset as Draw, so the rows move together with the speed
            // box.
            float panelHeight = Constants.SUPPLYBAR_HEIGHT + (dropdownButtons.Length * BUTTONHEIGHT);
            float offsetWhileClosing = Helpers.Lerp(-panelHeight, 0, Helpers.smoothstep(displayTransition));
            pos.Y += offsetWhileClosing;
            Color rectBackground;
            if (!dropdownButtons[index].IsHovering)
                rectBackground = new Color(0, 0, 0, 192);
            else
                rectBackground = Color.Black;
            Vector2 actualpos = new Vector2(dropdownButtons[index].PositionX - dropdownButtons[index].Width / 2, dropdownButtons[index].PositionY - dropdownButtons[index].Height / 2);
            actualpos.Y += offsetWhileClosing;
            Assets.screenManager.drawmanager.Draw(Sprites.blank, actualpos, rectBackground, 0, new Vector2(0, 0), new Vector2(dropdownButtons[index].Width, dropdownButtons[index].Height));
            Assets.screenManager.drawmanager.DrawBorder(0, (int)pos.Y + 1, BUTTONWIDTH - 2, BUTTONHEIGHT - 2, c);
            Color textColor;
            if (!dropdownButtons[index].IsHovering)
                textColor = Color.White;
            else//hovering
                textColor = new Color(255, 210, 0);
            Vector2 iconpos = pos + new Vector2(25, 20);

            DrawButtonImage(index, iconpos);

            Vector2 textPos = pos + new Vector2(45, 17);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, dropdownButtons[index].name, textPos, textColor, 0, TextAlign.leftCenter, 0.6f);


            DrawButtonTip(index);
        }
        /// <summary>
        /// Shows the row's tooltip just right of the 250-px panel, at X 255 and the mouse's Y,
        /// fading in with the button's hover transition. It is skipped while the menu is closing.
        /// </summary>
        void DrawButtonTip(int index)
        {
            if (!dropdownButtons[index].IsHovering)
                return;

            if (dropDownState == DropDownState.dormant)
                return;
            int yOffset = Assets.screenManager.inputmanager.MousePos.Y;
            Assets.screenManager.drawmanager.DrawTooltip(255, yOffset, dropdownButtons[index].Tooltip, null, Constants.UICOLOR, Color.Black, dropdownButtons[index].HoverTransition);

        }

       
        /// <summary>
        /// Picks each row's icon by index, following the constructor's order: menu, Zedpedia, log,
        /// victory, roster, players, then restart.
        /// </summary>
        void DrawButtonImage(int index, Vector2 position)
        {

            if (index == 0)
            {
                Assets.screenManager.drawmanager.Draw(Sprites.menu.checkbox28Button, position, Color.White, 0, 1.1f);
                Assets.screenManager.drawmanager.Draw(Sprites.menu.checkbox28Button, position, new Color(150, 120, 60), 0, 0.9f);
            }
            else if (index == 1)
            {
                Assets.screenManager.drawmanager.Draw(Sprites.menu.circle24, position, Constants.UICOLOR, 0, 1f);
                Assets.screenManager.drawmanager.Draw(Sprites.question, position, Color.Black,0, 0.6f);
            }
            else if (index == 2)
            {
                Assets.screenManager.drawmanager.Draw(Sprites.menu.circle24, position, Color.White, 0, 0.95f);
                Assets.screenManager.drawmanager.Draw(Sprites.menu.circle24, position, new Color(64, 64, 64), 0, 0.8f);
                Assets.screenManager.drawmanager.Draw(Sprites.menu.circle24, position, Color.White, 0, 0.65f);
            }
            else if (index == 3)
            {
                Assets.screenManager.drawmanager.Draw(Sprites.menu.circle24, position, Color.White, 0, 0.95f);
                Assets.screenManager.drawmanager.Draw(Sprites.menu.circle24, position, Constants.ZOMBIECOLOR, 0, 0.8f);
            }
            else if (index == 4)
                Assets.screenManager.drawmanager.Draw(Sprites.civilianIcon, position, new Color(90, 230, 80), 0, 1);
            else if (index == 5)
                Assets.screenManager.drawmanager.Draw(Sprites.civilianIcon, position, Constants.UICOLOR, 0, 1);
            else if (index == 6 && restartEvent != null)
            {
                Assets.screenManager.drawmanager.Draw(Sprites.menu.circle24, position, new Color(212, 0, 0), 0, 1);
                Assets.screenManager.drawmanager.Draw(Sprites.menu.arrow, position, Color.White, 0, 0.8f);
            }
            else if (index == 7 && restartEvent != null)
            {
                Assets.screenManager.drawmanager.Draw(Sprites.menu.circle24, position, new Color(64, 96, 64), 0, 1.1f);
                Assets.screenManager.drawmanager.Draw(Sprites.menu.skull, position, Color.White, 0, 0.8f);
            }
            



        }
        

    }
}
