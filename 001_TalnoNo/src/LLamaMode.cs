/*
 * Two screens live here: a geoscape control mode for dropping llama bombs, and a popup for
 * choosing which mercenaries go on a mission. In the bomb mode, Activate exits straight away
 * unless the milestone and active card allow bombing. Otherwise it sets the bomb count from the
 * upgrade level. Each input frame maps the tile under the cursor to the territories touched by a
 * 5x5 circle; a released left click over at least one Zed-infested territory clears those
 * territories, spends a bomb and starts the blast animation that Draw plays. The merc chooser
 * builds one checkbox per control mode, caps how many can be checked, and allows leaving only once
 * exactly that many are selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SFML.Graphics;
using Tao.OpenGl;

namespace TalnoNo
{
    /// <summary>
    /// Activates the Llama Bombing functionality on the geoscape.
    /// </summary>
    class LLamaMode : GeoControlMode
    {
        /// <summary>
        /// Geoscape being bombed; its Territories, Regions and size are read, and its hover and
        /// research-button state is switched on entry and exit.
        /// </summary>
        GeoScape ownerGeoscape;

        /// <summary>
        /// Indices of the distinct territories under the blast radius, rebuilt every input frame.
        /// It is null when the cursor is off the map or over the done button, which hides the
        /// highlight, cursor and helpline.
        /// </summary>
        int[] llamaTerritories;

        MenuButton doneButton;

        /// <summary>
        /// Set in Activate from LLAMA_UPG_AMOUNTS, indexed by the player's llama bomb upgrade
        /// level.
        /// </summary>
        int maxBombs;

        /// <summary>
        /// Starts at maxBombs on each activation and drops by one per detonation; at zero, clicks
        /// show an error and the done arrow appears.
        /// </summary>
        int availableBombs;

        /// <summary>
        /// Blast animation progress. Draw only renders the blast while this is below 1, so starting
        /// at 1 hides it and a detonation resets it to 0.
        /// </summary>
        float explosionTransition = 1;
        /// <summary>
        /// Screen position of the last blast, converted from the clicked tile in UpdateInput.
        /// </summary>
        Vector2 explosionPos;

        /// <summary>
        /// EVENTHANDLER
        /// When on-screen activity is complete, control is returned to the main geoscape menu.
        /// </summary>
        private event EventHandler<GenericArgs> onDone;

        public LLamaMode(GeoScape geoscape, EventHandler<GenericArgs> doneEvent)
        {
            // Stored before anything else because Activate may call OnDone immediately, and OnDone
            // invokes this handler directly.
            onDone = doneEvent;

            ownerGeoscape = geoscape;

            // Created at the origin; PositionMenuItems then moves it to the bottom-right corner
            // for the current video size.
            doneButton = new MenuButton(0, 0, 200, 50, this.onClickDoneConfirm);
            doneButton.name = "DONE";
            doneButton.playClickSound = true;

            PositionMenuItems();
        }

        #region Events

        /// <summary>
        /// User is escaping llama bombing -- check for unspent llama bombs.
        /// </summary>
        private void onClickDoneConfirm(object sender, EventArgs e)
        {
            // Unspent bombs trigger a yes/no confirmation; with none left, leaving happens at
            // once.
            if (availableBombs > 0)
            {
                Assets.screenManager.audiomanager.PlaySound("clickerror");

                // The singular word is chosen only when exactly one bomb remains, because this
                // branch already requires more than zero.
                string warning = String.Format("You still have {0} Llama {1} available. Are you sure you want continue without deploying them?",
                    availableBombs,
                    availableBombs <= 1 ? "Bomb" : "Bombs");

                // onClickDone is passed as the confirmation callback, so the mode is left only
                // through that popup's accept path.
                YesNoPopup yesNoPop = new YesNoPopup("UNSPENT LLAMAS", warning, null, onClickDone);
                Assets.screenManager.AddScreen(yesNoPop);
            }
            else
            {
                onClickDone(null, null);
            }
        }

        /// <summary>
        /// Fires the onDone event, returns to geoscape.
        /// </summary>
        private void onClickDone(object sender, EventArgs e)
        {
            Assets.screenManager.audiomanager.PlaySound("clickselect");
            // Hands control back to the geoscape and then restores the research llama button that
            // Activate hid.
            OnDone();

            ownerGeoscape.ShowResearchLlamaButton(true);
        }

        #endregion


        public override void PositionMenuItems()
        {
            // Anchors the button 150 pixels from the right edge and 75 from the bottom, e.g.
            // (1770, 1005) at 1920x1080.
            doneButton.SetPosition(Constants.optionsData.VideoWidth - 150, Constants.optionsData.VideoHeight - 75);
        }

        /// <summary>
        /// Hides the research llama button on the geoscape
        /// while llama bombs are being deployed.
        /// 
        /// Overrides base.
        /// </summary>
        public override void Activate(int playerIndex, GenericArgs e)
        {
            // Clears the previous blast so reactivation never replays an old explosion.
            explosionPos = new Vector2(0, 0);
            explosionTransition = 1f;

            // Bombing needs both the llama bomb milestone and an active card that enables it;
            // otherwise the mode hands back control at once and none of the setup below runs.
            if (!ownerGeoscape.player1.MilestoneFlag(MilestoneTypes.VM_LlamaBomb) ||
                !ownerGeoscape.player1.ActiveCard.LlamaBombActive)
            {
                OnDone();
                return;
            }

            ownerGeoscape.ShowResearchLlamaButton(false);

            // The upgrade level indexes the amounts table, so the level must stay within that
            // table's bounds.
            maxBombs = Constants.LLAMA_UPG_AMOUNTS[ownerGeoscape.player1.UpgradeArray(UpgradeType.llamabombLevel)];
            availableBombs = maxBombs;
            // Turns on general hover drawing but turns off the single-territory hover, because
            // this mode draws its own multi-territory highlight in Draw3D.
            ownerGeoscape.SetHoverDraw(true);
            ownerGeoscape.SetHoverDrawTerritory(false);

            ownerGeoscape.helpsystem.AddItem("Llama Bombs", "llamabomb", ownerGeoscape.player1);

            Assets.screenManager.audiomanager.PlaySound("llama");

            Popup pop = new Popup("LLAMA BOMBS", "Get ready to drop some Llama Bombs.\n\nInstantly obliterate all Zed in multiple territories. Select territories to cleanse.");
            Assets.screenManager.AddScreen(pop);
        }

        /// <summary>
        /// Specifies which territories will be bombed.
        /// </summary>
        protected override void UpdateInput(float elapsedTime, InputManager inputManager, int cursorX, int cursorY, World world)
        {
            // Advances the blast animation every frame, including frames that return early below.
            explosionTransition = Helpers.Transition(elapsedTime, explosionTransition, 0.4f);
            
            doneButton.UpdateInput(elapsedTime, inputManager);
            // While the done button is hovered, the territory list is cleared so no bomb can drop
            // beneath the button and the highlight and cursor disappear.
            if (doneButton.IsHovering)
            {
                llamaTerritories = null;
                return;
            }
            
            //calculate which territories the cursor covers
            llamaTerritories = GetLlamaTerritories(cursorX, cursorY);

            //if not hovering over any territories, do nothing
            if (cursorX < 0 || cursorY < 0) { return; }

            // If I haven't released my mouse, leave
            if (!inputManager.MouseLeftClickRelease) return;

            // This check comes before the territory check, so with no bombs left any click on the
            // map shows the exhausted popup, even over zombie-free land.
            if (availableBombs <= 0)
            {
                Assets.screenManager.audiomanager.PlaySound("clickerror");
                Assets.screenManager.AddScreen(new Popup("LLAMAS EXHAUSTED", "No more llama bombs available."));
                return;
            }

            // Only territories still holding Zed are changed. Zombie-free territories inside the
            // radius keep their owner and population.
            if (llamaTerritories.Length > 0)
            {
                // If I don't have any zombie territories selected, leave
                if (!AreZombieTerritoriesHovering())
                {
                    Assets.screenManager.audiomanager.PlaySound("clickerror");
                    Assets.screenManager.AddScreen(new Popup("ERRANT TARGET", "Llama Bomb detonation radius must include at least one Zed-infested territory."));
                    return;
                }

                //reduce zombie presence and strip protectorate of control in each territory with zombies
                for (int i = 0; i < llamaTerritories.Length; i++)
                {
                    if (ownerGeoscape.Territories[llamaTerritories[i]].ZombieLevel > 0)
                    {
                        // Reduces the zombie level by 999, then removes the faction owner and sets
                        // the population to 200.
                        ownerGeoscape.Territories[llamaTerritories[i]].IncreaseZombieLevel(-999);
                        ownerGeoscape.Territories[llamaTerritories[i]].SetOwner(Faction.none);
                        ownerGeoscape.Territories[llamaTerritories[i]].SetPopulation(200);
                    }
                }

                // Around here we can do the explosion and shake
                ownerGeoscape.camera1.Shake();
                Assets.screenManager.audiomanager.PlaySound("explosion");
                Assets.screenManager.audiomanager.PlaySound("llamatiny");

                // The cursor is in tile units, since it indexes Regions, so it is scaled by
                // TILESIZE to world units before conversion to a blast position.
                explosionPos = Helpers.GetCoordsFromWorld(cursorX * Constants.TILESIZE, cursorY * Constants.TILESIZE, false);
                // Restarting at 0 makes Draw show the ring at scale 2 and full white, then grow
                // toward scale 10 while fading as the value rises.
                explosionTransition = 0f;

                availableBombs--;

                // The lifetime bomb counter is written to the stored profile after every
                // detonation, not once when the mode ends.
                Constants.profileData.stat_llamas++;
                StorageManager.SaveProfile(Constants.profileData);
            }
        }

        /// <summary>
        /// Counts the territories in the current radius that hold Zed and returns true when there
        /// are four or more.
        /// </summary>
        private bool llamafour_check()
        {
            int count = 0;
            for (int i = 0; i < llamaTerritories.Length; i++)
            {
                if (ownerGeoscape.Territories[llamaTerritories[i]].ZombieLevel > 0)
                {
                    count++;
                }
            }

            if (count >= 4) { return true; }
            return false;
            
        }

        /// <summary>
        /// Returns true if at least one territory within the blast
        /// radius contains zombies.
        /// </summary>
        private bool AreZombieTerritoriesHovering()
        {
            // Null and empty lists both mean nothing is under the cursor, which Draw3D,
            // DrawHelpline and DrawCursor rely on as well.
            if (llamaTerritories == null || llamaTerritories.Length <= 0) return false;

            for (int i = 0; i < llamaTerritories.Length; i++)
            {
                if (ownerGeoscape.Territories[llamaTerritories[i]].ZombieLevel > 0) return true;
            }

            return false;
        }

        /// <summary>
        /// Each offset from Helpers.Get5x5Circle is added to the cursor tile. Off-map points are
        /// skipped and each territory id is kept once. For example, with the cursor at (0,0), every
        /// offset with a negative component is dropped, so only the lower-right part of the circle
        /// counts.
        /// </summary>
        private int[] GetLlamaTerritories(int cursorX, int cursorY)
        {
            Point cursor = new Point(cursorX, cursorY);
            if (cursor.X < 0 || cursor.Y < 0) return null;

            List<int> territoryList = new List<int>();

            // Look at every translated point on the 5x5 circle centered at the cursor
            for (int i = 0; i < Helpers.Get5x5Circle.Length; i++)
            {
                Point p = cursor + Helpers.Get5x5Circle[i];
                if (p.X < 0 || p.X > ownerGeoscape.Width - 1 || p.Y < 0 || p.Y > ownerGeoscape.Height - 1) continue;

                int t = ownerGeoscape.Regions[p.X, p.Y];
                // Many tiles share one territory; without this check a territory would be bombed
                // and drawn several times.
                if (territoryList.Contains(t)) continue;
                territoryList.Add(t); // If the list doesn't already has this territory
            }

            return territoryList.ToArray();
        }

        private void OnDone()
        {
            // Invoked directly with null sender and arguments; the handler comes from the
            // constructor.
            onDone(null, null);
        }

        #region Overrides

        public override void Draw3D()
        {
            if (llamaTerritories == null || llamaTerritories.Length <= 0) return;

            // One GL_QUADS begin/end pair wraps the tile draws for every territory in range,
            // rather than one pair per territory.
            Gl.glBegin(Gl.GL_QUADS);
            //draw the tiles of each territory in range
            for (int i = 0; i < llamaTerritories.Length; i++)
            {
                DrawLlamaTerritory(llamaTerritories[i]);
            }
            Gl.glEnd();
        }

        private void DrawLlamaTerritory(int territoryIndex)
        {
            // Negative region ids are skipped here.
            if (territoryIndex < 0)
            {
                return;
            }

            // Scans the whole map for tiles whose region equals this territory, so the cost is
            // width times height per highlighted territory. Regions is indexed [x, y], hence j
            // before i.
            for (int i = 0; i < ownerGeoscape.Height; i++)
            {
                for (int j = 0; j < ownerGeoscape.Width; j++)
                {
                    if (territoryIndex == ownerGeoscape.Regions[j, i])
                    {
                        Color c;

                        bool isZomTerritory = ownerGeoscape.Territories[territoryIndex].ZombieLevel > 0;
                        if (isZomTerritory)
                        {
                            // Infested territories pulse between alpha 128 and 224 around a
                            // midpoint of 0.5; clear ones stay at a steady 128, so targets stand
                            // out.
                            c = Helpers.Lerp(new Color(0, 255, 0, 128), new Color(0, 255, 0, 224), 0.5f + Helpers.Pulse(0.49f, 12f));
                        }
                        else
                        {
                            c = new Color(0, 255, 0, 128);
                        }

                        // Draws at height 2 so the overlay sits above the map tiles.
                        Assets.screenManager.drawmanager.DrawTile(j * Constants.TILESIZE, i * Constants.TILESIZE, 2f, Sprites.blank, Cardinal.north, c);
                    }
                }
            }
        }

        public override void Draw(float elapsedTime)
        {
            if(explosionTransition < 1)
            {
                // As explosionTransition goes from 0 to 1, the ring grows from scale 2 to 10 and
                // fades from opaque to fully transparent white.
                float scale = Helpers.Lerp(2, 10, explosionTransition);
                Color color = Helpers.Lerp(Color.White, new Color(255, 255, 255, 0), explosionTransition);
                Assets.screenManager.drawmanager.Draw(Sprites.particles.lightdonut64, explosionPos, color, 0, scale);
            }

            Vector2 screenPos = new Vector2(100, 100);

            Assets.screenManager.drawmanager.Draw(Sprites.menu.nuevosCrest, screenPos, Color.White, 0, 1);
            // Each title line is drawn twice: a black copy offset by (2,2) as a drop shadow, then
            // the real text on top.
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid099, "Llama Bomb", screenPos + new Vector2(45, -5) + new Vector2(2, 2), Color.Black, 0, TextAlign.leftCenter, 2.1f);
            Assets.screenManager.drawmanager.DrawStringOutline(Assets.Fonts.accid099, "Llama Bomb", screenPos + new Vector2(45, -5), Color.White, Color.Black, 0, TextAlign.leftCenter, 2.1f);

            screenPos.X -= 25;
            screenPos.Y += 40;
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.dustismoi018, "Anti-Zed Extinction-level Bioweapon", screenPos + new Vector2(2, 2), Color.Black, 0, TextAlign.leftCenter, 0.6f);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.dustismoi018, "Anti-Zed Extinction-level Bioweapon", screenPos, Color.White, 0, TextAlign.leftCenter, 0.6f);


            screenPos.Y += 38;
            string line1 = "Eradicates all Zed in";
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid027, line1, screenPos + new Vector2(2, 2), Color.Black, 0, TextAlign.leftCenter, 0.9f);
            Assets.screenManager.drawmanager.DrawStringOutline(Assets.Fonts.accid027, line1, screenPos, Constants.UICOLOR, Color.Black, 0, TextAlign.leftCenter, 0.9f);

            screenPos.Y += 27;
            string line2 = "multiple territories.";
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid027, line2, screenPos + new Vector2(2, 2), Color.Black, 0, TextAlign.leftCenter, 0.9f);
            Assets.screenManager.drawmanager.DrawStringOutline(Assets.Fonts.accid027, line2, screenPos, Constants.UICOLOR, Color.Black, 0, TextAlign.leftCenter, 0.9f);

            screenPos.Y += 60;

            // The payload line bobs vertically by a small pulse to draw attention to the remaining
            // count.
            screenPos.Y += Helpers.Pulse(3f, 4f);
            string availableText = "Available payloads: " + availableBombs.ToString();
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid045, availableText, screenPos + new Vector2(3, 3), Color.Black, 0, TextAlign.leftCenter, 1.5f);
            // The count turns red at zero, matching the exhausted popup raised in UpdateInput.
            Assets.screenManager.drawmanager.DrawStringOutline(Assets.Fonts.accid045, availableText, screenPos,
                availableBombs <= 0 ? new Color(255, 40, 40) : Constants.UICOLOR, Color.Black, 0, TextAlign.leftCenter, 1.5f);

            DrawHelpline();
            DrawCursor();
            doneButton.Draw();

            // With every bomb spent, a bobbing arrow points at the done button to show that
            // leaving is all that is left to do.
            if (availableBombs <= 0)
            {
                float pulse = Helpers.Pulse(16, 8);
                float angDeg = -Helpers.Pulse(0.05f, 8);
                Assets.screenManager.drawmanager.Draw(Sprites.tut_arrow2, new Vector2(doneButton.PositionX, doneButton.PositionY + pulse) + new Vector2(30,-30), Color.White, angDeg, 2, TextAlign.RightBottom, new Vector2(0, 0));
            }
        }

        private void DrawHelpline()
        {
            // Shows no hint at all when the cursor is off the map or over the done button.
            if (llamaTerritories == null || llamaTerritories.Length <= 0) return;

            //fail to update if not zombie territory
            if (!this.AreZombieTerritoriesHovering())
            {
                Assets.screenManager.drawmanager.DrawHelpline("Move cursor over Zed territories");
                return;
            }

            Assets.screenManager.drawmanager.DrawHelpline("Left-click to launch Llama Bomb");
        }

        private void DrawCursor()
        {
            // Hides the bomb cursor over the done button, off the map, or once bombs run out, so
            // the normal pointer is used there.
            if (doneButton.IsHovering) { return; }
            if (llamaTerritories == null || llamaTerritories.Length <= 0 || availableBombs <= 0) return;

            bool isZomTerritory = this.AreZombieTerritoriesHovering();

            // A valid target gets the UI colour with additive blending and fast-spinning dots; an
            // invalid one gets red, alpha blending and a slow spin.
            Color c1 = isZomTerritory ? Constants.UICOLOR : new Color(255, 48, 48);
            BlendMode mode = isZomTerritory ? BlendMode.Add : BlendMode.Alpha;
            float speed = isZomTerritory ? -3 : -0.2f;
            // Uses the raw mouse screen position, not the tile cursor, so the reticle follows the
            // pointer smoothly between tiles.
            Assets.screenManager.drawmanager.Draw(Sprites.bomb.cursorCircle,
               new Vector2(Assets.screenManager.inputmanager.MousePos.X, Assets.screenManager.inputmanager.MousePos.Y),
                c1, Constants.worldTimer * -0.5f, 1f, mode);

            Assets.screenManager.drawmanager.Draw(Sprites.bomb.cursorDots,
               new Vector2(Assets.screenManager.inputmanager.MousePos.X, Assets.screenManager.inputmanager.MousePos.Y),
                c1, Constants.worldTimer * speed, 1.1f, mode);
        }
        #endregion
    }

    /// <summary>
    /// Display screen for players to select or deselect their mercs.
    /// Player must select as many mercs as can be carried.
    /// </summary>
    class MercChooser : Screen
    {
        /// <summary>
        /// Panel size used to find the top of the list; Draw repeats these numbers as literals.
        /// </summary>
        private const int WIDTH = 530;
        private const int HEIGHT = 700;

        private Player player;

        private CheckboxButton[] mercButtons;
        private MenuButton[] menuButtons;

        /// <summary>
        /// Vertical scroll of the list in pixels. It is always zero or negative, because every
        /// update clamps it with Math.Min(..., 0).
        /// </summary>
        private int pageOffset;

        /// <summary>
        /// Exact number of mercs that must be checked before the screen can close.
        /// </summary>
        private int maxUnits = 0;

        public MercChooser(Player player)
        {
            this.player = player;
            // The Cabin milestone raises the limit from MERCS_MAX to MERCS_MAX_PLUS. The party
            // wagon modifier then replaces either value.
            int maxMercs = !this.player.MilestoneFlag(MilestoneTypes.VM_Cabin) ? Constants.MERCS_MAX : Constants.MERCS_MAX_PLUS;

            if (Helpers.GameFlag(CampaignModifier.partyWagon, this.player.GameModifiers)) { maxMercs = Constants.PARTYWAGON_MERCS; }
            // Capped at the number of control modes so the required count can always be reached;
            // for example, a limit of 4 with 3 mercs becomes 3.
            maxMercs = Math.Min(this.player.controlmodes.Length, maxMercs);
            maxUnits = maxMercs;

            Assets.screenManager.audiomanager.PlaySound("whoosh");

            this.GenerateMercButtons();

            int buttonPosX = Constants.optionsData.VideoWidth / 2 + 370;
            int buttonPosY = Constants.optionsData.VideoHeight / 2 + 240;

            MenuButton done = new MenuButton(buttonPosX, buttonPosY, 200, 50, this.OnClickExit);
            done.name = "DONE";

            menuButtons = new MenuButton[] { done };
        }

        /// <summary>
        /// Make all mercbuttons.
        /// </summary>
        private void GenerateMercButtons()
        {
            List<CheckboxButton> mbs = new List<CheckboxButton>();

            int mercsLeft = Constants.optionsData.VideoWidth / 2 - 180;
            int mercsTop = GetMercButtonTop();

            for (int i = 0; i < player.controlmodes.Length; i++)
            {
                // One checkbox per control mode, stacked 55 pixels apart. parameter1 keeps the
                // control-mode index so OnClickMerc can find its merc.
                CheckboxButton mB = new CheckboxButton(mercsLeft, mercsTop, 50, 50, this.OnClickMerc);
                mB.parameterStr1 = player.controlmodes[i].SquadName;
                mB.parameterStr2 = player.controlmodes[i].Name;
                mB.parameter1 = i;

                // Each checkbox starts in the state of its merc's IsAvailable flag, so earlier
                // choices carry over.
                if (player.controlmodes[i].IsAvailable) { mB.SetCheck(true); }

                mbs.Add(mB);

                mercsTop += 50 + 5;
            }
            mercButtons = mbs.ToArray();
        }

        /// <summary>
        /// Iterate through all mercbuttons and scroll them up or down.
        /// </summary>
        private void ScrollMercButtons(int offset)
        {
            // Positions are rebuilt from the base top each time, so the offset is absolute rather
            // than added to the previous scroll.
            int mercsTop = GetMercButtonTop();

            for (int i = 0; i < mercButtons.Length; i++)
            {
                mercButtons[i].SetPosition(mercButtons[i].PositionX, mercsTop + offset);
                mercsTop += 50 + 5;
            }
        }

        /// <summary>
        /// Get the top most position for mercbutton drawing.
        /// </summary>
        private int GetMercButtonTop()
        {
            // The panel top plus 130 pixels of header; at a height of 1080 this gives 540 - 350 +
            // 130 = 320.
            return ((Constants.optionsData.VideoHeight / 2) - (HEIGHT / 2) + 130);
        }

        private void OnClickMerc(object sender, EventArgs e)
        {
            // The button index equals the control-mode index, so the same value addresses both
            // arrays.
            int whichcheckbox = ((MenuButton)sender).parameter1;

            //uncheck if checked
            if (player.controlmodes[whichcheckbox].IsAvailable)
            {
                mercButtons[whichcheckbox].SetCheck(false);
                player.controlmodes[whichcheckbox].SetAvailable(false);
                return;
            }

            //if too many mercs selected, show error
            int active = GetActiveMercs();
            // Once the cap is reached, a new selection is refused and the box is forced back to
            // unchecked.
            if (active >= maxUnits)
            {
                Assets.screenManager.audiomanager.PlaySound("clickerror");
                Assets.screenManager.AddScreen(new Popup("DESELECT A MERC", string.Format("You can only carry {0} mercenaries.", maxUnits)));
                mercButtons[whichcheckbox].SetCheck(false);
                return;
            }

            //otherwise, check checkbox
            mercButtons[whichcheckbox].SetCheck(true);
            player.controlmodes[whichcheckbox].SetAvailable(true);
        }

        /// <summary>
        /// If we have too few mercs, show error. Otherwise leave.
        /// </summary>
        private void OnClickExit(object sender, EventArgs e)
        {
            int a = GetActiveMercs();

            // Leaving is blocked until the selection reaches maxUnits. Because OnClickMerc refuses
            // picks past the cap, that means exactly maxUnits.
            if (a < maxUnits)
            {
                Assets.screenManager.audiomanager.PlaySound("clickerror");
                Assets.screenManager.AddScreen(new Popup("SELECT MORE MERCS", string.Format("You currently have {0} mercenaries selected. Please select {1}.", a, maxUnits)));
            }
            else
            {
                Assets.screenManager.audiomanager.PlaySound("signature");
                ExitScreen();
            }
        }

        #region Helpers

        private int GetActiveMercs()
        {
            int actv = 0;
            for (int i = 0; i < player.controlmodes.Length; i++)
            {
                if (player.controlmodes[i].IsAvailable) { actv++; }
            }
            return actv;
        }

        #endregion


        #region Overrides

        public override void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            for (int i = 0; i < mercButtons.Length; i++)
            {
                mercButtons[i].UpdateInput(elapsedTime, inputManager);
            }

            // Exit dlg
            if (inputManager.PressEsc || inputManager.MouseMiddleClick || inputManager.PressEnter)
            {
                OnClickExit(null, null);
            }

            // Exit button check
            for (int i = 0; i < menuButtons.Length; i++)
            {
                menuButtons[i].UpdateInput(elapsedTime, inputManager);
            }

            // Scroll menu up/down with the mouse wheel
            if (inputManager.MouseWheelDown || inputManager.PressDown)
            {
                // Scrolling down subtracts 100 with no lower bound, while scrolling up is clamped
                // to 0; for example, from 0, down twice gives -200 and up once gives -100.
                pageOffset = Math.Min(pageOffset - 100, 0);
                ScrollMercButtons(pageOffset);
            }
            else if (inputManager.MouseWheelUp || inputManager.PressUp)
            {
                pageOffset = Math.Min(pageOffset + 100, 0);
                ScrollMercButtons(pageOffset);
            }
            else if (inputManager.PressHome)
            {
                pageOffset = 0;
                ScrollMercButtons(pageOffset);
            }
            else if (inputManager.PressPgdn)
            {
                // Page keys move 500 pixels; like the wheel, they cannot scroll above the top.
                pageOffset = Math.Min(pageOffset - 500, 0);
                ScrollMercButtons(pageOffset);
            }
            else if (inputManager.PressPgup)
            {
                pageOffset = Math.Min(pageOffset + 500, 0);
                ScrollMercButtons(pageOffset);
            }
            base.UpdateInput(elapsedTime, inputManager);
        }

        public override void Draw(float elapsedTime)
        {
            // Dims the scene behind the popup, scaled by the screen's transition value.
            Assets.screenManager.drawmanager.DrawFade(Helpers.fadeColor(new Color(0, 0, 0, 192), Transition));

            Vector2 screenPos = Helpers.GetScreenCenter();
            // Moves the paper and header by the same scroll as the buttons so the list stays
            // aligned with its background.
            screenPos.Y += pageOffset;

            Vector2 pos = new Vector2(0, 0);
            // Slides the whole panel in vertically as the transition runs. The same pos offset is
            // added to the buttons and labels so everything moves together.
            pos.Y += Helpers.PopLerp((screenPos.Y + 350 + 700) * 1.0f, -50, 0, Transition);
            screenPos += (pos);

            // Paper
            Assets.screenManager.drawmanager.DrawPaper(screenPos.X - (530 / 2), screenPos.Y - (700 / 2), 530, 2748, Constants.PAPERCOLOR);

            // Crest
            Assets.screenManager.drawmanager.Draw(Sprites.menu.nuevosCrest, screenPos + new Vector2(0, -310), Color.White, 0, 1);

            #region SELECT MERCENARIES

            //this message repeats every time the merc picker opens
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.din027, String.Format("SELECT {0} MERCENARIES", maxUnits),
                   screenPos + new Vector2(0, -288),
                   new Color(000, 000, 000, 180), 0, TextAlign.CenterTop, 0.9f);

            #endregion

            for (int i = 0; i < mercButtons.Length; i++)
            {
                mercButtons[i].Draw(pos, 1);

                // Checked rows draw darker, with a larger squad name and icon, to show who is
                // coming along.
                bool isTrue = mercButtons[i].IsChecked;

                string squadName = mercButtons[i].parameterStr1;
                string mercName = mercButtons[i].parameterStr2;

                // DRAW Squad Name AND Merc Name
                Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share027,
                    squadName,
                    new Vector2(mercButtons[i].PositionX + 30, mercButtons[i].PositionY - 22 + pos.Y),
                    isTrue ? Color.Black : new Color(000, 000, 000, 192), 0, TextAlign.leftTop, isTrue ? 0.63f : 0.6f);

                string txt = string.Format("Lvl. {0} {1}", player.controlmodes[i].Level, mercName);
                Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018,
                    txt,
                    new Vector2(mercButtons[i].PositionX + 30, mercButtons[i].PositionY - 3 + pos.Y),
                    isTrue ? new Color(0, 0, 0, 224) : new Color(000, 000, 000, 128), 0, TextAlign.leftTop, 0.6f);

                // Draw XP
                int xp = player.controlmodes[i].Xp;
                int lev = player.controlmodes[i].Level;
                // Level 1 and level 0 both read the first milestone, because the index is clamped
                // to zero.
                int goal = Constants.LEVELMILESTONES[Math.Max(lev - 1, 0)];

                string xptxt = string.Format("XP: {0}/{1}", xp, goal);

                Assets.screenManager.drawmanager.DrawString(Assets.Fonts.din018,
                    xptxt,
                    new Vector2(mercButtons[i].PositionX + 400, mercButtons[i].PositionY - 20 + pos.Y),
                    isTrue ? new Color(0, 0, 0, 224) : new Color(000, 000, 000, 112), 0, TextAlign.RightTop, 0.6f);

                // Draw Icon
                Assets.screenManager.drawmanager.Draw(player.controlmodes[i].AssociatedGoodie.iconimage,
                    new Vector2(mercButtons[i].PositionX - 50, mercButtons[i].PositionY + pos.Y),
                        isTrue ? new Color(0, 0, 0, 224) : new Color(000, 000, 000, 064),
                    0, isTrue ? 1.2f : 1f);
            }

            Vector2 posM = new Vector2(0, 0);
            // The done button slides in horizontally, separately from the vertical slide of the
            // panel.
            posM.X += Helpers.PopLerp(300, -30, 0, Transition);
            for (int i = 0; i < menuButtons.Length; i++)
            {
                menuButtons[i].Draw(posM, 1);
            }

            base.Draw(elapsedTime);
        }

        #endregion //Overrides

    }
}
