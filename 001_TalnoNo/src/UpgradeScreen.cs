/*
 * Shows the mercenary roster: one button per player control mode down the left, and a paper panel
 * for the selected mode with photo, mission stars, name, level, upgrade points and its upgrade
 * rows. The constructor builds the squad buttons first, then places every mode's upgrade rows,
 * then picks the starting selection. selectedIndex is the shared state. Mouse clicks, the Next
 * button, arrow keys and Home/End change it, and each change replays the upgrade-row animation.
 * Input, drawing and cursor drawing for upgrade rows use only the selected mode. Slide-in
 * positions are all derived from Transition.
 */
using System;
using System.Linq;
using System.Media;
using System.Collections.Generic;

using Tao.OpenGl;
using SFML;
using Sf = SFML;
using SFML.Graphics;
using SFML.Window;
using SFML.Audio;

namespace TalnoNo
{
    class UpgradeScreen : MenuScreen
    {
        /// <summary>
        /// Size of the paper panel drawn at leftTopCorner; the panel's centred text uses X + 290,
        /// half of this width, and the upgrade text is anchored 525 px down, near this height.
        /// </summary>
        const int PANELWIDTH = 580;
        const int PANELHEIGHT = 550;

        // Fields.
        private Player player;
        /// <summary>
        /// Button i is built for control mode i, so one selectedIndex can index both this array and
        /// player.controlmodes.
        /// </summary>
        MercButton[] squadButtons;

        /// <summary>
        /// Top-left of the upgrade panel, 100 px left of and 265 px above screen centre. It is set
        /// once in the constructor, before GenerateUpgradeInfo, which positions the upgrade rows
        /// from it.
        /// </summary>
        private Vector2 leftTopCorner;
        /// <summary>
        /// Index shared by squadButtons and player.controlmodes; -1 means no selection, and the
        /// draw and input helpers check for it before indexing.
        /// </summary>
        private int selectedIndex = -1;

        /// <summary>
        /// Recomputed on every input update by UpdateMissionCountHover and read by Draw to decide
        /// whether to show the veterancy tooltip.
        /// </summary>
        private bool missionCountHover = false;

        // Constructor.
        public UpgradeScreen(Player thisplayer, int startIndex)
        {
            leftTopCorner = Helpers.GetScreenCenter() + new Vector2(-100f, -265f);

            player = thisplayer;
            Vector2 centerOfMe = Helpers.GetScreenCenter();

            // Squad buttons must exist before FindSelectedIndex runs. Upgrade info must come after
            // leftTopCorner is set.
            GenerateSquadButtons();
            GenerateUpgradeInfo();

            // The button row sits 320 px below centre but at most 25 px above the bottom edge. For
            // example, a height of 600 gives centre 300 and min(575, 620) = 575.
            int doneButtonY = (int)centerOfMe.Y + 320;
            doneButtonY = Math.Min(Constants.optionsData.VideoHeight - 25, doneButtonY);

            MenuButton doneButton = new MenuButton((int)centerOfMe.X - 10, doneButtonY, 170, 50, OnDoneButton);
            doneButton.name = "DONE";
            MenuButton nextButton = new MenuButton((int)centerOfMe.X + 285, doneButtonY, 390, 50, OnNextButton);
            nextButton.name = "SELECT NEXT UNIT";

            // Order matters: DrawExitButton always draws index 0 (Done) and draws entries from
            // index 1 on (Next) only when ShouldDrawUpgradeButton allows.
            menuButtons = new MenuButton[]
            {
                doneButton,
                nextButton
            };

            // Turns the caller's control-mode index into a button position.
            selectedIndex = FindSelectedIndex(startIndex);
            Assets.screenManager.audiomanager.PlaySound("whoosh");
        }

        /// <summary>
        /// Linear search on AssociatedControlIndex; an unmatched index falls back to 0 rather than
        /// -1, so the screen opens with the first squad selected.
        /// </summary>
        private int FindSelectedIndex(int index)
        {
            for (int i = 0; i < squadButtons.Length; i++)
            {
                if (squadButtons[i].AssociatedControlIndex == index)
                {
                    return i;
                }
            }
            return 0;
        }

        private int FindUpgradeableItem()
        {
            return 0;
        }

        /// <summary>
        /// Stacks 350x50 buttons starting 300 px left of and 240 px above centre, each 50 px lower.
        /// With centre (640, 360) and four modes, the rows sit at y = 120, 170, 220 and 270.
        /// </summary>
        private void GenerateSquadButtons()
        {
            List<MercButton> squadButtonList = new List<MercButton>();

            Vector2 centerOfMe = Helpers.GetScreenCenter();
            Point p = new Point((int)centerOfMe.X - 300, (int)centerOfMe.Y - 240);

            for (int i = 0; i < player.controlmodes.Length; i++)
            {
                // Every button shares OnSelectSquad, which works out the clicked button from hover
                // state rather than from the sender.
                MercButton button = new MercButton(p.X, p.Y, 350, 50, OnSelectSquad);
                button.SetAssociatedIndex(i);
                button.SkipInitialDelay();

                squadButtonList.Add(button);

                p.Y += 50;
            }

            squadButtons = squadButtonList.ToArray();
        }

        /// <summary>
        /// Gives each upgrade row its owning mode and a screen position. Rows start 240 px right of
        /// and 415 px below the panel corner, 32 px apart. The offset restarts for each mode
        /// because only one mode's rows are shown at a time, in the same panel area.
        /// </summary>
        private void GenerateUpgradeInfo()
        {
            for (int cm = 0; cm < player.controlmodes.Length; cm++)
            {
                // Modes without upgrade rows are skipped; a null Upgradeables is tolerated
                // throughout the screen.
                if (player.controlmodes[cm].Upgradeables == null) continue;

                Vector2 offset = leftTopCorner + new Vector2(240f, 415f);      // The offset within the larger panel.

                for (int i = 0; i < player.controlmodes[cm].Upgradeables.Length; i++)
                {
                    player.controlmodes[cm].Upgradeables[i].SetOwnerControlmode(player.controlmodes[cm]);
                    player.controlmodes[cm].Upgradeables[i].SetUIPosition(offset);
                    offset.Y += 32;
                }
            }
        }

        /// <summary>
        /// Returns the first hovered button's index, or -1.
        /// </summary>
        private int FindHoverSquad()
        {
            for (int i = 0; i < squadButtons.Length; i++)
            {
                if (squadButtons[i].IsHovering) return i;
            }
            return -1;
        }

        /// <summary>
        /// If the click arrives with nothing hovered, nothing changes and no sound plays.
        /// </summary>
        void OnSelectSquad(object sender, EventArgs e)
        {
            int found = FindHoverSquad();
            if (found < 0 ) return;

            Assets.screenManager.audiomanager.PlaySound("pageturn");
            selectedIndex = found;
            DoUpgradeableAnimation();
        }

        /// <summary>
        /// Only the first row plays the chime, so one chime sounds per selection change while every
        /// row animates. The guards cover no selection, null rows and empty rows.
        /// </summary>
        void DoUpgradeableAnimation()
        {
            if (selectedIndex < 0) return;
            if (player.controlmodes[selectedIndex].Upgradeables == null) return;
            if (player.controlmodes[selectedIndex].Upgradeables.Length <= 0) return;

            player.controlmodes[selectedIndex].Upgradeables[0].DoAnimationChime();

            for (int i = 0; i < player.controlmodes[selectedIndex].Upgradeables.Length; i++)
            {
                player.controlmodes[selectedIndex].Upgradeables[i].DoAnimation();
            }
        }

        /// <summary>
        /// Searches forward from the mode after startIndex, wrapping to 0 past the end. The second
        /// loop rescans from 0, so it covers the earlier modes and startIndex itself. Example: four
        /// modes with points on 1 and 3. Start 3 becomes 0, so the first loop finds 1; start 1
        /// finds 3. It returns -1 when no mode has points.
        /// </summary>
        int GetNextAvailableItem(int startIndex)
        {
            startIndex++;
            if (startIndex > player.controlmodes.Length - 1) startIndex = 0;

            for ( int i = startIndex; i < player.controlmodes.Length; i++)
            {
                if (player.controlmodes[i].AvailableUpgradePoints > 0) return i;
            }

            for (int i = 0; i < player.controlmodes.Length; i++)
            {
                if (player.controlmodes[i].AvailableUpgradePoints > 0) return i;
            }

            return -1;
        }

        void OnDoneButton(object sender, EventArgs e)
        {
            Assets.screenManager.audiomanager.PlaySound("whoosh");
            ExitScreen();
        }

        void OnNextButton(object sender, EventArgs e)
        {
            DoNextButton();
        }

        /// <summary>
        /// Returns whether the selection moved; UpdateInput treats false as a signal to close the
        /// screen. The ShouldDrawUpgradeButton gate keeps keyboard stepping in line with whether
        /// the Next button is visible.
        /// </summary>
        bool DoNextButton()
        {
            if (!ShouldDrawUpgradeButton()) return false;

            int found = GetNextAvailableItem(selectedIndex);
            if (found < 0) return false;

            Assets.screenManager.audiomanager.PlaySound("pageturn");
            selectedIndex = found;
            DoUpgradeableAnimation();

            return true;
        }

        /// <summary>
        /// Next is offered when any mode has points, except when exactly one does and it is the
        /// selected mode, since stepping would land back on it. Example: points only on the
        /// selected mode gives false; points only on another mode gives true; points on two modes
        /// gives true.
        /// </summary>
        bool ShouldDrawUpgradeButton()
        {
            if (UpgradesAvailable() <= 0) return false;

            if (UpgradesAvailable() <= 1)
            {
                if (player.controlmodes[selectedIndex].AvailableUpgradePoints <= 0) return true;
                if (player.controlmodes[selectedIndex].AvailableUpgradePoints > 0) return false;
            }
            
            return true;
        }

        /// <summary>
        /// Counts modes that have points, not the sum of points.
        /// </summary>
        int UpgradesAvailable()
        {
            int total = 0;

            for (int i = 0; i < player.controlmodes.Length; i++)
            {
                if (player.controlmodes[i].AvailableUpgradePoints > 0) total++;
            }

            return total;
        }

        // Inherited from MenuScreen
        public override void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            base.UpdateInput(elapsedTime, inputManager);

            // Squad buttons are not in menuButtons, so they are updated here.
            for (int i = 0; i < squadButtons.Length; i++)
            {
                squadButtons[i].UpdateInput(elapsedTime, inputManager);
            }

            // We do custom wrap-around selection.
            if (inputManager.PressLeft || inputManager.PressRight)
            {
                if (!DoNextButton() )
                {
                    OnDoneButton(null, null);       // exit screen, if next button failed.
                }
            }

            // Up and Down wrap around and visit every mode regardless of points. The else-if chain
            // applies at most one of Up, Down, Home or End per update.
            if(inputManager.PressDown)
            {
                if (selectedIndex < squadButtons.Length - 1)
                {
                    selectedIndex++;
                }
                else
                {
                    selectedIndex = 0;
                }
                Assets.screenManager.audiomanager.PlaySound("clicktiny");
                DoUpgradeableAnimation();
            }
            else if(inputManager.PressUp)
            {
                if (selectedIndex > 0)
                {
                    selectedIndex--;
                }
                else
                {
                    selectedIndex = squadButtons.Length - 1;
                }
                Assets.screenManager.audiomanager.PlaySound("clicktiny");
                DoUpgradeableAnimation();
            }
            else if (inputManager.PressHome)
            {
                selectedIndex = 0;
                DoUpgradeableAnimation();
            }
            else if (inputManager.PressEnd)
            {
                selectedIndex = squadButtons.Length - 1;
                DoUpgradeableAnimation();
            }

            // Esc or F4 always closes the screen, even after a selection change earlier in this
            // update.
            if (inputManager.PressEsc || inputManager.PressF4)
            {
                OnDoneButton(null, null);       // Kills screen.
            }

            // Update the upgrades.
            UpdateUpgradesInput(elapsedTime, inputManager);

            // Runs after the upgrade rows have taken input, so the rows already belong to the
            // selection chosen earlier in this update.
            UpdateMissionCountHover(inputManager);
        }

        /// <summary>
        /// Only the selected mode's rows receive input, so rows of hidden panels never react.
        /// </summary>
        private void UpdateUpgradesInput(float elapsedTime, InputManager inputmanager)
        {
            if (selectedIndex < 0) return;

            if (player.controlmodes[selectedIndex].Upgradeables != null)
            {
                for (int i5 = 0; i5 < player.controlmodes[selectedIndex].Upgradeables.Length; i5++)
                {
                    player.controlmodes[selectedIndex].Upgradeables[i5].UpdateInput(elapsedTime, inputmanager);
                }
            }
        }

        /// <summary>
        /// The hot zone is 200 px wide, centred 290 px right of the panel corner and 40–60 px below
        /// its top, over the mission stars drawn at corner + (290, 49). The edges are exclusive.
        /// </summary>
        void UpdateMissionCountHover(InputManager inputManager)
        {
            if (selectedIndex < 0)
            {
                missionCountHover = false;
                return;
            }

            int m_x = inputManager.MousePos.X;
            int m_y = inputManager.MousePos.Y;

            if (m_y > leftTopCorner.Y + 40 && m_y < leftTopCorner.Y + 60)
            {
                if (m_x > leftTopCorner.X + 290 - 100 && m_x < leftTopCorner.X + 290 + 100)
                {
                    missionCountHover = true;
                    return;
                }
            }
            missionCountHover = false;
        }

        public override void Draw(float elapsedTime)
        {
            // Background dim at alpha 212, faded by Transition. It is drawn before everything else
            // on this screen, with the veterancy tooltip drawn after the panel and buttons.
            ScreenManager.drawmanager.DrawFade(Helpers.fadeColor(new Color(0, 0, 0, 212), Transition));

            DrawSquadButtons(elapsedTime);
            DrawUpgradePanel(selectedIndex);
            DrawExitButton();   // Draw exit button: fades in.

            if (missionCountHover && selectedIndex >= 0)
            {
                int missionLevel = player.controlmodes[selectedIndex].MissionCount;
                if (missionLevel > 0)
                {
                    Assets.screenManager.drawmanager.DrawTooltip(new string[] { "Mission veterancy: " + missionLevel });
                }
            }

            // Draw nuevos crest
            Vector2 offset = Helpers.GetScreenCenter() + new Vector2(-440, -305);
            // The crest's vertical position is animated from Transition through Helpers.PopLerp.
            offset.Y += Helpers.PopLerp(-200, 20, 0f, Transition);
            Assets.screenManager.drawmanager.Draw(Sprites.menu.nuevosCrest, offset, Color.White, 0, 1f);

            offset.X += 40;

            // Drop shadow: a black copy 2 px down and right is drawn first so the light title sits
            // on top.
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.fette054, "MERCENARY ROSTER", offset + new Vector2(2, 2), Color.Black, 0f, TextAlign.leftCenter, 1.4f);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.fette054, "MERCENARY ROSTER", offset, new Color(224, 224, 224), 0, TextAlign.leftCenter, 1.4f);
            offset.Y -= 5;

            offset.X += 700;
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.dustismoi018, "Nuevos Aires Dept.", offset, new Color(212, 212, 212), 0f, TextAlign.leftCenter, 0.6f);
            offset.Y += 20;
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.dustismoi018, "of Hearts & Minds", offset, new Color(212, 212, 212), 0f, TextAlign.leftCenter, 0.6f);
        }

        /// <summary>
        /// Done (index 0) is always drawn. The loop returns before Next when
        /// ShouldDrawUpgradeButton says no. Both slide vertically with Transition.
        /// </summary>
        private void DrawExitButton()
        {
            Vector2 buttonOffset = new Vector2(0, 0);

            buttonOffset.Y += Helpers.PopLerp(200, -30f, 0f, Transition);

            for (int i = 0; i < menubuttons.Length; i++)
            {
                if (i >= 1 && !ShouldDrawUpgradeButton()) return;
                menubuttons[i].Draw(buttonOffset, 1f);
			}
        }

        /// <summary>
        /// Bounds are exclusive on all sides. The mouse is read from the global input manager, so
        /// this works inside Draw, which gets no InputManager.
        /// </summary>
        bool MouseInCoords(float topLeftX, float topLeftY, int width, int height)
        {
            int mouse_x = Assets.screenManager.inputmanager.MousePos.X;
            int mouse_y = Assets.screenManager.inputmanager.MousePos.Y;

            if (mouse_x > topLeftX && mouse_x < topLeftX + width)
            {
                if (mouse_y > topLeftY && mouse_y < topLeftY + height)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Callers pass selectedIndex; the tooltip and rename code below read selectedIndex
        /// directly.
        /// </summary>
        private void DrawUpgradePanel(int index)
        {
            if (index < 0) return;
            if (selectedIndex < 0) return;

            Vector2 centerOfMe = new Vector2(leftTopCorner.X, leftTopCorner.Y);

            // speed is the horizontal slide while Transition < 1, starting from the distance
            // between the panel corner and the right screen edge. For example, width 1280 and
            // corner X 540 give target 740. It is passed to DrawUpgradeButtons so the points line
            // and rows slide with the paper; it stays 0 once the transition has finished.
            float speed = 0;
            if (Transition < 1f)
            {
                int target = Constants.optionsData.VideoWidth - (int)leftTopCorner.X;
                speed = Helpers.PopLerp(target, -40f, 0f, Transition);

                centerOfMe.X += speed;
            }

            ScreenManager.drawmanager.DrawPaper(centerOfMe.X, centerOfMe.Y, PANELWIDTH, PANELHEIGHT, Constants.PAPERCOLOR);

            if (player.controlmodes[index].AssociatedGoodie.PhotoImage != null)
            {
                ScreenManager.drawmanager.DrawPhoto(centerOfMe + new Vector2(14, 70), player.controlmodes[index].AssociatedGoodie.PhotoImage);
            }

            Vector2 offset = centerOfMe + new Vector2(290, 24);
            int missionCount = player.controlmodes[index].MissionCount;
            Assets.screenManager.drawmanager.DrawMissionStars(offset + new Vector2(0, 25), missionCount, Color.Black, false);

            // XP tooltip over the right header strip (x + 290 to 540, y + 16 to 36), only while
            // this screen is on top. The milestone index is level - 1 clamped at 0; level 3 reads
            // LEVELMILESTONES[2], and level 0 reads index 0.
            if (MouseInCoords(centerOfMe.X + 290, centerOfMe.Y + 16, 250, 20) && Assets.screenManager.IsTopScreen(this))
            {
                int xp = player.controlmodes[selectedIndex].Xp;
                int level = player.controlmodes[selectedIndex].Level;
                int target = Constants.LEVELMILESTONES[System.Math.Max(level - 1, 0)];

                string l1 = string.Format("XP: {0}", xp);
                string l2 = string.Format("Next Level: {0}", target);

                Assets.screenManager.drawmanager.DrawTooltip(new string[] { l1, l2 } );
            }

            // The left header strip (x + 35 to 285) is the rename hotspot, and the click is
            // handled here during Draw. It opens a NameCustomizer that reports back through
            // OnRenameDone. The IsTopScreen check stops the hotspot reacting while another screen
            // covers this one.
            if (MouseInCoords(centerOfMe.X + 35, centerOfMe.Y + 16, 250, 20) && Assets.screenManager.IsTopScreen(this))
            {
                Assets.screenManager.drawmanager.DrawTooltip(new string[] { "Left-click", "to rename." });

                if (Assets.screenManager.inputmanager.MouseLeftClick)
                {
                    string name = player.controlmodes[selectedIndex].AssociatedGoodie.shortname;
                    string message = string.Format("Name of {0} team:", name);

                    this.ScreenManager.AddScreen(new NameCustomizer(message, OnRenameDone, null));
                    Assets.screenManager.audiomanager.PlaySound("clicktiny");
                }
            }

            // Draw squad name and level & name & wings.
            string title = player.controlmodes[index].SquadName;
            // The squad name is right-aligned to end 10 px left of the panel's centre line; the
            // level and name text starts 10 px right of it.
            this.ScreenManager.drawmanager.DrawString(Assets.Fonts.veteran027, title, offset + new Vector2(-10, 0), Color.Black, 0, TextAlign.RightCenter, 0.65f);

            string levelNname = string.Format("Level {0} {1}", player.controlmodes[index].Level, player.controlmodes[index].Name);
            this.ScreenManager.drawmanager.DrawString(Assets.Fonts.veteran018, levelNname, offset + new Vector2(10, 0), new Color(0, 0, 0, 160), 0, TextAlign.leftCenter, 0.6f);

            DrawUpgradeButtons(index, speed);

            // Lines are stacked upward from 525 px below the panel top, so the block ends at the
            // same spot whatever its length. With 3 lines, the first sits at 525 - 54 = 471, then
            // 489 and 507.
            string[] upgradeText = player.controlmodes[index].GetUpgradeText();
            if (upgradeText != null)
            {
                int lineHeight = 18;     // pixel offset between lines.

                Vector2 upgradeOffset = centerOfMe + new Vector2(290, 525);
                upgradeOffset.Y -= upgradeText.Length * lineHeight;     // Draw upwards.

                for (int i = 0; i < upgradeText.Length; i++)
                {
                    Assets.screenManager.drawmanager.DrawString(Assets.Fonts.veteran018, upgradeText[i], upgradeOffset, new Color(0, 0, 0, 192), 0, TextAlign.CenterTop, 0.6f);
                    upgradeOffset.Y += lineHeight;
                }
            }
        }

        /// <summary>
        /// Callback from NameCustomizer. Null args or a null string leave the name unchanged;
        /// otherwise the name goes to whichever mode is selected when the callback fires.
        /// </summary>
        void OnRenameDone(object sender, GenericArgs e)
        {
            if(e == null) return;
            if(e.string01 == null) return;
            if(selectedIndex < 0) return;

            string name = e.string01;

            Assets.screenManager.audiomanager.PlaySound("signature");
            player.controlmodes[selectedIndex].SetSquadName(name);
        }

        private void DrawDeathMessage(int index, float offset)
        {
            Vector2 centerOfMe = leftTopCorner + new Vector2(290, 400);
            centerOfMe.X += offset;

            string t1 = string.Format("{0} K.I.A.", player.controlmodes[index].SquadName);
            this.ScreenManager.drawmanager.DrawString(Assets.Fonts.veteran027, t1, centerOfMe, Color.Black, 0, TextAlign.CenterCenter, 0.65f);

            centerOfMe.Y += 50;
            this.ScreenManager.drawmanager.DrawString(Assets.Fonts.veteran027, "Reserve replacements arrive", centerOfMe, Color.Black, 0, TextAlign.CenterCenter, 0.65f);
            centerOfMe.Y += 25;
            this.ScreenManager.drawmanager.DrawString(Assets.Fonts.veteran027, "within fourteen (14) days.", centerOfMe, Color.Black, 0, TextAlign.CenterCenter, 0.65f);
        }

        private void DrawUpgradeButtons(int index, float offset)
        {
            Vector2 topOfPanel = leftTopCorner + new Vector2(290, 383);
            topOfPanel.X += offset;

            if (player.controlmodes[index].AvailableUpgradePoints > 0)
            {
                int points = player.controlmodes[index].AvailableUpgradePoints;
                string pointsString = points.ToString();
                string upgradeString = string.Format("Available {0} upgrade points:", player.controlmodes[index].AssociatedGoodie.shortname);

                this.ScreenManager.drawmanager.DrawString(Assets.Fonts.veteran018, upgradeString, topOfPanel, Color.Black, 0, TextAlign.CenterCenter, 0.6f);

                float width = Assets.screenManager.drawmanager.GetStringWidth(upgradeString, Assets.Fonts.veteran018, 0.6f);
                // The count blinks by the parity of the truncated worldTimer * 3. A value of 0.2
                // gives 0, solid black; a value of 0.4 gives 1, translucent.
                Color pointColor = ((int)(Constants.worldTimer * 3) % 2) != 0 ? new Color(0, 0, 0, 160) : Color.Black;

                // The string is centred, so half its width plus 8 px places the count just after
                // its right end.
                this.ScreenManager.drawmanager.DrawString(Assets.Fonts.veteran018, pointsString, topOfPanel + new Vector2(width / 2 + 8, 0), pointColor, 0, TextAlign.leftCenter, 0.6f);
            }

            if (player.controlmodes[index].Upgradeables != null)
            {
                for (int i = 0; i < player.controlmodes[index].Upgradeables.Length; i++)
                {
                    player.controlmodes[index].Upgradeables[i].Draw(offset);
                }
            }
        }

        /// <summary>
        /// All buttons share one horizontal slide from Helpers.PopLerp, and DrawSquadButton reuses
        /// it so the icon, text and badges stay on their button.
        /// </summary>
        private void DrawSquadButtons(float elapsedTime)
        {
            if (squadButtons == null) return;

            Vector2 buttonOffset = new Vector2(0, 0);
            buttonOffset.X = Helpers.PopLerp(-300, 30f, 0f, Transition);

            for (int i = 0; i < squadButtons.Length; i++)
            {
                squadButtons[i].Draw(buttonOffset, 1f);
                DrawSquadButton(i, buttonOffset);
            }
        }

        /// <summary>
        /// The colour blends from UICOLOR to UI_BUTTONIDLE by the button's HoverTransition. Button
        /// positions are treated as centres.
        /// </summary>
        private void DrawSquadButton(int index, Vector2 buttonOffset)
        {
            // Select color based on hover.
            Color theColor = Helpers.Lerp(Constants.UICOLOR, Constants.UI_BUTTONIDLE, squadButtons[index].HoverTransition);

            // Squad button position.
            Vector2 offset = new Vector2(squadButtons[index].PositionX, squadButtons[index].PositionY);
            offset += buttonOffset;

            if(selectedIndex == index)
            {
                // The selection marker sits just outside the button's left edge and pulses
                // horizontally.
                Vector2 arrowOffset = offset + new Vector2(squadButtons[index].Width / -2 - 2, 0);
                arrowOffset.X += Helpers.Pulse(2f, 8f);

                Assets.screenManager.drawmanager.Draw(Sprites.menu.circle24, arrowOffset, Color.Black, 0f, 1f);
                Assets.screenManager.drawmanager.Draw(Sprites.menu.circle24, arrowOffset, Constants.UICOLOR, 0f, 0.9f);
                // A rotation of 3.14 radians, about half a turn, flips the arrow sprite.
                Assets.screenManager.drawmanager.Draw(Sprites.menu.arrow, arrowOffset, Color.Black, 3.14f, 0.8f);
            }

            string description = player.controlmodes[index].SquadName;

            // Moves from the button's centre to its left edge, then 25 px in for the icon; the
            // text starts 19 px further right.
            offset.X -= squadButtons[index].Width / 2;
            offset.X += 25;

            if (player.controlmodes[index].AssociatedGoodie != null)
            {
                SpriteData icon = player.controlmodes[index].AssociatedGoodie.iconimage;
                ScreenManager.drawmanager.Draw(icon, offset, theColor, 0f, 1f);
            }

            offset.X += 19;

            ScreenManager.drawmanager.DrawString(Assets.Fonts.accid027, description, offset + new Vector2(0, -5), theColor, 0f, TextAlign.leftCenter, 1f);

            // A plus badge 282 px further right marks modes with points, which are the modes Next
            // and Left/Right step to.
            if (player.controlmodes[index].AvailableUpgradePoints > 0)
            {
                offset.X += 282;
                ScreenManager.drawmanager.Draw(Sprites.menu.checkbox28Frame, offset, Color.White, 0, 1f);
                ScreenManager.drawmanager.Draw(Sprites.menu.checkbox28Button, offset, Constants.UI_BUTTONIDLE, 0, 1f);
                ScreenManager.drawmanager.Draw(Sprites.menu.plusButton, offset, Constants.UICOLOR, 0, 1f);
            }
        }

        /// <summary>
        /// Only the selected mode's upgrade rows draw cursors, matching the rows that receive
        /// input.
        /// </summary>
        public override void DrawMouseCursor(float elapsedTime)
        {
            if (selectedIndex < 0) return;
            if (player.controlmodes[selectedIndex].Upgradeables != null)
            {
                for (int i = 0; i < player.controlmodes[selectedIndex].Upgradeables.Length; i++)
                {
                    player.controlmodes[selectedIndex].Upgradeables[i].DrawMouseCursor();
                }
            }
        }
    }
}
