/*
 * Builds the first profile from a typed name. The constructor prefills the text box and lays out
 * two buttons. Both buttons, and Enter or Esc in UpdateInput, go through MakeProfile. MakeProfile
 * saves the profile and the options, sets Constants.profileData and exits this screen, and only
 * when it succeeds does the caller add the next screen. The victory points and modifiers are held
 * untouched until Start hands them to a new GeoScape.
 */
using System;
using System.IO;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// Shown when no profile exists yet: the player enters a name, which makes and saves the
    /// profile (and saves the first run's options), then starts a campaign with the given
    /// settings or goes on to the title screen.
    /// </summary>
    class NewGameScreen : MenuScreen
    {
        /// <summary>
        /// Size of the paper panel drawn in Draw. The panel is centred, so its top-left corner is
        /// the centre plus (-320, -130), using integer division.
        /// </summary>
        private const int WIDTH = 640;
        private const int HEIGHT = 260;
        /// <summary>
        /// Length of the comicsUnlocked array that a new profile starts with.
        /// </summary>
        private const int COMICSLOTS = 32;

        /// <summary>
        /// Campaign settings from the caller, kept only to pass to GeoScape when Start is chosen.
        /// </summary>
        private int victoryPoints;
        private bool[] modifiers;
        private TextBox textBox;

        public NewGameScreen(int victoryPoints, bool[] modifiers)
        {
            this.victoryPoints = victoryPoints;
            this.modifiers = modifiers;
            transitionOnTime = 0.3f;
            transitionOffTime = 0.2f;

            textBox = new TextBox(new Vector2(0, 0), Assets.Fonts.accid036, 1.2f);
            // Typed input is capped at 30 characters.
            textBox.maxLength = 30;
            // Prefills the field with the operating system account name, so pressing Enter alone
            // can make a profile.
            textBox.SetFinalString(Environment.UserName);

            // Both buttons are made at (0, 0) and get their real places from PositionMenuItems at
            // the end of the constructor.
            MenuButton menuButton = new MenuButton(0, 0, 200, 40, OnClickMainMenu);
            menuButton.name = "Main menu";
            menuButton.SetTooltip("Make the profile and go", "to the main menu. [Esc]");
            MenuButton startButton = new MenuButton(0, 0, 240, 40, OnClickStart);
            startButton.name = "Start campaign";
            startButton.SetTooltip("Make the profile and start", "a new campaign. [Enter]");
            menuButtons = new MenuButton[] { menuButton, startButton };
            PositionMenuItems();
        }

        public override void PositionMenuItems()
        {
            Vector2 center = Helpers.GetScreenCenter();
            // The buttons sit 140 to each side of the centre and 80 below it, inside the panel,
            // whose bottom edge is 130 below the centre.
            menuButtons[0].SetPosition((int)center.X - 140, (int)center.Y + 80);
            menuButtons[1].SetPosition((int)center.X + 140, (int)center.Y + 80);
        }

        public override void Initialize()
        {
            ScreenManager.audiomanager.PlayMusic(MusicTypes.titlepage);
        }

        /// <summary>
        /// Makes and saves the profile from the typed name; false (with the error click) when the
        /// name is empty.
        /// </summary>
        private bool MakeProfile()
        {
            // Trims first, then strips every character listed by Path.GetInvalidFileNameChars.
            // Because stripping comes after the trim, a space next to a removed character stays:
            // "a ?" becomes "a ".
            string name = textBox.FinalString.Trim();
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c.ToString(), string.Empty);
            // A name that is empty after trimming and stripping is refused, for example "   " or a
            // name made only of rejected characters. No profile is made and the screen stays open
            // for more typing.
            if (name.Length <= 0)
            {
                ScreenManager.audiomanager.PlaySound("clickerror");
                return false;
            }

            ProfileData profile = new ProfileData();
            profile.name = name;
            // One kill counter per Faction value and one medal counter per Medal value, so the
            // array lengths follow the enums.
            profile.stat_kills = new int[Enum.GetValues(typeof(Faction)).Length];
            profile.stat_medals = new int[Enum.GetValues(typeof(Medal)).Length];
            profile.comicsUnlocked = new string[COMICSLOTS];
            StorageManager.SaveProfile(profile);
            // The current options are saved along with the new profile.
            StorageManager.SaveOptions(Constants.optionsData);
            // The profile becomes the active one only after it has been saved.
            Constants.profileData = profile;
            ScreenManager.audiomanager.PlaySound("signature");
            // The screen exits here, before returning true, so the callers only have to add the
            // following screen.
            ExitScreen();
            return true;
        }

        private void OnClickMainMenu(object sender, EventArgs e)
        {
            // The title screen is added only once the profile exists. With an empty name nothing
            // changes.
            if (MakeProfile())
                ScreenManager.AddScreen(new TitleScreen());
        }

        private void OnClickStart(object sender, EventArgs e)
        {
            // Starts the campaign with the settings kept from the constructor, passing null as the
            // first GeoScape argument.
            if (MakeProfile())
                ScreenManager.AddScreen(new GeoScape(null, victoryPoints, modifiers));
        }

        public override void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            base.UpdateInput(elapsedTime, inputManager);
            // The text box reads input after the base class has handled the buttons.
            textBox.Update(elapsedTime, inputManager);

            // Enter is checked first, so if Enter and Esc come in the same frame, the campaign
            // starts.
            if (inputManager.PressEnter)
                OnClickStart(this, null);
            else if (inputManager.PressEsc)
                OnClickMainMenu(this, null);
        }

        public override void Draw(float elapsedTime)
        {
            ScreenManager.drawmanager.DrawFade(Helpers.fadeColor(new Color(170, 80, 0), Transition));

            Vector2 center = Helpers.GetScreenCenter();
            // Vertical offset from Helpers.PopLerp, driven by Transition. It moves the panel, the
            // text box and the button labels, but the clickable buttons keep the positions set in
            // PositionMenuItems.
            Vector2 offset = new Vector2(0, Helpers.PopLerp(Constants.optionsData.VideoHeight, -40, 0, Transition));
            Vector2 topLeft = center + offset + new Vector2(WIDTH / -2, HEIGHT / -2);
            ScreenManager.drawmanager.DrawPaper(topLeft.X, topLeft.Y, WIDTH, HEIGHT, Constants.PAPERCOLOR);

            ScreenManager.drawmanager.DrawString(Assets.Fonts.accid036, "WELCOME, COMMANDER", topLeft + new Vector2(WIDTH / 2, 35), Color.Black, 0, TextAlign.CenterCenter, 1.2f);
            ScreenManager.drawmanager.DrawString(Assets.Fonts.dustismoi018, "Sign your name to make your profile:", topLeft + new Vector2(WIDTH / 2, 75), Color.Black, 0, TextAlign.CenterCenter, 0.6f);

            // A translucent white band (alpha 64), drawn with scale (520, 50) at the text box's
            // own corner so it lies under the typed name.
            ScreenManager.drawmanager.Draw(Sprites.blank, center + offset + new Vector2(-260, -45), new Color(255, 255, 255, 64), 0, new Vector2(0, 0), new Vector2(520, 50));
            textBox.Draw(elapsedTime, center + offset + new Vector2(-260, -45), Transition);

            for (int i = 0; i < menuButtons.Length; i++)
            {
                // Hovered labels are tinted RESEARCHCOLOR, and only hovered buttons draw their
                // tooltip.
                Color color = menuButtons[i].IsHovering ? Constants.RESEARCHCOLOR : Color.Black;
                ScreenManager.drawmanager.DrawString(Assets.Fonts.dustismo018, menuButtons[i].name, new Vector2(menuButtons[i].PositionX, menuButtons[i].PositionY) + offset, color, 0, TextAlign.CenterCenter, 0.9f);
                if (menuButtons[i].IsHovering)
                    menuButtons[i].DrawTooltip();
            }
        }
    }
}
