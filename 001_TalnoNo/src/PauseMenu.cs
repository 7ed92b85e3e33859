/*
 * In-game menu whose buttons are tied to their handlers by position in the constructor. Save, Main
 * menu and Quit first call the saveEvent given by the caller. Resume and Esc only close the menu,
 * and Options opens on top of it. Panel height and button spacing both come from GetHeight, so
 * adding a name and handler pair resizes and re-spaces the menu.
 */
using System;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// The in-game menu of the campaign and mission top bar: resume, save (saveEvent saves the
    /// campaign), options, and leaving to the title screen or the desktop, both after a save.
    /// </summary>
    class PauseMenu : MenuScreen
    {
        const int WIDTH = 360;
        const int BUTTONHEIGHT = 44;

        /// <summary>
        /// Handler from the opener. When it is null, Save does nothing and the leave buttons still
        /// leave.
        /// </summary>
        EventHandler<EventArgs> saveEvent;

        public PauseMenu(EventHandler<EventArgs> saveEvent)
        {
            this.saveEvent = saveEvent;
            transitionOnTime = 0.2f;
            transitionOffTime = 0.2f;

            // names and events are paired by index, so both arrays must keep the same length and
            // order. The tooltips below are also set by index: 0 is Resume, 3 is Main menu and 4
            // is Quit.
            string[] names = { "Resume", "Save campaign", "Options", "Main menu", "Quit game" };
            EventHandler<EventArgs>[] events = { OnClickResume, OnClickSave, OnClickOptions, OnClickMainMenu, OnClickQuit };
            MenuButton[] buttons = new MenuButton[names.Length];
            for (int i = 0; i < buttons.Length; i++)
            {
                // Each button is 40 narrower than the panel and 4 shorter than the 44 spacing,
                // which leaves a gap between buttons.
                buttons[i] = new MenuButton(0, 0, WIDTH - 40, BUTTONHEIGHT - 4, events[i]);
                buttons[i].name = names[i];
                buttons[i].playClickSound = true;
            }
            buttons[0].SetTooltip("[Esc]");
            buttons[3].SetTooltip("Save and go to", "the main menu.");
            buttons[4].SetTooltip("Save and quit.");
            SetButtons(buttons);
            PositionMenuItems();
        }

        int GetHeight()
        {
            // 80 for the title plus 44 per button, so five buttons give a panel 300 high.
            return 80 + menuButtons.Length * BUTTONHEIGHT;
        }

        public override void PositionMenuItems()
        {
            Vector2 center = Helpers.GetScreenCenter();
            // With five buttons, top is the centre minus 150 plus 80, which puts the buttons at
            // centre Y -70, -26, 18, 62 and 106.
            int top = (int)center.Y - GetHeight() / 2 + 80;
            for (int i = 0; i < menuButtons.Length; i++)
                menuButtons[i].SetPosition((int)center.X, top + i * BUTTONHEIGHT);
        }

        void Save()
        {
            if (saveEvent != null)
                saveEvent(this, new EventArgs());
        }

        void OnClickResume(object sender, EventArgs e)
        {
            ExitScreen();
        }

        void OnClickSave(object sender, EventArgs e)
        {
            Save();
            // The menu exits before the confirmation popup is added.
            ExitScreen();
            ScreenManager.AddScreen(new Popup("CAMPAIGN SAVED", "Your campaign has been saved."));
        }

        void OnClickOptions(object sender, EventArgs e)
        {
            // The menu stays open under the options screen.
            ScreenManager.AddScreen(new OptionsMenu());
        }

        void OnClickMainMenu(object sender, EventArgs e)
        {
            Save();
            // Every screen, including whatever lay under the menu, is removed before the title
            // screen is added.
            ScreenManager.KillAllScreens();
            ScreenManager.AddScreen(new TitleScreen());
        }

        void OnClickQuit(object sender, EventArgs e)
        {
            Save();
            // Passes this menu and the click's EventArgs to the screen manager's close handler.
            ScreenManager.OnClosed(this, e);
        }

        public override void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            base.UpdateInput(elapsedTime, inputManager);
            // Esc does the same as the Resume button.
            if (inputManager.PressEsc)
                OnClickResume(this, null);
        }

        public override void Draw(float elapsedTime)
        {
            DrawManager drawmanager = ScreenManager.drawmanager;
            // Dims the view below with half-transparent black, faded by Transition.
            drawmanager.DrawFade(Helpers.fadeColor(new Color(0, 0, 0, 128), Transition));

            Vector2 center = Helpers.GetScreenCenter();
            // The draw offset moves the labels, but the buttons' hit positions stay where
            // PositionMenuItems put them.
            Vector2 offset = new Vector2(0, Helpers.PopLerp(-Constants.optionsData.VideoHeight, 30, 0, Transition));
            Vector2 topLeft = center + offset + new Vector2(-WIDTH / 2, -GetHeight() / 2);
            drawmanager.DrawPaper(topLeft.X, topLeft.Y, WIDTH, GetHeight(), Constants.PAPERCOLOR);
            drawmanager.DrawString(Assets.Fonts.accid036, "MENU", topLeft + new Vector2(WIDTH / 2, 35), Color.Black, 0, TextAlign.CenterCenter, 1.2f);
            for (int i = 0; i < menuButtons.Length; i++)
            {
                Color color = menuButtons[i].IsHovering ? Constants.RESEARCHCOLOR : Color.Black;
                drawmanager.DrawString(Assets.Fonts.dustismo018, menuButtons[i].name, new Vector2(menuButtons[i].PositionX, menuButtons[i].PositionY) + offset, color, 0, TextAlign.CenterCenter, 0.9f);
            }
            // Tooltips are drawn in a second pass after every label, so no label is drawn over a
            // tooltip.
            for (int i = 0; i < menuButtons.Length; i++)
                menuButtons[i].DrawTooltip();
        }
    }
}
