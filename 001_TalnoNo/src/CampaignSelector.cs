/*
 * Lets the player choose a campaign length and, once a campaign has been finished, its modifiers,
 * then starts the map. Length buttons, modifier checkboxes, Start and Back are joined into one
 * button list for the menu base class. Their click handlers only record lengthIndex and the
 * modifier flags. Start replaces every screen with a GeoScape built from those values.
 * PositionMenuItems and Draw both lay out from GetHeight, so the buttons and the drawn panel stay
 * aligned.
 */
using System;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// Choice of a new campaign's length (the victory points either side needs) and, once the
    /// profile has finished a campaign ("new game+"), its modifiers; then the map opens.
    /// </summary>
    class CampaignSelector : MenuScreen
    {
        const int WIDTH = 720;
        const int ROWHEIGHT = 30;

        /// <summary>
        /// These are parallel arrays indexed by lengthIndex, so they must keep the same length.
        /// </summary>
        static readonly string[] LENGTHNAMES = { "Short", "Standard", "Long" };
        static readonly float[] LENGTHFACTORS = { 0.5f, 1f, 2f };

        /// <summary>
        /// The screen starts on Standard, which is index 1.
        /// </summary>
        int lengthIndex = 1;
        bool[] modifiers;
        MenuButton[] lengthButtons;
        CheckboxButton[] modifierButtons;
        MenuButton startButton;
        MenuButton backButton;

        public CampaignSelector()
        {
            transitionOnTime = 0.3f;
            transitionOffTime = 0.2f;
            // Every modifier starts off, one flag for each checkbox.
            modifiers = new bool[Constants.MAXMODIFIERS];

            lengthButtons = new MenuButton[LENGTHNAMES.Length];
            for (int i = 0; i < lengthButtons.Length; i++)
            {
                lengthButtons[i] = new MenuButton(0, 0, 160, 40, OnClickLength);
                lengthButtons[i].name = LENGTHNAMES[i];
                lengthButtons[i].parameter1 = i;
                lengthButtons[i].playClickSound = true;
                lengthButtons[i].SetTooltip(string.Format("{0} victory points", GetVictoryPoints(i)));
            }

            modifierButtons = new CheckboxButton[Constants.MAXMODIFIERS];
            for (int i = 0; i < modifierButtons.Length; i++)
            {
                modifierButtons[i] = new CheckboxButton(0, 0, 28, 28, OnClickModifier);
                modifierButtons[i].parameter1 = i;
                // A modifier takes its display name from CAMPAIGNMODIFIERNAMES when that array has
                // an entry for it, and falls back to the enum name otherwise.
                modifierButtons[i].name = i < Constants.CAMPAIGNMODIFIERNAMES.Length ? Constants.CAMPAIGNMODIFIERNAMES[i] : ((CampaignModifier)i).ToString();
                // The checkboxes are enabled only when the profile exists and has finished a
                // campaign. A null profile leaves them all disabled.
                modifierButtons[i].active = Constants.profileData != null && Constants.profileData.hasCompletedCampaign;
            }

            startButton = new MenuButton(0, 0, 240, 45, OnClickStart);
            startButton.name = "Start campaign";
            startButton.SetTooltip("[Enter]");
            backButton = new MenuButton(0, 0, 160, 45, OnClickBack);
            backButton.name = "Back";
            backButton.SetTooltip("[Esc]");

            // The order is length buttons, then modifiers, then Start and Back in the last two
            // slots.
            MenuButton[] buttons = new MenuButton[lengthButtons.Length + modifierButtons.Length + 2];
            lengthButtons.CopyTo(buttons, 0);
            modifierButtons.CopyTo(buttons, lengthButtons.Length);
            buttons[buttons.Length - 2] = startButton;
            buttons[buttons.Length - 1] = backButton;
            SetButtons(buttons);
            PositionMenuItems();
        }

        /// <summary>
        /// Victory points of a length choice: half, once or twice the default.
        /// </summary>
        public static int GetVictoryPoints(int lengthIndex)
        {
            // The cast truncates, so an odd default rounds Short down: a default of 25 gives 12.
            return (int)(Constants.DEFAULTVICTORYPOINTS * LENGTHFACTORS[lengthIndex]);
        }

        int GetHeight()
        {
            // Modifiers sit two to a row, rounded up. Ten modifiers make 5 rows, for a height of
            // 230 + 150 = 380.
            return 230 + (modifierButtons.Length + 1) / 2 * ROWHEIGHT;
        }

        public override void PositionMenuItems()
        {
            Vector2 center = Helpers.GetScreenCenter();
            int top = (int)center.Y - GetHeight() / 2;
            for (int i = 0; i < lengthButtons.Length; i++)
                lengthButtons[i].SetPosition((int)center.X + (i - 1) * 180, top + 110);
            for (int i = 0; i < modifierButtons.Length; i++)
                modifierButtons[i].SetPosition((int)center.X - WIDTH / 2 + 60 + (i % 2) * (WIDTH / 2), top + 170 + (i / 2) * ROWHEIGHT);
            startButton.SetPosition((int)center.X + 140, top + GetHeight() - 40);
            backButton.SetPosition((int)center.X - 140, top + GetHeight() - 40);
        }

        void OnClickLength(object sender, EventArgs e)
        {
            lengthIndex = ((MenuButton)sender).parameter1;
        }

        void OnClickModifier(object sender, EventArgs e)
        {
            CheckboxButton box = (CheckboxButton)sender;
            // The handler copies the box's checked state into the matching flag, so the flags
            // follow the clicks.
            modifiers[box.parameter1] = box.IsChecked;
        }

        void OnClickStart(object sender, EventArgs e)
        {
            ScreenManager.audiomanager.PlaySound("signature");
            // All screens are removed before the map is added. Passing a clone means later changes
            // to this screen's flags cannot reach the campaign.
            ScreenManager.KillAllScreens();
            ScreenManager.AddScreen(new GeoScape(null, GetVictoryPoints(lengthIndex), (bool[])modifiers.Clone()));
        }

        void OnClickBack(object sender, EventArgs e)
        {
            ScreenManager.audiomanager.PlaySound("whoosh");
            ExitScreen();
        }

        public override void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            base.UpdateInput(elapsedTime, inputManager);
            // Keys are checked after the base input. If both are pressed in the same frame, Enter
            // wins over Esc.
            if (inputManager.PressEnter)
                OnClickStart(this, null);
            else if (inputManager.PressEsc)
                OnClickBack(this, null);
        }

        public override void Draw(float elapsedTime)
        {
            DrawManager drawmanager = ScreenManager.drawmanager;
            drawmanager.DrawFade(Helpers.fadeColor(new Color(0, 0, 0, 160), Transition));

            Vector2 center = Helpers.GetScreenCenter();
            // The slide offset moves only the drawn panel and labels. The button positions set in
            // PositionMenuItems, which are used for hovering, stay where they are.
            Vector2 offset = new Vector2(0, Helpers.PopLerp(Constants.optionsData.VideoHeight, -40, 0, Transition));
            Vector2 topLeft = center + offset + new Vector2(-WIDTH / 2, -GetHeight() / 2);
            drawmanager.DrawPaper(topLeft.X, topLeft.Y, WIDTH, GetHeight(), Constants.PAPERCOLOR);
            drawmanager.DrawString(Assets.Fonts.accid036, "NEW CAMPAIGN", topLeft + new Vector2(WIDTH / 2, 35), Color.Black, 0, TextAlign.CenterCenter, 1.2f);
            drawmanager.DrawString(Assets.Fonts.dustismoi018, "Campaign length:", topLeft + new Vector2(WIDTH / 2, 75), Color.Black, 0, TextAlign.CenterCenter, 0.6f);

            for (int i = 0; i < lengthButtons.Length; i++)
            {
                // The chosen length uses the research colour, a hovered one the UI colour, and the
                // rest black.
                Color color = i == lengthIndex ? Constants.RESEARCHCOLOR : lengthButtons[i].IsHovering ? Constants.UICOLOR : Color.Black;
                drawmanager.DrawString(Assets.Fonts.dustismo018, lengthButtons[i].name, new Vector2(lengthButtons[i].PositionX, lengthButtons[i].PositionY) + offset, color, 0, TextAlign.CenterCenter, 0.9f);
            }

            // Only the first checkbox is checked, because the constructor enables or disables them
            // all together.
            if (modifierButtons.Length > 0 && !modifierButtons[0].active)
            {
                drawmanager.DrawString(Assets.Fonts.dustismoi018, "Finish a campaign to unlock the campaign modifiers.", topLeft + new Vector2(WIDTH / 2, 170), new Color(0, 0, 0, 160), 0, TextAlign.CenterCenter, 0.6f);
            }
            else
            {
                for (int i = 0; i < modifierButtons.Length; i++)
                {
                    modifierButtons[i].Draw(offset, Transition);
                    drawmanager.DrawString(Assets.Fonts.dustismo018, modifierButtons[i].name, new Vector2(modifierButtons[i].PositionX + 24, modifierButtons[i].PositionY) + offset, Color.Black, 0, TextAlign.leftCenter, 0.6f);
                }
            }

            MenuButton[] bottom = { backButton, startButton };
            for (int i = 0; i < bottom.Length; i++)
            {
                Color color = bottom[i].IsHovering ? Constants.RESEARCHCOLOR : Color.Black;
                drawmanager.DrawString(Assets.Fonts.dustismo018, bottom[i].name, new Vector2(bottom[i].PositionX, bottom[i].PositionY) + offset, color, 0, TextAlign.CenterCenter, 0.9f);
            }
            // Tooltips are drawn last so that they appear above the panel and its labels.
            for (int i = 0; i < menuButtons.Length; i++)
                menuButtons[i].DrawTooltip();
        }
    }
}
